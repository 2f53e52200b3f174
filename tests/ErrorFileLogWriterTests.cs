using System;
using System.IO;
using TalviTec.DorvaVik.Author.Utility;
using Xunit;

namespace TalviTec.DorvaVik.Tests
{
	public class ErrorFileLogWriterTests
	{
		[Fact]
		public void ErrorIsAppendedWithTheExceptionText()
		{
			string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			try
			{
				ILogWriter writer = new ErrorFileLogWriter(path);
				writer.Log("first");
				writer.Error(new InvalidOperationException("disk is gone"));

				string text = File.ReadAllText(path);
				Assert.StartsWith(DateTime.Now.ToString("yyyy/"), text);
				Assert.Contains("\tfirst", text);
				Assert.Contains("InvalidOperationException", text);
				Assert.Contains("disk is gone", text);
				Assert.True(text.IndexOf("first") < text.IndexOf("disk is gone"));
			}
			finally
			{
				File.Delete(path);
			}
		}
	}
}
