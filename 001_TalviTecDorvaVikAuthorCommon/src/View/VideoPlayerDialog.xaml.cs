/*
 * A modal WPF player that plays one media file and keeps a timeline slider, play/pause buttons and
 * mute/volume controls in step with a MediaElement. A 500 ms DispatcherTimer copies the playback
 * position into the slider while playing. The _isPlay flag decides which way data flows: while it
 * is true the timer drives the slider, and while it is false the slider drives the media position.
 * Every seek gesture pauses playback and records the prior state in _seekingPlayState so mouse-up
 * can resume it. Most handlers do nothing once _dispatcherTimer is null, which is the case after
 * closing or when the parameterless constructor was used.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using System.ComponentModel;

using log4net;

namespace TalviTec.DorvaVik.AuthorCommon.View
{
    /// <summary>
    /// VideoPlayerDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class VideoPlayerDialog : Window, IDisposable
    {
        #region メンバ
        private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Tick interval in milliseconds for refreshing the timeline slider.
        /// </summary>
        private const int TIMER_COUNT = 500;

        private bool _isPlay;
        /// <summary>
        /// Play state captured when a slider drag starts, read on mouse-up to decide whether to
        /// resume.
        /// </summary>
        private bool _seekingPlayState;

        /// <summary>
        /// Media length in milliseconds, set once the media opens; also the timeline slider's
        /// Maximum.
        /// </summary>
        private double _maxPotision;

        private DispatcherTimer _dispatcherTimer;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// デストラクタ
        /// </summary>
        ~VideoPlayerDialog()
        {
            Logger.Debug("~VideoPlayerDialog()");
            // The finalizer path passes false, so it only logs; handler detaching happens only
            // through Dispose().
            this.Dispose(false);
        }

        /// <summary>
        /// リソースの解放を行う
        /// </summary>
        public void Dispose()
        {
            Logger.Debug("VideoPlayerDialog().Dispose");
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// リソースの解放を行う
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                // Detaches the media handlers; the timer may already be null if Window_Closing ran
                // first.
                this.mediaCtl.MediaOpened -= new RoutedEventHandler(this.media_MediaOpened);
                this.mediaCtl.MediaEnded -= new RoutedEventHandler(this.mediaCtl_MediaEnded);

                if (this._dispatcherTimer != null)
                {
                    this._dispatcherTimer.Tick -= new EventHandler(_dispatcher_timer_Tick);
                    this._dispatcherTimer = null;
                }
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public VideoPlayerDialog()
        {
            // No timer is created here, so every timer-guarded handler, including MediaPlay, does
            // nothing for a dialog built this way.
            InitializeComponent();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        public VideoPlayerDialog(string filePath)
        {
            InitializeComponent();

            // Controls stay disabled until media_MediaOpened knows the duration and can size the
            // slider.
            gridCtl.IsEnabled = false;
            _isPlay = false;
            _maxPotision = 0;

            _dispatcherTimer = new DispatcherTimer();
            _dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, TIMER_COUNT);
            _dispatcherTimer.Tick += new EventHandler(_dispatcher_timer_Tick);

            // new Uri(string) rejects a relative path, so filePath must be absolute. Play starts
            // loading; media_MediaOpened then stops and restarts through MediaPlay.
            mediaCtl.Source = new Uri(filePath);
            mediaCtl.Play();
            
            // The template must be applied before Template.FindName can return the PART_Track part
            // whose Thumb gets the MouseEnter hook.
            sliderTimeLine.ApplyTemplate();
            (sliderTimeLine.Template.FindName("PART_Track", sliderTimeLine) as Track).Thumb.MouseEnter += thumb_MouseEnter;
        }

        /// <summary>
        /// マウスでのスライダーの移動を可能にする
        /// </summary>
        private void thumb_MouseEnter(object sender, MouseEventArgs e)
        {
            // Handles the left button being pressed on the track and dragged onto the thumb while
            // nothing holds capture. A synthetic MouseLeftButtonDown makes the thumb start its own
            // drag, and the steps after it repeat the seek start from
            // sliderTimeLine_PreviewMouseLeftButtonDown.
            if (e.LeftButton == MouseButtonState.Pressed && e.MouseDevice.Captured == null)
            {
                MouseButtonEventArgs args = new MouseButtonEventArgs(e.MouseDevice, e.Timestamp, MouseButton.Left);
                args.RoutedEvent = MouseLeftButtonDownEvent;
                (sender as Thumb).RaiseEvent(args);

                this._seekingPlayState = this._isPlay;
                // The slider value is in milliseconds; for example, 12345.6 truncates to 12345,
                // which is 12.345 s.
                this.mediaCtl.Position = new TimeSpan(0, 0, 0, 0, (int)this.sliderTimeLine.Value);
                this._dispatcherTimer.Stop();

                if (this._isPlay == true)
                {
                    this.mediaCtl.Pause();
                    this._isPlay = false;
                }
            }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// メディアを開いたときのイベント
        /// </summary>
        private void media_MediaOpened(object sender, RoutedEventArgs e)
        {
            // Stopping first rewinds the media so MediaPlay below starts from the beginning.
            this.mediaCtl.Stop();

            // For a 90-second clip this gives 90000, so slider values map one-to-one to
            // milliseconds.
            this._maxPotision = this.mediaCtl.NaturalDuration.TimeSpan.TotalMilliseconds;
            this.sliderTimeLine.Maximum = this._maxPotision;

            this.gridCtl.IsEnabled = true;

            if (mediaCtl.IsMuted == true)
            {
                // ミュートを状態表示
                this.btnVolume.Visibility = Visibility.Visible;
                this.btnMute.Visibility = Visibility.Hidden;
            }

            this.MediaPlay();
        }

        /// <summary>
        /// スライダーのイベント
        /// </summary>
        private void _dispatcher_timer_Tick(object sender, EventArgs e)
        {
            // _isPlay is true whenever the timer runs, so this update does not seek back in
            // sliderTimeLine_ValueChanged.
            sliderTimeLine.Value = mediaCtl.Position.TotalMilliseconds;
        }

        /// <summary>
        /// 再生を開始する
        /// </summary>
        private void MediaPlay()
        {
            // A null timer means the dialog has closed or was built without a file; playback is
            // then refused.
            if (this._dispatcherTimer != null)
            {
                this.mediaCtl.Play();
                this.btnPlay.Visibility = Visibility.Hidden;
                this.btnPause.Visibility = Visibility.Visible;
                this._isPlay = true;

                this._dispatcherTimer.Start();

                // Reapplies the volume slider value on every start so the MediaElement matches the
                // slider.
                this.InitializeProperty();
            }
        }

        /// <summary>
        /// 再生ボタンをクリックイベント
        /// </summary>
        private void btnPlay_Click(object sender, RoutedEventArgs e)
        {
            MediaPlay();
        }

        /// <summary>
        /// 一時停止ボタンをクリックイベント
        /// </summary>
        private void btnPause_Click(object sender, RoutedEventArgs e)
        {
            if (this._dispatcherTimer != null)
            {
                this.mediaCtl.Pause();
                this.btnPlay.Visibility = Visibility.Visible;
                this.btnPause.Visibility = Visibility.Hidden;
                this._isPlay = false;

                this._dispatcherTimer.Stop();
            }
        }

        /// <summary>
        /// 停止ボタンをクリックイベント
        /// </summary>
        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            if (this._dispatcherTimer != null)
            {
                // Stop rewinds the media; _isPlay is false before the slider is reset, so the
                // ValueChanged seek to 0 also applies.
                this.mediaCtl.Stop();
                this.btnPlay.Visibility = Visibility.Visible;
                this.btnPause.Visibility = Visibility.Hidden;
                this._isPlay = false;

                this._dispatcherTimer.Stop();

                this.sliderTimeLine.Value = 0;
            }
        }

        /// <summary>
        /// 先頭へボタンをクリックイベント
        /// </summary>
        private void btnStartPosition_Click(object sender, RoutedEventArgs e)
        {
            if (this._dispatcherTimer != null)
            {
                this.mediaCtl.Stop();
                this.btnPlay.Visibility = Visibility.Visible;
                this.btnPause.Visibility = Visibility.Hidden;
                this._isPlay = false;

                this._dispatcherTimer.Stop();

                this.sliderTimeLine.Value = 0;
            }
        }

        /// <summary>
        /// 末尾へボタンをクリックイベント
        /// </summary>
        private void btnEndPosition_Click(object sender, RoutedEventArgs e)
        {
            if (this._dispatcherTimer != null)
            {
                this.mediaCtl.Pause();
                this.btnPlay.Visibility = Visibility.Visible;
                this.btnPause.Visibility = Visibility.Hidden;
                this._isPlay = false;

                this._dispatcherTimer.Stop();

                // With _isPlay already false, this value change seeks the media to the end through
                // sliderTimeLine_ValueChanged. The next line then moves the media back to 0, so
                // Play starts over while the slider still shows the end.
                this.sliderTimeLine.Value = this._maxPotision;
                this.mediaCtl.Position = new TimeSpan(0, 0, 0, 0, 0);
            }
        }

        /// <summary>
        /// ミュートボタンをクリックイベント
        /// </summary>
        private void btnVolume_Click(object sender, RoutedEventArgs e)
        {
            // btnVolume is shown while sound is on and btnMute while muted; each click swaps them.
            this.btnVolume.Visibility = Visibility.Hidden;
            this.btnMute.Visibility = Visibility.Visible;
            this.mediaCtl.IsMuted = true;
        }

        /// <summary>
        /// ミュート解除ボタンをクリックイベント
        /// </summary>
        private void btnMute_Click(object sender, RoutedEventArgs e)
        {
            this.btnVolume.Visibility = Visibility.Visible;
            this.btnMute.Visibility = Visibility.Hidden;
            this.mediaCtl.IsMuted = false;
        }

        /// <summary>
        /// ボリュームを操作するイベント
        /// </summary>
        private void sliderVolume_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Any volume change cancels mute, both in the MediaElement and in the button pair.
            this.btnVolume.Visibility = Visibility.Visible;
            this.btnMute.Visibility = Visibility.Hidden;

            this.mediaCtl.IsMuted = false;
            this.mediaCtl.Volume = sliderVolume.Value;
        }

        /// <summary>
        /// ボリュームを設定する
        /// </summary>
        private void InitializeProperty()
        {
            mediaCtl.Volume = sliderVolume.Value;
        }

        /// <summary>
        /// 再生位置スライダーの値変更イベント
        /// </summary>
        private void sliderTimeLine_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // スライダーを移動させた場合
            if (this._isPlay == false)
            {
                int value = (int)sliderTimeLine.Value;
                this.mediaCtl.Position = new TimeSpan(0, 0, 0, 0, value);
            }
        }

        /// <summary>
        /// スライダー移動させた場合
        /// </summary>
        private void sliderTimeLine_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // 動画再生、停止状態を保持
            this._seekingPlayState = this._isPlay;
            if (this._dispatcherTimer != null)
            {
                this._dispatcherTimer.Stop();
            }

            if (this._isPlay == true)
            {
                this.mediaCtl.Pause();
                this._isPlay = false;
            }
        }

        /// <summary>
        /// スライダー移動させた場合
        /// </summary>
        private void sliderTimeLine_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this._dispatcherTimer != null)
            {
                // Resumes only if playback was running when the drag began; a paused dialog stays
                // paused at the new position.
                if (this._seekingPlayState)
                {
                    this._dispatcherTimer.Start();
                    this.mediaCtl.Play();
                    this._isPlay = true;
                }
            }
        }

        /// <summary>
        /// ダイアログが閉じるときのイベント
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (this._dispatcherTimer != null)
            {
                // Stopping and detaching the timer and then nulling it turns all guarded handlers
                // into no-ops for the rest of the window's life.
                _dispatcherTimer.Stop();
                this._dispatcherTimer.Tick -= new EventHandler(_dispatcher_timer_Tick);

                this._dispatcherTimer = null;
            }

            // Clearing Source makes the MediaElement release the file.
            mediaCtl.Source = null;
        }

        /// <summary>
        /// 再生終了時のイベント
        /// </summary>
        private void mediaCtl_MediaEnded(object sender, RoutedEventArgs e)
        {
            if (this._dispatcherTimer != null)
            {
                // Set while _isPlay is still true, so the slider moves to the end without seeking
                // the media.
                this.sliderTimeLine.Value = this._maxPotision;

                // Scrubbing is turned off around the rewind so the paused element does not render
                // the first frame; the last frame stays visible while the position returns to 0
                // for the next Play.
                this.mediaCtl.ScrubbingEnabled = false;
                this.mediaCtl.Pause();
                this.btnPlay.Visibility = Visibility.Visible;
                this.btnPause.Visibility = Visibility.Hidden;
                this._isPlay = false;
                this._dispatcherTimer.Stop();

                this.mediaCtl.Position = new TimeSpan(0, 0, 0, 0, 0);
                this.mediaCtl.ScrubbingEnabled = true;
            }
        }
        #endregion
    }
}
