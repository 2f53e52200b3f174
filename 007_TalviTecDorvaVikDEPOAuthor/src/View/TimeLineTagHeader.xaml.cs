/*
 * Heads the tag row of the timeline. Its add button checks, in order, that the capture-command
 * limit is not reached, that the project has a source and that the player has a current capture
 * command. It shows an error and stops at the first check that fails; otherwise it opens
 * TagSettingDialog modally with no existing tag. A mouse press on the header grid raises
 * SelectTimeLineCompleted with a Select event, and UpdateBackground recolours that grid.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.Properties;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// TimeLineTagHeader.xaml の相互作用ロジック
    /// </summary>
    public partial class TimeLineTagHeader : ITimeLineHeader
    {
        private readonly IUiCommandProcessor _commandProcessor;
        private readonly IPlayControl _playControl;
        private readonly IVideoProject _project;

        public TimeLineTagHeader(IVideoProject project, IUiCommandProcessor commandProcessor, IPlayControl playControl)
        {
            InitializeComponent();
            _project = project;
            _commandProcessor = commandProcessor;
            _playControl = playControl;
        }

        private void btnTagAdd_Click(object sender, RoutedEventArgs e)
        {
            if (_project.VoiceImageData.IsMaxCaptureCommandCount())
            {
                // The figure in the message is the literal 500, not a value read from
                // IsMaxCaptureCommandCount.
                MessageBox.Show(
                    string.Format(Properties.Resources.MSG_EX_COMMAND_MAXLENGTH, 500),
                    Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            if (!_project.SourceLayers.HasSource)
            {
                MessageBox.Show(Properties.Resources.MSG_EX_TARGET_OUT_OF_RANGE, Properties.Resources.TITLE_MSG, MessageBoxButton.OK,
                                MessageBoxImage.Error);
                return;
            }

            if (_playControl.CurrentCaptureCommand == null)
            {
                MessageBox.Show(Properties.Resources.MSG_TIMELINE_WINDOW_NO_CAPTURE_COMMAND, Properties.Resources.TITLE_MSG,
                                MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // Unlike the block's property menu, no tag is passed here, and the dialog is disposed
            // after it closes.
            using (TagSettingDialog dialog = new TagSettingDialog(_project, _commandProcessor, _playControl))
            {
                dialog.Owner = Window.GetWindow(this);
                dialog.ShowDialog();
            }
        }

        public void UpdateBackground(SolidColorBrush color)
        {
            gridHeader.Background = color;
        }


        public event TimeLineUiUpdatedEventHandler SelectTimeLineCompleted;

        private void gridHeader_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (SelectTimeLineCompleted != null)
            {
                // Raised for any mouse button, with the header itself as sender.
                SelectTimeLineCompleted(this, new TimeLineUiUpdatedEventArgs(TimeLineEventType.Select));
            }
        }
    }
}
