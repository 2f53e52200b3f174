/*
 * Reports the progress of opening the narration settings dialog as an IProcessState. The
 * constructor stores a pending state with the opening message and subscribes to the dialog's
 * InitializeCompleted. The handler runs once, turns the event's result into a new ProgressState
 * and raises StateCanged with it. GetState returns the current state, and Abort does nothing.
 */
using System.ComponentModel;
using TalviTec.DorvaVik.Author.Ui;
using TalviTec.DorvaVik.Author.Ui.Logics;
using TalviTec.DorvaVik.DEPOAuthor.View;
using TalviTec.DorvaVik.Framework;
using Resources = TalviTec.DorvaVik.DEPOAuthor.Properties.Resources;

namespace TalviTec.DorvaVik.DEPOAuthor.Model
{
    /// <summary>
    /// 音声読み上げ設定ダイアログを開くときの状態です。
    /// </summary>
    public class NarrationSettingOpenState : IProcessState
    {
        /// <summary>状態変更ハンドラ</summary>
        public event ProgressStateChangedEventHandler StateCanged;
        
        /// <summary>中断ハンドラ（中断不可能）</summary>
        public event AbortEventHandler ProcessAbort;

        /// <summary>近終状態</summary>
        private ProgressState _progressState;

        /// <summary>音声読み上げ設定ダイアログ</summary>
        private readonly NarrationSettingDialog _dialog;

        /// <summary>
        ///     音声読み上げ設定ダイアログを開くときの状態を生成する。
        /// </summary>
        /// <param name="dialog">音声読み上げ設定ダイアログ</param>
        public NarrationSettingOpenState(NarrationSettingDialog dialog)
        {
            _dialog = dialog;
            // GetState returns this pending state, with its false flag, until the dialog reports
            // completion.
            _progressState = new ProgressState(Resources.MSG_NARRATION_OPEN_STATE, "", false);
            _dialog.InitializeCompleted += _dialog_InitializeCompleted;
        }

        /// <summary>
        ///     音声読み上げ設定ダイアログからの返答を受け取る。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">返答</param>
        private void _dialog_InitializeCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Unsubscribing first makes the handler run at most once and drops the dialog's
            // reference to this object.
            _dialog.InitializeCompleted -= _dialog_InitializeCompleted;

            // The new state is built only when a listener is attached; with none, GetState keeps
            // returning the pending state.
            if (StateCanged != null)
            {
                // Any error, of either exception type, becomes an error state wrapping that
                // exception.
                if (e.Error is MdApplicationException)
                {
                    _progressState = new ProgressState(e.Error);
                }
                else if (e.Error != null)
                {
                    _progressState = new ProgressState(e.Error);
                }
                else
                {
                    // Success carries empty texts and the flag true.
                    _progressState = new ProgressState("", "", true);
                }
                StateCanged(this, new ProgressStateEventArgs(_progressState));
            }
        }

        /// <summary>
        ///     進捗状態を取得する。
        /// </summary>
        /// <returns>進捗状態</returns>
        public ProgressState GetState()
        {
            return _progressState;
        }

        /// <summary>
        ///    中断要求を行う。（中断不可能）
        /// </summary>
        public void Abort()
        {
            //中断処理はしない。
        }
    }
}
