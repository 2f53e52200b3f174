/*
 * Lets a timeline content row be recolored and report clicks on it. The constructor builds the
 * XAML grid gridContents. UpdateBackground paints that grid, and its mouse-down handler raises
 * SelectTimeLineCompleted with the Select event type, passing this row as sender.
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
    /// TimeLineMouseCursorContents.xaml の相互作用ロジック
    /// </summary>
    public partial class TimeLineMouseCursorContents : UserControl, ITimeLineContents
    {
        /// <summary>
        /// 時間軸のコンテンツをクリックした時のイベント
        /// </summary>
        public event TimeLineUiUpdatedEventHandler SelectTimeLineCompleted;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TimeLineMouseCursorContents()
        {
            // Builds the XAML tree and assigns gridContents, so UpdateBackground must not be
            // called before this runs.
            InitializeComponent();
        }

        /// <summary>
        /// 時間軸の背景色をセットする
        /// </summary>
        /// <param name="color">色</param>
        public void UpdateBackground(SolidColorBrush color)
        {
            this.gridContents.Background = color;
        }

        /// <summary>
        /// 時間軸のコンテンツをクリックした時のイベント処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void gridContents_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // With no subscribers the event field is null, so raising it unchecked would throw.
            // Any mouse button reaches here, and e.Handled is left unset, so the click keeps
            // bubbling.
            if (this.SelectTimeLineCompleted != null)
            {
                // 時間軸のコンテンツをクリックした時は、ステータス関係なく、
                // PUB_TIME_LINE_EVENT_SELECTEDを投げる
                this.SelectTimeLineCompleted(this, new TimeLineUiUpdatedEventArgs(TimeLineEventType.Select));
            }
        }
    }
}
