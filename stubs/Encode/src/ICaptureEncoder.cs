// Stand-in for the capture encoder interface of the screen/camera/microphone capture library.
using System;
using System.IO;

namespace TalviTec.DorvaVik.Author.Encode
{
	/// <summary>
	/// キャプチャエンコーダ
	/// </summary>
	public interface ICaptureEncoder : IDisposable
	{
		/// <summary>状態が変わった (同じスレッドで通知)</summary>
		event EventHandler EncoderStateChanged;

		/// <summary>エンコード中のエラー</summary>
		event ErrorEventHandler Error;

		EncoderState EncoderState { get; }

		/// <summary>録画した区間 (Start から Pause/Stop まで) の数</summary>
		long GetMediaCount { get; }

		void Start();

		void Pause();

		void Stop();

		/// <summary>録画した区間を出力ファイルにまとめる</summary>
		void FileMarge();
	}
}
