/*
 * Tracks one asynchronous WAV export by subscribing to the manager's completion event, turning the
 * outcome into a ProgressState and announcing it through StateCanged. The starting state is
 * incomplete at progress 0, and only the completion handler replaces it, so a caller polling
 * GetState sees either that state or the final one.
 */
using System;

using TalviTec.DorvaVik.Author.ProjectManager;
using System.ComponentModel;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.Author.Ui.Logics
{
    /// <summary>
    /// WAV書出し処理の進行状況を示すクラスです。
    /// </summary>
    public class CreateWaveState : IProcessState
    {
        /// <summary>
        /// ステータスが変化した時に発生します。
        /// </summary>
        public event ProgressStateChangedEventHandler StateCanged;

        /// <summary>
        /// 処理が中止された時に発生します。
        /// </summary>
        public event AbortEventHandler ProcessAbort;

        private readonly IAuthorMgr _authorMgr;
        private ProgressState _progressState;

        /// <summary>
        /// <see cref="CreateWaveState"/>クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="authorMgr">ツール操作管理</param>
        public CreateWaveState(IAuthorMgr authorMgr)
        {
            _authorMgr = authorMgr;
            // No detail text and isCompleted false, which the ProgressState constructor turns into
            // progress 0.
            _progressState = new ProgressState(CommonUiResource.MSG_CREATE_WAVE_STATE, "", false);

            // The subscription is made here, so the instance has to exist before the export
            // completes or the completion is not seen.
            _authorMgr.CreateWaveCompleted += new AsyncCompletedEventHandler(this.AuthorMgr_CreateWaveCompleted);
        }

        /// <summary>
        /// WAV書出しが完了した時の処理です。
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="e">イベントデータ</param>
        private void AuthorMgr_CreateWaveCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Detaching first means a later completion raised on the same manager leaves this
            // instance's final state unchanged.
            _authorMgr.CreateWaveCompleted -= new AsyncCompletedEventHandler(AuthorMgr_CreateWaveCompleted);

            // Application exceptions are rewrapped with the same message and the original as inner
            // exception; any other error is stored as is; no error gives a completed state at
            // progress 100.
            if (e.Error is MdApplicationException)
            {
                _progressState = new ProgressState(new MdApplicationException(e.Error.Message, e.Error));
            }
            else if (e.Error != null)
            {
                _progressState = new ProgressState(e.Error);
            }
            else
            {
                _progressState = new ProgressState(CommonUiResource.MSG_CREATE_WAVE_STATE, "", true);
            }

            // Listeners are told only after the field is replaced, so GetState called from a
            // handler returns the new state.
            if (StateCanged != null)
            {
                StateCanged(this, new ProgressStateEventArgs(_progressState));
            }
        }

        /// <summary>
        /// 現在の状態を返します。
        /// </summary>
        /// <returns>現在の状態を示す <see cref="ProgressState"/> が返ります。</returns>
        public ProgressState GetState()
        {
            return _progressState;
        }

		/// <summary>
		/// WAV書出し処理をキャンセルします。
		/// </summary>
		/// <remarks>現在は未実装です。</remarks>
		public void Abort()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
