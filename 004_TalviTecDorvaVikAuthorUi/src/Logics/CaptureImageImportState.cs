/*
 * Follows a capture-image import that runs on a project's VoiceImageData and presents it as a
 * ProgressState whose detail line is the title of a CaptureInfo. The constructor shows the first
 * item's title and subscribes to both the progress and the completion events. Each progress event
 * moves the index forward, records any failure as a URL and exception pair, and raises
 * StateCanged. On completion, both handlers are removed and the final state is either completed,
 * showing the last title, or an MdApplicationException whose message combines the overall error or
 * cancellation with one line for each failed file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.Author.Ui.Logics
{
    /// <summary>
    /// 画面イメージ取込み処理状態表示クラス
    /// </summary>
    public class CaptureImageImportState : IProcessState
    {
        #region メンバ変数

        /// <summary>
        /// 取込み情報
        /// </summary>
        private readonly CaptureInfo[] _captureInfo;

        /// <summary>
        /// 例外の発生したファイル
        /// </summary>
        private readonly List<string> _exceptionFiles;

        /// <summary>
        /// 例外
        /// </summary>
        private readonly List<Exception> _exceptions;

        /// <summary>
        /// プロジェクトファイル
        /// </summary>
        private readonly IVideoProject _project;

        /// <summary>
        /// 現在の取込みファイルの位置
        /// </summary>
        private int _currentFileIndex = 0;

        /// <summary>
        /// プロセスの状態
        /// </summary>
        private ProgressState _progressState = null;

        #endregion

        #region プロパティ

        /// <summary>
        /// 最終ファイル名取得
        /// </summary>
        /// <returns>最終ファイル名</returns>
        private String GetLastFileTitle
        {
            get
            {
                // Needs a non-empty array. With three items this reads index 2.
                return this._captureInfo[this._captureInfo.Length - 1].Title;
            }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="project">プロジェクトファイル</param>
        /// <param name="fileData">取込み情報</param>
        public CaptureImageImportState(IVideoProject project, CaptureInfo[] fileData)
        {
            _project = project;
            _captureInfo = fileData;
            _exceptions = new List<Exception>();
            _exceptionFiles = new List<string>();
            _currentFileIndex = 0;
            // fileData must hold at least one element, or the index 0 read fails before any event
            // is subscribed.
            this._progressState = this.GetProgressState(fileData[this._currentFileIndex].Title, false);

            // 画面イメージ取込み処理の進捗イベントを登録
            this._project.VoiceImageData.CaptureImageImportProgressChanged += new
                CaptureImageImportProgressChangedEventHandler(this.VoiceImageData_CaptureImageImportProgressChanged);
            // 画面イメージ取込み処理の終了イベントを登録
            this._project.VoiceImageData.CaptureImageImportCompleted += new AsyncCompletedEventHandler
                (this.VoiceImageData_CaptureImageImportCompleted);
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 次スライド名取得
        /// </summary>
        /// <returns>次スライド名</returns>
        private String GetNextSlideTitle()
        {
            // The index moves forward before it is read, so the first progress event moves the
            // detail from item 0 to item 1. The detail names the item after the one that just
            // reported.
            this._currentFileIndex++;

            // Once the index runs past the end, the title stays on the last item. With 3 items,
            // the third progress event sets the index to 3, which fails this test and falls back
            // to index 2.
            if (this._captureInfo.Length > this._currentFileIndex)
            {
                return this._captureInfo[this._currentFileIndex].Title;
            }

            return this.GetLastFileTitle;
        }

        /// <summary>
        /// プロセスの状態を取得する
        /// </summary>
        /// <returns>プロセスの状態</returns>
        private ProgressState GetProgressState(String detailMessage, Boolean isCompleted)
        {
            // Every non-error state uses MSG_CAPTURE_IMPORT_STATE; only the detail text and the
            // completed flag change.
            return new ProgressState(
                CommonUiResource.MSG_CAPTURE_IMPORT_STATE, detailMessage, isCompleted);
        }

        /// <summary>
        /// 状態変更通知
        /// </summary>
        private void OnStateChanged()
        {
            // If nothing is subscribed, the state is still updated but no notification is raised.
            if (StateCanged != null)
            {
                // 状態変更イベントを通知する
                StateCanged(this, new ProgressStateEventArgs(this._progressState));
            }
        }
        #endregion

        #region IProcessState メンバ

        /// <summary>
        /// プロセスの状態
        /// </summary>
        /// <returns>プロセスの状態</returns>
        public ProgressState GetState()
        {
            // Before any event arrives, this returns the state showing the first item's title.
            return this._progressState;
        }

        /// <summary>
        /// 処理を中断する
        /// </summary>
        public void Abort()
        {
        }

        /// <summary>
        /// 状態が変化したイベント
        /// </summary>
        public event ProgressStateChangedEventHandler StateCanged;

        #endregion

        #region イベントハンドラ

        /// <summary>
        /// 画面イメージ取込み処理の進捗
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void VoiceImageData_CaptureImageImportProgressChanged(
            object sender, CaptureImageImportProgressChangedEventArgs e)
        {
            // 次のスライド名で状態を更新
            this._progressState = this.GetProgressState(
                this.GetNextSlideTitle(), false);

            // A failure is recorded by the item's Url, not its Title. Both lists grow together, so
            // index i in one matches index i in the other.
            if (e.Exception != null)
            {
                _exceptionFiles.Add(e.CaptInfo.Url);
                _exceptions.Add(e.Exception);
            }

            // The notification is raised after every progress event, whether or not that item
            // failed.
            this.OnStateChanged();
        }

        /// <summary>
        /// 画面イメージ取込み処理の終了時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void VoiceImageData_CaptureImageImportCompleted(
            object sender, AsyncCompletedEventArgs e)
        {
            // 終了イベントのハンドラを解除
            this._project.VoiceImageData.CaptureImageImportCompleted -=
                new AsyncCompletedEventHandler(this.VoiceImageData_CaptureImageImportCompleted);
            // 進捗イベントのハンドラを解除
            this._project.VoiceImageData.CaptureImageImportProgressChanged -=
                new CaptureImageImportProgressChangedEventHandler(this.VoiceImageData_CaptureImageImportProgressChanged);

            // With no recorded failures, no overall error and no cancellation the final state is
            // completed and shows the last title.
            if (_exceptions.Count == 0 && e.Error == null && !e.Cancelled)
            {
                // Success needs all three conditions: no per-file failure, no overall error and no
                // cancellation.
                this._progressState = this.GetProgressState(this.GetLastFileTitle, true);
            }
            else
            {
                string message = string.Empty;
                // An overall error takes precedence, and at most one of error or cancellation text
                // is added.
                if (e.Error != null)
                {
                    message += e.Error.Message + System.Environment.NewLine;
                }
                else if (e.Cancelled)
                {
                    // The cancellation text is the default message of a new
                    // OperationCanceledException, so its wording comes from the runtime.
                    message += new OperationCanceledException().Message + System.Environment.NewLine;
                }
                // For example, with no overall error, no cancellation and two failed files, the
                // message is two formatted lines, each ending in a newline.
                for (int index = 0; index < _exceptions.Count; index++)
                {
                    string fileName = this._exceptionFiles[index];
                    string exMessage = this._exceptions[index].Message;

                    // The file URL and the exception message are the two format arguments of
                    // EX_CAPTURE_IMPORT_STATE.
                    message += string.Format(CommonUiResource.EX_CAPTURE_IMPORT_STATE,
                        fileName, exMessage);
                    message += System.Environment.NewLine;
                }

                // Only the combined text is kept; the per-file exception objects are not attached
                // to the new exception.
                this._progressState = new ProgressState(
                    new MdApplicationException(message));
                
            }

            // This is the last notification; no further events reach this instance because both
            // handlers were removed above.
            this.OnStateChanged();
        }
        #endregion

        #region IProcessState メンバ
        /// <summary>
        /// 中止時カスタムイベント
        /// </summary>
        public event AbortEventHandler ProcessAbort;
        #endregion
    }
}
