/*
 * Lets a timeline header be recolored and report clicks on it. The constructor creates the XAML
 * grid gridHeader. UpdateBackground sets that grid's brush, and its mouse-down handler raises
 * SelectTimeLineCompleted with the Select event type, giving this header as sender.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// TimeLineMouseCursorHeader.xaml の相互作用ロジック
    /// </summary>
    public partial class TimeLineMouseCursorHeader : UserControl, ITimeLineHeader
    {
        /// <summary>
        /// 時間軸のヘッダをクリックした時のイベント
        /// </summary>
        public event TimeLineUiUpdatedEventHandler SelectTimeLineCompleted;    

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TimeLineMouseCursorHeader()
        {
            // Loads the XAML and assigns gridHeader, which UpdateBackground depends on, so no
            // recoloring can happen before this call.
            InitializeComponent();
        }

        /// <summary>
        /// 時間軸の背景色をセットする
        /// </summary>
        /// <param name="color">色</param>
        public void UpdateBackground(SolidColorBrush color)
        {
            this.gridHeader.Background = color;
        }

        /// <summary>
        /// 時間軸のヘッダをクリックした時のイベント処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void gridHeader_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Skipping the raise when nothing is subscribed avoids invoking a null delegate. The
            // button pressed is not checked, and e.Handled stays false, so parent elements still
            // see the click.
            if (this.SelectTimeLineCompleted != null)
            {
                // 時間軸のヘッダをクリックした時は、ステータス関係なく、
                // PUB_TIME_LINE_EVENT_SELECTEDを投げる
                this.SelectTimeLineCompleted(this, new TimeLineUiUpdatedEventArgs(TimeLineEventType.Select));
            }
        }
    }
}
