/*
 * A WPF player control that shows one MediaControl per source layer with a source and keeps a
 * seekbar, a timecode label and a caption box in step with the shared IPlayControl time. The
 * constructor subscribes to project and play-control events, and Dispose(true) unsubscribes from
 * them. Media controls and the 100 ms DispatcherTimer are built on the first Loaded and rebuilt
 * whenever the project reports a layer state update. During playback, each timer tick advances the
 * play-control time itself, correcting for drift. The value it sets is held in
 * _playControlSettingTime during the call, so PlayerTimeChanged can tell timer steps
 * (PlayerPositionAuto) from seeks (PlayerPositionSetted). _isPositionEventProcessing stops seekbar
 * updates made in code from being sent back as seeks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.Model;
using TalviTec.DorvaVik.DEPOAuthor.Properties;
using log4net;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// ビデオプレーヤー
    /// </summary>
    public partial class VideoPlayer : IAuthorWindow, IDisposable
    {
        #region

        /// <summary>
        /// log4net
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(
            MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region フィールド

        /// <summary>
        /// プレーヤーのタイマーイベントの間隔
        /// </summary>
        private const long TIMER_INTERVAL = 100L;

        /// <summary>
        /// 再生時間の設定がない場合の値
        /// </summary>
        private const long UNSET_PLAYCONTROL_SETTING_TIME = -1L;

        /// <summary>
        /// メディアコントロールの辞書
        /// </summary>
        private readonly Dictionary<int, MediaControl> _mediaControls;

        /// <summary>
        /// プレーヤのステータス
        /// </summary>
        private IPlayControl _playControl;

        /// <summary>
        /// 作成中のプロジェクト
        /// </summary>
        private IVideoProject _project;

        /// <summary>
        /// プレーバータイマー
        /// </summary>
        private DispatcherTimer _dispatcherTimer;

        /// <summary>
        /// ミュート状態
        /// </summary>
        private bool _isMute;

        /// <summary>
        /// 時間を再設定中フラグ
        /// </summary>
        private bool _isPositionEventProcessing;

        /// <summary>
        /// 再生時間の設定時間
        /// </summary>
        private long _playControlSettingTime;

        /// <summary>
        /// 前回のプレイヤーの状態
        /// </summary>
        private VideoPlayerStatus _prePlayerState;

        /// <summary>
        /// Time of the previous timer tick. Used to measure elapsed time when no visible media
        /// control reports a position. Its default value makes the first measured gap very large.
        /// </summary>
        private DateTime _preDateTime;

        #endregion

        #region プロパティ

        /// <summary>
        /// メディアコントロールの辞書を取得
        /// </summary>
        public Dictionary<int, MediaControl> MediaControls
        {
            get { return _mediaControls; }
        }

        #endregion

        #region イベント

        /// <summary>
        /// プレーヤーの位置更新イベントのデリゲート
        /// </summary>
        /// <param name="currentTime">プレーヤーの時間</param>
        public delegate void PlayerPositionUpdatedEventHandler(
            long currentTime);

        /// <summary>
        /// プレーヤーの位置を更新するイベント
        /// </summary>
        public event PlayerPositionUpdatedEventHandler PlayerPositionSetted;

        /// <summary>
        /// プレーヤー自動の位置を更新するイベント
        /// </summary>
        public event PlayerPositionUpdatedEventHandler PlayerPositionAuto;
        #endregion

        #region Dispose

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~VideoPlayer()
        {
            // The finalizer path does nothing beyond logging, because Dispose(false) skips the
            // cleanup.
            Logger.Debug("~VideoPlayer()");
            Dispose(false);
        }

        /// <summary>
        /// Disposeのデフォルトの実装
        /// </summary>
        public void Dispose()
        {
            Logger.Debug("VideoPlayer.Dispose()");
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// リソースの解放をする動作を実装
        /// </summary>
        /// <param name="disposing">デストラクタによる(ファイナライザ)実行の時にfalse</param>
        protected virtual void Dispose(bool disposing)
        {
            // Stops the timer and detaches every handler the constructor attached, so the project
            // and play control no longer call into this instance.
            if (disposing)
            {

                if (_dispatcherTimer != null)
                {
                    _dispatcherTimer.Stop();
                    _dispatcherTimer.Tick -= _dispatcherTimer_Tick;
                    _dispatcherTimer = null;
                }
                _project.SourceLayerStateUpdated -= _project_SourceLayerStateUpdated;
                _project.SourceLayers.SourceLayerReplaced -= SourceLayers_SourceLayerReplaced;
                _project.SourceLayers.SourceLayerRemoved -= SourceLayers_SourceLayerRemoved;
                _project.SourceLayers.SourceChanged -= SourceLayers_SourceChanged;
                _project.SourceLayers.ValidateTimeInfoUpdated -= SourceLayers_ValidateTimeInfoUpdated;
                _project.SourceLayers.ValidateTimeInfoRemoved -= SourceLayers_ValidateTimeInfoRemoved;
                _project.SourceLayers.ValidateTimeInfoCleared -= SourceLayers_ValidateTimeInfoCleared;
                _playControl.PlayerTimeChanged -= _playControl_PlayerTimeChanged;
                _playControl.PlayerStatusChanged -= _playControl_PlayerStatusChanged;
                _playControl.CurrentCaptionChanged -= _playControl_CurrentCaptionChanged;
                _project = null;
                _playControl = null;
            }
        }

        #endregion

        /// <summary>
        /// Guards against running InitializeParameters more than once from Loaded.
        /// </summary>
        private bool isFirstLoad = true;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="project">ビデオプロジェクト</param>
        /// <param name="playControl">プレイコントロール</param>
        public VideoPlayer(IVideoProject project, IPlayControl playControl)
        {
            Logger.Debug("VideoPlayer()");
            InitializeComponent();

            _project = project;
            _playControl = playControl;
            _mediaControls = new Dictionary<int, MediaControl>();
            _playControlSettingTime = UNSET_PLAYCONTROL_SETTING_TIME;
            // These subscriptions are mirrored one for one in Dispose(true). Any new handler added
            // here needs a matching removal there.
            _project.SourceLayerStateUpdated += _project_SourceLayerStateUpdated;
            _project.SourceLayers.SourceLayerReplaced += SourceLayers_SourceLayerReplaced;
            _project.SourceLayers.SourceLayerRemoved += SourceLayers_SourceLayerRemoved;
            _project.SourceLayers.SourceChanged += SourceLayers_SourceChanged;
            _project.SourceLayers.ValidateTimeInfoUpdated += SourceLayers_ValidateTimeInfoUpdated;
            _project.SourceLayers.ValidateTimeInfoRemoved += SourceLayers_ValidateTimeInfoRemoved;
            _project.SourceLayers.ValidateTimeInfoCleared += SourceLayers_ValidateTimeInfoCleared;
            _playControl.PlayerTimeChanged += _playControl_PlayerTimeChanged;
            _playControl.PlayerStatusChanged += _playControl_PlayerStatusChanged;
            _playControl.CurrentCaptionChanged += _playControl_CurrentCaptionChanged;

            // The template must be applied before FindName can find PART_Track; the thumb is then
            // taken from that track.
            seekbar.ApplyTemplate();
            Thumb thumb = (seekbar.Template.FindName("PART_Track", seekbar) as Track).Thumb;
            thumb.MouseEnter += thumb_MouseEnter;
            thumb.PreviewMouseLeftButtonDown += thumb_PreviewMouseLeftButtonDown;
            thumb.PreviewMouseLeftButtonUp += thumb_PreviewMouseLeftButtonUp;
        }

        /// <summary>
        /// ミュート状態を取得する
        /// </summary>
        public bool IsMute
        {
            get
            {
                return _isMute;
            }
        }

        /// <summary>
        /// アプリケーションモードの設定
        /// </summary>
        /// <param name="mode">モード</param>
        public void SetApplicationMode(Model.ViewHandler.ApplicationMode mode)
        {
            // Playback is paused whenever the mode changes, whatever the mode is.
            _playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);
        }
        /// <summary>
        /// 選択中のオブジェクト設定
        /// </summary>
        /// <param name="selectedItem">選択中のオブジェクト</param>
        public void SetSelectedItem(object selectedItem)
        {

        }
        /// <summary>
        /// ステータスをセットする
        /// </summary>
        /// <param name="status">ステータス</param>
        public void SetStatus(string status)
        {
        }

        /// <summary>
        /// 初期化する
        /// </summary>
        private void InitializeParameters()
        {
            // Full rebuild: pause, dispose all media controls, replace the timer, refresh the
            // label and caption, then create a control for each layer that has a source.
            _playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);

            ClearMediaControl();
            InitializeTimer();

            GetTimecode();
            SetCaptionVisibleState(_playControl.CurrentCaption);
            foreach (SourceLayerData data in _project.SourceLayers.GetSourceLayers())
            {
                if (data.HasSource)
                {
                    CreateMediaControl(data);
                }
            }
        }

        /// <summary>
        /// メディアコントロールを作成する
        /// </summary>
        /// <param name="sourceLayerData">ソースレイヤーデータ</param>
        private void CreateMediaControl(SourceLayerData sourceLayerData)
        {
            MediaControl mc = new MediaControl(
                this, _project, sourceLayerData, _playControl);
            gridMediaControl.Children.Add(mc);
            // Dictionary.Add throws on a duplicate layer id, so callers that replace a control
            // must remove the old one first.
            _mediaControls.Add(sourceLayerData.LayerId, mc);
        }

        /// <summary>
        /// メディアコントロールを削除する
        /// </summary>
        /// <param name="sourceLayerId">削除するコントロールのレイヤーID</param>
        private void RemoveMediaControl(int sourceLayerId)
        {
            // Does nothing when the layer has no control. Otherwise the control is taken off the
            // grid, disposed, and dropped from the dictionary.
            if (_mediaControls.ContainsKey(sourceLayerId))
            {
                gridMediaControl.Children.Remove(_mediaControls[sourceLayerId]);
                _mediaControls[sourceLayerId].Dispose();
                _mediaControls[sourceLayerId] = null;
                _mediaControls.Remove(sourceLayerId);
            }
        }

        /// <summary>
        /// スライダーコントロールのThumb部分マウス左ボタン解放ハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void thumb_PreviewMouseLeftButtonUp(
            object sender, MouseButtonEventArgs e)
        {
            // Playback resumes on release only if it was playing when the drag began. A paused
            // player stays paused.
            if (_prePlayerState == VideoPlayerStatus.Play)
            {
                _playControl.SetVideoPlayerStatus(VideoPlayerStatus.Play);
            }
        }

        /// <summary>
        /// スライダーコントロールのThumb部分マウス左ボタン押下ハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void thumb_PreviewMouseLeftButtonDown(
            object sender, MouseButtonEventArgs e)
        {
            // Remembers the status before the drag so that the button-up handler can restore it.
            _prePlayerState = _playControl.PlayerStatus;
            _playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);
        }

        /// <summary>
        /// スライダーコントロールのThumb部分マウス進入ハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void thumb_MouseEnter(
            object sender, MouseEventArgs e)
        {
            // Handles the case where the left button is already down when the pointer enters the
            // thumb, for example after pressing on the track. Raising MouseLeftButtonDown on the
            // thumb lets it begin dragging.
            if ((e.LeftButton
                    == MouseButtonState.Pressed) && (e.MouseDevice.Captured == null))
            {
                MouseButtonEventArgs mouseButtonEventArgs = new MouseButtonEventArgs(
                        e.MouseDevice, e.Timestamp, MouseButton.Left);
                mouseButtonEventArgs.RoutedEvent = MouseLeftButtonDownEvent;
                (sender as Thumb).RaiseEvent(mouseButtonEventArgs);

                // The synthesized event is not the preview event, so
                // thumb_PreviewMouseLeftButtonDown does not run. The status is therefore saved and
                // playback paused here instead.
                _prePlayerState = _playControl.PlayerStatus;
                _playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);
            }
        }

        /// <summary>
        /// タイマーを初期化する
        /// </summary>
        private void InitializeTimer()
        {
            // Detaching Tick from any previous timer keeps it from driving playback alongside the
            // new one.
            if (_dispatcherTimer != null)
            {
                _dispatcherTimer.Tick -= _dispatcherTimer_Tick;
            }
            // Send is the highest dispatcher priority, so ticks are handled ahead of other queued
            // work.
            _dispatcherTimer = new DispatcherTimer(
                DispatcherPriority.Send);
            _dispatcherTimer.Interval = TimeSpan.FromMilliseconds(TIMER_INTERVAL);
            _dispatcherTimer.Tick += _dispatcherTimer_Tick;
        }

        /// <summary>
        /// プロジェクトソースレイヤ状態更新イベントの通知を受け取った時に行う処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void _project_SourceLayerStateUpdated(
            object sender, SourceLayersUpdatedEventArgs e)
        {
            InitializeParameters();
        }

        /// <summary>
        /// ソースレイヤが差し替わった時に行う処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void SourceLayers_SourceLayerReplaced(
           object sender, SourceLayerUpdatedEventArgs e)
        {
            // Re-broadcasts the current time so that listeners resync to the replaced layer.
            OnPlayerPositionSetted(_playControl.PlayerTime);
        }

        /// <summary>
        /// ソースレイヤが削除された時に行う処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void SourceLayers_SourceLayerRemoved(
            object sender, SourceLayerUpdatedEventArgs e)
        {
            RemoveMediaControl(e.SourceLayer.LayerId);
            GetTimecode();
            OnPlayerPositionSetted(_playControl.PlayerTime);
        }

        /// <summary>
        /// ソースレイヤの素材がレイヤ上で変更された時に行う処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void SourceLayers_SourceChanged(
            object sender, SourceLayerUpdatedEventArgs e)
        {
            // The old control is removed before a new one is created, because CreateMediaControl
            // adds by layer id and would fail on a duplicate.
            RemoveMediaControl(e.SourceLayer.LayerId);
            CreateMediaControl(e.SourceLayer);
            GetTimecode();
            OnPlayerPositionSetted(_playControl.PlayerTime);
        }

        /// <summary>
        /// 有効時間情報がレイヤー上で更新された際に行う処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void SourceLayers_ValidateTimeInfoUpdated(
            object sender, SourceLayerUpdatedEventArgs e)
        {
            SourceLayerData data = e.SourceLayer;
            // Expects a control for this layer to exist already. The indexer throws when the layer
            // id is missing.
            _mediaControls[data.LayerId].SetSourceLayerData(data);
            GetTimecode();
            OnPlayerPositionSetted(_playControl.PlayerTime);
        }

        /// <summary>
        /// 有効時間情報がレイヤー上で削除された際に行う処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void SourceLayers_ValidateTimeInfoRemoved(
            object sender, SourceLayerUpdatedEventArgs e)
        {
            SourceLayerData data = e.SourceLayer;
            // A layer with no source left loses its control; otherwise the control gets the
            // updated segment data.
            if (data.HasSource)
            {
                _mediaControls[data.LayerId].SetSourceLayerData(data);
            }
            else
            {
                RemoveMediaControl(data.LayerId);
            }
            GetTimecode();
            OnPlayerPositionSetted(_playControl.PlayerTime);
        }

        /// <summary>
        /// 有効時間情報が全て削除された際に行う処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void SourceLayers_ValidateTimeInfoCleared(
            object sender, EventArgs e)
        {
            // Unlike the other layer handlers, this one raises no position event.
            ClearMediaControl();
            GetTimecode();
        }

        /// <summary>
        /// プレーヤーの状態変更イベントの通知を受け取った時に行う処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void _playControl_PlayerStatusChanged(
            object sender, PlayerStatusEventArgs e)
        {
            // The timer and media controls are only created by InitializeParameters on first
            // Loaded, so status changes before that are ignored.
            if (!this.IsLoaded)
            {
                return;
            }

            switch (e.PlayerStatus)
            {
                case VideoPlayerStatus.Play: // 再生
                    _dispatcherTimer.Start();
                    // Starting at or past the end rewinds to 0. For example, after playback ends,
                    // the time is total+1, so the next Play restarts from the beginning.
                    if (_project.SourceLayers.GetAllDuration() <= _playControl.PlayerTime)
                    {
                        _playControl.SetVideoPlayerTime(0);
                    }
                    else
                    {
                        // Otherwise the current position is broadcast so listeners line up with it
                        // before the timer starts stepping.
                        OnPlayerPositionSetted(_playControl.PlayerTime);
                    }
                    btnPlay.Visibility = Visibility.Hidden;
                    btnPause.Visibility = Visibility.Visible;

                    break;

                case VideoPlayerStatus.Stop: // 停止
                    _dispatcherTimer.Stop();
                    // Stop always rewinds to 0, unlike Pause, which keeps the position.
                    _playControl.SetVideoPlayerTime(0);
                    btnPlay.Visibility = Visibility.Visible;
                    btnPause.Visibility = Visibility.Hidden;
                    break;

                case VideoPlayerStatus.Pause:// 一時停止
                    _dispatcherTimer.Stop();
                    btnPlay.Visibility = Visibility.Visible;
                    btnPause.Visibility = Visibility.Hidden;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// タイムコードが再生された時に行う処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void _playControl_PlayerTimeChanged(
            object sender, PlayerTimeEventArgs e)
        {
            // A time that differs from the timer's pending value comes from a seek or another
            // source. The seekbar is moved under the processing flag, so seekbar_ValueChanged does
            // not issue the same time again.
            if (e.PlayerTime != _playControlSettingTime)
            {
                // タイムバーの時間変更
                _isPositionEventProcessing = true;
                OnPlayerPositionSetted(e.PlayerTime);
                seekbar.Value = e.PlayerTime;
                _isPositionEventProcessing = false;
            }
            else
            {
                // A timer step is reported as PlayerPositionAuto. The seekbar only moves here when
                // that event has a subscriber.
                if (PlayerPositionAuto != null)
                {
                    PlayerPositionAuto(e.PlayerTime);
                    _isPositionEventProcessing = true;
                    seekbar.Value = e.PlayerTime;
                    _isPositionEventProcessing = false;
                }
            }

            // The timecode label is refreshed for both kinds of time change.
            GetTimecode();
        }

        /// <summary>
        /// 現在のキャプションを変更する
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void _playControl_CurrentCaptionChanged(
            object sender, CurrentCaptionEventArgs e)
        {
            SetCaptionVisibleState(e.CurrentCaptionCommand);
        }

        /// <summary>
        /// キャプションの表示(非表示)を設定する
        /// </summary>
        /// <param name="captionData">表示するキャプション</param>
        private void SetCaptionVisibleState(
            CaptionData captionData)
        {
            // A null caption hides the text box but leaves its previous text in place.
            if (captionData == null)
            {
                tbCaption.Visibility = System.Windows.Visibility.Hidden;
                return;
            }
            tbCaption.Text = captionData.Caption;
            tbCaption.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// DispatcherTimeの処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void _dispatcherTimer_Tick(object sender, EventArgs e)
        {
            // プレーヤーが再生時間を変更したときはTickが来ない
            if (!_isPositionEventProcessing)
            {
                long allDuration = _project.SourceLayers.GetAllDuration();
                // The step is skipped and playback ends when one more 100 ms step would pass the
                // total duration. For example, with total 60000 and time 59950, 60050 > 60000 ends
                // playback.
                if (allDuration < _playControl.PlayerTime + TIMER_INTERVAL)
                {
                    _dispatcherTimer.Stop();

                    // 暗転時に終了フェーズに移行した場合までも終了するので
                    // 待ちを入れて終了は必要ないソース内で終了するようにする
                    // ここでの暗転はメディアエンジンが少しズレがあるのを吸収するため
                    // 後の動画再生を終了させるための暗転は終了するまでフレーム開始フレーム画像を表示し続けるようにしている
                    Thread.Sleep(1000);

                    // Setting Stop rewinds to 0 through the status handler, after which the time
                    // is set to total+1. The label clamps that to the total, and the next Play
                    // detects that playback is at the end.
                    _playControlSettingTime = allDuration;
                    _playControl.SetVideoPlayerStatus(VideoPlayerStatus.Stop);
                    _playControl.SetVideoPlayerTime(_playControlSettingTime + 1);
                    _playControlSettingTime = UNSET_PLAYCONTROL_SETTING_TIME;
                    return;
                }

                // Drift correction: the next step adds the gap between the visible media player's
                // real position and the play-control time.
                long ms = GetVideoPlayerTime();

                long tm = 0;
                if (ms != UNSET_PLAYCONTROL_SETTING_TIME)
                {
                    // Example: play-control time 5000, media at 5030, so tm is 30 and the next
                    // time is 5000+100+30 = 5130.
                    tm = ms - _playControl.PlayerTime;
                }
                else
                {
                    // Without a visible media control, the correction is how late this tick ran
                    // beyond 100 ms. For example, a tick 130 ms after the previous one gives 30. A
                    // gap over 200 ms gives a value above 100, which is discarded, leaving tm at
                    // 0.
                    long preMil = (long)(DateTime.Now - _preDateTime).TotalMilliseconds - TIMER_INTERVAL;
                    if (preMil <= TIMER_INTERVAL)
                    {
                        tm = preMil;
                    }
                }

                _preDateTime = DateTime.Now;

                // The target is held in _playControlSettingTime only while SetVideoPlayerTime
                // runs, so a time-changed notification raised during that call is recognised as a
                // timer step.
                _playControlSettingTime = _playControl.PlayerTime + TIMER_INTERVAL + tm;
                _playControl.SetVideoPlayerTime(_playControlSettingTime);
                _playControlSettingTime = UNSET_PLAYCONTROL_SETTING_TIME;
            }
        }

        private long GetVideoPlayerTime()
        {
            // The -1 sentinel means no visible media control. Otherwise the position of the first
            // visible control the dictionary enumerates is returned.
            long videoPlayTime = UNSET_PLAYCONTROL_SETTING_TIME;
            foreach (MediaControl mediacontrol in _mediaControls.Values)
            {
                if (mediacontrol.Visibility == Visibility.Visible)
                {
                    videoPlayTime = mediacontrol.GetVideoPlayerTime();
                    return videoPlayTime;
                }
            }
            return videoPlayTime;
        }

        /// <summary>
        /// メディアプレーヤーを初期化する
        /// </summary>
        private void InitMediaControls()
        {
            foreach (MediaControl mediaControl in _mediaControls.Values)
            {
                // Stops each underlying media player directly, without disposing or removing the
                // controls.
                mediaControl._mediaPlayer.Stop();
            }
        }

        /// <summary>
        /// メディアコントロールをクリアする
        /// </summary>
        private void ClearMediaControl()
        {
            // Each control is disposed before the dictionary and the grid are emptied, so none
            // stay alive after removal.
            foreach (MediaControl mediaControl in _mediaControls.Values)
            {
                mediaControl.Dispose();
            }
            _mediaControls.Clear();
            gridMediaControl.Children.Clear();
        }

        /// <summary>
        /// プレーヤーの位置を更新するイベントに通知を送る
        /// </summary>
        /// <param name="currentTime">プレーヤーの時間</param>
        private void OnPlayerPositionSetted(long currentTime)
        {
            if (PlayerPositionSetted != null)
            {
                PlayerPositionSetted(currentTime);
            }
        }

        # region UI

        /// <summary>
        /// タイムバーの時間が変更された時に行う処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void seekbar_ValueChanged(object sender,
            RoutedPropertyChangedEventArgs<double> e)
        {
            // Only user moves of the seekbar become seeks. Updates made in code set the flag first
            // and are ignored here.
            if (_isPositionEventProcessing == false)
            {
                _playControl.SetVideoPlayerTime((long)seekbar.Value);
            }
        }

        /// <summary>
        /// 再生(playボタン)処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void btnPlay_Click(object sender, RoutedEventArgs e)
        {
            // The timer is started here as well as in the Play status handler. The handler only
            // runs once the control is loaded.
            _dispatcherTimer.Start();
            _playControl.SetVideoPlayerStatus(VideoPlayerStatus.Play);
        }

        /// <summary>
        /// 一時停止(pauseボタン)処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void btnPause_Click(object sender, RoutedEventArgs e)
        {
            _dispatcherTimer.Stop();
            _playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);
        }

        /// <summary>
        /// 停止(Stopボタン)処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            _dispatcherTimer.Stop();
            _playControl.SetVideoPlayerStatus(VideoPlayerStatus.Stop);
            // The time is set to 0 explicitly as well as through the Stop status handler.
            _playControl.SetVideoPlayerTime(0);
        }

        /// <summary>
        /// 開始位置へ(先頭へボタン)処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void btnStartPosition_Click(object sender, RoutedEventArgs e)
        {
            _playControl.SetVideoPlayerTime(0);
        }

        /// <summary>
        /// 終了位置へ(演出終了へ)処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void btnEndPosition_Click(object sender, RoutedEventArgs e)
        {
            _dispatcherTimer.Stop();
            _playControl.SetVideoPlayerStatus(VideoPlayerStatus.Stop);

            // Jumps to the total duration while stopped, then stops every media player.
            _playControl.SetVideoPlayerTime(_project.SourceLayers.GetAllDuration());
            InitMediaControls();
        }

        /// <summary>
        /// ミュート(ボリュームボタン)処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void btnVolume_Click(object sender, RoutedEventArgs e)
        {
            btnVolume.Visibility = Visibility.Hidden;
            btnMute.Visibility = Visibility.Visible;
            // Only the button state and the flag change here; IsMute exposes the flag.
            _isMute = true;
        }

        /// <summary>
        /// ミュート解除(ミュートボタン)処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void btnMute_Click(object sender, RoutedEventArgs e)
        {
            btnVolume.Visibility = Visibility.Visible;
            btnMute.Visibility = Visibility.Hidden;
            _isMute = false;
        }

        /// <summary>
        /// ボリュームの値が変更された時に行う処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void volume_ValueChanged(object sender,
            RoutedPropertyChangedEventArgs<double> e)
        {
            btnVolume.Visibility = Visibility.Visible;
            btnMute.Visibility = Visibility.Hidden;
            // Any volume change unmutes.
            _isMute = false;
        }

        /// <summary>
        /// UserControlのLoadメソッド発生時に行う処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            //顕微はUserControl_Loadedが２回よばれるので
            //１回目だけ初期化実施
            if( isFirstLoad ) {
                // A second run would dispose and rebuild every media control and replace the
                // timer.
                InitializeParameters();
                isFirstLoad = false;
            }
        }

        /// <summary>
        /// 現在のタイムコード取得
        /// </summary>
        private void GetTimecode()
        {
            long currentTim = _playControl.PlayerTime;
            long allDuration = _project.SourceLayers.GetAllDuration();

            // Clamps the displayed time, so a time past the end, such as total+1 after playback
            // ends, shows as the total.
            if (currentTim > allDuration)
            {
                currentTim = allDuration;
            }

            // プレイヤーの時間(m秒)を指定
            string playerTime = new DateTime(2000, 1, 1)
                                   .Add(new TimeSpan(
                                            0, 0, 0, 0, (int)currentTim))
                                   .ToString(Properties.Resources.TIME_CODE_FORMAT_DECI_SEC) + "/";

            // Both values are milliseconds, added to a fixed base DateTime so the resource format
            // string renders them as a clock time. The label reads "current/total".
            playerTime += new DateTime(2000, 1, 1)
                            .Add(new TimeSpan(
                                     0, 0, 0, 0, (int)allDuration))
                            .ToString(Properties.Resources.TIME_CODE_FORMAT_DECI_SEC);

            labTime.Content = playerTime;

            // The seekbar range matches the total duration, so its value is in the same
            // milliseconds as the player time.
            seekbar.Maximum = allDuration;
        }

        #endregion


    }
}
