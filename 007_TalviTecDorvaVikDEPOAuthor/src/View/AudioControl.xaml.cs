/*
 * Plays the audio of one source layer in a WPF MediaPlayer kept in step with the shared capture
 * player's timeline. The constructor stores the layer data in Tag, subscribes to project,
 * play-control and capture-player events, and opens the layer's narration or source file muted and
 * playing. Automatic position ticks map timeline time to source time through the project's source
 * layers. They seek only when the active time range changes or is not contiguous, and show or hide
 * the control depending on whether this layer is the video output layer. User seeks, pause/stop
 * and volume changes adjust the player directly, and Dispose detaches every handler the
 * constructor attached.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using TalviTec.DorvaVik.AuthorCommon.Model;
using TalviTec.DorvaVik.Author.Ui;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// AudioControl.xaml の相互作用ロジック
    /// </summary>
    public partial class AudioControl : UserControl
    {
        /// <summary>
        /// Source of the position events and of the volume slider and mute button read in the
        /// handlers; cleared in Dispose.
        /// </summary>
        private CapturePlayer _capturePlayer;
        private IVideoProject     _project;
        private IPlayControl      _playControl;

        /// <summary>
        /// Output layer ID seen on the previous automatic tick; when it differs from the current
        /// one and this layer is now the output, the tick seeks.
        /// </summary>
        private int _oldVideoOutputLayerId;

        /// <summary>
        /// Time range found for this layer on the previous automatic tick, or null if it had none;
        /// compared with the new range to detect range boundaries and contiguous joins.
        /// </summary>
        private ValidateTimeInfo _oldValidateTimeInfo;

        public System.Windows.Media.MediaPlayer _mediaPlayer;

        /// <summary>
        /// Furthest source position, in milliseconds, that a user seek may reach; set when the
        /// media opens and 0 until then.
        /// </summary>
        private long _limitEndPosition;

        public AudioControl(CapturePlayer capturePlayer, IVideoProject project, 
                           SourceLayerData sourceLayerData, IPlayControl playControl)
        {
            this.InitializeComponent();

            this._capturePlayer  = capturePlayer;
            this._project        = project;
            this._playControl    = playControl;

            this._mediaPlayer    = new MediaPlayer();

            // Every subscription made here is removed again in Dispose.
            this._project.SourceLayers.ValidateTimeInfoDivided += SourceLayers_ValidateTimeInfoDivided;
            this._playControl.PlayerStatusChanged += _playControl_PlayerStatusChanged;
            this._capturePlayer.PlayerPositionSetted += _videoPlayer_PlayerPositionSetted;
            this._capturePlayer.PlayerPositionAuto   += _videoPlayer_PlayerPositionAuto;
            this._capturePlayer.btnVolume.Click += btnVolume_Click;
            this._capturePlayer.volume.ValueChanged += volume_ValueChanged;
            this._mediaPlayer.MediaOpened += _mediaPlayer_MediaOpened;

            this.SetSourceLayerData(sourceLayerData);

            // Read back from Tag, which SetSourceLayerData has just written.
            SourceLayerData info = GetSourceLayerData();

            // Narration layers play the narration file and every other source type plays the
            // source file; new Uri throws if the path is not an absolute URI or rooted file path.
            if (info.SourceType == SourceType.Narration)
            {
                this._mediaPlayer.Open(new Uri(info.SourceInfo.NarrationData.Path));
            }
            else
            {
                this._mediaPlayer.Open(new Uri(info.SourceInfo.SourceData.Path));
            }

            // The player starts muted; SetVideoMute on later events decides whether it becomes
            // audible.
            this._mediaPlayer.IsMuted = true;
            this._mediaPlayer.Play();

            // Volume follows the capture player's slider from the start, and volume_ValueChanged
            // keeps it following.
            this._mediaPlayer.Volume = this._capturePlayer.volume.Value;

            // Scrubbing, which renders frames while seeking, is enabled only when the source has
            // video.
            if (info.HasVideo)
            {
                this._mediaPlayer.ScrubbingEnabled = true;
            }
            else
            {
                this._mediaPlayer.ScrubbingEnabled = false;
            }

            // Stays hidden until a position event finds this layer to be the video output layer.
            this.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// 処理
        /// </summary>
        public void Dispose()
        {
            // Handlers are removed before the references are cleared, so no event reaches a
            // handler whose fields are already null.
            this._project.SourceLayers.ValidateTimeInfoDivided -= SourceLayers_ValidateTimeInfoDivided;
            this._playControl.PlayerStatusChanged -= _playControl_PlayerStatusChanged;
            this._capturePlayer.PlayerPositionSetted -= _videoPlayer_PlayerPositionSetted;
            this._capturePlayer.PlayerPositionAuto -= _videoPlayer_PlayerPositionAuto;
            this._capturePlayer.btnVolume.Click -= btnVolume_Click;
            this._capturePlayer.volume.ValueChanged -= volume_ValueChanged;
            this._mediaPlayer.MediaOpened -= _mediaPlayer_MediaOpened;

            this._playControl = null;
            this._project = null;
            this._capturePlayer = null;

            // The player is closed before its reference is dropped, which releases the opened
            // media.
            this._mediaPlayer.Close();
            this._mediaPlayer = null;
        }

        /// <summary>
        /// レイヤーデータをセットする
        /// </summary>
        /// <param name="sourceLayerData"></param>
        public void SetSourceLayerData(SourceLayerData sourceLayerData)
        {
            // Tag is the only storage for the layer data; the split handler replaces it when this
            // layer's ranges change.
            this.Tag = sourceLayerData;
        }

        /// <summary>
        /// レイヤーデータを取得する
        /// </summary>
        /// <returns></returns>
        private SourceLayerData GetSourceLayerData()
        {
            return (SourceLayerData)this.Tag;
        }



        void volume_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The slider value is copied to the player, then mute is re-evaluated at the current
            // timeline time.
            this._mediaPlayer.Volume = this._capturePlayer.volume.Value;

            this.SetVideoMute(this._playControl.PlayerTime);
        }

        void btnVolume_Click(object sender, RoutedEventArgs e)
        {
            // Recomputes mute at the current timeline time so that the capture player's IsMute
            // flag takes effect.
            this.SetVideoMute(this._playControl.PlayerTime);
        }



        /// <summary>
        /// 再生カーソル位置連続設定（移動以外要求により再生時間が経過した時イベント）
        /// </summary>
        /// <param name="currentTime"></param>
        private void _videoPlayer_PlayerPositionAuto(long currentTime)
        {
            // Runs on each automatic advance of the timeline. With no range at currentTime it
            // waits or pauses and hides; otherwise it maps to source time, seeks only when needed,
            // sets visibility and play state, then records the output layer and range for the next
            // tick.
            SourceLayerData layerData = GetSourceLayerData();

            // 映像出力するレイヤーを取得
            int outputLayerId = this._project.SourceLayers.GetVideoOutputLayerId(currentTime);

            // Null when this layer has no time range covering currentTime.
            ValidateTimeInfo validateTimeInfo = this._project.SourceLayers.GetValidateTimeInfo(layerData.LayerId, currentTime);

            if (validateTimeInfo == null)
            {
                if (this._oldValidateTimeInfo != null)
                {

                    // Without a known duration (media not yet opened) the method returns here,
                    // leaving the previous output layer and range unchanged.
                    if (this._mediaPlayer.NaturalDuration.HasTimeSpan == false)
                    {
                        return;
                    }

                    // When the previous range ended exactly at the media's end, the player is left
                    // to run out instead of being paused; the two values are equal, so the
                    // difference is 0 and the clamp makes this a 100 ms sleep on the calling
                    // thread.
                    if (this._oldValidateTimeInfo.SourceEndTime == this._mediaPlayer.NaturalDuration.TimeSpan.TotalMilliseconds)
                    {
                        double sleepTime = this._oldValidateTimeInfo.SourceEndTime - this._mediaPlayer.NaturalDuration.TimeSpan.TotalMilliseconds;

                        if (sleepTime < 100)
                        {
                            sleepTime = 100;
                        }

                        System.Threading.Thread.Sleep((int)sleepTime);
                    }
                    else
                    {
                        // The previous range ended before the media end, so playback is paused at
                        // the gap.
                        this._mediaPlayer.Pause();
                    }
                }
                else
                {
                    // There is no range now and there was none before, so the player stays paused.
                    this._mediaPlayer.Pause();
                }

                this.Visibility = Visibility.Hidden;

                this.SetVideoMute(currentTime);
            }
            else
            {
                // 音声のシークバーの移動
                long sourceTime = this._project.SourceLayers.GetSourceStartTimeForCurrentTime(layerData.LayerId, currentTime);

                // マルチ音声とマルチ映像のとき、
                // 映像選択レイヤーＩＤ：映像レイヤーＩＤ・・・
                // 映像選択レイヤーＩＤ：音声レイヤーＩＤ・・・
                if (outputLayerId != layerData.LayerId)
                {
                    // 音声の表示：非表示
                    this.Visibility = Visibility.Hidden;

                    // 前回映像出力レイヤーＩＤと前回のタイムレンジがnull
                    if (this._oldValidateTimeInfo == null)
                    {
                        // 初回出力の場合
                        // 音声のシークバーの移動
                        this._mediaPlayer.Position = TimeSpan.FromMilliseconds(sourceTime);
                    }
                    else
                    {
                        // Seeks only when the range has changed and the new range does not start
                        // where the old one ended; for example, an old range ending at source 5000
                        // ms followed by one starting at 5000 ms is a contiguous join, so the
                        // player keeps running without a seek.
                        if ((this._oldValidateTimeInfo.InfoId != validateTimeInfo.InfoId) &&
                            (validateTimeInfo.SourceStartTime != this._oldValidateTimeInfo.SourceEndTime))
                        {
                            // 音声のシークバーの移動
                            this._mediaPlayer.Position = TimeSpan.FromMilliseconds(sourceTime);
                        }
                    }
                }
                else
                {
                    // The output layer switched to this layer since the last tick, so the player
                    // is moved to the mapped source time.
                    if (this._oldVideoOutputLayerId != outputLayerId)
                    {
                        // 音声のシークバーの移動
                        this._mediaPlayer.Position = TimeSpan.FromMilliseconds(sourceTime);
                    }
                    else
                    {
                        // With the same output layer as before, a seek is needed only at a
                        // boundary between two different ranges of this layer.
                        if (this._oldValidateTimeInfo != null)
                        {
                            // 動画・音声のみの時
                            // 映像出力レイヤーＩＤが一緒だったら、同じレイヤーで更新されている
                            if (this._oldValidateTimeInfo.InfoId != validateTimeInfo.InfoId)
                            {
                                // レイヤー内のタイムレンジが異なる場合、つなぎ目の処理を行う

                                if (layerData.SourceInfo.SourceData.Duration == this._oldValidateTimeInfo.SourceEndTime)
                                {
                                    // Reached when the source duration equals the previous range's
                                    // end. It waits for the gap between that end and the player's
                                    // natural duration, at least 100 ms: an end of 60000 with a
                                    // natural duration of 59700 gives 300 ms, and a negative gap
                                    // gives 100 ms.
                                    double sleepTime = this._oldValidateTimeInfo.SourceEndTime - this._mediaPlayer.NaturalDuration.TimeSpan.TotalMilliseconds;

                                    if (sleepTime < 100)
                                    {
                                        sleepTime = 100;
                                    }

                                    System.Threading.Thread.Sleep((int)sleepTime);
                                }

                                // Contiguous ranges, where the new start equals the old end,
                                // continue without a seek.
                                if (validateTimeInfo.SourceStartTime != this._oldValidateTimeInfo.SourceEndTime)
                                {
                                    // 音声のシークバーの移動
                                    this._mediaPlayer.Position = TimeSpan.FromMilliseconds(sourceTime);
                                }
                            }
                        }
                    }

                    // 音声の表示：表示
                    this.Visibility = Visibility.Visible;
                }

                // Mute is recomputed after visibility is decided, because the play decision below
                // reads both.
                this.SetVideoMute(currentTime);

                // Only a player that is both hidden and muted is paused; a hidden layer that may
                // still output audio keeps playing, and a visible layer plays.
                if ((this.Visibility == Visibility.Hidden) && (this._mediaPlayer.IsMuted == true))
                {
                    this._mediaPlayer.Pause();
                }
                else
                {
                    this._mediaPlayer.Play();
                }
            }

            // Recorded on every path except the early return, for comparison on the next tick.
            this._oldVideoOutputLayerId = outputLayerId;

            this._oldValidateTimeInfo = validateTimeInfo;

            return;
        }

        /// <summary>
        /// 再生カーソル位置設定（移動したとき 再生位置を変更したとき）
        /// </summary>
        /// <param name="currentTime"></param>
        private void _videoPlayer_PlayerPositionSetted(long currentTime)
        {
            // Handles an explicit seek. It maps the timeline time to this layer's source time,
            // clamps it to _limitEndPosition, seeks, and shows the control only when this layer is
            // the video output layer. Play state and the previous-tick fields are left as they
            // are.
            SourceLayerData layerData = GetSourceLayerData();

            // 映像出力するレイヤーを取得
            int outputLayerId = this._project.SourceLayers.GetVideoOutputLayerId(currentTime);

            long sourceTime;
            
            // マルチ音声とマルチ映像のとき、
            // 映像選択レイヤーＩＤ：映像レイヤーＩＤ・・・
            // 映像選択レイヤーＩＤ：音声レイヤーＩＤ・・・
            if (outputLayerId == layerData.LayerId)
            {
                // 現在時刻でいける
                sourceTime = this._project.SourceLayers.GetSourceStartTimeForCurrentTime(outputLayerId, currentTime);

                // The clamp keeps the seek short of the media end by the margin computed in
                // MediaOpened; before MediaOpened has run the limit is 0, so every seek goes to 0.
                if (sourceTime > this._limitEndPosition)
                {
                    sourceTime = this._limitEndPosition;
                }

                // 音声のシークバーの移動
                this._mediaPlayer.Position = TimeSpan.FromMilliseconds(sourceTime);

                // 音声の表示：表示
                this.Visibility = Visibility.Visible;
            }
            else
            {
                // 現在時刻でいけないので取得しなおす

                sourceTime = this._project.SourceLayers.GetSourceStartTimeForCurrentTime(layerData.LayerId, currentTime);

                // Same clamp as in the output-layer branch.
                if (sourceTime > this._limitEndPosition)
                {
                    sourceTime = this._limitEndPosition;
                }

                // 音声のシークバーの移動
                this._mediaPlayer.Position = TimeSpan.FromMilliseconds(sourceTime);

                // This layer is not the output layer, so it is positioned but stays hidden.
                this.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// タイムレンジスプリット
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SourceLayers_ValidateTimeInfoDivided(object sender, SourceLayerUpdatedEventArgs e)
        {
            SourceLayerData layerData = GetSourceLayerData();

            // Only a split that affects this layer replaces the stored data, so later range
            // lookups and GetAudioPlayerTime use the updated range list.
            if (e.SourceLayer.LayerId == layerData.LayerId)
            {
                this.SetSourceLayerData(e.SourceLayer);
            }
        }

        /// <summary>
        /// 再生制御状態切り替え
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _playControl_PlayerStatusChanged(object sender, PlayerStatusEventArgs e)
        {
            VideoPlayerStatus status = e.PlayerStatus;
            // Only Pause and Stop are handled here; every other status leaves the player as it is.
            switch (status)
            {
                case VideoPlayerStatus.Pause:
                    this._mediaPlayer.Pause();
                    break;
                case VideoPlayerStatus.Stop:
                    // Stop rewinds to the start of the media before pausing.
                    this._mediaPlayer.Position = TimeSpan.FromMilliseconds(0);
                    this._mediaPlayer.Pause();
                    break;
            } // EndSwitch
        }

        /// <summary>
        /// Muteを取得する
        /// </summary>
        /// <param name="isMute">Muteするならtrue／Muteしないならfalse</param>
        /// <returns></returns>
        private bool GetCanMute(bool isMute)
        {
            // True when the capture player is muted or the caller asks for mute, so either side
            // can silence the layer.
            return this._capturePlayer.IsMute || isMute;
        }

        /// <summary>
        /// ソースタイム取得（戻り値：ソースタイム）
        /// </summary>
        /// <returns></returns>
        public long GetAudioPlayerTime()
        {
            // Converts the player's current source position back to timeline time using this
            // layer's range list; fractional milliseconds are dropped by the cast to long.
            SourceLayerData layerData = GetSourceLayerData();

            // タイムレンジ情報は再生順に並んでいる↓
            List<ValidateTimeInfo> validList = layerData.SourceInfo.ValidateTimeInfoList;

            // 再生されているソースの時間を取得↓
            long sourceTime = (long)this._mediaPlayer.Position.TotalMilliseconds;

            // ソースの時間から現在の時間を出す
            return this._project.SourceLayers.GetCurrentTimeForSourceTime(validList, sourceTime);
        }

        /// <summary>
        /// ビデオのミュート切り替え
        /// </summary>
        private void SetVideoMute(long playerTime)
        {
            // The player is muted when the capture player is muted or when the project reports
            // that this layer cannot output audio at playerTime.
            SourceLayerData layerData = GetSourceLayerData();

            // 音声出力可能か？
            bool canAudioOutput = this._project.SourceLayers.CanAudioOutput(layerData.LayerId, playerTime);

            this._mediaPlayer.IsMuted = this.GetCanMute(!canAudioOutput);
        }

        void _mediaPlayer_MediaOpened(object sender, EventArgs e)
        {
            // ソースタイム終了時間取得
            if (this._mediaPlayer.NaturalDuration.HasTimeSpan == true)
            {
                // The end limit is the duration minus its sub-second part, with at least 200 ms
                // taken off: 65432 ms gives 432 and a limit of 65000, while 65100 ms gives 100,
                // which is raised to 200, for a limit of 64900.
                long wait = (long)this._mediaPlayer.NaturalDuration.TimeSpan.TotalMilliseconds % 1000;

                if (wait < 200)
                {
                    wait = 200;
                }

                this._limitEndPosition = (long)this._mediaPlayer.NaturalDuration.TimeSpan.TotalMilliseconds - wait;
            }

            SourceLayerData info = GetSourceLayerData();

            // Writes the layer ID and the open time to the console.
            Console.WriteLine("Layer" + info.LayerId + " : MediaOpened : " + DateTime.Now);

        }



    }
}
