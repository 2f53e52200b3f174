// Stand-in for the live recorder's camera-and-microphone capture encoder: the devices are ffmpeg
// lavfi sources (see CaptureDeviceViewer), the profile file holds ffmpeg output options (lines
// starting with # are comments), and FileMarge writes a video of the recorded length.
using System.IO;
using System.Linq;

namespace TalviTec.DorvaVik.Author.Encode
{
	/// <summary>
	/// キャプチャエンコーダ。Stop で録画を終え、FileMarge で出力ファイルを書き出す。
	/// </summary>
	public class CaptureEncoder : TestSourceEncoder
	{
		/// <param name="videoDevice">ビデオデバイス名</param>
		/// <param name="audioDevice">オーディオデバイス名</param>
		/// <param name="encodeProfile">エンコードプロファイルのファイル</param>
		/// <param name="outputFile">出力ファイル</param>
		public CaptureEncoder(string videoDevice, string audioDevice, string encodeProfile, string outputFile)
			: base(videoDevice, audioDevice, string.Join(" ", File.ReadAllLines(encodeProfile).Where(line => !line.StartsWith("#"))), outputFile)
		{
		}
	}
}
