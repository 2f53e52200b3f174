/*
 * Acts as the drop area of the capture track on the timeline. Dragging a capture over it moves the
 * timeline scale to the time under the cursor. Dropping the capture adds a capture command
 * starting at that time, through the shared command processor. Drag-over and drop both convert
 * pixels to time with the same TimeLineScale, so the added position matches the last position
 * shown. A mouse-down on the background grid raises SelectTimeLineCompleted with the Select type.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.Properties;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// TimeLineCaptureContents.xaml の相互作用ロジック
    /// タイムラインキャプチャーコンテンツ
    /// </summary>
    public partial class TimeLineCaptureContents : UserControl, ITimeLineContents
    {
        private IUiCommandProcessor _commandProcessor;
        private IPlayControl _playControl;
        private IVideoProject _project;
        private TimeLineScale _scale;

        public TimeLineCaptureContents(IVideoProject project, IUiCommandProcessor commandProcessor,
                                IPlayControl playControl, TimeLineScale scale)
        {
            InitializeComponent();

            _project = project;
            _commandProcessor = commandProcessor;
            _playControl = playControl;
            _scale = scale;
        }

        #region 外部イベント

        public event TimeLineUiUpdatedEventHandler SelectTimeLineCompleted;

        #endregion

        #region ドラッグ&ドロップ

        private void UserControl_DragEnter(object sender, DragEventArgs e)
        {
            // Only data in the capture drag format is accepted, as a move; anything else gets the
            // None effect.
            if (e.Data.GetDataPresent(Properties.Resources.DRAGDROP_FORMAT_CAPTURE))
            {
                _playControl.SetVideoPlayerStatus(VideoPlayerStatus.Play);
                e.Effects = DragDropEffects.Move;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
        }

        private void UserControl_DragOver(object sender, DragEventArgs e)
        {
            // Runs for any dragged data, accepted or not, and keeps the scale position under the
            // cursor while dragging.
            _scale.Position = GetPlayerTime(e);
        }

        private void UserControl_Drop(object sender, DragEventArgs e)
        {
            // With no source there is no duration to place a command in, so the drop is refused.
            if (!_project.SourceLayers.HasSource)
            {
                MessageBox.Show(Properties.Resources.MSG_EX_TARGET_OUT_OF_RANGE, Properties.Resources.TITLE_MSG
                    , MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            var time = GetPlayerTime(e);
            var max = _project.SourceLayers.GetAllDuration();

            // A time equal to the total duration is rejected too. For example, with a 60000 ms
            // source, a drop at exactly 60000 shows the error with the duration as a time code.
            if (time >= max)
            {
                var ts = new TimeSpan(0, 0, 0, 0, (int)max);
                var dt = new DateTime(2000, 1, 1);
                var s = dt.Add(ts).ToString(Properties.Resources.TIME_CODE_FORMAT_DECI_SEC);
                MessageBox.Show(string.Format(Properties.Resources.MSG_COMMAND_SET_ERROR, s), Properties.Resources.TITLE_MSG
                                , MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // When no CaptureInfo comes back from the drag data, nothing is added.
            var captureInfo = (CaptureInfo) e.Data.GetData(Properties.Resources.DRAGDROP_FORMAT_CAPTURE);

            if (captureInfo != null)
            {
                // The id comes from the project's next command id, and the capture link comes from
                // the dropped CaptureInfo.
                var captureCommand = new CaptureCommand(_project.VoiceImageData.NextCommandId, captureInfo.CaptureId);
                captureCommand.StartPosition = time;

                IUiCommand uiCommand = new AddCaptureCommandUiCommand(_project, captureCommand);

                DoCommand(uiCommand);
            }
        }

        #endregion

        #region プライベートメソッド

        private long GetPlayerTime(DragEventArgs e)
        {
            var position = e.GetPosition(this);
            // The X position measured from this control's left edge is turned into time by the
            // scale.
            var time = _scale.CalculateTime(position.X);
            return time;
        }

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
            gridContents.Background = color;
        }

        private void gridContents_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (SelectTimeLineCompleted != null)
            {
                SelectTimeLineCompleted(this, new TimeLineUiUpdatedEventArgs(TimeLineEventType.Select));
            }
        }
    }
}
