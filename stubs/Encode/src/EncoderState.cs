// Stand-in for the encoder states of the screen/camera/microphone capture library.
namespace TalviTec.DorvaVik.Author.Encode
{
	/// <summary>
	/// エンコーダの状態
	/// </summary>
	public enum EncoderState
	{
		/// <summary>未開始、または停止 (出力前)</summary>
		Stopped,
		Recording,
		Paused,
		/// <summary>出力ファイルが書き終わった</summary>
		EncodeDone,
	}
}
