using System;
using System.ComponentModel;
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.ProjectManager
{
	/// <summary>
	/// ツール（オーサー・ライブレコーダー）共通のプロジェクト操作
	/// </summary>
	public interface IToolMgr : IDisposable
	{
		/// <summary>編集中のプロジェクト</summary>
		IProject Project { get; }

		/// <summary>プロジェクトファイル（未保存なら null）</summary>
		string CurrentProjectFile { get; }

		/// <summary>開いた・保存した後に変更があったか</summary>
		bool IsDirty { get; }

		/// <summary>プロジェクトを開き終えたときに発生する</summary>
		event AsyncCompletedEventHandler OpenProjectCompleted;

		/// <summary>プロジェクトを現在のプロジェクトファイルに保存する</summary>
		void SaveProjectAsync();

		/// <summary>プロジェクトを指定のプロジェクトファイルに保存する</summary>
		void SaveProjectAsync(string projectFile);

		/// <summary>プロジェクトを保存し終えたときに発生する</summary>
		event AsyncCompletedEventHandler SaveProjectCompleted;

		/// <summary>プロジェクトを DaF に書き出す（outputType 0: 動画、1: 音声のみ）</summary>
		void CreateDafAsync(string dafFile, int outputType);

		/// <summary>DaF の書き出しを中止する</summary>
		void CreateDafAbort();

		/// <summary>DaF を書き出し終えたとき（中止・失敗を含む）に発生する</summary>
		event AsyncCompletedEventHandler CreateDafCompleted;
	}
}
