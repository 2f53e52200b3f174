/*
 * Shows one source layer of a video project inside a WPF control and keeps a MediaPlayer for that
 * layer in step with a shared timeline. The player's frames are painted as the control's
 * background. The constructor subscribes to project, play-control and video-player events, then
 * opens the layer's file muted and starts it. MediaOpened then stops the player, records a seek
 * limit near the end and installs the video brush. Timeline ticks and seeks map timeline time to
 * source time through the project's SourceLayers, show the control only while its layer is the
 * video output, and recompute mute. The layer data lives in Tag, and the owner must call Dispose
 * to unhook every handler and close the player.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
	/// <summary>
	/// MediaControl.xaml の相互作用ロジック
	/// </summary>
	public partial class MediaControl : UserControl
	{
		private TalviTec.DorvaVik.Author.UiHelper.IPlayControl _playControl;
		private IVideoProject _project;
		private VideoPlayer _videoPlayer;
		/// <summary>
		/// Validity segment found on the previous auto tick, or null before the first tick and
		/// after a tick that found none; it is compared with the current segment to decide whether
		/// the player must seek.
		/// </summary>
		private ValidateTimeInfo _oldValidateTimeInfo;
		/// <summary>
		/// Video output layer id from the previous auto tick; it starts at 0.
		/// </summary>
		private int _oldVideoOutputLayerId;

        public MediaPlayer _mediaPlayer;

        /// <summary>
        /// Upper bound, in source milliseconds, for seeks made by PlayerPositionSetted; it stays 0
        /// until MediaOpened sets it, so earlier seeks are clamped to position 0.
        /// </summary>
        private long _limitEndPosition;

		public MediaControl(VideoPlayer videoPlayer, IVideoProject project, SourceLayerData sourceLayerData, IPlayControl playControl)
		{
			this.InitializeComponent();

			this._videoPlayer = videoPlayer;
			this._project = project;
			this._playControl = playControl;
			this._mediaPlayer = new MediaPlayer();

			this._project.SourceLayers.OutputVideoChanged += new SourceLayerUpdatedEventHandler(this.SourceLayers_OutputVideoChanged);
			this._project.SourceLayers.OutputAudioChanged += new SourceLayerUpdatedEventHandler(this.SourceLayers_OutputAudioChanged);
			this._project.SourceLayers.ValidateTimeInfoDivided += new SourceLayerUpdatedEventHandler(this.SourceLayers_ValidateTimeInfoDivided);
			this._playControl.PlayerStatusChanged += new PlayerStatusChangedEventHandler(this._playControl_PlayerStatusChanged);
			this._videoPlayer.PlayerPositionSetted += new VideoPlayer.PlayerPositionUpdatedEventHandler(this._videoPlayer_PlayerPositionSetted);
			this._videoPlayer.PlayerPositionAuto += new VideoPlayer.PlayerPositionUpdatedEventHandler(this._videoPlayer_PlayerPositionAuto);
			this._videoPlayer.btnVolume.Click += new RoutedEventHandler(this.btnVolume_Click);
			this._videoPlayer.volume.ValueChanged += new RoutedPropertyChangedEventHandler<double>(this.volume_ValueChanged);
            this._mediaPlayer.MediaOpened += new EventHandler(_mediaPlayer_MediaOpened);
            this._mediaPlayer.MediaEnded += new EventHandler(_mediaPlayer_MediaEnded);
            

			// Tag must hold the layer data before GetSourceLayerData below, and before any
			// subscribed event can fire.
			SetSourceLayerData(sourceLayerData);

            //マルチ再生の為に再生開始時にポジション情報を基に処理開始
            SourceLayerData layerData = this.GetSourceLayerData();

            // Image layers never open a file, so their player stays unopened.
            if (layerData.SourceType != SourceType.Image)
            {
                if (layerData.SourceType == SourceType.Narration)
                {
                    this._mediaPlayer.Open(new System.Uri(layerData.SourceInfo.NarrationData.Path));
                }
                else
                {
                    this._mediaPlayer.Open(new System.Uri(layerData.SourceInfo.SourceData.Path));
                }

                // Playback starts muted; SetVideoMute decides the real mute state on later ticks.
                this._mediaPlayer.IsMuted = true;
                this._mediaPlayer.Play();

                this._mediaPlayer.Volume = this._videoPlayer.volume.Value;
                // Scrubbing lets seeks render frames while paused, so it is turned on only for
                // layers that carry video.
                if (layerData.HasVideo) {
                    this._mediaPlayer.ScrubbingEnabled = true;
                }
                else {
                    this._mediaPlayer.ScrubbingEnabled = false;
                }
            }

            // The control stays hidden until a tick or seek finds that this layer is the video
            // output.
            this.Visibility = Visibility.Hidden;
		}

		/// <summary>
		/// Removes the same handlers the constructor added, then closes the player; afterwards the
		/// fields are null, so no other member may be called.
		/// </summary>
		public void Dispose()
		{
			this._project.SourceLayers.OutputVideoChanged -= new SourceLayerUpdatedEventHandler(this.SourceLayers_OutputVideoChanged);
			this._project.SourceLayers.OutputAudioChanged -= new SourceLayerUpdatedEventHandler(this.SourceLayers_OutputAudioChanged);
			this._project.SourceLayers.ValidateTimeInfoDivided -= new SourceLayerUpdatedEventHandler(this.SourceLayers_ValidateTimeInfoDivided);
			this._playControl.PlayerStatusChanged -= new PlayerStatusChangedEventHandler(this._playControl_PlayerStatusChanged);
			this._videoPlayer.PlayerPositionSetted -= new VideoPlayer.PlayerPositionUpdatedEventHandler(this._videoPlayer_PlayerPositionSetted);
			this._videoPlayer.PlayerPositionAuto -= new VideoPlayer.PlayerPositionUpdatedEventHandler(this._videoPlayer_PlayerPositionAuto);
			this._videoPlayer.btnVolume.Click -= new RoutedEventHandler(this.btnVolume_Click);
			this._videoPlayer.volume.ValueChanged -= new RoutedPropertyChangedEventHandler<double>(this.volume_ValueChanged);
			this.SizeChanged -= new SizeChangedEventHandler(this.UserControl_SizeChanged);
            this._mediaPlayer.MediaOpened -= new EventHandler(_mediaPlayer_MediaOpened);
            this._mediaPlayer.MediaEnded -= new EventHandler(_mediaPlayer_MediaEnded);
			this._playControl = null;
			this._project = null;
			this._videoPlayer = null;
			this._oldValidateTimeInfo = null;
			this._mediaPlayer.Close();
			this._mediaPlayer = null;
		}

		public void SetSourceLayerData(SourceLayerData sourceLayerData)
		{
			this.Tag = sourceLayerData;
		}

		private SourceLayerData GetSourceLayerData()
		{
			return (SourceLayerData)this.Tag;
		}

		/// <summary>
		/// Applies the shared volume slider and recomputes mute at the current timeline time.
		/// </summary>
		private void volume_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
            this._mediaPlayer.Volume = this._videoPlayer.volume.Value;
			this.SetVideoMute(this._playControl.PlayerTime);
		}

		private void btnVolume_Click(object sender, RoutedEventArgs e)
		{
			this.SetVideoMute(this._playControl.PlayerTime);
		}

		/// <summary>
		/// Runs on each timeline tick during playback and keeps the player aligned with the
		/// timeline, seeking only when continuity breaks. It then chooses between playing and
		/// pausing, and records state for the next tick.
		/// </summary>
		private void _videoPlayer_PlayerPositionAuto(long currentTime)
		{
			SourceLayerData sourceLayerData = this.GetSourceLayerData();
			int videoOutputLayerId = this._project.SourceLayers.GetVideoOutputLayerId(currentTime);
			ValidateTimeInfo validateTimeInfo = this._project.SourceLayers.GetValidateTimeInfo(sourceLayerData.LayerId, currentTime);

			if (validateTimeInfo != null)
			{
				long currentTimeForSourceTime = this._project.SourceLayers.GetSourceStartTimeForCurrentTime(sourceLayerData.LayerId, currentTime);

				// While another layer is the output, this control is hidden but stays positioned.
				// It seeks only on the first tick, or on entering a segment whose source start
				// does not continue the previous segment's source end; contiguous segments let the
				// player run on without a jump.
				if (videoOutputLayerId != sourceLayerData.LayerId)
				{
					this.Visibility = Visibility.Hidden;

					if (this._oldValidateTimeInfo == null)
					{
						this._mediaPlayer.Position = TimeSpan.FromMilliseconds((double)currentTimeForSourceTime);
					}
					else if (this._oldValidateTimeInfo.InfoId != validateTimeInfo.InfoId
						&& validateTimeInfo.SourceStartTime != _oldValidateTimeInfo.SourceEndTime)
					{
						this._mediaPlayer.Position = TimeSpan.FromMilliseconds((double)currentTimeForSourceTime);
					}
				}
				else
				{
					// When this layer has just become the output, it resyncs at once.
					if (this._oldVideoOutputLayerId != videoOutputLayerId)
					{
						this._mediaPlayer.Position = TimeSpan.FromMilliseconds((double)currentTimeForSourceTime);
					}
					else if (this._oldValidateTimeInfo != null
						&& this._oldValidateTimeInfo.InfoId != validateTimeInfo.InfoId
						&& validateTimeInfo.SourceStartTime != this._oldValidateTimeInfo.SourceEndTime)
					{
						// The previous segment ended at the source's duration. The wait is that
						// end minus the player's natural duration, with at least 100 ms: an end of
						// 10000 against 9950 gives 50, which is raised to 100. Thread.Sleep blocks
						// the calling thread.
						if (sourceLayerData.SourceInfo.SourceData.Duration == this._oldValidateTimeInfo.SourceEndTime)
						{
							//Pause中に再生した場合に、ソースの終端Durationがかわらないことで
							//タイムラインが戻ってしまい、ループ再生を行っているように見える為空白時間を作る。
							double waitTime = this._oldValidateTimeInfo.SourceEndTime - this._mediaPlayer.NaturalDuration.TimeSpan.TotalMilliseconds;
							if (waitTime < 100)
							{
								waitTime = 100;
							}
							Thread.Sleep((int)waitTime);
						}
						this._mediaPlayer.Position = TimeSpan.FromMilliseconds((double)currentTimeForSourceTime);
					}
					this.Visibility = Visibility.Visible;
					this.SetCaptionGrid();
				}
				SetVideoMute(currentTime);

				// A hidden layer is paused only when it is also muted; a hidden layer that still
				// outputs audio keeps playing.
				if(this.Visibility == Visibility.Hidden && this._mediaPlayer.IsMuted)
				{
					//非表示中＝他のトラックで動画がOutputの場合は一時停止しCPU負荷を下げる。
					this._mediaPlayer.Pause();
				}
				else
				{
					//出力中トラックは再生する。
					this._mediaPlayer.Play();
				}
			}
			else
			{
				//対象時間にソースが無い場合で直前に動いていたらば再生位置を終端までもっていく。
				if (this._oldValidateTimeInfo != null)
				{
                    // With no known duration the method returns early, without hiding the control,
                    // updating mute or storing the old state fields.
                    if (!this._mediaPlayer.NaturalDuration.HasTimeSpan) {
						return;
					}

					// If the previous segment reached the end of the source, the method sleeps
					// instead of pausing and leaves the player in its current state.
					if (this._oldValidateTimeInfo.SourceEndTime >= this._mediaPlayer.NaturalDuration.TimeSpan.TotalMilliseconds)
					{
						//Pause中に再生した場合に、ソースの終端Durationがかわらないことで
						//タイムラインが戻ってしまい、ループ再生を行っているように見える為空白時間を作る。
						double waitTime = this._oldValidateTimeInfo.SourceEndTime - this._mediaPlayer.NaturalDuration.TimeSpan.TotalMilliseconds;
						if (waitTime < 100)
						{
							waitTime = 100;
						}
						Thread.Sleep((int)waitTime);
					}
					else
					{
						this._mediaPlayer.Pause();
					}
				}
				else
				{
					this._mediaPlayer.Pause();
				}
				this.Visibility = Visibility.Hidden;
				SetVideoMute(currentTime);
			}
			
			// Stored for the next tick's comparisons.
			this._oldVideoOutputLayerId = videoOutputLayerId;
			this._oldValidateTimeInfo = validateTimeInfo;
		}

		/// <summary>
		/// Handles explicit seeks. The source position is clamped to _limitEndPosition, and
		/// visibility is set from the output layer. Mute and the old-state fields are left
		/// untouched.
		/// </summary>
		private void _videoPlayer_PlayerPositionSetted(long currentTime)
		{
			SourceLayerData sourceLayerData = this.GetSourceLayerData();
			long currentTimeForSourceTime = this._project.SourceLayers.GetSourceStartTimeForCurrentTime(sourceLayerData.LayerId, currentTime);
			if (currentTimeForSourceTime > _limitEndPosition)
			{
				currentTimeForSourceTime = _limitEndPosition;
			}
			this._mediaPlayer.Position = TimeSpan.FromMilliseconds((double)currentTimeForSourceTime);
			if (this._project.SourceLayers.GetVideoOutputLayerId(currentTime) == sourceLayerData.LayerId)
			{
				this.Visibility = Visibility.Visible;
				this.SetCaptionGrid();
			}
			else
			{
				this.Visibility = Visibility.Hidden;
			}
		}

		private void SourceLayers_OutputVideoChanged(object sender, SourceLayerUpdatedEventArgs e)
		{
			SourceLayerData sourceLayerData = this.GetSourceLayerData();
			if (e.SourceLayer.LayerId == sourceLayerData.LayerId)
			{
				this.SetSourceLayerData(e.SourceLayer);
			}
			// Resyncs on a video output change of any layer, not only this one, because the output
			// layer at the current time may now be different.
			_videoPlayer_PlayerPositionSetted(_playControl.PlayerTime);
		}

		private void SourceLayers_OutputAudioChanged(object sender, SourceLayerUpdatedEventArgs e)
		{
			SourceLayerData sourceLayerData = this.GetSourceLayerData();
			if (e.SourceLayer.LayerId == sourceLayerData.LayerId)
			{
				this.SetSourceLayerData(e.SourceLayer);
				// Mute follows IsOutputAudio here until the next SetVideoMute recomputes it.
				this._mediaPlayer.IsMuted = e.SourceLayer.IsOutputAudio;
			}
		}

		private void SourceLayers_ValidateTimeInfoDivided(object sender, SourceLayerUpdatedEventArgs e)
		{
			SourceLayerData sourceLayerData = this.GetSourceLayerData();
			if (e.SourceLayer.LayerId == sourceLayerData.LayerId)
			{
				this.SetSourceLayerData(e.SourceLayer);
			}
		}

		/// <summary>
		/// Stop rewinds to 0 and pauses, and Pause only pauses; other statuses are ignored, since
		/// playing is driven by ticks.
		/// </summary>
		private void _playControl_PlayerStatusChanged(object sender, PlayerStatusEventArgs e)
		{
			switch (e.PlayerStatus)
			{
				case VideoPlayerStatus.Stop:
					this._mediaPlayer.Position = TimeSpan.FromMilliseconds(0);
					this._mediaPlayer.Pause();
					break;
				case VideoPlayerStatus.Pause:
					this._mediaPlayer.Pause();
					break;
			}
		}

		/// <summary>
		/// The player is muted when the shared video player is muted or when the layer asks for
		/// mute.
		/// </summary>
		private bool GetCanMute(bool isMute)
		{
			return this._videoPlayer.IsMute || isMute;
		}

		private void SetCaptionGrid()
		{
			// Natural height is 0 before media opens or for audio-only sources, and the early
			// return avoids dividing by it.
			if (this._mediaPlayer.NaturalVideoHeight == 0) {
				return;
			}

			if (this.Visibility == Visibility.Visible)
			{
				this._videoPlayer.gridCaption.Height = this.ActualHeight;
				// The caption width is the natural width scaled to the control height: 1920x1080
				// shown 540 high gives 960.
				this._videoPlayer.tbCaption.Width = this._mediaPlayer.NaturalVideoWidth * (this.ActualHeight / this._mediaPlayer.NaturalVideoHeight);
			}
		}

		/// <summary>
		/// Maps the player's current source position back to timeline time through the layer's
		/// segment list, the reverse of GetSourceStartTimeForCurrentTime.
		/// </summary>
		public long GetVideoPlayerTime()
		{
			List<ValidateTimeInfo> list = this.GetSourceLayerData().SourceInfo.ValidateTimeInfoList;
			TimeSpan timeSpan = this._mediaPlayer.Position;
			long sourceTime = (long)timeSpan.TotalMilliseconds;
			return this._project.SourceLayers.GetCurrentTimeForSourceTime(list, sourceTime);
		}

		private void SetVideoMute(long playerTime)
		{
			SourceLayerData sourceLayerData = this.GetSourceLayerData();
			// The layer is muted where SourceLayers says it cannot output audio at playerTime.
			bool isMute = !this._project.SourceLayers.CanAudioOutput(sourceLayerData.LayerId, playerTime);
			this._mediaPlayer.IsMuted = this.GetCanMute(isMute);
		}

		private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			this.SetCaptionGrid();
		}

        private void _mediaPlayer_MediaOpened(object sender, EventArgs e)
        {
            if (this._mediaPlayer.NaturalDuration.HasTimeSpan)
            {
                // The limit is the duration's remainder in milliseconds modulo 1000, with at least
                // 200. A duration of 12345 gives 345 and an end limit of 12000; 10050 gives 50,
                // raised to 200, and an end limit of 9850.
                long limitTime = (long)this._mediaPlayer.NaturalDuration.TimeSpan.TotalMilliseconds % 1000;
                if (limitTime < 200)
                {
                    limitTime = 200;
                }
                this._limitEndPosition = (long)this._mediaPlayer.NaturalDuration.TimeSpan.TotalMilliseconds - limitTime;
            }
            var layerData = this.GetSourceLayerData();
            System.Console.WriteLine("Layer" + layerData.LayerId + " : MediaOpened : " + System.DateTime.Now);

            // Stops the playback the constructor started; later ticks decide between Play and
            // Pause.
            this._mediaPlayer.Stop();

            // The drawing uses the video's native size, and Uniform stretch keeps the aspect ratio
            // inside the control.
            var drawingBrush = new DrawingBrush(new VideoDrawing()
            {
                Rect = new Rect(0, 0, this._mediaPlayer.NaturalVideoWidth, this._mediaPlayer.NaturalVideoHeight),
                Player = this._mediaPlayer
            });
            drawingBrush.Stretch = Stretch.Uniform;
            this.Background = drawingBrush;
        }

        /// <summary>
        /// Only logs the end of the media; the timeline handlers decide what happens next.
        /// </summary>
        private void _mediaPlayer_MediaEnded(object sender, EventArgs e)
        {
            var layerData = this.GetSourceLayerData();
            System.Console.WriteLine("Layer" + layerData.LayerId + " : MediaEnded  : " + System.DateTime.Now);
        }

	}
}
