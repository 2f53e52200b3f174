/*
 * Provides the header of the capture track. Its add button places the capture currently selected
 * in the view handler at the player's current time. It checks in turn that a source exists, that
 * the player time is within the total duration and that a capture is selected. At the first failed
 * check it shows an error and stops. The new command goes through the shared command processor. A
 * mouse-down on the header raises SelectTimeLineCompleted unless the header's background is the
 * Aqua brush.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using TalviTec.DorvaVik.DEPOAuthor.Properties;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// TimeLineCaptureHeader.xaml の相互作用ロジック
    /// タイムラインキャプチャーコントローラ
    /// </summary>
    public partial class TimeLineCaptureHeader : UserControl, ITimeLineHeader
    {
        private readonly IUiCommandProcessor _commandProcessor;
        private readonly IPlayControl _playControl;
        private readonly IVideoProject _project;
        private readonly IAuthorViewHandler _viewHandler;

        public TimeLineCaptureHeader(IAuthorViewHandler viewHandler, IVideoProject project,
                                IUiCommandProcessor commandProcessor, IPlayControl playControl)
        {
            InitializeComponent();

            _viewHandler = viewHandler;
            _project = project;
            _commandProcessor = commandProcessor;
            _playControl = playControl;
        }

        #region 外部イベント

        public event TimeLineUiUpdatedEventHandler SelectTimeLineCompleted;

        #endregion

        #region イベント処理

        private void btnCaputureAdd_Click(object sender, RoutedEventArgs e)
        {
            var max = _project.SourceLayers.GetAllDuration();
            // The duration is cast to int milliseconds and used both for the bound check and for
            // the message text.
            var ts = new TimeSpan(0, 0, 0, 0, (int)max);

            //ソースが登録されているか
            if (!_project.SourceLayers.HasSource)
            {
                MessageBox.Show(Properties.Resources.MSG_EX_TARGET_OUT_OF_RANGE, Properties.Resources.TITLE_MSG
                    , MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            //プレイヤーの時間が総再生時間を超えていないか
            if (_playControl.PlayerTime > ts.TotalMilliseconds)
            {
                MessageBox.Show(string.Format(Properties.Resources.MSG_TIMEINDEX_SET_ERROR, ts.ToString(@"h\:mm\:ss")), Properties.Resources.TITLE_MSG
                                , MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            //キャプチャーが登録されているか
            if (_viewHandler.CurrentCapture != null)
            {
                // StartPosition is the player's current time, so the command is placed where
                // playback stands.
                var captureCommand = new CaptureCommand(_project.VoiceImageData.NextCommandId,
                                                        _viewHandler.CurrentCapture.CaptureId);
                captureCommand.StartPosition = _playControl.PlayerTime;

                IUiCommand uiCommand = new AddCaptureCommandUiCommand(_project, captureCommand);

                DoCommand(uiCommand);
            }
            else
            {
                MessageBox.Show(Properties.Resources.MSG_TIMELINE_WINDOW_NO_CAPTURE_SELECTION, Properties.Resources.TITLE_MSG
                    , MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion

        #region プライベートメソッド

        private void DoCommand(IUiCommand command)
        {
            try
            {
                // An MdApplicationException from the processor is shown to the user; other
                // exception types propagate.
                _commandProcessor.Do(command, true);
            }
            catch (MdApplicationException e)
            {
                MessageBox.Show(e.Message, Properties.Resources.TITLE_MSG
                    , MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion

        public void UpdateBackground(SolidColorBrush color)
        {
            gridHeader.Background = color;
        }

        private void gridHeader_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Brushes are DependencyObjects, whose Equals is reference equality. Only the
            // Brushes.Aqua instance itself stops the event; another brush of the same colour does
            // not.
            if (Equals(gridHeader.Background, Brushes.Aqua))
                return;
            
            if (SelectTimeLineCompleted != null)
            {
                SelectTimeLineCompleted(this, new TimeLineUiUpdatedEventArgs(TimeLineEventType.Select));
            }
        }

    }
}
