/*
 * A WPF user control whose inner grid raises SelectTimeLineCompleted with a Select event type when
 * clicked; callers recolor that grid through UpdateBackground.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    // タイムライン上の字幕部分を構成するクラス
    public partial class TimeLineCaptionContents : UserControl, ITimeLineContents
    {
        public TimeLineCaptionContents()
        {
            InitializeComponent();
        }

        public void UpdateBackground(SolidColorBrush color)
        {
            gridContents.Background = color;
        }

        public event TimeLineUiUpdatedEventHandler SelectTimeLineCompleted;

        private void gridContents_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Without this check, a click with no subscribed handler would invoke a null delegate
            // and throw a NullReferenceException.
            if (SelectTimeLineCompleted != null)
            {
                SelectTimeLineCompleted(this,
                    new TimeLineUiUpdatedEventArgs(TimeLineEventType.Select));
            }
        }
    }
}
