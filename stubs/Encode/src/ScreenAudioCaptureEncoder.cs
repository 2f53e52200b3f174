// Stand-in for the screen-and-microphone capture encoder: the screen is ffmpeg's testsrc and the
// microphone one of CaptureDeviceViewer's audio sources (ffmpeg's sine); a name that is not among
// them is reported as an invalidated microphone.
using System;

namespace TalviTec.DorvaVik.Author.Encode
{
	/// <summary>
	/// 画面と音声のキャプチャエンコーダ
	/// </summary>
	public class ScreenAudioCaptureEncoder : ScreenCaptureEncoder
	{
		private readonly string _audioDevice;

		/// <param name="audioDevice">オーディオデバイス名</param>
		/// <param name="outputFile">出力ファイル</param>
		public ScreenAudioCaptureEncoder(string audioDevice, string outputFile)
			: base(audioDevice, outputFile)
		{
			_audioDevice = audioDevice;
		}

		public override void Start()
		{
			// 指定のマイクがなければ録画しない
			if (Array.IndexOf(new CaptureDeviceViewer().GetAudioDeviceList(), _audioDevice) < 0)
			{
				OnError(new MicrophoneDeviceInvalidatedException(_audioDevice));
				return;
			}
			base.Start();
		}
	}
}
