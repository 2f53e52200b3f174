/*
 * Records the screen, together with the audio device set in ViewSettings, into a temporary WMV
 * file in the work folder, lets the user preview the result, and then copies it to a path the user
 * chooses and assigns it as the source of one layer through the command processor. The user
 * presses Start, which creates the encoder and minimizes the window. Bringing the window back
 * while recording pauses the capture, and Stop ends it. The encoder's state events then update the
 * stopwatch and decide which buttons are enabled. The handlers share the encoder, the stopwatch,
 * the stop flag and the fixed temporary path, and closing the window stops the encoder and deletes
 * the temporary file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.Properties;
using System.Threading;

using TalviTec.DorvaVik.Author.Encode;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using TalviTec.DorvaVik.Author.Ui.Logics;
using TalviTec.DorvaVik.AuthorCommon.View;
using TalviTec.DorvaVik.Framework;



namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// PcScreenCaptureSourceDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class PcScreenCaptureSourceDialog : Window, IDisposable
    {
        #region Public Event
        public delegate void VideoPlayerOpenEventHandler(int layerId);
        public event VideoPlayerOpenEventHandler VideoPlayerOpen;
        #endregion Public Event

        #region Private Members
        /// <summary>
        /// 録画エンコーダ
        /// </summary>
        private ICaptureEncoder _captureEncoder;
        private IUiCommandProcessor _commandProcessor;
        private TalviTec.DorvaVik.Author.UiHelper.IPlayControl _playControl;
        private IVideoProject _project;
        private int _layerId;
        /// <summary>
        /// Measures recording time only. It starts on the Recording state, stops on Paused or
        /// EncodeDone, and is reset only for a re-capture, so it adds up across pauses and resumes.
        /// </summary>
        private Stopwatch _stopWatch;
        /// <summary>
        /// Fixed for the whole life of the dialog: every capture, including a re-capture, writes to
        /// this path, and Window_Closing deletes it.
        /// </summary>
        private string _tempWmvPath;
        /// <summary>
        /// Becomes true after Stop, so the next Start counts as a re-capture and first asks before
        /// replacing the recording.
        /// </summary>
        private bool _stopFlag;
        #endregion

        #region Constructor
        /// <summary>
        /// Stops playback first. It then keeps the collaborators, picks a random temporary WMV path
        /// inside workFolder and shows the initial button state.
        /// </summary>
        public PcScreenCaptureSourceDialog(IVideoProject project, IUiCommandProcessor commandProcessor, TalviTec.DorvaVik.Author.UiHelper.IPlayControl playControl, String workFolder, int layerId)
        {
            this.InitializeComponent();

            this.Icon = BitmapFrame.Create(new Uri("pack://application:,,,/Resources/FX_DA.ico", UriKind.RelativeOrAbsolute));

            //再生の停止
            playControl.SetVideoPlayerStatus(VideoPlayerStatus.Stop);

            _project = project;
            _commandProcessor = commandProcessor;
            _playControl = playControl;

            _tempWmvPath = GetRandomWMVFile(workFolder);

            _layerId = layerId;
            _stopWatch = new Stopwatch();
            _stopFlag = false;

            this.UpdateDisplay(true, false, false, false, Properties.Resources.MSG_CAPTURE_INIT);
        }
        #endregion

        #region Dispose
        //デストラクタ
        ~PcScreenCaptureSourceDialog()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);  // デストラクタ抑止
        }

        /// <summary>
        /// Disposes the encoder only when called through Dispose(). The finalizer path skips it,
        /// because another managed object may already have been finalized by then.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_captureEncoder != null)
                {
                    _captureEncoder.Dispose();
                }
            }
        }
        #endregion


        #region Private Methods
        /// <summary>
        /// Builds an encoder that writes the screen and the audio from ViewSettings.AudioDevice to
        /// outPath and attaches both handlers. Callers store the result in _captureEncoder, because
        /// the state handler reads that field and not its sender argument.
        /// </summary>
        private ICaptureEncoder CreateCaptureEncorder(string outPath)
        {
            ICaptureEncoder encoder = new ScreenAudioCaptureEncoder(ViewSettings.AudioDevice, outPath);
            encoder.EncoderStateChanged += new EventHandler(CaptureEncoder_EncoderStateChaged);
            encoder.Error += new ErrorEventHandler(CaptureEncoder_Error);

            return encoder;
        }

        /// <summary>
        /// 画面の表示制御
        /// </summary>
        /// <param name="startState"></param>
        /// <param name="stopState"></param>
        /// <param name="previewState"></param>
        /// <param name="okState"></param>
        private void UpdateDisplay(bool startState, bool stopState, bool previewState, bool okState, String statusMessage)
        {
            this.btnOK.IsEnabled = startState;
            this.btnStop.IsEnabled = stopState;
            this.btnPreview.IsEnabled = previewState;
            this.btnOK.IsEnabled = okState;
            this.statusBar.ItemsSource = statusMessage;
        }

        /// <summary>
        /// MediaFileInfoを取得
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        private bool IsValidMediaInfo(string file)
        {
            // Returns true unless the MediaType text contains the marker string or reading the
            // file throws; any exception counts as invalid.
            try
            {
                MediaFileInfo mediaInfo = new MediaFileInfo();
                mediaInfo.GetMediaInfo(file);

                //mediaInfo.MediaTypye が　"unkown"　なら　無効
                if (mediaInfo.MediaType.IndexOf("unkown") >= 0) return false;
                else return true;
            }
            catch //有効なメディアが取得できない場合は無効
            {
                return false;
            }
        }


        /// <summary>
        /// 保存
        /// </summary>
        /// <returns></returns>
        private bool Save()
        {
            //保存先のパスを選択
            string outPath;
            // If the user cancels the file dialog, Save returns false, so btnOK_Click keeps the
            // dialog open.
            if (!SaveVideoFileDialog(out outPath))
            {
                return false;
            }

            //同じパスの場合は、ビデオプレーヤー側でファイルを開いていないか確認する
            SourceLayerData[] layers = _project.SourceLayers.GetSourceLayers();
            // Compares each layer's source path with the chosen path using exact string equality.
            // Reusing this layer's own file only sets reload, while a match on any other layer
            // shows a message and returns false before anything is copied.
            bool reload = false;
            foreach (SourceLayerData layer in layers)
            {
                //同じファイル
                if (outPath == layer.SourceInfo.SourceData.Path)
                {
                    //自レイヤの場合は、上書き可（リロードする）
                    if (layer.LayerId == this._layerId)
                    {
                        reload = true;
                    }
                    else
                    {
                        //他のレイヤでファイルを開いていたり個体を挿入している場合  上書き不可
                        MessageBox.Show(Properties.Resources.EX_SOURCE_NOT_OVERWRITE, Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Hand);
                        return false;
                    }
                }
            }
            //ビデオプレーヤをOpenしておく
            if (reload) VideoPlayerOpen(this._layerId);

            //保存
            try
            {
                //ファイルコピー
                File.Copy(_tempWmvPath, outPath, true);
            }
            catch (IOException)
            {
                // When the copy fails with an IOException, the layer's current source is applied
                // again through a SetSourceUiCommand at the current player time, and Save returns
                // false so the dialog stays open.
                MessageBox.Show(Properties.Resources.EX_SOURCE_IS_IN_USE, Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Hand);

                SourceData sourceDataOld = _project.SourceLayers.GetSourceLayer(_layerId).SourceInfo.SourceData;
                SetSourceUiCommand revertCommand = new SetSourceUiCommand(_project, _layerId, _playControl.PlayerTime, sourceDataOld);
                _commandProcessor.Do(revertCommand, true);

                return false;
            }

            //動画データ生成
            SourceData sourceData = new SourceData();
            sourceData.Path = outPath;
            // Reads the duration from the temporary file, whose content equals the copy just made.
            // GetVideoDuration returns 0 if reading fails.
            sourceData.Duration = this.GetVideoDuration(_tempWmvPath);
            sourceData.FileName = Path.GetFileName(outPath);
            sourceData.HasAudio = true;
            sourceData.HasVideo = true;

            // Assigns the new source to this dialog's layer at the current player position through
            // the command processor.
            SetSourceUiCommand command = new SetSourceUiCommand(_project, _layerId, _playControl.PlayerTime, sourceData);
            _commandProcessor.Do(command, true);
            
            return true;
        }
        #endregion

        #region Events
        /// <summary>
        /// If the layer already has a source, the user must answer Yes to a confirmation whose
        /// default is No; an empty layer saves straight away. DialogResult is set, and the dialog
        /// closes, only after a successful Save.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            //挿入済みのソースの場合は上書き確認
            bool draw = false;
            if (_project.SourceLayers.GetSourceLayer(_layerId).HasSource)
            {
                //上書き確認
                if (MessageBoxResult.Yes ==
                    MessageBox.Show(Properties.Resources.MSG_SOURCE_VIDEO_IMPORT_CONFIRMATION,
                                    Properties.Resources.TITLE_MSG,
                                    MessageBoxButton.YesNo,
                                    MessageBoxImage.Asterisk, MessageBoxResult.No))
                {
                    draw = true;
                }
            }
            else
            {
                draw = true;
            }

            //描画フラグに基づいて処理
            if (draw)
            {
                //保存に失敗したら終了しない
                if (!this.Save())
                {
                    return;
                }

                DialogResult = true;
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            //ダイアログをキャンセルで終了
            DialogResult = false;
        }

        /// <summary>
        /// Starts or restarts a capture. A re-capture (stop flag set) asks for confirmation, resets
        /// the stopwatch and throws away the old encoder. The window is then minimized so that it
        /// does not appear in the recording, and the thread sleeps one second before Start.
        /// </summary>
        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_stopFlag)
                {
                    //再キャプチャ
                    if (MessageBoxResult.No == MessageBox.Show(Properties.Resources.MSG_CAPTURE_UPDATE_CONFIRMATION, Properties.Resources.TITLE_MSG,
                        MessageBoxButton.YesNo, MessageBoxImage.Asterisk))
                    {
                        return;
                    }


                    _stopWatch.Reset();
                    _stopFlag = false;

                    if (_captureEncoder != null)
                    {
                        // Disposing and clearing the old encoder makes the next step create a
                        // fresh one that writes over the same temporary path.
                        _captureEncoder.Dispose();
                        _captureEncoder = null;
                    }
                }

                if (_captureEncoder == null)
                {
                    _captureEncoder = this.CreateCaptureEncorder(_tempWmvPath);
                }

                //録画画面が映ってしまうので、ウインドウを隠す　
                this.WindowState = System.Windows.WindowState.Minimized;

                //描画に1ｓ時間をとる
                Thread.Sleep(1000);

                //録画開始
                _captureEncoder.Start();
            }
            catch (MdApplicationException ae)
            {
                // For an MdApplicationException the window is restored, the error is shown and the
                // dialog closes, and Window_Closing then does the cleanup. Any other exception
                // restores the window and is rethrown.
                this.WindowState = System.Windows.WindowState.Normal;

                MessageBox.Show(
                    String.Format(Properties.Resources.MSG_SCREEN_CAPTURE_DIALOG_ERROR, ae.Message),
                    Properties.Resources.TITLE_MSG,
                    System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Error);

                this.Close();
            }
            catch
            {
                this.WindowState = System.Windows.WindowState.Normal;
                throw;
            }
        }

        /// <summary>
        /// Stops the encoder and sets the stop flag. If the temporary file cannot be read as media,
        /// a message is shown and the buttons go back to their initial state. A valid file relies
        /// on the EncodeDone state event to enable Preview and OK.
        /// </summary>
        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            _captureEncoder.Stop();
            _stopFlag = true;

            //保存データが有効でないならメッセージを表示
            if (!this.IsValidMediaInfo(_tempWmvPath))
            {
                MessageBox.Show(Properties.Resources.MSG_SCREENCAPTURE_DIALOG_STOP, Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Hand);
                this.UpdateDisplay(true, false, false, false, Properties.Resources.MSG_CAPTURE_INIT);
            }
        }

        private void btnPreview_Click(object sender, RoutedEventArgs e)
        {
            // Opens a modal player on the temporary file, owned by this dialog, and disposes it
            // once it closes.
            using (VideoPlayerDialog player = new VideoPlayerDialog(_tempWmvPath))
            {
                player.Owner = this;
                player.ShowDialog();
            }
        }

        /// <summary>
        /// Because the dialog is minimized while recording, it is activated when the user brings it
        /// back, and that pauses the capture so the dialog itself is not recorded. The label then
        /// shows the elapsed recording time.
        /// </summary>
        private void Window_Activated(object sender, EventArgs e)
        {
            if ((_captureEncoder != null) && (_captureEncoder.EncoderState == EncoderState.Recording))
            {
                try
                {
                    //録画中にフォーカスあたったやばいときはいったん録画を中断する
                    _captureEncoder.Pause();

                    // Shows the stopwatch milliseconds as clock text, for example 65000 ms as 1
                    // minute 5 seconds, in the format given by DATETIME_FORMAT.
                    lblDuration.Content = this.ConvertTimeView(_stopWatch.ElapsedMilliseconds);
                }
                catch (MdApplicationException ae)
                {
                    MessageBox.Show(
                        String.Format(Properties.Resources.MSG_SCREEN_CAPTURE_DIALOG_ERROR, ae.Message),
                        Properties.Resources.TITLE_MSG,
                        System.Windows.MessageBoxButton.OK,
                        System.Windows.MessageBoxImage.Error);


                    this.Close();
                }
            }
        }

        /// <summary>
        /// Recording resumes the stopwatch. Paused stops it and enables Stop only after at least
        /// 3000 ms of recording: 2500 ms leaves Stop disabled, while 3200 ms enables it. EncodeDone
        /// enables Preview and OK.
        /// </summary>
        private void CaptureEncoder_EncoderStateChaged(object sender, EventArgs e)
        {
            if (_captureEncoder.EncoderState == EncoderState.Recording)
            {
                _stopWatch.Start();
            }
            else
            {
                if (_captureEncoder.EncoderState == EncoderState.Paused)
                {
                    _stopWatch.Stop();
                    bool enablePreview = true;
                    if (_stopWatch.ElapsedMilliseconds < 3000)
                    {
                        enablePreview = false;
                    }

                    this.UpdateDisplay(true, enablePreview, false, false, Properties.Resources.MSG_CAPTURE_PAUSE);

                    return;
                }
                else if (_captureEncoder.EncoderState == EncoderState.EncodeDone)
                {
                    // EncodeDone can arrive without a preceding Paused, so the stopwatch may still be
                    // running.
                    if (_stopWatch.IsRunning)
                    {
                        _stopWatch.Stop();
                    }

                    this.UpdateDisplay(true, false, true, true, Properties.Resources.MSG_CAPTURE_STOP);

                    return;
                }
            }

            // Any state other than Paused or EncodeDone resets the buttons to the initial display.
            this.UpdateDisplay(true, false, false, false, Properties.Resources.MSG_CAPTURE_INIT);
        }

        /// <summary>
        /// The encoder may raise Error on another thread, so the handling runs directly only when
        /// already on the dispatcher thread; otherwise it is queued there asynchronously with
        /// BeginInvoke.
        /// </summary>
        private void CaptureEncoder_Error(object sender, ErrorEventArgs e)
        {
            if (this.Dispatcher.CheckAccess())
                _CaptureEncoder_Error_Dispatched(sender, e);
            else
                this.Dispatcher.BeginInvoke(new System.Action(() => this._CaptureEncoder_Error_Dispatched(sender, e)));
        }

        private void _CaptureEncoder_Error_Dispatched(object sender, ErrorEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Normal;

            string message;
            // A lost microphone gets its own message; every other exception is formatted into the
            // general capture error message.
            if (e.GetException() is MicrophoneDeviceInvalidatedException)
            {
                message = Properties.Resources.EX_MICROPHONE_DEVICE_INVALIDATED_ERROR;
            }
            else
            {
                message = String.Format(Properties.Resources.MSG_SCREEN_CAPTURE_DIALOG_ERROR, e.GetException().Message);
            }

            // After the user closes this box, a Click is raised on the Stop button, which runs
            // btnStop_Click just as if the user had pressed it.
            MessageBox.Show(
                message,
                Properties.Resources.TITLE_MSG,
                System.Windows.MessageBoxButton.OK,
                System.Windows.MessageBoxImage.Error);

            //停止
            this.btnStop.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
        }

        /// <summary>
        /// Returns the Duration reported by MediaFileInfo, or 0 when reading the file throws.
        /// </summary>
        private long GetVideoDuration(string file)
        {
            long duration = 0;
            MediaFileInfo mediaInfo = new MediaFileInfo();
            try
            {
                mediaInfo.GetMediaInfo(file);
                duration = mediaInfo.Duration;
            }
            catch
            {
                return duration;
            }

            return duration;
        }

        /// <summary>
        /// Turns milliseconds into a TimeSpan, adds it to a fixed base date and formats the result
        /// with DATETIME_FORMAT, so only the time of day carries the value.
        /// </summary>
        private string ConvertTimeView(long time)
        {
            DateTime basedate = new DateTime(2000, 1, 1);
            TimeSpan ts = new TimeSpan(0, 0, 0, 0, (int)time);

            return basedate.Add(ts).ToString(Properties.Resources.DATETIME_FORMAT);
        }
        /// <summary>
        /// 動画ファイルのパスを指定するためのダイアログを表示する
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private bool SaveVideoFileDialog(out string filePath)
        {
            // filePath stays empty when the dialog is cancelled. The suggested file name is the
            // project's metadata title, and the filter comes from resources.
            filePath = string.Empty;

            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.Filter = Properties.Resources.DIALOG_SOURCE_ALL_EXTENSION;
            dlg.Title = Properties.Resources.TITLE_SAVE_CAPTURE_SOURCE;
            dlg.FileName = _project.MetaData.MetaDataItem.Title;
            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                // ファイルが選択された時
                filePath = dlg.FileName;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Keeps the random part of Path.GetRandomFileName and replaces its extension:
        /// "k3j2ab1c.x9z" becomes "k3j2ab1c.wmv" inside the given folder.
        /// </summary>
        private string GetRandomWMVFile(string filePath)
        {
            string RAMDOM_FILE_NAME = Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + ".wmv";

            return Path.Combine(filePath, RAMDOM_FILE_NAME);
        }

        /// <summary>
        /// Runs on every way of closing, including a set DialogResult and an error Close. It stops
        /// and disposes any encoder and deletes the temporary file, which is safe after a
        /// successful Save because the recording was copied to the chosen path.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //録画かプレビュー中なら止める
            if (_captureEncoder != null)
            {
                _captureEncoder.Stop();
                _captureEncoder.Dispose();
            }

            //後始末
            if (File.Exists(_tempWmvPath))
                File.Delete(_tempWmvPath);
        }

        #endregion
    }
}
