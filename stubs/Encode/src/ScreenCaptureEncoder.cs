// Stand-in for the screen capture encoder: the screen is ffmpeg's testsrc, and Stop writes a video
// of the recorded length to the given file.
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.Author.Encode
{
	/// <summary>
	/// 画面キャプチャエンコーダ。Stop で出力ファイルを書き終えてから EncodeDone になる。
	/// </summary>
	public class ScreenCaptureEncoder : TestSourceEncoder
	{
		/// <summary>画面 (ffmpeg のテストソース)</summary>
		private const string SCREEN_DEVICE = "testsrc";

		public ScreenCaptureEncoder(string outputFile)
			: base(SCREEN_DEVICE, null, "", outputFile)
		{
		}

		protected ScreenCaptureEncoder(string audioDevice, string outputFile)
			: base(SCREEN_DEVICE, audioDevice, "", outputFile)
		{
		}

		public override void Stop()
		{
			if (!EndRecording())
			{
				return;
			}
			try
			{
				FileMarge();
			}
			catch (MdApplicationException ex)
			{
				SetState(EncoderState.Stopped);
				OnError(ex);
			}
		}
	}
}
