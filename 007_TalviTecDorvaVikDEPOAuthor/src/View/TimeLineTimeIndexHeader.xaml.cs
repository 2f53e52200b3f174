/*
 * Header strip for the timeline's time-index row. Its add button opens the time-index settings
 * dialog, but only after two guard checks pass. A mouse press on the strip raises
 * SelectTimeLineCompleted, and the caller can recolor its background. The injected services are
 * only queried or handed on to the dialog.
 */
using System.Diagnostics;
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
    /// TimeLineTimeIndexHeader.xaml の相互作用ロジック
    /// </summary>
    public partial class TimeLineTimeIndexHeader : ITimeLineHeader
    {
        /// <summary>
        /// Used only to put the count into the limit message; the limit check itself is done by the
        /// project's time-index table.
        /// </summary>
        private const int MAX_TIMEINDEX_COMMAND_COUNT = 100;

        private readonly IUiCommandProcessor _commandProcessor;
        private readonly IPlayControl _playControl;
        private readonly IVideoProject _project;

        public TimeLineTimeIndexHeader(
            IVideoProject project,
            IUiCommandProcessor commandProcessor,
            IPlayControl playControl)
        {
            InitializeComponent();

            _project = project;
            _commandProcessor = commandProcessor;
            _playControl = playControl;
        }

        private void btnTimeIndexAdd_Click(object sender, RoutedEventArgs e)
        {
            // The checks run in order: the count limit first, then whether any source exists. If
            // either fails, an error box is shown and the method returns without opening the
            // dialog.
            if (_project.TimeIndexTable.IsMaxTimeIndexCount())
            {
                MessageBox.Show(
                    string.Format(Properties.Resources.MSG_EX_INDEX_MAXLEGNTH, MAX_TIMEINDEX_COMMAND_COUNT),
                    Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            if (!_project.SourceLayers.HasSource)
            {
                MessageBox.Show(Properties.Resources.MSG_EX_TARGET_OUT_OF_RANGE, Properties.Resources.TITLE_MSG, MessageBoxButton.OK,
                    MessageBoxImage.Error);
                return;
            }

            // ShowDialog blocks until the user closes the dialog. Setting the owner ties it to
            // this control's window, and the using block disposes it afterwards.
            using (var dialog = new TimeIndexSettingDialog(_project, _commandProcessor, _playControl))
            {
                dialog.Owner = Window.GetWindow(this);
                dialog.ShowDialog();
            }
        }

        public void UpdateBackground(SolidColorBrush color)
        {
            gridHeader.Background = color;
        }

        private void gridHeader_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The event is raised only when someone has subscribed, which avoids calling a null
            // delegate.
            if (SelectTimeLineCompleted != null)
            {
                SelectTimeLineCompleted(this, new TimeLineUiUpdatedEventArgs(TimeLineEventType.Select));
            }
        }

        public event TimeLineUiUpdatedEventHandler SelectTimeLineCompleted;
    }
}
