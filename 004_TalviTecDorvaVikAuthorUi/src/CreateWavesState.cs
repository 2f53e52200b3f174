/*
 * Tracks one wave-creation run on an IAuthorMgr and reports it as a ProgressState. The constructor
 * stores an unfinished state and subscribes to CreateWavesCompleted, so an instance has to exist
 * before the manager raises that event, or its handler never runs. When the event arrives, the
 * handler unsubscribes, turns the outcome into a final state and raises StateCanged once. GetState
 * returns whichever state is current, the initial one until completion.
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
    /// WAVファイルの生成処理状態表示クラス
    /// </summary>
    public class CreateWavesState : IProcessState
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
        /// <param name="authorMgr">
        /// 本文作成情報
        /// </param>
        public CreateWavesState(IAuthorMgr authorMgr)
        {
            _authorMgr = authorMgr;
            
            // プロセスの状態
            const string M_DETAIL_MESSAGE = "";
            // The starting state is not completed and has an empty detail line; it is what
            // GetState returns until the completion event arrives.
            this._progressState = new ProgressState(CommonUiResource.MSG_CREATE_WAVE_STATE, M_DETAIL_MESSAGE, false);

            // 声つけ情報の処理の終了イベントを登録
            this._authorMgr.CreateWavesCompleted += new AsyncCompletedEventHandler(this.AuthorMgr_CreateWavesCompleted);
        }

        /// <summary>
        /// 処理完了時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AuthorMgr_CreateWavesCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // 声つけ情報の処理の終了イベントを解除
            this._authorMgr.CreateWavesCompleted -= new AsyncCompletedEventHandler(this.AuthorMgr_CreateWavesCompleted);
            
            // 処理終了   
            if (e.Error is MdApplicationException)
            {
                // An MdApplicationException is rewrapped in a new one that has the same message,
                // and the original error is passed along with it.
                this._progressState = new ProgressState(new MdApplicationException(e.Error.Message, e.Error));
            }
            else if (e.Error != null)
            {
                // Any other error goes unchanged to ProgressState's error constructor.
                this._progressState = new ProgressState(e.Error);
            }
            else
            {
                const string M_DETAIL_MESSAGE = "";
                // No error means a completed state. The handler does not look at e.Cancelled, so a
                // cancelled run that reports no error also ends here.
                _progressState = new ProgressState(CommonUiResource.MSG_DAF_OPEN_STATE, M_DETAIL_MESSAGE, true);
            }
                
            // プロセス終了したイベントをイベントの通知
            if (this.StateCanged != null)
            {
                // Because the handler unsubscribed first, this notification fires at most once per
                // instance. Listeners get the same state that GetState returns.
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
