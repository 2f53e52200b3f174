/*
 * Shows the header of one source layer row on the timeline: a "#" layer number and two toggles for
 * video and audio output. The toggles stay in step with the project's layer data, and user clicks
 * become commands. The constructor subscribes to six SourceLayers events, and each one funnels
 * into ResetSourceLayer. That method redraws only when the event's layer id matches the
 * SourceLayerData held in Tag. Tag is written by SetSourceLayer and read back by
 * GetSourceLayerData. Clicks stop playback and send a SetOutput…UiCommand through the command
 * processor, and a shared isProcessing flag drops a second click until the dispatcher goes idle.
 */
#region

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.Properties;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;
using TalviTec.DorvaVik.AuthorCommon.Model;

#endregion

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// Interaction logic for TimeLineSourceHeader.xaml
    /// </summary>
    public partial class TimeLineSourceHeader : ITimeLineHeader
    {
        #region Events

        /// <summary>
        /// Raised only from a mouse-down on the header grid, always with the Select event type, so
        /// a listener can mark this layer row as selected.
        /// </summary>
        public event TimeLineUiUpdatedEventHandler SelectTimeLineCompleted;

        #endregion

        #region Constructors

        public TimeLineSourceHeader(SourceLayerData layerData, IVideoProject project, IUiCommandProcessor commandProcessor,
            IPlayControl playControl)
        {
            InitializeComponent();
            _project = project;
            _commandProcessor = commandProcessor;
            _playControl = playControl;

            _project.SourceLayers.OutputVideoChanged += SourceLayers_OutputVideoChanged;
            _project.SourceLayers.OutputAudioChanged += SourceLayers_OutputAudioChanged;
            _project.SourceLayers.SourceChanged += SourceLayers_SourceChanged;
            _project.SourceLayers.ValidateTimeInfoDivided += SourceLayers_ValidateTimeInfoDivided;
            _project.SourceLayers.ValidateTimeInfoUpdated += SourceLayers_ValidateTimeInfoUpdated;
            _project.SourceLayers.ValidateTimeInfoRemoved += SourceLayers_ValidateTimeInfoRemoved;

            // In EasyCapture mode both toggles are hidden; Hidden, unlike Collapsed, keeps their
            // layout space, and SetSourceLayer still sets their checked and enabled states.
            if (_project.Mode == VideoProjectMode.EasyCapture)
            {
                btnVideoOutput.Visibility = Visibility.Hidden;
                btnAudioOutput.Visibility = Visibility.Hidden;
            }

            // Stores the layer in Tag, which ResetSourceLayer later compares against every
            // incoming layer event.
            SetSourceLayer(layerData);
        }

        /// <summary>
        /// Removes exactly the six handlers added in the constructor; until this runs, the
        /// project's SourceLayers keeps a reference to this header and keeps calling
        /// ResetSourceLayer on it.
        /// </summary>
        public void Dispose()
        {
            _project.SourceLayers.OutputVideoChanged -= SourceLayers_OutputVideoChanged;
            _project.SourceLayers.OutputAudioChanged -= SourceLayers_OutputAudioChanged;
            _project.SourceLayers.SourceChanged -= SourceLayers_SourceChanged;
            _project.SourceLayers.ValidateTimeInfoDivided -= SourceLayers_ValidateTimeInfoDivided;
            _project.SourceLayers.ValidateTimeInfoUpdated -= SourceLayers_ValidateTimeInfoUpdated;
            _project.SourceLayers.ValidateTimeInfoRemoved -= SourceLayers_ValidateTimeInfoRemoved;
        }

        #endregion

        #region Other Event Handler

        /// <summary>
        /// Each SourceLayers handler below forwards the event's layer to ResetSourceLayer, so every
        /// header receives every layer change and filters it itself.
        /// </summary>
        private void SourceLayers_OutputVideoChanged(object sender, SourceLayerUpdatedEventArgs e)
        {
            ResetSourceLayer(e.SourceLayer);
        }

        private void SourceLayers_OutputAudioChanged(object sender, SourceLayerUpdatedEventArgs e)
        {
            ResetSourceLayer(e.SourceLayer);
        }

        private void SourceLayers_SourceChanged(object sender, SourceLayerUpdatedEventArgs e)
        {
            ResetSourceLayer(e.SourceLayer);
        }

        private void SourceLayers_ValidateTimeInfoDivided(object sender, SourceLayerUpdatedEventArgs e)
        {
            ResetSourceLayer(e.SourceLayer);
        }

        private void SourceLayers_ValidateTimeInfoUpdated(object sender, SourceLayerUpdatedEventArgs e)
        {
            ResetSourceLayer(e.SourceLayer);
        }

        private void SourceLayers_ValidateTimeInfoRemoved(object sender, SourceLayerUpdatedEventArgs e)
        {
            ResetSourceLayer(e.SourceLayer);
        }

        /// <summary>
        /// Matching is by LayerId, not by reference, and the event's object then replaces the one
        /// in Tag; for example, a header showing layer 2 ignores an event for layer 3 and redraws
        /// for an event for layer 2.
        /// </summary>
        private void ResetSourceLayer(SourceLayerData layerData)
        {
            if (GetSourceLayerData().LayerId == layerData.LayerId)
            {
                SetSourceLayer(layerData);
            }
        }

        #endregion

        #region Main Methods

        /// <summary>
        /// With a source loaded, an image layer gets video forced off and disabled while audio
        /// follows IsOutputAudio; any other source type enables each toggle only if its stream
        /// exists and otherwise forces it off. Without a source, both toggles are enabled and show
        /// the stored flags.
        /// </summary>
        public void SetSourceLayer(SourceLayerData layerData)
        {
            Tag = layerData;

            // A layer with LayerId 3 shows "#3".
            labLayerNo.Content = "#" + layerData.LayerId;

            if (layerData.HasSource)
            {
                if (layerData.SourceType == SourceType.Image)
                {
                    // 動画出力ボタンを連動して制御しない場合、以下の仕様が実現できない
                    // #3698 動画なしの静止画像素材を読み込む際の「動画出力ON」
                    // #3766 同じトラック番号で保持している動画出力状態を連動して解除しない
                    btnVideoOutput.IsChecked = false;
                    // Disabled as well as unchecked, so the user cannot turn video output on for
                    // an image layer.
                    btnVideoOutput.IsEnabled = false;

                    btnAudioOutput.IsEnabled = true;
                    btnAudioOutput.IsChecked = layerData.IsOutputAudio;
                }
                else
                {
                    if (!layerData.HasVideo)
                    {
                        btnVideoOutput.IsChecked = false;
                        btnVideoOutput.IsEnabled = false;
                    }
                    else
                    {
                        btnVideoOutput.IsEnabled = true;
                        btnVideoOutput.IsChecked = layerData.IsOutputVideo;
                    }

                    if (!layerData.HasAudio)
                    {
                        btnAudioOutput.IsChecked = false;
                        btnAudioOutput.IsEnabled = false;
                    }
                    else
                    {
                        btnAudioOutput.IsEnabled = true;
                        btnAudioOutput.IsChecked = layerData.IsOutputAudio;
                    }
                }
            }
            else
            {
                // HasVideo and HasAudio are not consulted here, so both toggles stay usable and
                // reflect the flags saved on the layer.
                btnVideoOutput.IsEnabled = true;
                btnAudioOutput.IsEnabled = true;
                btnVideoOutput.IsChecked = layerData.IsOutputVideo;
                btnAudioOutput.IsChecked = layerData.IsOutputAudio;
            }
        }

        /// <summary>
        /// Returns whatever SetSourceLayer last stored in Tag; the cast assumes nothing else has
        /// replaced Tag.
        /// </summary>
        public SourceLayerData GetSourceLayerData()
        {
            return (SourceLayerData) Tag;
        }

        #endregion

        #region Control Event Handler

        private void gridSourceHeader_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // 選択イベントを発行
            if (SelectTimeLineCompleted != null)
            {
                SelectTimeLineCompleted(this, new TimeLineUiUpdatedEventArgs(TimeLineEventType.Select));
            }
        }

        private void btnAudioOutput_Click(object sender, RoutedEventArgs e)
        {
            // By the time Click fires, the toggle has already flipped IsChecked, so flipping it
            // back here cancels the user's change and no command is sent.
            if (isProcessing)
            {
                btnAudioOutput.IsChecked = !btnAudioOutput.IsChecked;
                return;
            }
            else
            {
                // The flag is cleared at ApplicationIdle priority, after the dispatcher has
                // finished its higher-priority queued work, so a quick second click before then is
                // rejected.
                isProcessing = true;

                Dispatcher.BeginInvoke(new Action(() =>
                {
                    isProcessing = false;
                }),
                DispatcherPriority.ApplicationIdle);
            }

            // Playback is stopped before the output flag changes, so the new flag does not alter a
            // stream that is still playing.
            _playControl.SetVideoPlayerStatus(VideoPlayerStatus.Stop);
            SourceLayerData data = GetSourceLayerData();
            // The IsChecked value read here is the new, post-click state; the bool cast requires
            // the toggle not to be three-state, since a null IsChecked cannot be cast.
            SetOutputAudioFlagUiCommand command = new SetOutputAudioFlagUiCommand(_project, data.LayerId,
                (bool) btnAudioOutput.IsChecked);
            _commandProcessor.Do(command);
        }

        private void btnAudioOutput_Checked(object sender, RoutedEventArgs e)
        {
            // imgAudioOutput stays null until the XAML loader assigns it, so the check lets this
            // handler run safely before that.
            if (imgAudioOutput != null)
            {
                // The icon path is the contents folder resource joined to the file name resource,
                // then resolved as a relative URI.
                string imgPath = Properties.Resources.FOLDER_NAME_CONTENTS + Properties.Resources.TIMELINE_AUDIO_OUTPUT;
                imgAudioOutput.Source = AuthorCommonUtility.GetBitmapImage(new System.Uri(imgPath, System.UriKind.Relative));
            }
        }

        private void btnAudioOutput_Unchecked(object sender, RoutedEventArgs e)
        {
            if (imgAudioOutput != null)
            {
                string imgPath = Properties.Resources.FOLDER_NAME_CONTENTS + Properties.Resources.TIMELINE_AUDIO_OUTPUT_OFF;
                imgAudioOutput.Source = AuthorCommonUtility.GetBitmapImage(new System.Uri(imgPath, System.UriKind.Relative));
            }
        }

        /// <summary>
        /// Same guard and command flow as the audio toggle, but it sends the video output flag.
        /// </summary>
        private void btnVideoOutput_Click(object sender, RoutedEventArgs e)
        {
            if (isProcessing)
            {
                btnVideoOutput.IsChecked = !btnVideoOutput.IsChecked;
                return;
            }
            else
            {
                isProcessing = true;

                Dispatcher.BeginInvoke(new Action(() =>
                {
                    isProcessing = false;
                }),
                DispatcherPriority.ApplicationIdle);
            }

            _playControl.SetVideoPlayerStatus(VideoPlayerStatus.Stop);
            SourceLayerData data = GetSourceLayerData();
            SetOutputVideoFlagUiCommand command = new SetOutputVideoFlagUiCommand(_project, data.LayerId,
                (bool) btnVideoOutput.IsChecked);
            _commandProcessor.Do(command);
        }

        private void btnVideoOutput_Checked(object sender, RoutedEventArgs e)
        {
            if (imgVideoOutput != null)
            {
                string imgPath = Properties.Resources.FOLDER_NAME_CONTENTS + Properties.Resources.TIMELINE_VIDEO_OUTPUT;
                imgVideoOutput.Source = AuthorCommonUtility.GetBitmapImage(new System.Uri(imgPath, System.UriKind.Relative));
            }
        }

        private void btnVideoOutput_Unchecked(object sender, RoutedEventArgs e)
        {
            if (imgVideoOutput != null)
            {
                string imgPath = Properties.Resources.FOLDER_NAME_CONTENTS + Properties.Resources.TIMELINE_VIDEO_OUTPUT_OFF;
                imgVideoOutput.Source = AuthorCommonUtility.GetBitmapImage(new System.Uri(imgPath, System.UriKind.Relative));
            }
        }

        /// <summary>
        /// Lets the owning timeline recolor this row, for example to show it as selected.
        /// </summary>
        public void UpdateBackground(SolidColorBrush color)
        {
            gridSourceHeader.Background = color;
        }

        #endregion

        #region Fields

        private readonly IUiCommandProcessor _commandProcessor;
        private readonly IVideoProject _project;
        private IPlayControl _playControl;
        /// <summary>
        /// One flag serves both toggles, so clicking video right after audio is also rejected until
        /// the dispatcher goes idle.
        /// </summary>
        private volatile bool isProcessing;

        #endregion
    }
}
