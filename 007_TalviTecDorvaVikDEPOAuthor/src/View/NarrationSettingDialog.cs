/*
 * Runs a modal window for creating or editing one text-to-speech narration. The user picks a
 * talker, text, volume, speed, pitch and range, generates a WAV file in the project's narration
 * temp folder, previews it through a MediaPlayer, and saves it to the project as an add or update
 * command. The first constructor starts a new narration at the current player time. The second
 * copies an existing narration and plays its current file until a change forces regeneration.
 * CheckEditControl reports edits, which set _isUpdate; Play, the duration button and save all call
 * CreateWave while that flag is set, and only a successful generation clears it. InitializeAsync
 * prepares the speech engine on a worker thread and reports through InitializeCompleted, and
 * Dispose unloads the engine and detaches the player and timer.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using TalviTec.DorvaVik.AuthorCommon.View;
using TalviTec.DorvaVik.Author.Ui.Logics;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using System.Windows.Media;
using TalviTec.DorvaVik.Author;
using System.IO;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.SettingsManager;
using TalviTec.DorvaVik.Framework;
using TalviTec.DorvaVik.DEPOAuthor.Model;
using Properties = TalviTec.DorvaVik.DEPOAuthor.Properties;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;
using TalviTec.DorvaVik.AuthorCommon.ViewModel;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// 音声整形ダイアログの処理
    /// </summary>
    public partial class NarrationSettingDialog : Window, IDisposable
    {

        /// <summary>
        /// ログ取得用
        /// </summary>
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        #region メンバー変数

        /// <summary>
        /// AuthorMiddleService
        /// </summary>
        private IAuthorMgr _authMgr = null;

        /// <summary>
        /// CommandProcessor
        /// </summary>
        private IUiCommandProcessor _commandProcessor = null;

        /// <summary>
        /// NarrationData
        /// </summary>
        private NarrationData _narrationData = null;

        /// <summary>
        /// NarrationSettingsViewModel
        /// </summary>
        private NarrationSettingsViewModel _nsModel = null;

        /// <summary>
        /// IVideoProject
        /// </summary>
        private IVideoProject _project;
        
        /// <summary>
        /// ビューモデルを初期化するためのフラグ。
        /// </summary>
        private readonly bool _updateMode;

        /// <summary>
        /// 画面入力チェック
        /// </summary>
        private CheckEditControl _checkEditControl = null;

        /// <summary>
        /// Ticks every 100 milliseconds while audio plays so lblDuration follows the playback
        /// position; Play starts it, and Stop and Pause stop it.
        /// </summary>
        private DispatcherTimer _dispatcherTimer;


        /// <summary>
        /// 再生中判定
        /// </summary>
        private bool _isPlaying = false;

        /// <summary>
        /// 編集フラグ
        /// </summary>
        private bool _isUpdate;

        /// <summary>
        /// 音声MediaPlayer
        /// </summary>
        private MediaPlayer _player;

        #endregion
        #region イベント
        /// <summary>
        /// Raised on the worker thread after Initialize finishes. The event args carry any
        /// exception Initialize threw as Error, or null on success, and Cancelled is always false.
        /// </summary>
        public event AsyncCompletedEventHandler InitializeCompleted;
        #endregion

        #region メソッド
        /// <summary>
        /// Starts Initialize on a thread-pool thread through the delegate's BeginInvoke and returns
        /// at once; the outcome arrives later through InitializeCompleted.
        /// </summary>
        public void InitializeAsync()
        {
            // Atomically sets usingAsync to 1 and checks the old value, so only one initialization
            // can be in flight; a second call before the callback resets the flag throws
            // InvalidOperationException.
            if (Interlocked.Exchange(ref this.usingAsync, 1) == 0)
            {
                var caller = new InitializeCaller(Initialize);
                caller.BeginInvoke(new AsyncCallback(this.InitializeCallback), caller);
            }
            else
            {
                throw new InvalidOperationException("test");
            }
        }
        private void InitializeCallback(IAsyncResult ar)
        {
            // The delegate instance was passed as the async state so that EndInvoke can be called
            // on it here.
            var caller = (InitializeCaller)ar.AsyncState;
            Exception exp = null;
            try
            {
                // EndInvoke rethrows any exception Initialize raised on the worker thread; it is
                // caught here and handed to subscribers instead of escaping from the callback.
                caller.EndInvoke(ar);
            }
            catch (Exception e)
            {
                exp = e;
            }
            finally
            {
                // The flag is cleared before the event is raised, so a handler may call
                // InitializeAsync again without getting the in-progress exception.
                Interlocked.Exchange(ref this.usingAsync, 0);
            }
            if (this.InitializeCompleted != null)
            {
                this.InitializeCompleted(this, new AsyncCompletedEventArgs(exp, false, null));
            }
        }
        /// <summary>
        /// デストラクタ
        /// </summary>
        ~NarrationSettingDialog()
        {
            Logger.Debug("~NarrationSettingDialog()");
            // Dispose(false) releases nothing in this class; all cleanup sits in the disposing
            // branch.
            Dispose(false);
        }
        /// <summary>
        /// リソースの開放
        /// </summary>
        public void Dispose()
        {
            Logger.Debug("NarrationSettingDialog().Dispose");
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// リソースの開放
        /// </summary>
        /// <param name="disposing">Disposeか否か</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_authMgr != null)
                {
                    // Unloads the speech engine and drops the manager reference, so a second
                    // Dispose call skips this step.
                    _authMgr.AITalkUnload();
                    _authMgr = null;
                }

                if (_checkEditControl != null)
                {
                    // Detaches the edit-change handler before disposing the checker, so this
                    // window no longer receives its change notifications.
                    _checkEditControl.WatchControlChanged -= this.CaptionSettingDialog_WatchControlChanged;
                    _checkEditControl.Dispose();
                }

                if (_commandProcessor != null)
                {
                    _commandProcessor = null;
                }

                if (_nsModel != null)
                {
                    _nsModel = null;
                }

                if (_project != null)
                {
                    _project = null;
                }
                if (_player != null)
                {
                    // The handlers are removed and the player is closed, which releases the media
                    // file it had open.
                    _player.MediaEnded -= _player_MediaEnded;
                    _player.MediaOpened -= _player_MediaOpened;
                    _player.Close();
                    _player = null;
                }

                if (_dispatcherTimer != null)
                {
                    _dispatcherTimer.Tick -= this._dispatcher_timer_Tick;
                    _dispatcherTimer = null;
                }
            }
        }

        #endregion
        #region デリゲート
        private delegate void InitializeCaller();
        /// <summary>
        /// Is 1 while an asynchronous Initialize runs and 0 otherwise; outside the constructors it
        /// is only changed through Interlocked.Exchange.
        /// </summary>
        protected int usingAsync;
        #endregion
        #region 初期化処理
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="authMgr"></param>
        /// <param name="commandProcessor"></param>
        /// <param name="playControl"></param>
        /// <param name="layerId"></param>
        public NarrationSettingDialog(IAuthorMgr authMgr, IUiCommandProcessor commandProcessor, IPlayControl playControl, int layerId)
        {
            InitializeComponent();
            
            // Pauses the main video player before its PlayerTime is read as the new narration's
            // start time.
            playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);
            _authMgr = authMgr;
            _project = (IVideoProject)authMgr.Project;
            _commandProcessor = commandProcessor;
            // Builds a new narration for the given layer id; its text and parameters stay unset
            // until CreateWave copies them from the view model.
            _narrationData = new NarrationData(layerId);

            //開始時間 = 現在再生位置
            _narrationData.StartTime = playControl.PlayerTime;

            _nsModel = new NarrationSettingsViewModel();
            this.DataContext = _nsModel;

            // No file is opened yet, so _player.Source stays null and the first Play generates the
            // audio.
            _player = new MediaPlayer();

            _player.MediaEnded += _player_MediaEnded;
            // After the handlers are attached, the target path is built from
            // Path.GetRandomFileName with its extension dropped and .wav appended, inside the
            // folder the project reports for narration temp files, so each dialog writes its own
            // file name.
            _player.MediaOpened += _player_MediaOpened;

            //音声ファイルパスの作成
            //テンポラリのNarrTemp以下にランダムフォルダを作成し
            //その下に音声PATHを作成する
           
            _narrationData.Path = Path.Combine(_project.NarrationDatas.GetNarrationTempFolderPath(),
                                        Path.GetFileNameWithoutExtension(Path.GetRandomFileName()))
                                            + ".wav";

            _dispatcherTimer = new DispatcherTimer();
            // A 100 ms interval means the position label updates about ten times a second during
            // playback.
            _dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 100);
            _dispatcherTimer.Tick += new EventHandler(_dispatcher_timer_Tick);

            // 入力チェック
            _checkEditControl = new CheckEditControl();
            // Any change in a watched control marks the narration as edited; the controls
            // themselves are registered later, in Window_ContentRendered.
            _checkEditControl.WatchControlChanged += CaptionSettingDialog_WatchControlChanged;

            this.usingAsync = 0;

            SetAccessKey();
        }

        /// <summary>
        /// 編集用Constructor
        /// </summary>
        /// <param name="authMgr"></param>
        /// <param name="commandProcessor"></param>
        /// <param name="narrationData"></param>
        public NarrationSettingDialog(IAuthorMgr authMgr, IUiCommandProcessor commandProcessor, IPlayControl playControl, NarrationData narrationData)
        {
            InitializeComponent();

            playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);
            _authMgr = authMgr;
            _project = (IVideoProject)authMgr.Project;
            _commandProcessor = commandProcessor;

            // Copies the stored narration into a new object with the same NarrationId, so
            // CreateWave writes into this copy rather than the passed-in data. Duration and Path
            // are not copied here.
            _narrationData = new NarrationData(narrationData.NarrationId);
            _narrationData.NarrationText = narrationData.NarrationText;
            _narrationData.Kana = narrationData.Kana;
            _narrationData.Pitch = narrationData.Pitch;
            _narrationData.Range = narrationData.Range;
            _narrationData.Speed = narrationData.Speed;
            _narrationData.Volume = narrationData.Volume;
            _narrationData.StartTime = narrationData.StartTime;
            _narrationData.TalkerName = narrationData.TalkerName;

            _nsModel = new NarrationSettingsViewModel(_narrationData);

            // A fixed date at midnight serves only as an anchor: adding a TimeSpan to it lets the
            // span be formatted with a DateTime format string.
            DateTime st = new DateTime(2000, 1, 1);

            var stimeSpan = new TimeSpan(0);　//開始時間は0固定

            var _stTimecode = st.Add(stimeSpan).ToString(Properties.Resources.TIME_CODE_FORMAT_DECI_SEC);　//小数第１位まで

            // Duration is treated as milliseconds, since 10,000 ticks of 100 ns make one
            // millisecond. A Duration of 2500 becomes 25,000,000 ticks, or 2.5 seconds.
            var etimeSpan = new TimeSpan((long)(narrationData.Duration * 10000));

            var _etTimecode = st.Add(etimeSpan).ToString(Properties.Resources.TIME_CODE_FORMAT_DECI_SEC); ;　//小数第１位まで

            lblDuration.Content = _stTimecode + "/" + _etTimecode;　//開始、終了のタイムコード表示

            this.DataContext = _nsModel;

            // Edit mode starts unmodified; _isUpdate turns true only when a watched control
            // changes.
            _updateMode = true;
            _isUpdate = false;

            _player = new MediaPlayer();

            _player.MediaEnded += _player_MediaEnded;
            _player.MediaOpened += _player_MediaOpened;
            // Opens the existing audio file before _narrationData.Path is replaced below. Playback
            // therefore uses the current recording until an edit forces regeneration into the new
            // temp path.
            _player.Open(new Uri(narrationData.Path));


            //音声ファイルパスの作成
            //テンポラリのNarrTemp以下にランダムフォルダを作成し
            //その下に音声PATHを作成する

            _narrationData.Path = Path.Combine(_project.NarrationDatas.GetNarrationTempFolderPath(),
                                        Path.GetFileNameWithoutExtension(Path.GetRandomFileName()))
                                            + ".wav";

            _dispatcherTimer = new DispatcherTimer();
            _dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 100);
            _dispatcherTimer.Tick += new EventHandler(_dispatcher_timer_Tick);

            // 入力チェック
            _checkEditControl = new CheckEditControl();
            _checkEditControl.WatchControlChanged += CaptionSettingDialog_WatchControlChanged;

            this.usingAsync = 0;

            SetAccessKey();
        }

        /// <summary>
        /// ラベルに、対象のコントロールでのアクセスキー割り当て情報を付与する。
        /// ここはViewに依存するロジックなので、このファイルのクラス自身で持つことにした。
        /// </summary>
        private void SetAccessKey()
        {
            //ラベルに、対象のコントロールでのアクセスキー割当て情報を付与する
            lblTalker.Content = lblTalker.Content.ToString() + Properties.Resources.LABEL_HOTKEY_T;
            lblTalkText.Content = lblTalkText.Content.ToString() + Properties.Resources.LABEL_HOTKEY_W;
            lblVolume.Content = lblVolume.Content.ToString() + Properties.Resources.LABEL_HOTKEY_V;
            lblSpeed.Content = lblSpeed.Content.ToString() + Properties.Resources.LABEL_HOTKEY_H;
            lblPitch.Content = lblPitch.Content.ToString() + Properties.Resources.LABEL_HOTKEY_P;
            lblRange.Content = lblRange.Content.ToString() + Properties.Resources.LABEL_HOTKEY_G;
        }

        /// <summary>
        /// Runs on a worker thread via InitializeAsync and prepares the speech engine for the
        /// talker selected in the view model.
        /// </summary>
        private void Initialize()
        {
            _authMgr.AITalkInitialize(_nsModel.SelectedTalker);
        }

        private void _dispatcher_timer_Tick(object sender, EventArgs e)
        {
            // Called every 100 ms during playback to show the current position against the total
            // length.
            lblDuration.Content = GetTimecode(); ;
        }

        /// <summary>
        /// タイムコードを取得する
        /// </summary>
        /// <returns></returns>
        private string GetTimecode()
        {
            // NaturalDuration has no TimeSpan until the media has been opened, so before
            // MediaOpened the empty-time text is returned instead of a position.
            if (!_player.NaturalDuration.HasTimeSpan)
            {
                return Properties.Resources.LABEL_TIME_SPAN_EMPTY;
            }

            var st = new DateTime(2000, 1, 1);

            // Position and length are formatted through the same anchor date and joined with a
            // slash, as position/length.
            var startTimecode = st.Add(_player.Position).ToString(Properties.Resources.TIME_CODE_FORMAT_DECI_SEC);
            var duration = st.Add(_player.NaturalDuration.TimeSpan).ToString(Properties.Resources.TIME_CODE_FORMAT_DECI_SEC);

            return startTimecode + "/" + duration;
        }

        #endregion

        /// <summary>
        /// 画面入力チェック
        /// </summary>
        private void CaptionSettingDialog_WatchControlChanged(object sender, EventArgs e)
        {

            // Re-evaluates the buttons and blanks the time display, since the audio no longer
            // reflects the inputs. It then flags that the WAV must be regenerated before playing
            // or saving.
            EnableCheck();
            lblDuration.Content = Properties.Resources.LABEL_TIME_SPAN_EMPTY;　//時間表示を初期化

            _isUpdate = true;

           
        }

        /// <summary>
        /// 音声再生終了後
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _player_MediaEnded(object sender, EventArgs e)
        {
            //最初に戻す
            Stop();
            // Stop has already rewound the player and re-enabled the inputs; here the play button
            // goes back to its play symbol.
            _isPlaying = false;
            btnPlay.Content = "▶";
            ControlAllEnable();
        }

        #region ボタンクリック時の処理
        /// <summary>
        /// 再生ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPlay_Click(object sender, RoutedEventArgs e)
        {
            
            // _isPlaying picks the action: when stopped or paused, a click plays and shows the
            // pause symbol; while playing, a click pauses.
            if (!_isPlaying)
            {
                btnPlay.Content = "||";
                Play();
            }
            else
            {
                btnPlay.Content = "▶";
                // Pause leaves the inputs disabled; only Stop, the end of the media, or a failed
                // Play re-enables them.
                Pause();
                _isPlaying = false;
            }

        }

        /// <summary>
        /// 停止ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            btnPlay.Content = "▶";
            Stop();
            _isPlaying = false;
        }

        #endregion

        private void Stop()
        {
            // MediaPlayer.Stop returns the position to the start, so the label set below shows
            // zero against the length.
            _player.Stop();
            _dispatcherTimer.Stop();
            ControlAllEnable();
            lblDuration.Content = GetTimecode(); //時間表示を初期化
        }

        private void Pause()
        {
           _player.Pause();
            _dispatcherTimer.Stop();
        }

        private void Play()
        {
            // Inputs are locked first, so the text and parameters cannot change while audio is
            // generated or played.
            ControlAllDisable();

            try
            {
                // A null Source means no audio has been opened yet, as for a new narration. In
                // edit mode the constructor opens the existing file, so only an edit triggers
                // regeneration there.
                if (_player.Source == null)//作成されていない場合
                {
                    CreateWave();
                }
                else if (_isUpdate)//編集されている場合
                {
                    _player.Close();
                    CreateWave();
                }

                _isPlaying = true;
                _player.Play();

                _dispatcherTimer.Start();


            }
            catch (MdApplicationException mdex)
            {
                // Generation errors are shown to the user, and the dialog returns to its stopped,
                // editable state instead of propagating the exception.
                System.Windows.MessageBox.Show(mdex.Message, Properties.Resources.TITLE_MSG,
                                                System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                Stop();
                _isPlaying = false;
                btnPlay.Content = "▶";

                ControlAllEnable();
            }

        }

        /// <summary>
        /// 読み上げ中に各ボタンを選択させない
        /// </summary>
        private void ControlAllDisable()
        {
            TTSTab.IsEnabled = false;
            DetailTab.IsEnabled = false;

            this.cmbTalker.IsEnabled = false;
            this.txtTalkText.IsEnabled = false;
            this.btnDuration.IsEnabled = false;
            this.btnSaveWave.IsEnabled = false;
            this.btnCancel.IsEnabled = false;
        }

        /// <summary>
        /// 読み上げ終了後に各ボタンを選択可能にする
        /// </summary>
        private void ControlAllEnable()
        {
            TTSTab.IsEnabled = true;
            DetailTab.IsEnabled = true;

            this.cmbTalker.IsEnabled = true;
            this.txtTalkText.IsEnabled = true;
            this.btnDuration.IsEnabled = true;
            this.btnSaveWave.IsEnabled = true;
            this.btnCancel.IsEnabled = true;
        }


        /// <summary>
        /// 保存ボタンクリック時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSaveWave_Click(object sender, RoutedEventArgs e)
        {
            // Holds the original duration of the stored narration. It stays 0 for a new narration
            // and is used to measure how much an edit lengthens or shortens the audio.
            long oriDuration = 0;
            if (_updateMode)
            {
                // Reads the version currently stored in the project by id, not the copy held by
                // this dialog.
                NarrationData tempData = _project.NarrationDatas.GetNarrationData(_narrationData.NarrationId);
               
                //先頭音声を削減すると、後の音声が先頭側へ進むため
                //編集・削除通知が発生する
                oriDuration = tempData.Duration;

                //修正前と同じだったものは、同じままに保存しても意味が無い
                if (tempData.NarrationText == _nsModel.NarrationText
                    && tempData.TalkerName == _nsModel.SelectedTalker
                    && tempData.Speed == _nsModel.Speed
                    && tempData.Volume == _nsModel.Volume
                    && tempData.Pitch == _nsModel.Pitch
                    && tempData.Range == _nsModel.Range)
                {
                    // Text, talker and all four parameters match the stored data, so the dialog
                    // closes without saving; Kana is not part of this comparison.
                    Close();
                    return;
                }
            }
           
            //編集されていたら、ここで再作成する
            if (_isUpdate)
            {
                try
                {
                    // Regenerates the WAV from the current inputs so that the saved narration
                    // matches what is on screen.
                    CreateWave();
                }
                catch (MdApplicationException mdex)
                {
                    System.Windows.MessageBox.Show(mdex.Message, Properties.Resources.TITLE_MSG,
                                                    System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

                    return;　//音声が作成できない時はじく。
                }

                //音声が作成されなかった場合は保存しない
                if (_isUpdate)
                {
                    // CreateWave clears _isUpdate only after a successful generation. A still-set
                    // flag means the kana was empty or the progress dialog did not report success,
                    // so nothing is saved.
                    return;
                }
            }

            //変更
            if (_updateMode)
            {
                try
                {
                    bool hasLayerEffect = false;

                    //更新が発生した場合、先頭削減される可能性のあるものには、確認メッセージを表示する
                    long distance = _narrationData.Duration - oriDuration;
                    // Works on the currently selected source layer and takes the first entry of
                    // its ValidateTimeInfoList.
                    int layerId = _project.SourceLayers.SelectedId;

                    // The object returned by Clone is reshaped below into the time range touched
                    // by the length change and then checked for effects.
                    ValidateTimeInfo timeInfo = _project.SourceLayers.GetSourceLayer(layerId).SourceInfo.ValidateTimeInfoList[0].Clone();

                    // Lengthened case: StartTime becomes EndTime - 1 and EndTime is set to -1, so
                    // an end of 10000 gives the range 9999 to -1.
                    if (distance > 0)//増えた場合
                    {
                        //後ろから作って伸ばすため
                        timeInfo.StartTime = timeInfo.EndTime - 1;
                        timeInfo.EndTime = -1;
                    }
                    else
                    {
                        //減った場合/・・・

                        timeInfo.StartTime = timeInfo.EndTime + distance;//マイナスなので注意
                    }

                    // Shortened or unchanged case: distance is zero or negative, so StartTime
                    // moved back from the end by that amount (EndTime 10000 and distance -2000
                    // give 8000 to 10000). The helper then reports whether that range holds
                    // effects.
                    bool hasEffect = DEPOAuthorUtility.checkDeleteSourceEffect(_project, timeInfo);
                    // The confirmation text depends on the project mode; any mode not listed
                    // leaves it empty.
                    string message = "";

                    //音声の入っている時間が減るのか
                    if (_project.Mode == VideoProjectMode.VideoOnly)
                    {
                        message = Properties.Resources.MSG_CHANGE_NARRATION_CONFIRMATION2;
                    }
                    else if (_project.Mode == VideoProjectMode.SlideVideo)
                    {
                        message = Properties.Resources.MSG_CHANGE_NARRATION_CONFIRMATION1;
                    }
                    else if (_project.Mode == VideoProjectMode.EasyCapture)
                    {
                        message = Properties.Resources.MSG_CHANGE_NARRATION_CONFIRMATION3;
                    }

                    //音声の入っている時間が減ると、静止画パン＆ズームは存在しなくなるケースがある
                    if (hasEffect)
                    {

                        // Asks only when effects were found, with Yes as the default; answering No
                        // still saves, but with hasLayerEffect false.
                        if (System.Windows.MessageBox.Show(message, Properties.Resources.TITLE_MSG,
                            System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Information, System.Windows.MessageBoxResult.Yes)
                            == System.Windows.MessageBoxResult.Yes)
                        {
                            hasLayerEffect = true;
                        }
                    }

                    // The update goes through the command processor, and the dialog closes only if
                    // no MdApplicationException is thrown.
                    UpdateNarrationUiCommand cmd = new UpdateNarrationUiCommand(_project, _narrationData, hasLayerEffect);
                    _commandProcessor.Do(cmd, true);
                }
                catch (MdApplicationException mdex)
                {
                    System.Windows.MessageBox.Show(mdex.Message, Properties.Resources.TITLE_MSG,
                                                    System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

                    return;
                }

                Close(); //閉じる

            }
            else
            {
               //空白エリアを選択していて、再生位置が最後だった場合からの実行だと
               //選択図形がフォーカスされないため
                bool imp = false;

                int layerId = _project.SourceLayers.SelectedId;

                // When the selected layer already has a source, the user must confirm the import,
                // with No as the default; declining keeps the dialog open without adding anything.
                if (_project.SourceLayers.GetSourceLayer(layerId).HasSource)
                {
                    if (System.Windows.MessageBox.Show
                        (Properties.Resources.MSG_SOURCE_VIDEO_IMPORT_CONFIRMATION,
                         Properties.Resources.TITLE_MSG,
                          System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Information, System.Windows.MessageBoxResult.No)
                         == System.Windows.MessageBoxResult.Yes)
                    {
                        imp = true;
                    }
                }
                else
                {
                    // An empty layer takes the narration without asking.
                    imp = true;
                }

                if (imp)
                {
                    try
                    {
                        // New narrations are added through the command processor; on an
                        // MdApplicationException the message is shown and the dialog stays open.
                        AddNarrationUiCommand cmd = new AddNarrationUiCommand(_project, _narrationData);
                        _commandProcessor.Do(cmd, true);
                    }
                    catch (MdApplicationException mdex)
                    {
                        System.Windows.MessageBox.Show(mdex.Message, Properties.Resources.TITLE_MSG,
                                                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

                        return;
                    }

                    Close();
                }
            }
        }

        /// <summary>
        /// 音声ファイル作成メソッド
        /// </summary>
        private void CreateWave()
        {
            //クローズしないと他のプロセスで使えない
            _player.Close();

            //発声できない文字列の場合はエラーとなるが、実施のポイント
            //から見ると、かなに変換できない記号を混ぜることは少ないので、ここでチェックを行う
            if (_authMgr.UseSystemSpeechAPI(_nsModel.SelectedTalker) &&
                !_authMgr.CheckSoundlessString(_nsModel.NarrationText))
            {
                // When the talker uses the system speech API and CheckSoundlessString returns
                // false for the text, an MdApplicationException is thrown before any generation;
                // every caller of CreateWave catches it and shows its message.
                throw new MdApplicationException(AuthorMiddleRsc.MSG_EX_INVALID_BREAK_TIME);
            }

            //音声作成用文字列->かな文字列に変換
            string kana = _authMgr.GetKana(_nsModel.NarrationText,_nsModel.SelectedTalker);

            // An empty kana result ends the method quietly: nothing is generated and _isUpdate
            // stays set, which the save path checks before refusing to save.
            if (!string.IsNullOrEmpty(kana))
            {
                //音声作成に使用するので先に設定する
                _narrationData.NarrationText = _nsModel.NarrationText;
                _narrationData.Kana = kana;
                _narrationData.TalkerName = _nsModel.SelectedTalker;
                _narrationData.Volume = _nsModel.Volume;
                _narrationData.Speed = _nsModel.Speed;
                _narrationData.Pitch = _nsModel.Pitch;
                _narrationData.Range = _nsModel.Range;
                
                // The progress dialog is created before the asynchronous generation starts and is
                // then shown modally, so this method blocks until it closes; its DialogResult
                // tells whether generation succeeded.
                Window dialog = new ProcessStatusDisplayDialog(new CreateWaveState(_authMgr), "", false, false, false,null);
                
                //処理の開始を行う
                _authMgr.CreateWaveAsync(_narrationData);

                //ダイアログを表示
                dialog.Owner = this;
                dialog.ShowDialog();

                //正常に作成できたか否か
                if (dialog.DialogResult == true)
                {
                    //ヘッダを読んで秒数を取得
                    _authMgr.ReadWaveHeader(_narrationData);

                    // The old player's handlers are removed and a fresh player is opened on the
                    // new file, so end and open events come only from the current audio.
                    _player.MediaEnded -= _player_MediaEnded;
                    _player.MediaOpened -= _player_MediaOpened;

                    _player = new MediaPlayer();
                    _player.MediaEnded += _player_MediaEnded;
                    _player.MediaOpened += _player_MediaOpened;

                    // MediaPlayer.Open is asynchronous, so the label set next may still show the
                    // empty time; _player_MediaOpened updates it once the length is known.
                    _player.Open(new Uri(_narrationData.Path));

                    lblDuration.Content = GetTimecode();
                    // Resets the change baseline to the current inputs, so further edits are
                    // detected relative to the audio just generated.
                    _checkEditControl.ClearChange(); //初期値再設定

                    _isUpdate = false;
                }

            }
        }

        /// <summary>
        /// MediaをOpenした時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _player_MediaOpened(object sender, EventArgs e)
        {
            lblDuration.Content = GetTimecode();
        }

        /// <summary>
        /// コンボボックス変換時のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbTalker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            /* ウィンドウ生成時はここを通らないように*/
            if ( this.IsLoaded == true )
            {
                //テキストボックスにすでに文字列が入力されていて、最大文字数を超える場合、メッセージを表示する
                var talkText = this.txtTalkText.Text;
                // Skipped while the window is loading, though the previous-talker record below is
                // updated in every case. Talkers that do not use the system speech API accept at
                // most MaxTextSizeJP characters, and longer text makes the user choose between
                // cutting it and undoing the talker change.
                if (!_authMgr.UseSystemSpeechAPI(_nsModel.SelectedTalker) && talkText.Length > _nsModel.MaxTextSizeJP)
                {
                    if (System.Windows.MessageBox.Show(Properties.Resources.MSG_CON_CUT_OVER_TEXT, Properties.Resources.TITLE_MAIN,
                                                    System.Windows.MessageBoxButton.OKCancel) == System.Windows.MessageBoxResult.OK)
                    {
                        // OK keeps the first MaxTextSizeJP characters; a 250-character text with a
                        // limit of 200 keeps 200.
                        txtTalkText.Text = talkText.Substring(0, _nsModel.MaxTextSizeJP);
                    }
                    else
                    {
                        // Cancel restores the earlier talker from SelectedTalker_before and leaves
                        // the length limit and the engine's talker unchanged.
                        cmbTalker.SelectedValue = _nsModel.SelectedTalker_before;
                        return;
                    }
                    txtTalkText.MaxLength = _nsModel.MaxTextSizeJP;
                }
                else if (_authMgr.UseSystemSpeechAPI(_nsModel.SelectedTalker))
                {
                    // Talkers that use the system speech API get the MaxTextSizeEN limit instead.
                    txtTalkText.MaxLength = _nsModel.MaxTextSizeEN;
                }
                else
                {
                    txtTalkText.MaxLength = _nsModel.MaxTextSizeJP;
                }

                // The engine switches to the new talker only after the text fits its limit.
                _authMgr.SetTalker(_nsModel.SelectedTalker);
            }

            // Recorded every time, including during loading, so a later cancel has a talker to
            // restore.
            _nsModel.SelectedTalker_before = _nsModel.SelectedTalker;
        }

        /// <summary>
        /// 時間のボタンをクリックした時
        /// </summary>
        private void ShowDuration()
        {
            //編集中に時間ボタンを押せば、作成し直してくれるように
            if (_isUpdate)
            {
                // An edited narration is regenerated, which also refreshes the time display;
                // otherwise the current position and length are shown.
                try
                {
                    CreateWave();
                }
                catch (MdApplicationException mdex)
                {
                    System.Windows.MessageBox.Show(mdex.Message, Properties.Resources.TITLE_MSG,
                                                    System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
            }
            else //編集されていなければ、再生位置と長さのタイムコード表示
            {
                lblDuration.Content = GetTimecode();
            }
        }

        /// <summary>
        /// 時間のボタンをクリックした時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDuration_Click(object sender, RoutedEventArgs e)
        {
            ShowDuration();
        }

        /// <summary>
        /// Cancelボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes without calling the command processor, so nothing is saved.
            Close();
        }
        #region Window_Closingイベント

        /// <summary>
        ///  ウィンドウが閉じられる際に発生するイベント対応メソッド
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
           
        }
        #endregion

        /// <summary>
        /// Talkテキスト入力文字変更時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtTalkText_TextChanged(object sender, TextChangedEventArgs e)
        {
            EnableCheck();
            // Empty text shows the error icon next to the input, and any text hides it.
            if (string.IsNullOrEmpty(_nsModel.NarrationText))
            {
                //missing
                imgErrorTalkText.Visibility = Visibility.Visible;
                return;
            }

            //available
            imgErrorTalkText.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// 押下可能チェック
        /// </summary>
        private void EnableCheck()
        {
            // Play, stop, duration and save are enabled only while the narration text is
            // non-empty; the other inputs are left alone.
            if (string.IsNullOrEmpty(_nsModel.NarrationText))
            {
                this.btnPlay.IsEnabled = false;
                this.btnStop.IsEnabled = false;
                this.btnDuration.IsEnabled = false;
                this.btnSaveWave.IsEnabled = false;

                return;
            }

            this.btnPlay.IsEnabled = true;
            this.btnStop.IsEnabled = true;
            this.btnDuration.IsEnabled = true;
            this.btnSaveWave.IsEnabled = true;
        }

        /// <summary>
        /// Stores the current volume, speed, pitch and range as defaults, each rounded to one
        /// decimal place. For example, 1.26 becomes 12.6, rounds to 13 and is stored as 1.3, while
        /// Math.Round's default to-even rule turns 1.25 into 12.5, then 12, then 1.2.
        /// </summary>
        private void btnSaveSettingData_Click(object sender, RoutedEventArgs e)
        {
            //設定ファイルへ書き込み
            DepoSettings settings = new DepoSettings();

            //初期値をファイルに書き込みます
            settings.NarrationVolume = (float)Math.Round(_nsModel.Volume * 10f) / 10f;
            settings.NarrationSpeed = (float)Math.Round(_nsModel.Speed * 10f) / 10f;
            settings.NarrationPitch = (float)Math.Round(_nsModel.Pitch * 10f) / 10f;
            settings.NarrationRange = (float)Math.Round(_nsModel.Range * 10f) / 10f;

            settings.Save();

            // Enables the control that brings these stored defaults back.
            _nsModel.ReturnSettingEnable = true;
        }

        /// <summary>
        /// Copies the default volume, speed, pitch and range exposed by a new DepoSettings back
        /// into the view model; text and talker are not touched.
        /// </summary>
        private void btnReturnSettingData_Click(object sender, RoutedEventArgs e)
        {
            //設定ファイルから取得
            DepoSettings settings = new DepoSettings();

            //ファイルから取得し、初期値に設定されるように
            _nsModel.Volume = settings.NarrationVolume;
            _nsModel.Speed = settings.NarrationSpeed;
            _nsModel.Pitch = settings.NarrationPitch;
            _nsModel.Range = settings.NarrationRange;
        }

        /// <summary>
        ///描画完了時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // Hides the error icon at start. The six controls below are registered with
            // CheckEditControl, each paired with its label, only once the window has rendered, so
            // no edit can be reported before then.
            imgErrorTalkText.Visibility = Visibility.Hidden;


            //入力チェック対象に設定
            _checkEditControl.SetControl(this.cmbTalker, lblTalker);
            _checkEditControl.SetControl(this.txtTalkText, lblTalkText);
            _checkEditControl.SetControl(this.txtVolume, lblVolume);
            _checkEditControl.SetControl(this.txtSpeed, lblSpeed);
            _checkEditControl.SetControl(this.txtPitch, lblPitch);
            _checkEditControl.SetControl(this.txtRange, lblRange);
        }
        
        /// <summary>
        /// 音声合成パラメータ値変更時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TtsParamValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider slider = sender as Slider;
            if (slider != null)
            {
                // Rounds slider values to one decimal, so 1.234 becomes 1.2. Assigning Value can
                // raise this event again, but the rounded value no longer changes, so the second
                // pass leaves it as is.
                slider.Value = Math.Round(slider.Value, 1);
            }
        }
    }
}
