using TalviTec.DorvaVik.Author.DafConvert;

namespace TalviTec.DorvaVik.Author.SettingsManager
{
	/// <summary>
	/// オプションダイアログが読み書きする DEPO 設定
	/// </summary>
	public interface IDepoSettings
	{
		/// <summary>作業フォルダ</summary>
		string WorkFolder { get; set; }

		/// <summary>MP4 ビットレートプロファイル</summary>
		ProfileSelect ProfileNo { get; set; }

		/// <summary>ソース変換 (MP4) の有無</summary>
		bool MP4Conversion { get; set; }

		/// <summary>音声インデックスの言語種別</summary>
		VoiceIndexType VoiceIndexType { get; set; }

		string DefaultWorkFolder { get; }

		ProfileSelect DefaultProfile { get; }

		bool DefaultMP4Conversion { get; }

		VoiceIndexType DefaultVoiceIndexType { get; }

		/// <summary>
		/// 設定ファイルへ保存する
		/// </summary>
		void Save();
	}
}
