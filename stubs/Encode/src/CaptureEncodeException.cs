// Stand-in for the capture library's encode exception.
using System;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.Author.Encode
{
	/// <summary>
	/// キャプチャエンコードの例外
	/// </summary>
	[Serializable]
	public class CaptureEncodeException : MdApplicationException
	{
		public CaptureEncodeException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
