using System.ComponentModel;
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.ProjectManager
{
	/// <summary>
	/// ライブレコーダーのプロジェクト操作
	/// </summary>
	public interface ILiveMgr : IToolMgr
	{
		/// <summary>編集中のライブプロジェクト</summary>
		new ILiveProject Project { get; }

		/// <summary>新しいライブプロジェクトを作る</summary>
		void CreateNewProject();

		/// <summary>プロジェクトファイル（.lrpx）を開く（終わると OpenProjectCompleted）</summary>
		void OpenProjectAsync(string projectFile);

		/// <summary>変更なしにする</summary>
		void ClearDirty();

		/// <summary>収録動画を newSourceVideo（null なら今のまま）にして現在のプロジェクトファイルに保存する</summary>
		void SaveLiveProjectAsync(VideoInfo newSourceVideo);

		/// <summary>収録動画を newSourceVideo（null なら今のまま）にしてプロジェクトファイルに保存する</summary>
		void SaveLiveProjectAsync(VideoInfo newSourceVideo, string projectFile);

		/// <summary>ライブプロジェクトを保存し終えたときに発生する</summary>
		event AsyncCompletedEventHandler SaveLiveProjectCompleted;

		/// <summary>オーサーのプロジェクトファイル（.dapx）に書き出す。収録動画 newSourceVideo をレイヤーのソースにする</summary>
		void ExportAuthorProjectAsync(VideoInfo newSourceVideo, string projectFile);

		/// <summary>オーサーのプロジェクトファイルに書き出し終えたときに発生する</summary>
		event AsyncCompletedEventHandler ExportAuthorProjectCompleted;
	}
}
