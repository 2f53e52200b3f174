/*
 * Records the screen into a randomly named .wmv file in a work folder, lets the user start, pause,
 * stop and preview the recording, and on OK adds it to the video project as a movie slide. The
 * main constructor creates the capture encoder and subscribes to its state-change and error
 * events. The state-change handler then drives a stopwatch and the enabled state of the Start,
 * Stop, Preview and OK buttons. Start minimizes the dialog before recording, and reactivating the
 * dialog pauses a running recording. Stop marks the capture finished and checks that the file is
 * readable, and the closing handler stops the encoder and removes the temporary file.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Controls;
using log4net;


using TalviTec.DorvaVik.Framework;
using TalviTec.DorvaVik.Author.Encode;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.AuthorCommon.Properties;
using TalviTec.DorvaVik.Author.Ui.Logics;

namespace TalviTec.DorvaVik.AuthorCommon.View
{
    /// <summary>
    /// PCスクリーンキャプチャのダイアログクラス
    /// </summary>
    public partial class PcScreenCaptureDialog : Window, IDisposable
    {
        // ロガー
        private static readonly ILog Logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// キャプチャエンコーダー
        /// </summary>
        private ICaptureEncoder _captureEncoder;

        /// <summary>
        /// ビデオプロジェクト
        /// </summary>
        private IVideoProject _project;

        /// <summary>
        /// コマンドプロセッサ
        /// </summary>
        private IUiCommandProcessor _commandProcessor;

        /// <summary>
        /// キャプチャ一時wmvファイルのパス
        /// </summary>
        private string _tempWmvPath;

        /// <summary>
        /// メッセージタイトル
        /// </summary>
        private string _messageTitle;

        /// <summary>
        /// 再生時間
        /// </summary>        
        private long _duration;

        /// <summary>
        /// キャプチャ時間の計測クロック
        /// </summary>
        private Stopwatch _stopWatch;

        /// <summary>
        /// キャプチャ終了フラグ
        /// </summary>
        private bool _stopFlag;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PcScreenCaptureDialog()
        {
            // Only loads the XAML layout; the encoder, project, paths and stopwatch stay unset, so
            // the capture handlers depend on the parameterized constructor.
            InitializeComponent();
        }
        /// <summary>
        /// Denstructor
        /// </summary>
        ~PcScreenCaptureDialog()
        {
            Logger.Debug("~PcScreenCaptureDialog()");
            // With false the disposing branch is skipped, so the finalizer path releases nothing
            // itself.
            Dispose(false);
        }

        public void Dispose()
        {
            Logger.Debug("PcScreenCaptureDialog().Dispose");
            Dispose(true);
            // Prevents the finalizer from running again once managed cleanup has been done.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the encoder is actually disposed; the other references are simply dropped.
            if (disposing)
            {
                //Dispose managed resources.
                if (_project != null)
                {
                    _project = null;
                }
                if (_commandProcessor != null)
                {
                    _commandProcessor = null;
                }
                if (_captureEncoder != null)
                {
                    _captureEncoder.Dispose();
                }
                if (_stopWatch != null)
                {
                    _stopWatch = null;
                }
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PcScreenCaptureDialog(IVideoProject project, IUiCommandProcessor commandProcessor, IPlayControl playControl, string workFolder, string messageTitle) 
            : this(project, commandProcessor, workFolder, messageTitle, true)
        {
            // Wishプロジェクトの場合、PCキャプチャは即上書きなので常時待機状態にする
            playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);            
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PcScreenCaptureDialog(IVideoProject project, IUiCommandProcessor commandProcessor, string workFolder, string messageTitle,bool authorFlg)
        {
            InitializeComponent();

            // パラメーターを設定
            _project = project;
            _commandProcessor = commandProcessor;
            // The path must exist before the encoder is built, because the encoder is constructed
            // with it as its output file.
            _tempWmvPath = GetRandomWMVFile(workFolder);
            _messageTitle = messageTitle;
            _stopWatch = new Stopwatch();
            _stopFlag = false;

            // ダイアログの列挙を更新
            UpdateDisplay(true, false, false, false, Properties.Resources.MSG_CAPTURE_INIT);

            // エンコードクラスの設定
            _captureEncoder = new ScreenCaptureEncoder(_tempWmvPath);
            // These subscriptions are what later update the buttons, stopwatch and status bar; the
            // initial display above is set by hand because no event has fired yet.
            _captureEncoder.EncoderStateChanged += new EventHandler(CaptureEncoder_EncoderStateChaged);
            _captureEncoder.Error += new System.IO.ErrorEventHandler(CaptureEncoder_Error);

            // Read by Window_Loaded to choose the window icon.
            _isAuthor = authorFlg;
        }
       

        /// <summary>
        /// [イベント]フォームのClosingイベント
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // クラス、リソースの開放
            if (_captureEncoder != null)
            {
                // The encoder is stopped before disposal so the recording ends before the
                // temporary file is checked and deleted below.
                _captureEncoder.Stop();
                _captureEncoder.Dispose();
            }

            // 画面キャプチャwmvファイルの削除
            if (File.Exists(_tempWmvPath))
            {
                // The capture file is removed on every close, whether the dialog ended through OK,
                // Cancel or an error.
                File.Delete(_tempWmvPath);
            }
        }

        /// <summary>
        /// ランダムファイルパスを取得
        /// </summary>
        /// <param name="filePath">Wmvファイルパス</param>
        /// <returns>ランダムWmvファイルパス</returns>
        private string GetRandomWMVFile(string filePath)
        {
            // The random name's extension is dropped and ".wmv" added, e.g. "k3f9x2ab.q1z" becomes
            // "k3f9x2ab.wmv".
            string wmvFileName = Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + ".wmv";
            return Path.Combine(filePath, wmvFileName);
        }
        /// <summary>
        /// 録画のアイテムをプロジェクトに保管
        /// </summary>
        /// <returns>録画のアイテムをプロジェクトに保管に成功するとtrue、失敗するとfalse</returns>
        private bool Save()
        {
            // スライドのタイトルを取得
            string title = GetSlideTitle();

            // スライドを取得
            ISyncSlide[] slideGroup;
            // The group holds one movie slide that points at the temporary capture file.
            slideGroup = new ISyncSlide[] { GetSlide(title, _tempWmvPath) };

            // スライドインポート条件のセット
            SlideImportState importState = new SlideImportState(_project, slideGroup);

            // スライドのエントリコマンドを作成 
            AddSyncSlideUiCommand command = new AddSyncSlideUiCommand(_project, slideGroup, title);
            // Runs the add command and then blocks on the progress dialog that watches
            // importState.
            SetSlideProcessingDialog(command, importState);
            
            // As written the result is true whenever the steps above return without throwing.
            return true;
        }

        /// <summary>
        /// スライド処理ダイアログを設定
        /// </summary>
        /// <param name="command">現処理</param>
        /// <param name="state">処理状態</param>
        private void SetSlideProcessingDialog(IUiCommand command, IProcessState state)
        {
            // コマンド実行
            _commandProcessor.Do(command, true);

            // 処理中状態表示
            ProcessStatusDisplayDialog dialog = new ProcessStatusDisplayDialog(state, _messageTitle);
            // Owning the progress dialog keeps it above this dialog.
            dialog.Owner = this;
            // ShowDialog blocks, so Save does not return until the progress dialog closes.
            dialog.ShowDialog();
        }

        /// <summary>
        /// スライドタイトルを取得
        /// </summary>
        /// <returns>スライドタイトル</returns>
        private String GetSlideTitle()
        {
            return Properties.Resources.SLIDE_TITLE_SCREEN_CAPTURE;
        }

        /// <summary>
        /// 同期スライド取得
        /// </summary>
        /// <param name="title">スライドタイトル</param>
        /// <param name="path">スライドパス</param>
        /// <returns>同期スライド</returns>
        private ISyncSlide GetSlide(String title, String path)
        {
            return new SyncSlide(SlidePageType.Movie, title, path);
        }

        /// <summary>
        /// ダイアログUIの表示を更新
        /// </summary>
        /// <param name="startState">スタートボタンの状態</param>
        /// <param name="StopState">ストップボタンの状態</param>
        /// <param name="previewState">プレビューボタンの状態</param>
        /// <param name="okState">OKボタンの状態</param>
        /// <param name="statusMessage">ステータスバーのメッセージ</param>
        private void UpdateDisplay(bool startState, bool StopState, bool previewState, bool okState, string statusMessage)
        {
            btnStart.IsEnabled = startState;
            btnStop.IsEnabled = StopState;
            btnPreview.IsEnabled = previewState;
            btnOK.IsEnabled = okState;
            // Every button's enabled state and the status text are set together, so each call
            // fully defines the dialog's visible state.
            statusBar.ItemsSource = statusMessage;
        }

        /// <summary>
        /// 動画の再生可能判断
        /// </summary>
        /// <param name="file">ファイルパス</param>
        /// <returns>動画ファイルが取得できるとき、true</returns>
        private bool IsValidMediaInfo(string file)
        {
            MediaFileInfo mediaInfo = new MediaFileInfo();
            try
            {
                // Any exception from reading the info or its MediaType counts as invalid; the
                // value read is discarded.
                mediaInfo.GetMediaInfo(file);
                var id = mediaInfo.MediaType;
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// ビデオ再生時間の設定
        /// </summary>
        /// <param name="file">ファイルパス</param>
        /// <returns>再生時間</returns>
        private long GetVideoDuration(string file)
        {            
            MediaFileInfo mediaInfo = new MediaFileInfo();
            // Unlike IsValidMediaInfo, exceptions here are not caught and reach the OK handler.
            mediaInfo.GetMediaInfo(file);
            return mediaInfo.Duration;
        }

        /// <summary>
        /// 時間表示の変換
        /// </summary>
        /// <param name="time">時間(ミリ秒)</param>
        /// <returns>表示用の時間文字列</returns>
        private string ConvertTimeView(long time)
        {
            DateTime dtTime = new DateTime(2000, 1, 1);
            TimeSpan tsTime = new TimeSpan(0, 0, 0, 0, (int)time);
            // The milliseconds are added to a fixed base date and formatted with DATETIME_FORMAT,
            // e.g. 65,500 ms gives 00:01:05.500 on that day. The int cast limits input to about
            // 24.8 days, and spans of a day or more roll into the date part.
            return dtTime.Add(tsTime).ToString(Properties.Resources.DATETIME_FORMAT);
        }

        /// <summary>
        /// [イベント]OKボタンのclickイベント
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // 再生時間を取得して
            _duration = this.GetVideoDuration(_tempWmvPath);

            // Setting DialogResult closes the modal dialog, which then runs the closing handler.
            if ( Save() )
            {
                 //ダイアログクローズ
                DialogResult = true;
            }
            else
            {
                //ダイアログクローズ
                DialogResult = false;
            }
        }

        /// <summary>
        /// [イベント]CancelボタンのClickイベント
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closing this way still runs the closing handler, which stops the encoder and deletes
            // the capture.
            DialogResult = false;
        }

        /// <summary>
        /// [イベント]スタートボタンのClickイベント
        /// </summary>
        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            // キャプチャが終了されていた場合、上書き確認
            if (_stopFlag)
            {
                // After a capture has been stopped, starting again overwrites it, so the user must
                // confirm; answering No keeps the existing recording.
                if (MessageBoxResult.No == MessageBox.Show(
                    Properties.Resources.MSG_CAPTURE_UPDATE_CONFIRMATION, Properties.Resources.TITLE_MSG, 
                    MessageBoxButton.YesNo, MessageBoxImage.Asterisk)
                    )
                {
                    return;
                }

                // 継続処理であれば、計測クロックのリセット
                _stopWatch.Reset();
                // Clearing the flag and resetting the stopwatch only here means a resume after a
                // pause keeps adding to the same total.
                _stopFlag = false;
            }

            // Windowを最小化
            this.WindowState = WindowState.Minimized;

            // The one-second block on the UI thread gives the minimize time to take effect before
            // the encoder starts.
            System.Threading.Thread.Sleep(1000);
            
            // キャプチャ開始
            try
            {
                // The resulting Recording state change starts the stopwatch.
                _captureEncoder.Start();
            }
            catch (MdApplicationException ex)
            {
                 // Windowを最大化
                this.WindowState = WindowState.Normal;

                MessageBox.Show(string.Format(Properties.Resources.MSG_SCREEN_CAPTURE_DIALOG_ERROR, ex.Message), _messageTitle, MessageBoxButton.OK, MessageBoxImage.Stop);
                // Closing after a start failure also removes any partial capture file.
                this.Close();
            }
            catch
            {
                this.WindowState = WindowState.Normal;
                // Other exceptions restore the window and are rethrown to the caller.
                throw;
            }
        }

        /// <summary>
        /// [イベント]ストップボタンのClickイベント
        /// </summary>
        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            // キャプチャの一時停止
            _captureEncoder.Stop();

            // キャプチャ終了フラグを設定
            _stopFlag = true;

            // フレーム数のチェック 
            //  2つ以上ないとwmvファイルの情報が正しく取得できないため
            if (!IsValidMediaInfo(_tempWmvPath))
            {
                // A capture with too few frames cannot be read, so the dialog returns to its
                // initial button state instead of enabling Preview and OK.
                MessageBox.Show(Properties.Resources.MSG_SCREENCAPTURE_DIALOG_STOP, _messageTitle, MessageBoxButton.OK, MessageBoxImage.Stop);
                // ダイアログUIの表示を更新
                UpdateDisplay(true, false, false, false, Properties.Resources.MSG_CAPTURE_INIT);
            }
        }

        /// <summary>
        /// [イベント]プレビューボタンのclickイベント
        /// </summary>
        private void btnPreview_Click(object sender, RoutedEventArgs e)
        {
            // 再生ダイアログをモーダル表示　(player window)
            using (VideoPlayerDialog dialog = new VideoPlayerDialog(_tempWmvPath))
            {
                dialog.Owner = this;                
                // The player is disposed by the using block once its modal window closes.
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// [イベント]フォームのActivateイベント
        /// </summary>
        private void Window_Activated(object sender, EventArgs e)
        {
            // キャプチャが録画中なら、停止する(アクティブを取られる前に)
            if (_captureEncoder.EncoderState == EncoderState.Recording)
            {
                // Returning to the dialog, for example by restoring it from the taskbar, pauses an
                // active recording and shows the elapsed time.
                try
                {
                    // エンコードの一時停止
                    _captureEncoder.Pause();
                    lblDuration.Content = this.ConvertTimeView(_stopWatch.ElapsedMilliseconds);
                }
                catch (MdApplicationException ex)
                {
                    MessageBox.Show(string.Format(Properties.Resources.MSG_SCREEN_CAPTURE_DIALOG_ERROR, ex.Message),
                        _messageTitle, MessageBoxButton.OK, MessageBoxImage.Stop);
                    // A pause failure ends the dialog, which also removes the capture file through
                    // the closing handler.
                    this.Close();
                }
            }
        }

        /// <summary>
        /// [イベント]エンコードのステートが変更されたら
        /// </summary>
        private void CaptureEncoder_EncoderStateChaged(object sender, EventArgs e)
        {
            // 状況に応じてダイアログの表示を更新
            if (_captureEncoder.EncoderState == EncoderState.Recording)
            {
                // 計測クロックスタート
                _stopWatch.Start();
            }
            else if (_captureEncoder.EncoderState == EncoderState.Paused)
            {
                // 計測クロックストップ
                _stopWatch.Stop();

                // 再生とリセットボタンの状態を判断する(3秒以下はできない)
                bool resetEnable = true;
                // The stopwatch total spans pause and resume, e.g. 2,000 ms plus 1,500 ms gives
                // 3,500 ms and enables Stop, while 2,400 ms alone keeps Stop disabled.
                if (_stopWatch.ElapsedMilliseconds < 3000)
                    resetEnable = false;

                // 停止中状態を表示
                UpdateDisplay(true, resetEnable, false, false, Properties.Resources.MSG_CAPTURE_PAUSE);
            }
            else if (_captureEncoder.EncoderState == EncoderState.EncodeDone)
            {
                // 計測クロックストップ
                if (_stopWatch.IsRunning)
                {
                    // EncodeDone can arrive while the clock is still running or already stopped,
                    // so it is stopped only when running.
                    _stopWatch.Stop();
                }

                // 保存する中状態を表示
                UpdateDisplay(true, false, true, true, Properties.Resources.MSG_CAPTURE_STOP);
            }
            else // stop;
            {
                // 未初期化中状態を表示
                UpdateDisplay(true, false, false, false, Properties.Resources.MSG_CAPTURE_INIT);
            }
        }

        /// <summary>
        /// [イベント]キャプチャエラーイベント
        /// </summary>
        private void CaptureEncoder_Error(object sender, System.IO.ErrorEventArgs e)
        {
            // エラーメッセージを表示
            MessageBox.Show(string.Format(Properties.Resources.MSG_SCREEN_CAPTURE_DIALOG_ERROR, e.GetException().Message), _messageTitle, MessageBoxButton.OK, MessageBoxImage.Stop);
            // Every encoder error closes the dialog after the message, and the closing handler
            // stops the encoder and deletes the file.
            this.Close();
        }

        #region プロパティ

        /// <summary>
        /// 再生時間
        /// </summary>
        private long Duration
        {
            // Returns the value stored by the OK handler, which is zero until OK has been clicked.
            get { return _duration; }
        }

        /// <summary>
        /// Defaults to false under the parameterless constructor, which selects the FX_LR icon.
        /// </summary>
        private bool _isAuthor;

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The icon is chosen from the application's pack resources according to the flag given
            // at construction.
            if (_isAuthor)
            {
                this.Icon = BitmapFrame.Create(new Uri("pack://application:,,,/Resources/FX_DA.ico", UriKind.RelativeOrAbsolute));
            }
            else
            {
                this.Icon = BitmapFrame.Create(new Uri("pack://application:,,,/Resources/FX_LR.ico", UriKind.RelativeOrAbsolute));
            }
        }
        #endregion
    }
}
