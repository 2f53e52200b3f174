using System.Collections.Generic;
using System.ComponentModel;
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.ProjectManager
{
	/// <summary>
	/// オーサーのプロジェクト操作（プロジェクト・DaF を開く、ナレーション音声の作成）
	/// </summary>
	public interface IAuthorMgr : IToolMgr
	{
		/// <summary>編集中の動画プロジェクト（ドキュメントプロジェクトなら null）</summary>
		new IVideoProject Project { get; }

		/// <summary>開くファイルがプロジェクトファイル（.dapx）か</summary>
		bool IsDapx { get; set; }

		/// <summary>新しい動画プロジェクトを作る</summary>
		void CreateNewVideoProject();

		/// <summary>新しいドキュメントプロジェクトを作る</summary>
		void CreateNewDocumentProject();

		/// <summary>プロジェクトファイルを開く（終わると OpenProjectCompleted）</summary>
		void OpenProjectAsync(string projectFile);

		/// <summary>DaF を動画プロジェクトとして開く</summary>
		void OpenDafAsync(string dafFile);

		/// <summary>DaF を開き終えたときに発生する</summary>
		event AsyncCompletedEventHandler OpenDafCompleted;

		/// <summary>ナレーションの音声ファイルを作る（Path に設定する）</summary>
		void CreateWaveAsync(NarrationData narrationData);

		/// <summary>ナレーションの音声ファイルを作り終えたときに発生する</summary>
		event AsyncCompletedEventHandler CreateWaveCompleted;

		/// <summary>スライドのノートからナレーションを作る（NarrationDatas.PPTNarrationDataList に順に入れる）</summary>
		void CreateWavesAsync(List<string> texts, string talkerName);

		/// <summary>ノートからナレーションを作り終えたときに発生する</summary>
		event AsyncCompletedEventHandler CreateWavesCompleted;

		/// <summary>開いたプロジェクトのナレーションの音声ファイルを作り直す</summary>
		void ReCreateWavesAsync(List<NarrationData> narrationDatas);

		/// <summary>ナレーションの音声ファイルを作り直し終えたときに発生する</summary>
		event AsyncCompletedEventHandler ReCreateWavesCompleted;

		/// <summary>最後の音声ファイル作成の結果</summary>
		CreateSoundWaveResult GetCreateWaveResult();

		/// <summary>音声ファイルのヘッダを読み、長さ（Duration）を設定する</summary>
		void ReadWaveHeader(NarrationData narrationData);

		/// <summary>先頭に音声の無い区間を埋める無音の音声ファイルを作る（次の DaF 書き出しで使う）</summary>
		void CreateSoundlessWave();

		/// <summary>テキストのかな（読み）</summary>
		string GetKana(string text, string talkerName);

		/// <summary>日本語音声合成エンジンの話者を切り替える</summary>
		void SetTalker(string talkerName);

		/// <summary>話者がシステムの音声合成を使うか</summary>
		bool UseSystemSpeechAPI(string talkerName);

		/// <summary>言語と性別の音声がインストールされているか</summary>
		bool CheckInstalledVoices(string language, string gender);

		/// <summary>システムの音声合成が使える OS か</summary>
		bool CheckOSVersion();

		/// <summary>テキストの無音時間の指定（&lt;break time="..."/&gt;）が正しいか</summary>
		bool CheckSoundlessString(string text);

		/// <summary>日本語音声合成エンジンを話者で初期化する</summary>
		void AITalkInitialize(string talkerName);

		/// <summary>日本語音声合成エンジンを解放する</summary>
		void AITalkUnload();
	}
}
