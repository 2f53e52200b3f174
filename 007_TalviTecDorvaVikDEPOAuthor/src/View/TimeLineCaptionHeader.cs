/*
 * Header for the caption track. Its add button checks the caption limit and whether any video
 * source exists before opening an empty caption settings dialog. The owner sets the background
 * through UpdateBackground. A mouse press on the header raises SelectTimeLineCompleted with
 * Select, unless the background is the Aqua brush, which is treated as already selected.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using TalviTec.DorvaVik.DEPOAuthor.Model;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.Properties;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// TimeLineCaptionHeader.xaml の相互作用ロジック
    /// </summary>
    public partial class TimeLineCaptionHeader : UserControl, ITimeLineHeader
    {
        public event TimeLineUiUpdatedEventHandler SelectTimeLineCompleted;

        private readonly IUiCommandProcessor _commandProcessor;
        private readonly IPlayControl _playControl;
        private readonly IVideoProject _project;

        public TimeLineCaptionHeader(IVideoProject project, IUiCommandProcessor commandProcessor, IPlayControl playControl)
        {
            InitializeComponent();
            this._project = project;
            this._commandProcessor = commandProcessor;
            this._playControl = playControl;
        }

        private void btnCaptionAdd_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            //字幕最大数を超えているかをチェックする。
            if (_project.CaptionDataTable.IsMaxCaptionCount())
            {
                // The number 100 is only formatted into the message text; the limit itself is
                // decided by IsMaxCaptionCount.
                MessageBox.Show(string.Format(Properties.Resources.MSG_EX_CAPTION_MAXLENGTH, 100), Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            //映像が登録されているかをチェックする。
            if (!_project.SourceLayers.HasSource)
            {
                MessageBox.Show(Properties.Resources.MSG_EX_TARGET_OUT_OF_RANGE, Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // Built without a CaptionData, unlike the dialog opened from a block's property menu.
            using (var dialog = new CaptionSettingDialog(this._project, _commandProcessor, _playControl))
            {
                dialog.Owner = Window.GetWindow(this);
                dialog.ShowDialog();
            }
        }

        public void UpdateBackground(SolidColorBrush color)
        {
            this.gridHeader.Background = color;
        }

        private void gridHeader_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Brushes derive from DependencyObject, whose Equals is reference equality, so only
            // the exact Brushes.Aqua instance passed to UpdateBackground matches. A new brush of
            // the same colour does not.
            if (Equals(gridHeader.Background, Brushes.Aqua))
            {
                return;
            }

            if (SelectTimeLineCompleted != null)
            {
                SelectTimeLineCompleted(this, new TimeLineUiUpdatedEventArgs(TimeLineEventType.Select));
            }
        }
    }
}
