/*
 * Hosts the playback controls for a video project: a seekbar, play, pause and stop buttons, a
 * timecode label, one AudioControl per source layer that has a source, and either a preview or an
 * edit child view depending on the application mode. While playing, a 100 ms DispatcherTimer moves
 * the shared IPlayControl forward, correcting for drift against a visible audio player or against
 * wall-clock time. The IPlayControl's time and status events feed back into the seekbar, the
 * timecode label and two outgoing position events. Project and source-layer events rebuild,
 * replace or remove audio controls. Initialization runs on the first Loaded event, and Dispose
 * removes the handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.Model;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using TalviTec.DorvaVik.DEPOAuthor.Properties;
using System.Windows.Threading;
using log4net;
using System.Threading;
using System.Windows.Input;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// CapturePlayer.xaml の相互作用ロジック
    /// </summary>
    public partial class CapturePlayer : UserControl, IAuthorWindow, IDisposable
    {
        #region memberVariables
        static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion memberVariables
        #region delegates, events
        /// <summary>
        /// Subscribers receive the player time in the same units the IPlayControl uses, which the
        /// timer treats as milliseconds.
        /// </summary>
        public delegate void PlayerPositionUpdatedEventHandler(long currentTime);
        /// <summary>
        /// Raised when the position changes for any reason other than the timer's own step: a seek,
        /// a layer edit, or the start of playback.
        /// </summary>
        public event PlayerPositionUpdatedEventHandler PlayerPositionSetted;
        /// <summary>
        /// Raised when the time change is the one the timer tick has just set, so listeners can
        /// tell automatic advance apart from a seek.
        /// </summary>
        public event PlayerPositionUpdatedEventHandler PlayerPositionAuto;
        #endregion delegates, events
        #region constants
        /// <summary>
        /// Both the tick interval in milliseconds and the nominal amount the player time moves on
        /// each tick.
        /// </summary>
        private const long TIMER_INTERVAL = 100;
        /// <summary>
        /// Sentinel meaning no time is pending from the timer. GetAudioPlayerTime also returns it
        /// to mean no visible audio control was found.
        /// </summary>
        private const long UNSET_PLAYCONTROL_SETTING_TIME = -1;
        #endregion constants

        #region private variables
        /// <summary>
        /// Keyed by source layer LayerId. Each control is also a child of gridMediaControl, so the
        /// two must be added and removed together.
        /// </summary>
        private readonly Dictionary<int, AudioControl> _audioControls;
        private readonly CaptureImageDisplay _editCtl;
        private IPlayControl _playControl;
        private readonly CaptureControl _previewCtl;
        private IVideoProject _project;
        private IUiCommandProcessor _commandProcessor;
        /// <summary>
        /// Created anew by InitializeTimer. It is null until the first Loaded event, so the button
        /// and status handlers depend on initialization having run.
        /// </summary>
        private DispatcherTimer _dispatcherTimer;
        /// <summary>
        /// True while this class writes seekbar.Value itself, so seekbar_ValueChanged does not send
        /// the value back to the player. Timer ticks are skipped during this window.
        /// </summary>
        private bool _isPositionEventProcessing;
        /// <summary>
        /// Holds the time a timer tick is writing during its SetVideoPlayerTime call.
        /// _playControl_PlayerTimeChanged compares against it to detect self-driven changes.
        /// </summary>
        private long _playControlSettingTime;
        /// <summary>
        /// Status captured when the seekbar thumb is pressed, so releasing it resumes playback only
        /// if it was playing before.
        /// </summary>
        private VideoPlayerStatus _prePlayerState;
        /// <summary>
        /// Time of the previous tick. It starts as DateTime.MinValue, so the first tick sees a very
        /// large elapsed time and applies no correction.
        /// </summary>
        private DateTime _preDateTime;
        #endregion private variables

        #region public variables
        #region properties
        public Dictionary<int, AudioControl> AudioControls
        {
            get { return _audioControls; }
        }

        #endregion properties
        #endregion public variables

        #region destructor, Dispose
        /// <summary>
        /// Only the managed cleanup in Dispose(true) does work, so the finalizer path just logs.
        /// </summary>
        ~CapturePlayer()
        {
            Logger.Debug("~CapturePlayer()");
            Dispose(false);
        }

        public void Dispose()
        {
            Logger.Debug("CapturePlayer.Dispose()");
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Stops and detaches the timer, disposes the audio controls, then removes every handler
        /// the constructor added before dropping the references.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                if (this._dispatcherTimer != null)
                {
                    this._dispatcherTimer.Stop();
                    this._dispatcherTimer.Tick -= _dispatcherTimer_Tick;
                    this._dispatcherTimer = null;
                }

                this.ClearAudioControl();

                this._project.SourceLayerStateUpdated -= this._project_SourceLayerStateUpdated;
                this._project.SourceLayers.SourceLayerReplaced -= this.SourceLayers_SourceLayerReplaced;
                this._project.SourceLayers.SourceLayerRemoved -= this.SourceLayers_SourceLayerRemoved;
                this._project.SourceLayers.SourceChanged -= this.SourceLayers_SourceChanged;
                this._project.SourceLayers.ValidateTimeInfoUpdated -= this.SourceLayers_ValidateTimeInfoUpdated;
                this._project.SourceLayers.ValidateTimeInfoRemoved -= this.SourceLayers_ValidateTimeInfoRemoved;
                this._project.SourceLayers.ValidateTimeInfoCleared -= this.SourceLayers_ValidateTimeInfoCleared;
                this._playControl.PlayerTimeChanged -= this._playControl_PlayerTimeChanged;
                this._playControl.PlayerStatusChanged -= this._playControl_PlayerStatusChanged;

                this._project = null;
                this._commandProcessor = null;
                this._playControl = null;
            }
        }
        #endregion destructor, Dispose

        #region constructor
        /// <summary>
        /// Both child views are built once here and reused whenever the mode changes. Handlers are
        /// attached before the seekbar thumb is hooked.
        /// </summary>
        public CapturePlayer(IVideoProject project, IUiCommandProcessor commandProcessor, IPlayControl playControl)
        {
            InitializeComponent();

            this._project = project;
            this._commandProcessor = commandProcessor;
            this._playControl = playControl;
            this._audioControls = new Dictionary<int, AudioControl>();
            this._previewCtl = new CaptureControl(this._project, this._playControl);
            this._editCtl = new CaptureImageDisplay(this._project, this._commandProcessor, this._playControl);

            this._project.SourceLayerStateUpdated += this._project_SourceLayerStateUpdated;
            this._project.SourceLayers.SourceLayerReplaced += this.SourceLayers_SourceLayerReplaced;
            this._project.SourceLayers.SourceLayerRemoved += this.SourceLayers_SourceLayerRemoved;
            this._project.SourceLayers.SourceChanged += this.SourceLayers_SourceChanged;
            this._project.SourceLayers.ValidateTimeInfoUpdated += this.SourceLayers_ValidateTimeInfoUpdated;
            this._project.SourceLayers.ValidateTimeInfoRemoved += this.SourceLayers_ValidateTimeInfoRemoved;
            this._project.SourceLayers.ValidateTimeInfoCleared += this.SourceLayers_ValidateTimeInfoCleared;
            this._playControl.PlayerTimeChanged += this._playControl_PlayerTimeChanged;
            this._playControl.PlayerStatusChanged += this._playControl_PlayerStatusChanged;

            //seekbar is 3mm display range, not thumb center range
            //when mouse move+down in the new value is set.
            //therefore, i edit thumb click.
            seekbar.ApplyTemplate();
            // The template has to be applied first; otherwise the PART_Track part cannot be found
            // and Thumb is unreachable.
            Thumb t = (seekbar.Template.FindName("PART_Track", seekbar) as Track).Thumb;
            t.MouseEnter += new System.Windows.Input.MouseEventHandler(this.thumb_MouseEnter);
            t.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.thumb_PreviewMouseLeftButtonDown);
            t.PreviewMouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.thumb_PreviewMouseLeftButtonUp);
        }
        #endregion constructor

        #region public methods
        /// <summary>
        /// Pauses before switching, so playback never continues across a mode change. The mode is
        /// passed to both child views even though only one is shown.
        /// </summary>
        public void SetApplicationMode(ApplicationMode mode)
        {
            this._playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);
            this._previewCtl.SetApplicationMode(mode);
            this._editCtl.SetApplicationMode(mode);
            SetChildControl(mode);
        }

        #region IAuthorWindow Members

        public void SetSelectedItem(object selectedItem)
        {
        }

        public void SetStatus(string status)
        {
        }
        #endregion
        #endregion public methods

        #region private methods
        /// <summary>
        /// Exactly one of the two prebuilt views is in the grid at a time: the edit view for
        /// ApplicationMode.Edit, the preview view for any other mode.
        /// </summary>
        private void SetChildControl(ApplicationMode mode)
        {
            gridCaptureControl.Children.Clear();

            if (mode == ApplicationMode.Edit)
            {
                gridCaptureControl.Children.Add(this._editCtl);
            }
            else
            {
                gridCaptureControl.Children.Add(this._previewCtl);
            }
        }

        /// <summary>
        /// Full reset, run on the first load and whenever the project reports a source layer state
        /// change. It pauses, discards all audio controls, replaces the timer and refreshes the
        /// label and seekbar range.
        /// </summary>
        private void InitializeParameters()
        {
            this._playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);
            this.ClearAudioControl();
            this.InitializeTimer();
            this.GetTimecode();
            // Layers without a source get no audio control, so lookups by LayerId elsewhere can
            // miss.
            foreach (SourceLayerData sourceLayerData in this._project.SourceLayers.GetSourceLayers())
            {
                if (sourceLayerData.HasSource)
                {
                    this.CreateAudioControl(sourceLayerData);
                }
            }
        }

        /// <summary>
        /// Dictionary.Add throws if the LayerId is already present, so callers remove any existing
        /// control first, as SourceLayers_SourceChanged does.
        /// </summary>
        private void CreateAudioControl(SourceLayerData sourceLayerData)
        {
            AudioControl audioCtl = new AudioControl(this, this._project, sourceLayerData, this._playControl);
            gridMediaControl.Children.Add(audioCtl);
            this._audioControls.Add(sourceLayerData.LayerId, audioCtl);
        }

        /// <summary>
        /// Does nothing for an unknown layer id. Otherwise it disposes the control before detaching
        /// it from both the grid and the dictionary.
        /// </summary>
        private void RemoveAudioControl(int sourceLayerId)
        {
            if (this._audioControls.ContainsKey(sourceLayerId))
            {
                this._audioControls[sourceLayerId].Dispose();
                this.gridMediaControl.Children.Remove(this._audioControls[sourceLayerId]);
                this._audioControls[sourceLayerId] = null;
                this._audioControls.Remove(sourceLayerId);
            }
        }

        /// <summary>
        /// Resumes only when the press handler recorded Play; a paused player stays paused after
        /// the drag.
        /// </summary>
        private void thumb_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this._prePlayerState == VideoPlayerStatus.Play)
            {
                this._playControl.SetVideoPlayerStatus(VideoPlayerStatus.Play);
            }
        }

        /// <summary>
        /// Pausing during the drag stops the timer from fighting the user's seek.
        /// </summary>
        private void thumb_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this._prePlayerState = this._playControl.PlayerStatus;
            this._playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);
        }

        /// <summary>
        /// Handles a drag that starts on the track and slides onto the thumb: the button is already
        /// down but nothing holds capture.
        /// </summary>
        private void thumb_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed
                && e.MouseDevice.Captured == null)
            {
                // A synthetic left-button-down raised on the thumb lets it start its own drag, as
                // if the press had begun on it.
                MouseButtonEventArgs args = new MouseButtonEventArgs(
                    e.MouseDevice,
                    e.Timestamp,
                    MouseButton.Left);

                args.RoutedEvent = UIElement.MouseLeftButtonDownEvent;
                (sender as Thumb).RaiseEvent(args);

                this._prePlayerState = this._playControl.PlayerStatus;
                this._playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);
            }
        }

        /// <summary>
        /// Stops and unhooks any previous timer before creating a new one, so repeated
        /// initialization never leaves two tick handlers running. The new timer is not started
        /// here.
        /// </summary>
        private void InitializeTimer()
        {
            if (_dispatcherTimer != null)
            {
                _dispatcherTimer.Stop();
                _dispatcherTimer.Tick -= _dispatcherTimer_Tick;
                _dispatcherTimer = null;
            }

            this._dispatcherTimer = new DispatcherTimer();
            this._dispatcherTimer.Interval = TimeSpan.FromMilliseconds(TIMER_INTERVAL);
            this._dispatcherTimer.Tick += _dispatcherTimer_Tick;
        }

        /// <summary>
        /// Any layer state update is treated as a reason for a full rebuild.
        /// </summary>
        private void _project_SourceLayerStateUpdated(object sender, SourceLayersUpdatedEventArgs e)
        {
            this.InitializeParameters();
        }

        /// <summary>
        /// Only re-announces the current position so listeners can redraw; the audio controls are
        /// left as they are.
        /// </summary>
        private void SourceLayers_SourceLayerReplaced(object sender, SourceLayerUpdatedEventArgs e)
        {
            // when rotate image only.
            this.OnPlayerPositionSetted(this._playControl.PlayerTime);
        }

        /// <summary>
        /// After removal the total duration may shrink, so the timecode and seekbar maximum are
        /// refreshed before listeners are told the position.
        /// </summary>
        private void SourceLayers_SourceLayerRemoved(object sender, SourceLayerUpdatedEventArgs e)
        {
            this.RemoveAudioControl(e.SourceLayer.LayerId);
            this.GetTimecode();
            this.OnPlayerPositionSetted(this._playControl.PlayerTime);
        }

        /// <summary>
        /// The control is rebuilt rather than updated, because its source has changed.
        /// </summary>
        private void SourceLayers_SourceChanged(object sender, SourceLayerUpdatedEventArgs e)
        {
            this.RemoveAudioControl(e.SourceLayer.LayerId);
            this.CreateAudioControl(e.SourceLayer);
            this.GetTimecode();
            this.OnPlayerPositionSetted(this._playControl.PlayerTime);
        }

        /// <summary>
        /// Expects an audio control to exist for the layer; the dictionary indexer throws if the
        /// layer has none.
        /// </summary>
        private void SourceLayers_ValidateTimeInfoUpdated(object sender, SourceLayerUpdatedEventArgs e)
        {
            SourceLayerData sourceLayerData = e.SourceLayer;
            AudioControl audioCtl = this._audioControls[sourceLayerData.LayerId];
            audioCtl.SetSourceLayerData(sourceLayerData);
            this.GetTimecode();
            this.OnPlayerPositionSetted(this._playControl.PlayerTime);
        }

        /// <summary>
        /// A layer that still has a source keeps its control with updated data; one without a
        /// source loses its control.
        /// </summary>
        private void SourceLayers_ValidateTimeInfoRemoved(object sender, SourceLayerUpdatedEventArgs e)
        {
            SourceLayerData sourceLayerData = e.SourceLayer;
            if (sourceLayerData.HasSource)
            {
                AudioControl audioCtl = this._audioControls[sourceLayerData.LayerId];
                audioCtl.SetSourceLayerData(sourceLayerData);
            }
            else
            {
                this.RemoveAudioControl(sourceLayerData.LayerId);
            }

            this.GetTimecode();
            this.OnPlayerPositionSetted(this._playControl.PlayerTime);
        }

        /// <summary>
        /// Unlike the other layer handlers, this one does not raise PlayerPositionSetted.
        /// </summary>
        private void SourceLayers_ValidateTimeInfoCleared(object sender, EventArgs e)
        {
            this.ClearAudioControl();
            this.GetTimecode();
        }

        /// <summary>
        /// Keeps the timer and the Play/Pause button pair in step with the player status, whoever
        /// changed it.
        /// </summary>
        private void _playControl_PlayerStatusChanged(object sender, PlayerStatusEventArgs e)
        {
            //画面初期化前に実行された場合、下の処理は無視
            if (!this.IsLoaded) return;

            switch (e.PlayerStatus)
            {
                case VideoPlayerStatus.Play:
                    _dispatcherTimer.Start();
                    // Starting at or past the end rewinds to 0 first, so play from the end
                    // restarts. Otherwise listeners are told the current position.
                    if (this._project.SourceLayers.GetAllDuration() <= this._playControl.PlayerTime)
                    {
                        this._playControl.SetVideoPlayerTime(0);
                    }
                    else
                    {
                        this.OnPlayerPositionSetted(this._playControl.PlayerTime);
                    }

                    this.btnPlay.Visibility = System.Windows.Visibility.Hidden;
                    this.btnPause.Visibility = System.Windows.Visibility.Visible;
                    break;
                // Stop always rewinds to 0, while Pause keeps the position.
                case VideoPlayerStatus.Stop:
                    _dispatcherTimer.Stop();
                    this._playControl.SetVideoPlayerTime(0);
                    this.btnPlay.Visibility = System.Windows.Visibility.Visible;
                    this.btnPause.Visibility = System.Windows.Visibility.Hidden;
                    break;
                case VideoPlayerStatus.Pause:
                    _dispatcherTimer.Stop();
                    this.btnPlay.Visibility = System.Windows.Visibility.Visible;
                    this.btnPause.Visibility = System.Windows.Visibility.Hidden;
                    break;
            }
        }

        /// <summary>
        /// Separates changes made by a timer tick from every other change, using
        /// _playControlSettingTime.
        /// </summary>
        private void _playControl_PlayerTimeChanged(object sender, PlayerTimeEventArgs e)
        {
            // Example: a tick sets 1200, so _playControlSettingTime is 1200 and the else branch
            // runs. A seekbar seek to 5000 while the value is -1 takes this branch.
            if (e.PlayerTime != _playControlSettingTime)
            {
                _isPositionEventProcessing = true;
                this.OnPlayerPositionSetted(e.PlayerTime);
                this.seekbar.Value = e.PlayerTime;
                _isPositionEventProcessing = false;
            }
            else if (this.PlayerPositionAuto != null)
            {
                this.PlayerPositionAuto(e.PlayerTime);

                // The seekbar follows timer-driven changes only when PlayerPositionAuto has
                // subscribers.
                _isPositionEventProcessing = true;
                this.seekbar.Value = e.PlayerTime;
                _isPositionEventProcessing = false;
            }

            // Refreshed on every time change, so the label tracks both seeks and playback.
            this.GetTimecode();
        }

        /// <summary>
        /// Advances playback by one interval, adjusted for drift, or ends playback when the next
        /// step would pass the total duration.
        /// </summary>
        private void _dispatcherTimer_Tick(object sender, EventArgs e)
        {
            // A tick that lands while a position update is being applied is skipped; the next tick
            // makes up for it through the drift correction.
            if (!_isPositionEventProcessing)
            {
                long currentTime;
                long allTotalTime = this._project.SourceLayers.GetAllDuration();
                // Example: total 10000 and player time 9950 gives 10000 < 10050, so playback ends
                // instead of stepping.
                if (allTotalTime < (this._playControl.PlayerTime + TIMER_INTERVAL))
                {
                    _dispatcherTimer.Stop();
                    Thread.Sleep(1000);
                    // The end time is written to _playControlSettingTime before the stop and seek,
                    // and the sentinel is restored right after.
                    _playControlSettingTime = allTotalTime;
                    this._playControl.SetVideoPlayerStatus(VideoPlayerStatus.Stop);
                    this._playControl.SetVideoPlayerTime(_playControlSettingTime + 1);
                    _playControlSettingTime = UNSET_PLAYCONTROL_SETTING_TIME;
                    return;
                }

                // When a visible audio control exists, its actual playback time serves as the
                // reference clock.
                long sourcePlayerTime = GetAudioPlayerTime();

                // Example with audio: player 1000 and audio 1050 give a difference of 50, so the
                // new time is 1150, which is the audio time plus one interval.
                long differenceTime = 0;
                if (sourcePlayerTime != UNSET_PLAYCONTROL_SETTING_TIME)
                {
                    differenceTime = sourcePlayerTime - this._playControl.PlayerTime;
                }
                else
                {
                    // 差異時間 = (今回処理時刻 - 前回処理時刻) - タイマー設定時間
                    long diff = (long)(DateTime.Now - _preDateTime).TotalMilliseconds - TIMER_INTERVAL;
                    // Example without audio: 130 ms since the last tick gives 30, so the step is
                    // 130. 90 ms gives -10. 500 ms, for instance after a pause, gives 400, which
                    // is over the limit, so the step stays 100.
                    if (diff <= TIMER_INTERVAL)
                    {
                        differenceTime = diff;
                    }
                }
                // Recorded on every tick, including ticks that use audio time, so the next
                // wall-clock correction measures a single interval.
                _preDateTime = DateTime.Now;

                // The time is set inside the marked window, so _playControl_PlayerTimeChanged
                // recognises this write as automatic.
                currentTime = this._playControl.PlayerTime + TIMER_INTERVAL + differenceTime;
                _playControlSettingTime = currentTime;
                this._playControl.SetVideoPlayerTime(currentTime);
                _playControlSettingTime = UNSET_PLAYCONTROL_SETTING_TIME;
            }
        }


        /// <summary>
        /// Takes the first visible control in dictionary enumeration order and ignores the rest. It
        /// returns -1 when none is visible.
        /// </summary>
        private long GetAudioPlayerTime()
        {
            long sourcePlayerTime = UNSET_PLAYCONTROL_SETTING_TIME;
            foreach (var item in this._audioControls.Values)
            {
                if (item.Visibility == System.Windows.Visibility.Visible)
                {
                    sourcePlayerTime = item.GetAudioPlayerTime();
                    break;
                }
            }
            return sourcePlayerTime;
        }

        /// <summary>
        /// Reaches straight into each control's _mediaPlayer field to stop it.
        /// </summary>
        private void InitAudioControls()
        {
            foreach (AudioControl ac in this._audioControls.Values)
            {
                ac._mediaPlayer.Stop();
            }
        }

        /// <summary>
        /// Disposes every control before clearing the dictionary and the whole gridMediaControl, so
        /// the two stay empty together.
        /// </summary>
        private void ClearAudioControl()
        {
            foreach (AudioControl audioCtl in this._audioControls.Values)
            {
                audioCtl.Dispose();
            }
            this._audioControls.Clear();
            this.gridMediaControl.Children.Clear();
        }

        /// <summary>
        /// Null-checked because the event may have no subscribers.
        /// </summary>
        private void OnPlayerPositionSetted(long currentTime)
        {
            if (PlayerPositionSetted != null)
            {
                PlayerPositionSetted(currentTime);
            }
        }
        #endregion private methods
        /// <summary>
        /// WPF raises Loaded each time the control enters the visual tree; this flag keeps
        /// InitializeParameters to the first time.
        /// </summary>
        private bool isFirstLoad = true;
        #region control event handlers

        /// <summary>
        /// Only user-driven seekbar moves reach the player. Values this class writes are filtered
        /// out by _isPositionEventProcessing.
        /// </summary>
        private void seekbar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!_isPositionEventProcessing)
            {
                this._playControl.SetVideoPlayerTime((long)this.seekbar.Value);
            }
        }

        /// <summary>
        /// The timer is started here and again by the Play branch of the status handler. Starting a
        /// running DispatcherTimer keeps it running.
        /// </summary>
        private void btnPlay_Click(object sender, RoutedEventArgs e)
        {
            _dispatcherTimer.Start();
            this._playControl.SetVideoPlayerStatus(VideoPlayerStatus.Play);
        }

        private void btnPause_Click(object sender, RoutedEventArgs e)
        {
            _dispatcherTimer.Stop();

            this._playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);
        }

        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            _dispatcherTimer.Stop();
            this._playControl.SetVideoPlayerStatus(VideoPlayerStatus.Stop);

            this._playControl.SetVideoPlayerTime(0);
        }

        private void btnStartPosition_Click(object sender, RoutedEventArgs e)
        {
            this._playControl.SetVideoPlayerTime(0);
        }

        /// <summary>
        /// Stops, then seeks to the total duration. The Stop status handler also sets time 0 when
        /// it runs.
        /// </summary>
        private void btnEndPosition_Click(object sender, RoutedEventArgs e)
        {
            _dispatcherTimer.Stop();
            this._playControl.SetVideoPlayerStatus(VideoPlayerStatus.Stop);
            this._playControl.SetVideoPlayerTime(this._project.SourceLayers.GetAllDuration());

            // audioControlの場合
            this.InitAudioControls();
        }

        /// <summary>
        /// Clicking the volume icon mutes: it swaps in the mute icon and sets the flag.
        /// </summary>
        private void btnVolume_Click(object sender, RoutedEventArgs e)
        {
            this.btnVolume.Visibility = Visibility.Hidden;
            this.btnMute.Visibility = Visibility.Visible;
            this._isMute = true;
        }

        /// <summary>
        /// Changed only by the button handlers and the volume slider, and exposed read-only through
        /// IsMute.
        /// </summary>
        bool _isMute;
        public bool IsMute
        {
            get
            {
                return this._isMute;
            }
        }

        private void btnMute_Click(object sender, RoutedEventArgs e)
        {
            this.btnVolume.Visibility = Visibility.Visible;
            this.btnMute.Visibility = Visibility.Hidden;
            this._isMute = false;
        }

        /// <summary>
        /// Any slider movement unmutes, even if the user was muted.
        /// </summary>
        private void volume_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            this.btnVolume.Visibility = Visibility.Visible;
            this.btnMute.Visibility = Visibility.Hidden;
            this._isMute = false;
        }

        /// <summary>
        /// Initialization waits for Loaded because the status handler ignores events until IsLoaded
        /// is true, and the timer does not exist before this point.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (isFirstLoad)
            {
                this.InitializeParameters();
                isFirstLoad = false;
            }
        }
        #endregion control event handlers

        /// <summary>
        /// Builds a "current/total" label and sets the seekbar range to the total duration.
        /// </summary>
        private void GetTimecode()
        {
            long firstTime = this._playControl.PlayerTime;
            long allTotalTime = this._project.SourceLayers.GetAllDuration();
            // Clamps the current time so the label never shows a position beyond the total.
            if (firstTime > allTotalTime)
            {
                firstTime = allTotalTime;
            }

            // Turns milliseconds into a formattable clock value by adding them to a fixed
            // midnight. For example, 65300 becomes 00:01:05.3 past midnight. Values are cast to
            // int milliseconds.
            DateTime firstDate = new DateTime(2000, 1,
            1);
            TimeSpan firstSpan = new TimeSpan(0, 0, 0, 0, (int)firstTime);
            string timecode = firstDate.Add(firstSpan).ToString(TalviTec.DorvaVik.DEPOAuthor.Properties.Resources.TIME_CODE_FORMAT_DECI_SEC) + "/";

            DateTime secondDate = new DateTime(2000, 1, 1);
            TimeSpan secondSpan = new TimeSpan(0, 0, 0, 0, (int)allTotalTime);
            timecode += secondDate.Add(secondSpan).ToString(TalviTec.DorvaVik.DEPOAuthor.Properties.Resources.TIME_CODE_FORMAT_DECI_SEC);
            labTime.Content = timecode;

            // Setting Maximum here keeps the seekbar range in step with every duration change
            // reported through the layer handlers.
            this.seekbar.Maximum = allTotalTime;
        }
    }
}
