using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using TalviTec.DorvaVik.Author.Encode;
using Xunit;

namespace TalviTec.DorvaVik.Tests.Encode
{
	public class ScreenCaptureEncoderTests
	{
		[Fact]
		public void RecordingStoppedAfterOneAndAHalfSecondsIsThatLong()
		{
			string path = Path.Combine(Path.GetTempPath(), Path.ChangeExtension(Path.GetRandomFileName(), "wmv"));
			try
			{
				ICaptureEncoder encoder = new ScreenCaptureEncoder(path);
				var states = new List<EncoderState>();
				encoder.EncoderStateChanged += (sender, e) => states.Add(encoder.EncoderState);
				encoder.Error += (sender, e) => { throw e.GetException(); };

				encoder.Start();
				Thread.Sleep(1500);
				encoder.Stop();
				encoder.Dispose();

				Assert.Equal(new[] { EncoderState.Recording, EncoderState.EncodeDone }, states.ToArray());
				Assert.InRange(Duration(path), 1.3, 1.9);
			}
			finally
			{
				File.Delete(path);
			}
		}

		static double Duration(string path)
		{
			var startInfo = new ProcessStartInfo("ffprobe", "-v error -show_entries format=duration -of csv=p=0 \"" + path + "\"");
			startInfo.UseShellExecute = false;
			startInfo.RedirectStandardOutput = true;
			using (Process ffprobe = Process.Start(startInfo))
			{
				string output = ffprobe.StandardOutput.ReadToEnd();
				ffprobe.WaitForExit();
				return double.Parse(output.Trim(), CultureInfo.InvariantCulture);
			}
		}
	}
}
