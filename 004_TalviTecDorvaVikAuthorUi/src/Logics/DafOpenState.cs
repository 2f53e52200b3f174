/*
 * Tracks one asynchronous DaF open by listening for the manager's completion event and turning its
 * outcome into a final ProgressState announced through StateCanged. Only the file name, not the
 * full path, is kept, and it serves as the detail text both while running and on success.
 */
using System;
using System.ComponentModel;
using System.IO;

using TalviTec.DorvaVik.Framework;
using TalviTec.DorvaVik.Author.ProjectManager;

namespace TalviTec.DorvaVik.Author.Ui.Logics
{
	/// <summary>
	/// 案件のDaF読込み処理の進行状況を提供するクラスです。
	/// </summary>
	public class DafOpenState : IProcessState
	{
		/// <summary>
		/// 案件のDaF読込み処理が終了したときに発生するイベントです。
		/// </summary>
		public event ProgressStateChangedEventHandler StateCanged;

		/// <summary>
		/// 案件のDaF読込み処理が中止されたときに発生するイベントです。
		/// </summary>
		public event AbortEventHandler ProcessAbort;

		private readonly IAuthorMgr _authorMgr;
		private readonly string _dafFileName;
		private ProgressState _progressState;

		/// <summary>
		/// DaF読込み処理進行状況クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="authorMgr">本製品のツール操作管理機能を操作する <see cref="IAuthorMgr"/> です。</param>
		/// <param name="dafFilePath">DaFファイルのフルパスを指定します。</param>
		public DafOpenState(IAuthorMgr authorMgr, string dafFilePath)
		{
			_authorMgr = authorMgr;
			// FileInfo.Name drops the directory part, so only the bare file name is shown.
			_dafFileName = new FileInfo(dafFilePath).Name;

			_progressState = new ProgressState(CommonUiResource.MSG_DAF_OPEN_STATE, _dafFileName, false);

			// Subscribed at construction, so the instance has to exist before the open completes
			// or the result is not seen.
			_authorMgr.OpenDafCompleted += new AsyncCompletedEventHandler(AuthorMgr_OpenDafCompleted);
		}

		/// <summary>
		/// 案件のDaF読込み処理が終了したときに発生する処理
		/// </summary>
		/// <param name="sender">イベント送信先</param>
		/// <param name="e">非同期操作イベントの情報を格納する <see cref="AsyncCompletedEventArgs"/> です。</param>
		private void AuthorMgr_OpenDafCompleted(object sender, AsyncCompletedEventArgs e)
		{
			// Detaching first keeps a later completion on the same manager from changing this
			// final state.
			_authorMgr.OpenDafCompleted -= new AsyncCompletedEventHandler(AuthorMgr_OpenDafCompleted);

			
			// Application exceptions are rewrapped with their message inserted into
			// EX_DAF_OPEN_STATE and the original as inner exception; other errors are stored
			// unchanged; no error gives progress 100.
			if (e.Error is MdApplicationException)
			{
				_progressState = new ProgressState(new MdApplicationException(string.Format(CommonUiResource.EX_DAF_OPEN_STATE, e.Error.Message), e.Error));
			}
			else if (e.Error != null)
			{
				_progressState = new ProgressState(e.Error);
			}
			else
			{
				_progressState = new ProgressState(CommonUiResource.MSG_DAF_OPEN_STATE, _dafFileName, true);
			}

			// Raised after the field update, so GetState inside a handler returns the final state.
			if (StateCanged != null)
			{
				StateCanged(this, new ProgressStateEventArgs(_progressState));
			}
		}

		/// <summary>
		/// 現在のDaF読込み処理の進行状況を返します。
		/// </summary>
		/// <returns>現在の読込み進行状況を示す <see cref="ProgressState"/> を返します。</returns>
		public ProgressState GetState()
		{
			return _progressState;
		}

		/// <summary>
		/// DaF読込み処理をキャンセルします。
		/// </summary>
		/// <remarks>現在は未実装です。</remarks>
		public void Abort()
		{
			throw new Exception("The method or operation is not implemented.");
		}
	}
}
