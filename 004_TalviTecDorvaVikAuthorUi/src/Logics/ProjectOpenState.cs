/*
 * Tracks one asynchronous project open through the tool manager's completion event and publishes
 * the outcome as a final ProgressState through StateCanged. The full path is stored, and the file
 * name derived from it is the detail text for both the running and the successful state.
 */
using System;
using System.ComponentModel;
using System.IO;

using TalviTec.DorvaVik.Framework;
using TalviTec.DorvaVik.Author.ProjectManager;


namespace TalviTec.DorvaVik.Author.Ui.Logics
{
	/// <summary>
	/// 案件の読込み処理の進行状況を提供するクラスです。
	/// </summary>
	public class ProjectOpenState : IProcessState
	{
		/// <summary>
		/// 案件の読込み処理が終了したときに発生するイベントです。
		/// </summary>
		public event ProgressStateChangedEventHandler StateCanged;

		/// <summary>
		/// 案件の読込み処理が中止されたときに発生するイベントです。
		/// </summary>
		public event AbortEventHandler ProcessAbort;

		private readonly string _projectFile;
		private readonly IToolMgr _toolMgr;
		private ProgressState _progressState;

		/// <summary>
		/// 案件読込み処理進行状況クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="toolMgr">本製品のツール操作管理機能を操作する <see cref="IToolMgr"/> です。</param>
		/// <param name="projectFile">案件ファイルのフルパスを指定します。</param>
		public ProjectOpenState(IToolMgr toolMgr, string projectFile)
		{
			_toolMgr = toolMgr;
			_projectFile = projectFile;

			// Starts incomplete at progress 0, with only the file name as detail.
			_progressState = new ProgressState(CommonUiResource.MSG_PROJECT_OPEN_STATE, new FileInfo(_projectFile).Name, false);

			// Subscribed at construction, so the instance has to exist before the open completes.
			_toolMgr.OpenProjectCompleted += new AsyncCompletedEventHandler(ToolMgr_OpenProjectCompleted);
		}

		/// <summary>
		/// 案件の読込み処理が終了したときに発生する処理
		/// </summary>
		/// <param name="sender">イベント送信先</param>
		/// <param name="e">非同期操作イベントの情報を格納する <see cref="AsyncCompletedEventArgs"/> です。</param>
		private void ToolMgr_OpenProjectCompleted(object sender, AsyncCompletedEventArgs e)
		{
			// Detaching first keeps later completions on the same manager from overwriting this
			// result.
			_toolMgr.OpenProjectCompleted -= new AsyncCompletedEventHandler(ToolMgr_OpenProjectCompleted);


			// Application exceptions are rewrapped with their message inserted into
			// EX_PROJECT_OPEN_STATE and the original as inner exception; other errors are stored
			// unchanged; no error gives progress 100.
			if (e.Error is MdApplicationException)
			{
				_progressState = new ProgressState(new MdApplicationException(string.Format(CommonUiResource.EX_PROJECT_OPEN_STATE, e.Error.Message), e.Error));
			}
			else if (e.Error != null)
			{
				_progressState = new ProgressState(e.Error);
			}
			else
			{
				_progressState = new ProgressState(CommonUiResource.MSG_PROJECT_OPEN_STATE, new FileInfo(_projectFile).Name, true);
			}

			// Raised after the field update, so GetState inside a handler returns the final state.
			if (StateCanged != null)
			{
				StateCanged(this, new ProgressStateEventArgs(_progressState));
			}
		}

		/// <summary>
		/// 現在の案件読込み処理の進行状況を返します。
		/// </summary>
		/// <returns>現在の案件読込み進行状況を示す <see cref="ProgressState"/> を返します。</returns>
		public ProgressState GetState()
		{
			return _progressState;
		}

		/// <summary>
		/// 案件読込み処理をキャンセルします。
		/// </summary>
		/// <remarks>現在は未実装です。</remarks>
		public void Abort()
		{
				throw new Exception("The method or operation is not implemented.");
		}
	}
}
