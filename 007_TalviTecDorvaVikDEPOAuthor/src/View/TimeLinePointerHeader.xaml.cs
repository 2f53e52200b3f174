using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// TimeLinePointerHeader.xaml の相互作用ロジック
    /// タイムラインポインタヘッダ（ポインタのコマンドはスライドの収録モードで置く）
    /// </summary>
    public partial class TimeLinePointerHeader : UserControl, ITimeLineHeader
    {
        public event TimeLineUiUpdatedEventHandler SelectTimeLineCompleted;

        public TimeLinePointerHeader(IVideoProject project, IUiCommandProcessor commandProcessor, IPlayControl playControl)
        {
            InitializeComponent();
        }

        public void UpdateBackground(SolidColorBrush color)
        {
            gridHeader.Background = color;
        }

        private void gridHeader_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (SelectTimeLineCompleted != null)
            {
                SelectTimeLineCompleted(this, new TimeLineUiUpdatedEventArgs(TimeLineEventType.Select));
            }
        }
    }
}
