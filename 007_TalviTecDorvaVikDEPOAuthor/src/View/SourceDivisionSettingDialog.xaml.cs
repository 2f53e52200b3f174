/*
 * Lets the user pick a point inside one source section of a video layer and split that section
 * there. The dialog plays the layer's source file in its own MediaElement. Its seek bar value is
 * the offset in milliseconds from the section's SourceStartTime, so bar value plus SourceStartTime
 * is the media position the bar maps to. A 100 ms DispatcherTimer, created when the media opens,
 * moves the bar during playback and pauses at SourceEndTime. While playing, bar changes only
 * refresh the timecode; while paused, they move the media. Dividing turns the media position into
 * a project time, runs a divide command through the command processor and closes the dialog.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.Properties;
using log4net;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// SourceDivisionSettingDialog.xaml　相互作用ロジック
    /// </summary>
    public partial class SourceDivisionSettingDialog : Window, IDisposable
    {
        private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// デストラクト
        /// </summary>
        ~SourceDivisionSettingDialog()
        {
            Logger.Debug("~SourceDivisionSettingDialog()");
            // The finalizer passes false, so none of the reference clearing runs on the finalizer
            // thread.
            Dispose(false);
        }

        /// <summary>
        /// リソースを開放する
        /// </summary>
        public void Dispose()
        {
            Logger.Debug("SourceDivisionSettingDialog().Dispose");

            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// リソースを開放する
        /// </summary>
        /// <param name="disposing">解放するかを指定するフラグ</param>
        protected virtual void Dispose(bool disposing)
        {
            if (true == disposing)
            {
                if (null != _commandProcessor)
                {
                    this._commandProcessor = null;
                }
                if (null != _info)
                {
                    this._info = null;
                }
                if (null != _layerData)
                {
                    this._layerData = null;
                }
                if (null != _project)
                {
                    this._project = null;
                }
                if (null != _dispatcherTimer)
                {
                    // Unhooks Tick so a timer that is still running no longer calls into this
                    // dialog, whose _info is nulled just above.
                    this._dispatcherTimer.Tick -= new EventHandler(_dispatcher_timer_Tick);
                    this._dispatcherTimer = null;
                }
            }
        }

        private IUiCommandProcessor _commandProcessor;
        private ValidateTimeInfo _info;
        private SourceLayerData _layerData;
        private IVideoProject _project;
        /// <summary>
        /// Null until MediaOpened creates it. The play, pause, stop and seek handlers call it, so
        /// they rely on the media having opened first, which is also when the player grid is
        /// enabled.
        /// </summary>
        private DispatcherTimer _dispatcherTimer;

        /// <summary>
        /// Set when the bar reaches its Maximum, so the next Play starts again from the section
        /// start.
        /// </summary>
        private bool _isEnded = false;
        /// <summary>
        /// Decides whether seek bar changes move the media (paused) or only follow it (playing).
        /// </summary>
        private bool _isPlaying = false;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="project">プロジェクト</param>
        /// <param name="commandProcessor">コマンドプロセッサ</param>
        /// <param name="playControl">ビデオ再生コントローラインタフェース</param>
        /// <param name="layerData">ソースレイヤ情報</param>
        /// <param name="info">ソース区間情報</param>
        public SourceDivisionSettingDialog(IVideoProject project,  
            IUiCommandProcessor commandProcessor,
            IPlayControl playControl,
            SourceLayerData layerData,
            ValidateTimeInfo info)
        {
            this.InitializeComponent();

            // Puts the shared player in pause before this dialog's own
            // player starts.
            playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);

            this._project = project;
            this._commandProcessor = commandProcessor;
            this._layerData = layerData;
            this._info = info;

            mediaElement.Source = new Uri(this._layerData.SourceInfo.SourceData.Path);
            // Play starts the media loading; MediaOpened then stops it and parks it at the section
            // start.
            mediaElement.Play();
            // Stays off until a position other than the section's exact start or end is reached.
            btnDivide.IsEnabled = false;

            // Builds the template now so that PART_Track exists for FindName.
            seekbar.ApplyTemplate();
            (seekbar.Template.FindName("PART_Track", seekbar) as Track).Thumb.MouseEnter += new MouseEventHandler(thumb_MouseEnter);
        }

        void thumb_MouseEnter(object sender, MouseEventArgs e)
        {
            // Acts only when the button is already down and nothing holds capture, i.e. the
            // pointer slid onto the thumb mid-press. Raising a synthetic left-button-down makes
            // the thumb capture the mouse and drag. Playback is then paused as in the preview
            // handler, and its earlier state is kept for the button-up handler.
            if (e.LeftButton == MouseButtonState.Pressed && e.MouseDevice.Captured == null)
            {
                MouseButtonEventArgs args = new MouseButtonEventArgs(e.MouseDevice, e.Timestamp, MouseButton.Left);
                args.RoutedEvent = UIElement.MouseLeftButtonDownEvent;
                (sender as Thumb).RaiseEvent(args);
                this.seekingPlayState = this._isPlaying;
                this.mediaElement.Position = new TimeSpan(0, 0, 0, 0, (int)(this.seekbar.Value + this._info.SourceStartTime));
                this.btnDivide.IsEnabled = this.CheckDividePosition();

                this._dispatcherTimer.Stop();
                if (this._isPlaying)
                {
                    this.mediaElement.Pause();
                    this._isPlaying = false;
                }
            }
        }

        private void seekbar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The label updates in both modes. The early return keeps the timer's own bar updates
            // from seeking the media back while it plays.
            this.labTime.Content = this.GetTimecode();
            if (true == _isPlaying)
            {
                return;
            }

            // Before MediaOpened no duration exists, so seeking is skipped.
            if (false == mediaElement.NaturalDuration.HasTimeSpan)
            {
                return;
            }

            // Example: bar 2500 with SourceStartTime 3000 seeks to 5500 ms.
            this.mediaElement.Position = new TimeSpan(0, 0, 0, 0, (int)(this.seekbar.Value + this._info.SourceStartTime));
            if (this.mediaElement.Position == mediaElement.NaturalDuration.TimeSpan)
            {
                mediaElement.Play();
            }
            this.btnDivide.IsEnabled = this.CheckDividePosition();
            // Exact comparison, so only a bar at its very Maximum marks the section as ended.
            this._isEnded = (this.seekbar.Value == this.seekbar.Maximum);
        }

        private void mediaElement_MediaOpened(object sender, RoutedEventArgs e)
        {
            // タイマー生成
            _dispatcherTimer = new DispatcherTimer();
            _dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 100); // 100ミリ秒
            _dispatcherTimer.Tick += new EventHandler(_dispatcher_timer_Tick);

            // The bar spans the section length, not the whole file.
            this.seekbar.Maximum = this._info.Duration;
            this.mediaElement.Stop();
            this.mediaElement.Position = new TimeSpan(0, 0, 0, 0, (int)(this._info.SourceStartTime));
            this.labTime.Content = this.GetTimecode();
            gridPlayer.IsEnabled = true;
        }

        void _dispatcher_timer_Tick(object sender, EventArgs e)
        {
            double sourceEndTime = TimeSpan.FromMilliseconds(this._info.SourceEndTime).TotalMilliseconds;

            // Once playback reaches or passes SourceEndTime it is paused and the timer stopped, so
            // play does not run on beyond the section.
            if (sourceEndTime <= mediaElement.Position.TotalMilliseconds)
            {
                mediaElement.Pause();

                _dispatcherTimer.Stop();
                this._isPlaying = false;
                this.seekbar.Value = sourceEndTime;

                btnPlay.Visibility = Visibility.Visible;
                btnPause.Visibility = Visibility.Hidden;
            }
            else
            {
                // Converts back to an offset: position 5500 with SourceStartTime 3000 gives bar
                // 2500. Because _isPlaying is true, the ValueChanged handler only refreshes the
                // label.
                this.seekbar.Value = this.mediaElement.Position.TotalMilliseconds - this._info.SourceStartTime;
                btnDivide.IsEnabled = this.CheckDividePosition();
            }
        }

        private void btnPlay_Click(object sender, RoutedEventArgs e)
        {
            // After the bar has reached its end, Play restarts from the section start; the bar
            // catches up on the next tick.
            if (true == this._isEnded)
            {
                this.mediaElement.Position = new TimeSpan(0, 0, 0, 0, (int)this._info.SourceStartTime);
                _isEnded = false;
            }

            mediaElement.Play();
            btnPlay.Visibility = Visibility.Hidden;
            btnPause.Visibility = Visibility.Visible;
            // Set before the timer starts so that tick-driven bar changes don't seek the media.
            this._isPlaying = true;

            _dispatcherTimer.Start();
        }

        private void btnPause_Click(object sender, RoutedEventArgs e)
        {
            mediaElement.Pause();
            btnPlay.Visibility = Visibility.Visible;
            btnPause.Visibility = Visibility.Hidden;
            this._isPlaying = false;

            _dispatcherTimer.Stop();
        }

        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            mediaElement.Pause();
            btnPlay.Visibility = Visibility.Visible;
            btnPause.Visibility = Visibility.Hidden;
            // _isPlaying must be false before the bar is reset, or ValueChanged would return early
            // and the media would stay put. Setting 0 then seeks to SourceStartTime, though no
            // seek happens if the bar is already at 0.
            this._isPlaying = false;

            _dispatcherTimer.Stop();

            this.seekbar.Value = 0.0d;
        }

        private void btnStartPosition_Click(object sender, RoutedEventArgs e)
        {
            mediaElement.Pause();
            btnPlay.Visibility = Visibility.Visible;
            btnPause.Visibility = Visibility.Hidden;
            this._isPlaying = false;

            _dispatcherTimer.Stop();

            // Same reset as the stop button: bar 0 maps to SourceStartTime.
            this.seekbar.Value = 0.0d;
        }

        private void btnEndPosition_Click(object sender, RoutedEventArgs e)
        {
            mediaElement.Pause();
            btnPlay.Visibility = Visibility.Visible;
            btnPause.Visibility = Visibility.Hidden;
            this._isPlaying = false;

            _dispatcherTimer.Stop();

            // A bar at Maximum seeks to SourceStartTime plus Duration and sets _isEnded.
            this.seekbar.Value = this.seekbar.Maximum;
        }

        private void btnVolume_Click(object sender, RoutedEventArgs e)
        {
            btnVolume.Visibility = Visibility.Hidden;
            btnMute.Visibility = Visibility.Visible;

            // ミュート状態
            mediaElement.IsMuted = true;
        }

        private void btnMute_Click(object sender, RoutedEventArgs e)
        {
            btnVolume.Visibility = Visibility.Visible;
            btnMute.Visibility = Visibility.Hidden;

            // 音声あり
            mediaElement.IsMuted = false;
        }

        private void volume_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // 音声あり
            btnVolume.Visibility = Visibility.Visible;
            btnMute.Visibility = Visibility.Hidden;
            // Any slider move clears mute and shows the volume button again.
            mediaElement.IsMuted = false;

            mediaElement.Volume = volume.Value;
        }

        private void btnDivide_Click(object sender, RoutedEventArgs e)
        {
            // Maps the media position to project time: StartTime 10000, SourceStartTime 3000 and
            // position 5500 give 10000 + 2500 = 12500.
            long time = this._info.StartTime + ((long)this.mediaElement.Position.TotalMilliseconds - this._info.SourceStartTime);
            DivideValidateTimeInfoUiCommand command = new DivideValidateTimeInfoUiCommand(this._project, time);

            // The divide goes through the command processor, and the dialog closes right after.
            this._commandProcessor.Do(command, true);
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private bool CheckDividePosition()
        {
            bool ret = true;

            // Exact millisecond equality: a position on either boundary of the section disables
            // Divide, and any other position enables it.
            if (this.mediaElement.Position.TotalMilliseconds == this._info.SourceStartTime)
            {
                ret = false;
            }
            else if (this.mediaElement.Position.TotalMilliseconds == this._info.SourceEndTime)
            {
                ret = false;
            }

            return (ret);
        }

        /// <summary>
        /// Remembers whether playback was running when a seek press began, so the button-up handler
        /// can resume it.
        /// </summary>
        private bool seekingPlayState;
        private void seekbar_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.seekingPlayState = this._isPlaying;

            this._dispatcherTimer.Stop();
            if (this._isPlaying)
            {
                this.mediaElement.Pause();
                this._isPlaying = false;
            }
        }

        private void seekbar_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Resumes only if playback was running at mouse-down. The bar's value has already been
            // applied to the media while paused.
            if (this.seekingPlayState)
            {
                this._dispatcherTimer.Start();
                this.mediaElement.Play();
                this._isPlaying = true;
            }
        }

        private string GetTimecode()
        {
            if (false == mediaElement.NaturalDuration.HasTimeSpan)
            {
                return string.Empty;
            }
            
            // The fixed date only lets the spans be formatted with a DateTime format string from
            // resources.
            DateTime currentDate = new DateTime(2000, 1, 1); // 適当な日付です
            // Shows the absolute position in the file over the whole file's duration. For example,
            // bar 2500 plus SourceStartTime 3000 is 5.5 s.
            TimeSpan currentSpan = new TimeSpan(0, 0, 0, 0, (int)(this.seekbar.Value + this._info.SourceStartTime));
            string currentTime = currentDate.Add(currentSpan).ToString(Properties.Resources.TIME_CODE_FORMAT_DECI_SEC); // 0.1sec単位のフォーマットにする

            string SourceDuration = currentDate.Add(mediaElement.NaturalDuration.TimeSpan).ToString(Properties.Resources.TIME_CODE_FORMAT_DECI_SEC);

            string timeline = currentTime + "/" + SourceDuration;
            return timeline;
        }

        private void mediaElement_MediaEnded(object sender, RoutedEventArgs e)
        {
            // MediaElement で再生終了すると現在時刻が 00:00:00.000 に戻ってしまう。
            // 一度停止して、seekbar での現在時刻に戻す。
            // その際、再生範囲終端から 1 秒分を引いておく
            mediaElement.Pause();
            // Example: bar 9000 with SourceStartTime 3000 returns the media to 11000 ms. The bar
            // itself is left unchanged.
            mediaElement.Position = new TimeSpan(0, 0, 0, 0, (int)(this.seekbar.Value + this._info.SourceStartTime - 1000));
        }
    }
}
