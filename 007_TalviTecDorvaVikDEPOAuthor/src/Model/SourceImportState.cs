/*
 * Reports the progress of importing a file through SourceImportDialog as an IProcessState. The
 * constructor stores a pending state naming the file and subscribes to the dialog's
 * GetMediaInfoCompleted. The handler runs once, unsubscribes, replaces the state with an error or
 * success state and raises StateCanged if anyone listens. The state is replaced even without
 * listeners, so GetState reflects the outcome either way.
 */
using System;
using System.ComponentModel;
using TalviTec.DorvaVik.Author.Ui;
using TalviTec.DorvaVik.Author.Ui.Logics;
using TalviTec.DorvaVik.DEPOAuthor.View;
using TalviTec.DorvaVik.Framework;
using Resources = TalviTec.DorvaVik.DEPOAuthor.Properties.Resources;

namespace TalviTec.DorvaVik.DEPOAuthor.Model
{
    /// <summary>
    /// ファイル取り込み状態のクラスです。
    /// </summary>
    public class SourceImportState : IProcessState
    {
        /// <summary>状態変更ハンドラ</summary>
        public event ProgressStateChangedEventHandler StateCanged;

        /// <summary>中断ハンドラ（中断不可能）</summary>
        public event AbortEventHandler ProcessAbort;

        /// <summary>近終状態</summary>
        private ProgressState _progressState;

        /// <summary>ファイル取り込みダイアログ</summary>
        private readonly SourceImportDialog _dialog;

        /// <summary>
        /// SourceImportStateクラスのコンストラクタ
        /// </summary>
        /// <param name="dialog">ファイル取り込みダイアログ</param>
        /// <param name="file">ファイル</param>
        public SourceImportState(SourceImportDialog dialog, string file)
        {
            _dialog = dialog;
            //　メッセージをセットする。
            _progressState = new ProgressState(Resources.MSG_SOURCE_IMPORT_STATE, file, false);
            // The handler is attached to GetMediaInfoCompleted, not to an InitializeCompleted
            // event, despite its name.
            _dialog.GetMediaInfoCompleted += _dialog_InitializeCompleted;
        }

        /// <summary>
        ///     ファイル取り込みダイアログからの返答を受け取る。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">返答</param>
        private void _dialog_InitializeCompleted(object sender, AsyncCompletedEventArgs e)
        {
            _dialog.GetMediaInfoCompleted -= _dialog_InitializeCompleted;
            // An MdApplicationException is wrapped in a new one with the same message and the
            // original as inner exception; any other error is passed through as is.
            if (e.Error is MdApplicationException)
            {
                //例外を置き換える。
                _progressState = new ProgressState(new MdApplicationException(e.Error.Message, e.Error));
            }
            else if (e.Error != null)
            {
                _progressState = new ProgressState(e.Error);
            }
            else
            {
                // Success carries empty texts and the flag true, where the pending state had
                // false.
                _progressState = new ProgressState("", "", true);
            }

            if (StateCanged != null)
            {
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
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
