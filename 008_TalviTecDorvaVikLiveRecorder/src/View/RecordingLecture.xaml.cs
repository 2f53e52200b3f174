/*
 * Runs a live lecture recording in a WPF window. The window wraps a RecordControl writing to the
 * given video file, shows slide thumbnails and a page control, and stores each page or pointer
 * command that the page control executes while recording into the project's sync data, stamped
 * with the current record time. Construction clears the project's recording dates and all existing
 * sync commands, then hooks up recorder, canvas and page events. Closing writes start, end and
 * duration back to the project and disposes the recorder and page control. One button toggles
 * between start and pause, and stop asks for confirmation, optionally runs encoding in a progress
 * dialog, then closes. A 20 ms timer animates the effect row's height while auto-hide is on,
 * following the nowState field that mouse enter and leave set.
 */
namespace TalviTec.DorvaVik.LiveRecorder.View
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    using TalviTec.DorvaVik.Author.ProjectDataManager;
    using TalviTec.DorvaVik.Author.Ui;
    using TalviTec.DorvaVik.Author.Ui.Logics;
    using TalviTec.DorvaVik.Author.UiHelper;
    using TalviTec.DorvaVik.AuthorCommon.View;
    using TalviTec.DorvaVik.LiveRecorder.Model;
    using TalviTec.DorvaVik.LiveRecorder.ViewModel;
    using TalviTec.DorvaVik.Framework;

    /// <summary>
    /// RecordingLecture.xaml の相互作用ロジック
    /// </summary>
    public partial class RecordingLecture : Window
    {
        #region 定数宣言
        /// <summary>
        /// 仮時間
        /// </summary>
        private const int DUMMY_PLAYER_TIME = 0;

        /// <summary>
        /// 仮コマンドID
        /// </summary>
        private const int DUMMY_COMMAND_ID = -1;

        /// <summary>
        /// PanelControleMainの最低高さ
        /// </summary>
        private const int PANELCONTROLEMAIN_BASE_HEIGHT_MIN = 2;

        /// <summary>
        /// 効果領域変更の増分
        /// </summary>
        private const int PANELCONTROLEMAIN_INCREMENT = 4;

        /// <summary>
        /// タイトルの文字数最大値
        /// </summary>
        private const int TITLE_MAX_SIZE = 25;

        /// <summary>
        /// 頭つまり文字列
        /// </summary>
        private const string ADD_STRING = "";
        #endregion

        #region フィールド
        /// <summary>
        /// コマンドプロセッサ
        /// </summary>
        private readonly IUiCommandProcessor _commandProcessor;

        /// <summary>
        /// プロジェクトデータ
        /// </summary>
        private readonly ILiveProject _project;

        /// <summary>
        /// 録画データ
        /// </summary>
        private readonly RecordControl _recordControl;

        /// <summary>
        /// 録画された動画ファイル
        /// </summary>
        private readonly string _videofile;

        /// <summary>
        /// 領域変更用タイマー
        /// </summary>
        private readonly DispatcherTimer disTimer;

        /// <summary>
        /// 効果領域の高さ
        /// </summary>
        private int EfectAreaSize = 210;
        
        /// <summary>
        /// Canvas日状態
        /// </summary>
        private enum CanvasState
        {
            /// <summary>
            /// 表示状態
            /// </summary>
            Show = 0,

            /// <summary>
            /// 表示変更中
            /// </summary>
            Showing = 1,
            
            /// <summary>
            /// 非表示変更中
            /// </summary>
            Hidding = 2,

            /// <summary>
            /// 非表示状態
            /// </summary>
            Hide = 3,
            
        }

        /// <summary>
        /// 録画開始可能かフラグ
        /// </summary>
        private bool _isRecordStarting;

        /// <summary>
        /// 効果領域表示中フラグ
        /// </summary>
        private bool nowEfect;

        /// <summary>
        /// 現在のCanvasの状態
        /// </summary>
        private CanvasState nowState;

        #endregion

        #region コマンド定義

        /// <summary>
        /// 録画開始の RoutedCommand
        /// </summary>
        public static readonly RoutedCommand RecordingStartCommand = new RoutedCommand();

        /// <summary>
        /// 録画停止の RoutedCommand
        /// </summary>
        public static readonly RoutedCommand RecordingStopCommand = new RoutedCommand();

        /// <summary>
        /// 次頁の RoutedCommand
        /// </summary>
        public static readonly RoutedCommand PageNextCommand = new RoutedCommand();

        /// <summary>
        /// 前頁の RoutedCommand
        /// </summary>
        public static readonly RoutedCommand PagePrevCommand = new RoutedCommand();

        /// <summary>
        /// ポインター色変更の RoutedCommand
        /// </summary>
        public static readonly RoutedCommand PointerNextCommand = new RoutedCommand();

        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RecordingLecture()
        {
            // Only builds the XAML tree. The project, command processor, recorder and timer fields
            // stay unset, and no recorder or canvas events are subscribed.
            this.InitializeComponent();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="project">project</param>
        /// <param name="commandProcessor">commandProcessor</param>
        /// <param name="videoFile">videoFile</param>
        public RecordingLecture(
            ILiveProject project,
            IUiCommandProcessor commandProcessor,
            string videoFile)
        {
            // This must run first, because every later step touches named controls such as
            // pageCtl, TCanvas and the checkboxes.
            this.InitializeComponent();

            // The window opens with the effect row fully shown. Only EfectStart moves the state to
            // Showing or Hidding, and the tick moves it on to Show or Hide.
            this.nowState = CanvasState.Show;
            this.disTimer = new DispatcherTimer(DispatcherPriority.Normal);
            // At 20 ms per tick and 4 pixels per step, growing the row from 2 to 210 takes (210 -
            // 2) / 4 = 52 ticks, about 1.04 s.
            this.disTimer.Interval = new TimeSpan(0, 0, 0, 0, 20);
            this.disTimer.Tick += this.disTimer_Tick;

            this._project = project;
            this._commandProcessor = commandProcessor;
            // While this flag is true, pageCtl_SyncCommandExecuting stores commands even though
            // the recorder still reports Init. RecordStart sets it only around playing the first
            // page.
            this._isRecordStarting = false;

            this._videofile = videoFile;
            // If RecordControl construction throws, the finally block still clears the recording
            // dates and deletes all sync commands. The exception then propagates and no window is
            // returned.
            try
            {
                CaptureSettingsViewModel cv = new CaptureSettingsViewModel();
                // The encode-mode setting is read from a fresh CaptureSettingsViewModel.
                // RecordStop reads it again in the same way to decide whether to run encoding.
                this._recordControl = new RecordControl(videoFile, cv.IsCaptureEncodeMode);
            }
            finally
            {
                // 開始日時/終了日時/録画時間クリア
                this._project.RecordingDateTime = null;

                // syncCommand初期化
                var cmd = new DeleteAllSyncCommandUiCommand(this._project);
                // Failures of this MdApplicationException type only show a message box, so
                // construction continues with whatever sync commands remain.
                this.DoCommandWithMessage(cmd);
            }

            // プレゼン設定
            this.SetupPresentationDialog();

            // event
            this._recordControl.RecordTimeChanged += this.recordControl_RecordTimeChanged;
            // The three recorder handlers are detached again in Window_Closing just before the
            // recorder is disposed.
            this._recordControl.RecordStatusChanged += this.recordControl_RecordStatusChanged;
            this._recordControl.Error += this.recordControl_Error;
            TCanvas.ChangeImage += this.ChangeImage;
            this.pageCtl.SyncCommandExecuting += this.pageCtl_SyncCommandExecuting;

            // アクセスキー
            this.SetAccessKey();
        }

        #endregion

        #region 独自処理
        /// <summary>
        /// アクセスキー設定
        /// </summary>
        private void SetAccessKey()
        {
            // Each checkbox's current Content is converted to text and the hotkey label is
            // appended. A null Content would throw here.
            this.chkAutoHide.Content = this.chkAutoHide.Content.ToString() + Properties.Resources.LABEL_HOTKEY_H;
            this.chkDispThumb.Content = this.chkDispThumb.Content.ToString() + Properties.Resources.LABEL_HOTKEY_T;
        }

        /// <summary>
        /// Presentation画面の初期設定
        /// </summary>
        private void SetupPresentationDialog()
        {
            // 録画中は非表示にする。
            this.imgRecording.Visibility = Visibility.Hidden;

            // ページ動画処理
            this.pageCtl.SyncData = this._project.SyncData;
            this.pageCtl.IsEditMode = true;

            // サムネイル表示
            this.TCanvas.SetPageControl(this.pageCtl);
            // The thumbnails start with every page in order. This matches the "all slides" entry
            // that Loaded selects at index 0 of the slide combo.
            this.TCanvas.SetThumbnailData(
                this._project.SyncData.GetPagesSortedByOrder());

            // スライドファイル名コンボボックスの設定
            this.SetComboBoxSlideFiles();

            // ポインター色コンボボックスの設定
            this.SetComboBoxPointerColor();
        }

        /// <summary>
        /// コントローラーが表示するファイル変更
        /// </summary>
        /// <param name="page">ページ</param>
        private void ChangeImage(ISyncPage page)
        {
            // コマンドを作る。
            ISyncCommand syncCommand = new PageCommand(DUMMY_COMMAND_ID, page.PageId, DUMMY_PLAYER_TIME);
            // The placeholder time 0 is replaced by RenewSyncCommand only if the command reaches
            // pageCtl_SyncCommandExecuting during recording. The command id -1 is copied there
            // unchanged.
            this.PlayCommand(syncCommand, page);
        }

        /// <summary>
        /// SyncCommandExecutingイベントのイベントハンドラ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void pageCtl_SyncCommandExecuting(object sender, SyncCommandExecutingEventArgs e)
        {
            // 録画中(正確には録画中または録画開始を行っている最中)のみ処理する。
            if (this._recordControl.GetStatus() == LiveRecorderUtility.RecordStatus.Record
                || this._isRecordStarting == true)
            {
                // The record time is read when the page control raises the event, not when the
                // command was built. Commands built with a placeholder or earlier time are
                // therefore stored at the moment they actually run.
                long recordTime = this._recordControl.GetRecordTime();
                ISyncCommand sc = this.RenewSyncCommand(e.SyncCommand, recordTime);

                // In Init or any non-Record status, unless a start is in progress, executed
                // commands are shown but never added to the project.
                var cmd = new AddSyncCommandUiCommand(this._project, sc);
                this.DoCommandWithSyncCommandMessage(cmd);
            }
        }

        /// <summary>
        /// プレゼン効果領域の開始
        /// </summary>
        /// <param name="isEnter">TRUEなら表示フラグ</param>
        private void EfectStart(bool isEnter)
        {
            // 表示エリア変更中なら終了
            if (this.nowEfect)
            {
                // While an animation is already running, only the direction changes. The running
                // timer picks up the new nowState on its next tick and moves toward the new target
                // from the current height.
                if (isEnter)
                {
                    this.nowState = CanvasState.Showing;
                    return;
                }
                else
                {
                    this.nowState = CanvasState.Hidding;
                    return;
                }
            }

            // 効果開始
            this.nowEfect = true;
            // On this first call the isEnter argument is not applied. nowState keeps its previous
            // value (Show after construction), so the row only starts moving once a later enter or
            // leave sets Showing or Hidding. The timer keeps running after Show or Hide is
            // reached, ticking without effect, until chkAutoHide_Unchecked stops it and clears
            // nowEfect.
            this.disTimer.Start();
        }

        /// <summary>
        /// 前頁へ戻る
        /// </summary>
        private void PagePrev()
        {
            // Index 0 is the "all slides" entry. Once loaded, a change in selection makes
            // cmbSlide_SelectionChanged show every page's thumbnail before the page moves.
            this.cmbSlide.SelectedIndex = 0;
            this.pageCtl.Prev();
        }

        /// <summary>
        /// 次頁へ進む
        /// </summary>
        private void PageNext()
        {
            // Same reset as in PagePrev, so thumbnails of all slides are listed before advancing.
            this.cmbSlide.SelectedIndex = 0;
            this.pageCtl.Next();
        }

        /// <summary>
        /// ポインターの色をローテーション
        /// </summary>
        private void PointerColorNext()
        {
            // The colour rotates Blue to Green to Red and back to Blue. It is changed only through
            // the combo index, and cmbColor_SelectionChanged then applies the new colour to
            // pageCtl. Any other colour throws ArgumentException.
            switch (this.pageCtl.PointerColor)
            {
                case PointerColor.Blue:
                    this.cmbColor.SelectedIndex = 1;
                    break;
                case PointerColor.Green:
                    this.cmbColor.SelectedIndex = 2;
                    break;
                case PointerColor.Red:
                    this.cmbColor.SelectedIndex = 0;
                    break;
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// 録画開始または停止
        /// </summary>
        private void RecordStart()
        {
            // The status is read once and used both for the first-page step and for the
            // start-or-pause choice. Example: Init plays the first page and then starts; Record
            // pauses; any other status starts again.
            var rStatus = this._recordControl.GetStatus();
            if (rStatus == LiveRecorderUtility.RecordStatus.Init)
            {
                // 最初のページコマンドを再生する。
                var page = (this.pageCtl.CurrentPage != null) ? this.pageCtl.CurrentPage :
                        (this._project.SyncData.Pages.Length > 0) ? this._project.SyncData.Pages[0] : null;
                if (page != null)
                {
                    // コマンドを作る。
                    long position = this._recordControl.GetRecordTime();
                    // The position comes from the recorder before Start is called. A command
                    // reaching pageCtl_SyncCommandExecuting is stamped again with the time read
                    // there.
                    IPageCommand command = new PageCommand(DUMMY_COMMAND_ID, page.PageId, position);

                    // コマンドを再生する。
                    this._isRecordStarting = true;
                    // The flag is raised around playback so this opening page command is stored
                    // even though the recorder is still in Init status.
                    this.PlayCommand(command, page);
                    this._isRecordStarting = false;
                }
            }

            // 録画をスタートする。
            var exc = null as Exception;
            try
            {
                // Any status other than Record, including a paused state, calls Start. Only Record
                // calls Pause, which makes the one button a toggle.
                if (rStatus != LiveRecorderUtility.RecordStatus.Record)
                {
                    this._recordControl.Start();
                }
                else
                {
                    this._recordControl.Pause();
                }
            }
            catch (MdApplicationException ex)
            {
                exc = ex;
            }
            if (exc != null)
            {
                // A failed start or pause is reported and the window closes. Window_Closing still
                // runs, so the recording dates are written and the recorder is disposed.
                MessageBox.Show(exc.Message, Properties.Resources.TITLE_MAIN, MessageBoxButton.OK, MessageBoxImage.Error);
                this.Close();
            }

            return;
        }

        /// <summary>
        /// 録画停止
        /// </summary>
        private void RecordStop()
        {
            MessageBoxResult r =
                MessageBox.Show(Properties.Resources.MSG_PRESENTATION_WINDOW_CONFIRMATION_STOP, Properties.Resources.TITLE_MAIN, MessageBoxButton.YesNo, MessageBoxImage.Information);
            // Choosing No leaves the recording and the window untouched.
            if (r == MessageBoxResult.Yes)
            {
                // 録画を停止する。
                if (this._recordControl.GetStatus() != LiveRecorderUtility.RecordStatus.Init)
                {
                    this._recordControl.Stop();

                    CaptureSettingsViewModel cv = new CaptureSettingsViewModel();
                    if (cv.IsCaptureEncodeMode)
                    {
                        // 表示ダイアログの設定
                        var state = new CaptureEncodeState(_recordControl, _videofile);
                        var command = new LiveEncodeCommand(_recordControl);
                        // This is reached only after Stop, and only when the capture-encode
                        // setting is on at this moment.
                        this.SetEncodeDialog(state, command);
                    }
                }

                this.Close();
            }
        }

        /// <summary>
        /// ダイアログ表示
        /// </summary>
        /// <param name="state">state</param>
        /// <param name="command">command</param>
        private void SetEncodeDialog(IProcessState state, IUiCommand command)
        {
            // The encode command is started before the dialog opens, and the dialog then displays
            // progress through the given state object.
            this.DoCommand(command);

            Window dialog = new ProcessStatusDisplayDialog(state, Properties.Resources.TITLE_MAIN, true, true, true, null);
            dialog.Owner = this;
            dialog.ShowDialog();

            // Only an explicit false result counts as a cancel and clears all sync commands. A
            // null result keeps them.
            if (dialog.DialogResult == false)
            {
                // キャンセルした場合は、syncCommand初期化
                var cmd = new DeleteAllSyncCommandUiCommand(this._project);
                this.DoCommand(cmd);
            }
        }

        /// <summary>
        /// キャンバスサイズをエリアサイズから現在のエリアサイズ取得し、資料領域を再設定
        /// </summary>
        private void UpdateCanvasSize()
        {
            // 資料領域を再指定
            if (this.chkAutoHide.IsChecked == true)
            {
                // 効果領域自動表示ならウインドウサイズ
                this.ImageGridRow.Height = new GridLength(this.ActualHeight);
            }
            else if (this.chkDispThumb.IsChecked == false)
            {
                // 表示領域非表示
                this.ImageGridRow.Height = new GridLength(this.ActualHeight - 50);
            }
            else
            {
                // ウインドウサイズから効果領域のサイズを引いた分を設定
                this.ImageGridRow.Height = new GridLength(
                    this.ActualHeight - 210);
            }
        }
        #endregion

        #region コマンドハンドラ

        /// <summary>
        /// 録画開始のコマンドハンドラ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void RecordStart(object sender, RoutedEventArgs e)
        {
            // Each RoutedCommand handler here forwards to the same private method as the matching
            // button click, so a key gesture and a click behave identically.
            this.RecordStart();
        }

        /// <summary>
        /// 録画停止のコマンドハンドラ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void RecordStop(object sender, RoutedEventArgs e)
        {
            this.RecordStop();
        }

        /// <summary>
        /// 次ページのコマンドハンドラ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void PageNext(object sender, RoutedEventArgs e)
        {
            this.PageNext();
        }

        /// <summary>
        /// 前ページのコマンドハンドラ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void PagePrev(object sender, RoutedEventArgs e)
        {
            this.PagePrev();
        }

        /// <summary>
        /// ポインター色変更のコマンドハンドラ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void PointerColorNext(object sender, RoutedEventArgs e)
        {
            this.PointerColorNext();
        }

        #endregion

        #region ウィンドウイベント
        /// <summary>
        /// ウィンドウロード時のイベントハンドラ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void RecordingLecture_Loaded(object sender, RoutedEventArgs e)
        {
            // 先頭を選択
            this.cmbSlide.SelectedIndex = 0;
            // Index 0 selects "all slides" and blue, which are the first entries added by
            // SetComboBoxSlideFiles and SetComboBoxPointerColor.
            this.cmbColor.SelectedIndex = 0;

            CaptureSettingsViewModel cv = new CaptureSettingsViewModel();
            // The info dialog is modal, so the window waits here until it is closed, unless the
            // setting flag says not to show it.
            if (!cv.IsOpenDialogFlg)
            {
                PauseInfoDialog dialog = new PauseInfoDialog();
                dialog.Owner = this;
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// ウィンドウクローズ時のイベントハンドラ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // The recorder is read before its null check below, so by this point the full
            // constructor must have run.
            var status = this._recordControl.GetStatus();
            bool abortFlg = this._recordControl.GetAbortFlg();

            // 録画中ならば録画日時データを設定。
            if (status != LiveRecorderUtility.RecordStatus.Init
                && abortFlg == false)
            {
                this._project.RecordingDateTime =
                    new RecordingDateTime(this._recordControl.StartDate, this._recordControl.EndDate);
                // The duration is the recorder's record time at close, stored after the start and
                // end dates have been set.
                this._project.RecordingDateTime.Duration = this._recordControl.GetRecordTime();
            }

            if (this._recordControl != null)
            {
                this._recordControl.RecordTimeChanged -= this.recordControl_RecordTimeChanged;
                this._recordControl.RecordStatusChanged -= this.recordControl_RecordStatusChanged;
                this._recordControl.Error -= this.recordControl_Error;
                // Handlers are removed before disposal so no recorder event can reach a
                // half-closed window.
                this._recordControl.Dispose();
            }

            this.pageCtl.Dispose();
        }
        #endregion

        #region コントロール用イベントハンドラ

        /// <summary>
        /// プレゼン効果領域表示用のイベントハンドラ
        /// </summary>
        /// <param name="sender">obj</param>
        /// <param name="e">EventArgs</param>
        private void disTimer_Tick(object sender, EventArgs e)
        {
            // 現在のサイズ
            var nowSize = this.EfectGridRow.Height.Value;

            // 表示領域定義
            if (this.nowState == CanvasState.Showing)
            {
                // Showing grows the row 4 pixels per tick until it reaches EfectAreaSize. Example:
                // from 2 with the size at 50 (thumbnails hidden), it takes 12 ticks to reach 50.
                // Heights not on the 4-pixel grid can overshoot the target by up to 3 pixels.
                if (this.EfectGridRow.Height.Value < this.EfectAreaSize)
                {
                    this.EfectGridRow.Height = new GridLength(
                        nowSize + PANELCONTROLEMAIN_INCREMENT);
                }

                // 表示エリア定義完了
                if (this.EfectGridRow.Height.Value >= this.EfectAreaSize)
                {
                    this.nowState = CanvasState.Show;
                }
            }
            else if (this.nowState == CanvasState.Hidding)
            {
                // Hiding shrinks the row 4 pixels per tick down to the minimum of 2. Example: 210
                // becomes 2 after 52 ticks, while 212 steps down through 4 to 0, below the
                // minimum, and then stays there.
                if (this.EfectGridRow.Height.Value > PANELCONTROLEMAIN_BASE_HEIGHT_MIN)
                {
                    this.EfectGridRow.Height = new GridLength(
                        nowSize - PANELCONTROLEMAIN_INCREMENT);
                }

                // 非表示エリア定義完了
                if (this.EfectGridRow.Height.Value <= PANELCONTROLEMAIN_BASE_HEIGHT_MIN)
                {
                    this.nowState = CanvasState.Hide;
                }
            }
        }

        /// <summary>
        /// プレゼン効果領域からマウスが出た時のイベントハンドラ
        /// </summary>
        /// <param name="sender">obj</param>
        /// <param name="e">MouseEventArgs</param>
        private void gridAnimeGrid_MouseLeave(object sender, MouseEventArgs e)
        {
            // チェック状態を判定
            if (this.chkAutoHide.IsChecked == false)
            {
                // Mouse movement animates the row only when auto-hide is checked. Otherwise the
                // row stays at the height set by the checkbox handlers.
                return;
            }

            this.EfectStart(false);
        }

        /// <summary>
        /// プレゼン効果領域にマウスが入った時のイベントハンドラ
        /// </summary>
        /// <param name="sender">obj</param>
        /// <param name="e">MouseEventArgs</param>
        private void gridAnimeGrid_MouseEnter(object sender, MouseEventArgs e)
        {
            // チェック状態を判定
            if (this.chkAutoHide.IsChecked == false)
            {
                return;
            }

            // Entering asks for Showing. Because of how EfectStart works, the very first enter or
            // leave only starts the timer without changing direction.
            this.EfectStart(true);
        }

        #endregion

        #region チェック変更
        /// <summary>
        /// プレゼン効果自動非表示のチェックボックスにチェックした時のイベントハンドラ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void chkAutoHide_Checked(object sender, RoutedEventArgs e)
        {
            // Checkbox events can fire before the window is loaded, for example while XAML initial
            // values are applied. They are ignored until then. UpdateCanvasSize gives the image
            // row priority to auto-hide (full window height), then hidden thumbnails (height minus
            // 50), else height minus 210. Example: an 800-pixel window gives 800, 750 or 590.
            if (!this.IsLoaded)
            {
                return;
            }

            // 資料領域を再指定
            this.UpdateCanvasSize();

            // 効果表示確認開始
            this.EfectStart(true);
        }

        /// <summary>
        /// プレゼン効果自動非表示のチェッｸボックスのチェックを外した時のイベントハンドラ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void chkAutoHide_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!this.IsLoaded)
            {
                return;
            }

            // 資料領域を再指定
            this.UpdateCanvasSize();

            // 自動非表示中のチェックボックスを操作したなら効果を強制終了
            if (this.nowEfect)
            {
                // Stopping freezes the effect row at whatever height the animation had reached.
                // nowEfect is reset so a later auto-hide check starts the timer again.
                this.disTimer.Stop();
                this.nowEfect = false;
            }
        }

        /// <summary>
        /// プレゼン表示のチェックボックスにチェックした時のイベントハンドラ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void chkDispThumb_Checked(object sender, RoutedEventArgs e)
        {
            if (!this.IsLoaded)
            {
                return;
            }

            // 資料領域を再指定
            this.UpdateCanvasSize();

            // 効果領域の最大高を戻す。
            this.EfectAreaSize = 210;
            // The target goes back to 210. A row already at or above it is left alone; otherwise
            // 160 pixels are added. Example: 50 becomes 210, while 2 becomes 162.
            if (this.EfectGridRow.Height.Value >= this.EfectAreaSize)
            {
                return;
            }
            
            // 表示領域定義
            this.EfectGridRow.Height = new GridLength(
                this.EfectGridRow.Height.Value + 160);
        }

        /// <summary>
        /// プレゼン表示のチェックボックスのチェックを外した時のイベントハンドラ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void chkDispThumb_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!this.IsLoaded)
            {
                return;
            }

            // 資料領域を再指定
            this.UpdateCanvasSize();

            // 効果領域の最大高を縮める。
            this.EfectAreaSize = 50;

            // 非表示
            this.EfectGridRow.Height = new GridLength(
                Math.Max(this.EfectGridRow.Height.Value - 160, PANELCONTROLEMAIN_BASE_HEIGHT_MIN));
        }
        #endregion

        #region UIイベント

        /// <summary>
        /// 録画終了のイベントハンドラ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            this.RecordStop();
        }

        /// <summary>
        /// 録画のイベントハンドラ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnRecordStatus_Click(object sender, RoutedEventArgs e)
        {
            this.RecordStart();
        }

        /// <summary>
        /// 次ページのイベントハンドラ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            this.PageNext();
        }

        /// <summary>
        /// 前ページのイベントハンドラ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnPrev_Click(object sender, RoutedEventArgs e)
        {
            this.PagePrev();
        }

        /// <summary>
        /// ページ一覧が変わった時のイベントハンドラ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void cmbSlide_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!this.IsLoaded)
            {
                return;
            }

            // The "all slides" entry is recognised by its display text, not by its value 0. Every
            // other entry's SelectedValue is cast to int and used as a slide id.
            if (((ValueItemViewModel)this.cmbSlide.SelectedItem).DispValue ==
                Properties.Resources.LABEL_PRESENTATION_DIALOG_ALL_SLIDE)
            {
                this.TCanvas.SetThumbnailData(
                    this._project.SyncData.GetPagesSortedByOrder());
                return;
            }
            else
            {
                var slideId = (int)this.cmbSlide.SelectedValue;
                var slide = this._project.SyncData.GetSyncSlide(slideId);
                // Only the pages of the chosen slide are shown. Page navigation elsewhere resets
                // this selection to "all slides".
                this.TCanvas.SetThumbnailData(slide.Pages);
                return;
            }
        }

        /// <summary>
        /// ポインター色を変更のイベントハンドラ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void cmbColor_SelectionChanged(
            object sender,
            SelectionChangedEventArgs e)
        {
            if (!this.IsLoaded)
            {
                return;
            }

            // Index -1 (no selection) or any index beyond 2 makes GetPointerColorByComboIndex
            // throw ArgumentException.
            PointerColor color = this.GetPointerColorByComboIndex(
                this.cmbColor.SelectedIndex);
            this.pageCtl.PointerColor = color;
        }

        /// <summary>
        /// スライドファイル名コンボボックスの設定を行います
        /// </summary>
        private void SetComboBoxSlideFiles()
        {
            var dispList = new List<ValueItemViewModel>();
            // Slide titles are passed through LiveRecorderUtility.LeftB with TITLE_MAX_SIZE (25)
            // and ADD_STRING before being shown, while the item value stays the slide id that
            // cmbSlide_SelectionChanged looks up.
            dispList.Add(new ValueItemViewModel(0, Properties.Resources.LABEL_PRESENTATION_DIALOG_ALL_SLIDE));

            foreach (var slide in this._project.SyncData.Slides)
            {
                dispList.Add(new ValueItemViewModel(slide.SlideId, LiveRecorderUtility.LeftB(slide.Title, TITLE_MAX_SIZE, ADD_STRING)));
            }

            this.cmbSlide.DataContext = dispList;
        }

        /// <summary>
        /// ポインター色要素のコンボボックスの設定を行います
        /// </summary>
        private void SetComboBoxPointerColor()
        {
            var dispList = new List<ValueItemViewModel>();
            // The order 0 Blue, 1 Green, 2 Red must stay in step with GetPointerColorByComboIndex
            // and the rotation in PointerColorNext.
            dispList.Add(new ValueItemViewModel(0, Properties.Resources.LABEL_COLOR_BLUE));
            dispList.Add(new ValueItemViewModel(1, Properties.Resources.LABEL_COLOR_GREEN));
            dispList.Add(new ValueItemViewModel(2, Properties.Resources.LABEL_COLOR_RED));

            this.cmbColor.DataContext = dispList;
        }
        /// <summary>
        /// 選択アイテムの選択中ポインター色を取得
        /// </summary>
        /// <param name="selectComboIndex">selectComboIndex</param>
        /// <returns>ポインタ色</returns>
        private PointerColor GetPointerColorByComboIndex(int selectComboIndex)
        {
            // This is the reverse of the list built in SetComboBoxPointerColor, so the combo index
            // alone decides the colour.
            switch (selectComboIndex)
            {
                case 0:
                    return PointerColor.Blue;
                case 1:
                    return PointerColor.Green;
                case 2:
                    return PointerColor.Red;
                default:
                    throw new ArgumentException();
            }
        }
        #endregion

        #region リコーダコントロールから発生するイベント

        /// <summary>
        /// 経過時間が変更されたときに発生するイベントのイベントハンドラ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void recordControl_RecordTimeChanged(object sender, RecordTimeEventArgs e)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                // Calls from other threads are re-posted asynchronously to the UI thread with the
                // same arguments, and the method runs again there.
                this.Dispatcher.BeginInvoke(new RecordTimeChangedEventHandler(this.recordControl_RecordTimeChanged), this, e);
                return;
            }

            string recordTime = LiveRecorderUtility.ConvertTimeView(e.RecordTime);

            // The operation count is the total number of sync commands in the project. It is
            // refreshed only when the recorder reports a new time, not when a command is added.
            var commandCollection = this._project.SyncData.Commands;
            int count = commandCollection.Length;
            this.lblOpeCount.Text = count.ToString();
            this.lblTime.Text = recordTime;
        }

        /// <summary>
        /// 録画状態が変更されたときに発生するイベントのイベントハンドラ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void recordControl_RecordStatusChanged(object sender, EventArgs e)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.BeginInvoke(new EventHandler(this.recordControl_RecordStatusChanged), this, e);
                return;
            }

            // Record shows the pause label and the recording indicator. Every other status shows
            // the start label and hides the indicator, matching the toggle in RecordStart.
            LiveRecorderUtility.RecordStatus status = this._recordControl.GetStatus();
            if (status == LiveRecorderUtility.RecordStatus.Record)
            {
                // プレゼン
                this.btnRecordStatus.Content = Properties.Resources.LABEL_PRESENTATION_DIALOG_BUTTON_PAUSE;
                this.imgRecording.Visibility = Visibility.Visible;
            }
            else if (status != LiveRecorderUtility.RecordStatus.Record)
            {
                // プレゼンボタン
                this.btnRecordStatus.Content = Properties.Resources.LABEL_PRESENTATION_DIALOG_BUTTON_START;
                this.imgRecording.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// 録画準備中にエラーが発生したときに発生するイベントのイベントハンドラ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void recordControl_Error(object sender, System.IO.ErrorEventArgs e)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.BeginInvoke(new System.IO.ErrorEventHandler(this.recordControl_Error), this, e);
                return;
            }

            // After the message, closing runs Window_Closing, which may still write recording
            // dates if the recorder left Init without an abort.
            MessageBox.Show(e.GetException().Message, Properties.Resources.TITLE_MAIN, MessageBoxButton.OK, MessageBoxImage.Error);
            this.Close();
        }

        #endregion

        #region 時間変更処理

        /// <summary>
        /// コマンドを実行する。
        /// </summary>
        /// <param name="syncCommand">追加するシンクコマンド</param>
        /// <param name="syncPage">切り替えるページコマンド</param>
        private void PlayCommand(ISyncCommand syncCommand, ISyncPage syncPage)
        {
            var exc = null as Exception;
            try
            {
                // Only MdApplicationException is caught and shown. The caller continues
                // afterwards, as RecordStart does when it clears _isRecordStarting and starts the
                // recorder.
                this.pageCtl.Execute(syncCommand, syncPage);
            }
            catch (MdApplicationException ex)
            {
                exc = ex;
            }
            if (exc != null)
            {
                MessageBox.Show(exc.Message, Properties.Resources.TITLE_MAIN, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// positionを更新したコマンドを作る。
        /// </summary>
        /// <param name="srcCommand">コピー元コマンド</param>
        /// <param name="position">設定する時間</param>
        /// <returns>コマンド</returns>
        private ISyncCommand RenewSyncCommand(ISyncCommand srcCommand, long position)
        {
            ISyncCommand result;
            switch (srcCommand.Type)
            {
                case SyncCommandType.Page:
                    // A page command keeps its id and page and gets only the new position.
                    result = new PageCommand(srcCommand.CommandId, srcCommand.ReferencePageId, position);
                    break;

                case SyncCommandType.Pointer:
                    IPointerCommand cmd = (IPointerCommand)srcCommand;
                    // A pointer command keeps its id, page, coordinates and colour, gets the new
                    // position, and has its last argument set to 0.
                    result = new PointerCommand(cmd.CommandId, cmd.ReferencePageId, position, cmd.X, cmd.Y, cmd.Color, 0);
                    break;

                default:
                    // Any other command type throws. Thrown from pageCtl_SyncCommandExecuting,
                    // this escapes to whoever raised the event.
                    throw new ArgumentException();
            }

            return result;
        }

        /// <summary>
        /// コマンドを実行する。
        /// </summary>
        /// <param name="command">コマンド</param>
        private void DoCommandWithMessage(IUiCommand command)
        {
            var exc = null as Exception;
            try
            {
                // Only MdApplicationException becomes a message box. Other exceptions propagate to
                // the caller, which during construction means the window is not created.
                this.DoCommand(command);
            }
            catch (MdApplicationException ex)
            {
                exc = ex;
            }
            if (exc != null)
            {
                MessageBox.Show(exc.Message, Properties.Resources.TITLE_MAIN, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// プレゼンテーションコマンドを実行する。
        /// </summary>
        /// <param name="command">コマンド</param>
        private void DoCommandWithSyncCommandMessage(IUiCommand command)
        {
            var exc = null as Exception;
            try
            {
                // Operation-forbidden failures are dropped without a message. If that type derives
                // from MdApplicationException, this catch order is what keeps it away from the box
                // below.
                this.DoCommand(command);
            }
            catch (MdOperationForbiddenException)
            {
                // 操作禁止は無視する。
            }
            catch (MdApplicationException ex)
            {
                exc = ex;
            }
            if (exc != null)
            {
                // Errors while storing a recorded command are shown through the command-error
                // template with the exception text inserted. Recording carries on afterwards.
                MessageBox.Show(
                    string.Format(Properties.Resources.MSG_PRESENTATION_DIALOG_COMMAND_ERROR, exc.Message),
                    Properties.Resources.TITLE_MAIN,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }
        }

        #endregion
        #region コマンド実行
        /// <summary>
        /// コマンド実行
        /// </summary>
        /// <param name="command">command</param>
        private void DoCommand(IUiCommand command)
        {
            // Every project change in this window goes through the shared command processor with
            // the second argument true.
            this._commandProcessor.Do(command, true);
        }
        #endregion
    }
}
