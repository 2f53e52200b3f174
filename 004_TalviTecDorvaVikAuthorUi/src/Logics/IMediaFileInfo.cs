using System.Drawing;

namespace TalviTec.DorvaVik.Author.Ui.Logics
{
	/// <summary>
	/// メディアファイルの情報を提供するインターフェイスです。
	/// </summary>
	public interface IMediaFileInfo
	{
		/// <summary>
		/// 指定したファイルのメディア情報を読み取ります。
		/// </summary>
		/// <param name="file">メディアファイルのフルパスを指定します。</param>
		void GetMediaInfo(string file);

		/// <summary>
		/// メディアの種類（"MPEG1"、"MPEG2"、"AVI"、"DV"、"WMF"、それ以外は形式名）を取得します。
		/// </summary>
		string MediaType { get; }

		/// <summary>
		/// ファイルサイズ（バイト）を取得します。
		/// </summary>
		long FileSize { get; }

		/// <summary>
		/// 再生時間（ミリ秒）を取得します。
		/// </summary>
		long Duration { get; }

		/// <summary>
		/// 映像を持つかどうかを取得します。
		/// </summary>
		bool HasVideo { get; }

		/// <summary>
		/// 音声を持つかどうかを取得します。
		/// </summary>
		bool HasAudio { get; }

		/// <summary>
		/// 映像のサイズを取得します。
		/// </summary>
		Size ImageSize { get; }

		/// <summary>
		/// 音声のチャンネル数を取得します。
		/// </summary>
		int Channels { get; }

		/// <summary>
		/// 音声のサンプリング周波数（Hz）を取得します。
		/// </summary>
		int SamplesPerSec { get; }

		/// <summary>
		/// 音声のサンプルあたりのビット数を取得します。
		/// </summary>
		int BitsPerSample { get; }
	}
}
