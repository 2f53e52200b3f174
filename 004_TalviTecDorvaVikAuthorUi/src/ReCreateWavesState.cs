/*
 * Tracks one wave re-creation run on an IAuthorMgr and reports it as a ProgressState. The
 * constructor sets an unfinished state and subscribes to ReCreateWavesCompleted, so it must run
 * before the manager raises that event. On completion, the handler unsubscribes, sorts the outcome
 * by error type and raises StateCanged once. An MdApplicationException gets its message formatted
 * into EX_DAF_OPEN_STATE, an MdSystemException is replaced by a fixed narration message, any other
 * error passes through, and no error gives a completed state.
 */
using System;
using System.ComponentModel;
using TalviTec.DorvaVik.Author.Ui.Logics;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.Author.Ui
{
    /// <summary>
    /// WAVファイルの再生成処理状態表示クラス
    /// </summary>
    public class ReCreateWavesState : IProcessState
    {
        /// <summary>
        /// 本文作成情報
        /// </summary>
        private readonly IAuthorMgr _authorMgr;
        /// <summary>
        /// プロセスの状態
        /// </summary>
        private ProgressState _progressState;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="authorMgr">本文作成情報</param>
        public ReCreateWavesState(IAuthorMgr authorMgr)
        {
            _authorMgr = authorMgr;
            
            // プロセスの状態
            const string M_DETAIL_MESSAGE = "";
            // The state is not completed and has an empty detail until the completion event
            // arrives.
            this._progressState = new ProgressState(CommonUiResource.MSG_CREATE_WAVE_STATE, M_DETAIL_MESSAGE, false);

            // 声つけ情報の処理の終了イベントを登録
            this._authorMgr.ReCreateWavesCompleted += new AsyncCompletedEventHandler(this.AuthorMgr_ReCreateWavesCompleted);
        }


        /// <summary>
        /// 再処理完了時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AuthorMgr_ReCreateWavesCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // 声つけ情報の再処理の終了イベントを解除
            this._authorMgr.ReCreateWavesCompleted -= new AsyncCompletedEventHandler(this.AuthorMgr_ReCreateWavesCompleted);
            
            // 処理終了   
            if (e.Error is MdApplicationException)
            {
                // The original message becomes the argument of EX_DAF_OPEN_STATE, and the original
                // error is passed along with the new exception.
                this._progressState = new ProgressState(new MdApplicationException(string.Format(CommonUiResource.EX_DAF_OPEN_STATE, e.Error.Message), e.Error));
            }
            else if (e.Error is MdSystemException)
            {
                // The system exception's own message is not shown. The text is
                // EX_PROJECT_OPEN_STATE formatted with MSG_EX_NOT_SUPPORT_NARRATION, and the error
                // is only passed along.
                this._progressState = new ProgressState(new MdApplicationException(string.Format(CommonUiResource.EX_PROJECT_OPEN_STATE, CommonUiResource.MSG_EX_NOT_SUPPORT_NARRATION), e.Error));
            }
            else if (e.Error != null)
            {
                // Errors of any other type go unchanged to ProgressState's error constructor.
                this._progressState = new ProgressState(e.Error);
            }
            else
            {
                const string M_DETAIL_MESSAGE = "";
                // With no error, the state is marked completed. e.Cancelled is not examined, so a
                // cancelled run without an error also lands here.
                _progressState = new ProgressState(CommonUiResource.MSG_DAF_OPEN_STATE, M_DETAIL_MESSAGE, true);
            }
                
            // プロセス終了したイベントをイベントの通知
            if (this.StateCanged != null)
            {
                // Because the handler has already unsubscribed, this fires at most once per
                // instance.
                this.StateCanged(this, new ProgressStateEventArgs(this._progressState));
            }
        }


        #region IProcessState メンバ

        /// <summary>
        /// プロセスの状態
        /// </summary>
        /// <returns>プロセスの状態</returns>
        public ProgressState GetState()
        {
            // Until completion this returns the initial unfinished state.
            return this._progressState;
        }

        /// <summary>
        /// 処理を中断する
        /// </summary>
        public void Abort()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// 状態が変化したイベント
        /// </summary>
        public event ProgressStateChangedEventHandler StateCanged;

        /// <summary>
        /// 中止時カスタムイベント
        /// </summary>
        public event AbortEventHandler ProcessAbort;
        

        #endregion
    }
}
