// Stand-in for the capture device enumeration: the stand-in's devices are ffmpeg's lavfi test
// sources, one camera (testsrc) and one microphone (sine).
using System;

namespace TalviTec.DorvaVik.Author.Encode
{
	/// <summary>
	/// キャプチャデバイスの一覧
	/// </summary>
	public interface ICaptureDeviceViewer : IDisposable
	{
		string[] GetVideoDeviceList();

		string[] GetAudioDeviceList();
	}

	/// <summary>
	/// キャプチャデバイスの一覧 (ffmpeg のテストソース)
	/// </summary>
	public class CaptureDeviceViewer : ICaptureDeviceViewer
	{
		public string[] GetVideoDeviceList()
		{
			return new[] { "testsrc" };
		}

		public string[] GetAudioDeviceList()
		{
			return new[] { "sine" };
		}

		public void Dispose()
		{
		}
	}
}
