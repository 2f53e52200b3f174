/*
 * Tracks one save by listening to the tool manager's project-save completion and, when the manager
 * also implements ILiveMgr, to its live-project save and author-project export completions as
 * well. The first of these completions to arrive detaches all of them, maps the outcome to a final
 * ProgressState and raises StateCanged, so later completions on the same manager are not handled
 * by this instance.
 */
using System.ComponentModel;
using System.IO;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.Author.Ui.Logics
{
	/// <summary>
	/// 案件保存処理の進行状況を提供するクラスです。
	/// </summary>
	public class ProjectSaveState : IProcessState
	{
		/// <summary>
		/// 案件保存処理が終了したときに発生するイベントです。
		/// </summary>
		public event ProgressStateChangedEventHandler StateCanged;

		/// <summary>
		/// 案件保存処理が中止されたときに発生するイベントです。
		/// </summary>
		public event AbortEventHandler ProcessAbort;

		private delegate void StateChangedDelegate(object sender, ProgressStateEventArgs e);

		private readonly string _projectFile;
		private readonly IToolMgr _toolMgr;
		private ProgressState _progressState;

		/// <summary>
		/// 案件保存状態処理クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="toolMgr">本製品のツール操作管理機能を操作する <see cref="IToolMgr"/> を指定します。</param>
		/// <param name="projectFile">案件ファイルのフルパスを指定します。</param>
		public ProjectSaveState(IToolMgr toolMgr, string projectFile)
		{
			_toolMgr = toolMgr;
			_projectFile = projectFile;

			// Starts incomplete at progress 0, with the file name from the path as detail.
			_progressState = new ProgressState(CommonUiResource.MSG_PROJECT_SAVE_STATE, new FileInfo(_projectFile).Name, false);

			_toolMgr.SaveProjectCompleted += new AsyncCompletedEventHandler(ToolMgr_SaveProjectCompleted);

            // The as cast gives null for a manager that is not ILiveMgr, and then only the plain
            // save event is watched.
            ILiveMgr liveMgr = _toolMgr as ILiveMgr;
            if (liveMgr != null)
            {
                // All three events share one handler, so each of them is reported the same way.
                liveMgr.SaveLiveProjectCompleted += new AsyncCompletedEventHandler(ToolMgr_SaveProjectCompleted);
                liveMgr.ExportAuthorProjectCompleted += new AsyncCompletedEventHandler(ToolMgr_SaveProjectCompleted);
            }
		}

		/// <summary>
		/// 案件保存処理が終了したときに発生する処理
		/// </summary>
		/// <param name="sender">イベント送信先</param>
		/// <param name="e">非同期操作イベントの情報を格納する <see cref="AsyncCompletedEventArgs"/> です。</param>
		private void ToolMgr_SaveProjectCompleted(object sender, AsyncCompletedEventArgs e)
		{
			// Every subscription made in the constructor is removed here, including the ILiveMgr
			// ones, before the state changes.
			_toolMgr.SaveProjectCompleted -= new AsyncCompletedEventHandler(ToolMgr_SaveProjectCompleted);

            ILiveMgr liveMgr = _toolMgr as ILiveMgr;
            if (liveMgr != null)
            {
                liveMgr.SaveLiveProjectCompleted -= new AsyncCompletedEventHandler(ToolMgr_SaveProjectCompleted);
                liveMgr.ExportAuthorProjectCompleted -= new AsyncCompletedEventHandler(ToolMgr_SaveProjectCompleted);
            }

			// Application exceptions are rewrapped with their message inserted into
			// EX_PROJECT_SAVE_STATE and the original as inner exception; other errors are stored
			// unchanged; no error gives progress 100.
			if (e.Error is MdApplicationException)
			{
				_progressState = new ProgressState(new MdApplicationException(string.Format(CommonUiResource.EX_PROJECT_SAVE_STATE, e.Error.Message), e.Error));
			}
			else if (e.Error != null)
			{
				_progressState = new ProgressState(e.Error);
			}
			else
			{
				_progressState = new ProgressState(CommonUiResource.MSG_PROJECT_SAVE_STATE, new FileInfo(_projectFile).Name, true);
			}

			// Raised after the field update, so listeners calling GetState see the final state.
			if (StateCanged != null)
			{
				StateCanged(this, new ProgressStateEventArgs(_progressState));
			}
		}

		/// <summary>
		/// 現在の案件保存処理の進行状況を返します。
		/// </summary>
		/// <returns>現在の案件保存進行状況を示す <see cref="ProgressState"/> を返します。</returns>
		public ProgressState GetState()
		{
			return _progressState;
		}

		/// <summary>
		/// 案件保存処理をキャンセルします。
		/// </summary>
		/// <remarks>現在は未実装です。</remarks>
		public void Abort() { }
	}
}
