/*
 * Lets a tag row on the timeline be recolored and report clicks on it. The constructor creates the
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
    /// TimeLineTagContents.xaml の相互作用ロジック
    /// </summary>
    public partial class TimeLineTagContents : UserControl, ITimeLineContents
    {
        /// <summary>
        /// 時間軸のコンテンツをクリックした時のイベント
        /// </summary>
        public event TimeLineUiUpdatedEventHandler SelectTimeLineCompleted;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TimeLineTagContents()
        {
            // Creates the XAML elements and assigns gridContents, so this must finish before
            // UpdateBackground runs.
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
            // Only raises the event when a handler is attached, since an empty event is null. Any
            // mouse button triggers it, and the event args are not marked handled, so the click
            // bubbles on.
            if (this.SelectTimeLineCompleted != null)
            {
                // 時間軸のコンテンツをクリックした時は、ステータス関係なく、
                // PUB_TIME_LINE_EVENT_SELECTEDを投げる
                this.SelectTimeLineCompleted(this, new TimeLineUiUpdatedEventArgs(TimeLineEventType.Select));
            }
        }
    }
}
