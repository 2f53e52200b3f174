/*
 * A WPF user control for a timeline's time-index row that lets callers recolor its content grid
 * and reports clicks on that grid as a selection to subscribers.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// TimeLineTimeIndexContents.xaml の相互作用ロジック
    /// </summary>
    public partial class TimeLineTimeIndexContents : UserControl,ITimeLineContents
    {
        /// <summary>
        /// Raised only from a mouse press on the content grid, always with the Select event type;
        /// it is null while nobody subscribes.
        /// </summary>
        public event TimeLineUiUpdatedEventHandler SelectTimeLineCompleted;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TimeLineTimeIndexContents()
        {
            InitializeComponent();
        }

        #region ITimeLineContentsメソッド
        /// <summary>
        /// TLレイアウトの背景色更新処理
        /// </summary>
        /// <param name="color">設定色</param>
        public void UpdateBackground(SolidColorBrush color)
        {
            // The brush goes to the inner grid, not to the control's own Background.
            gridContents.Background = color;
        }
        #endregion

        /// <summary>
        /// TLマウスクリック処理
        /// </summary>
        /// <param name="sender">マウスイベント発生元</param>
        /// <param name="e">マウスイベント</param>
        private void gridContents_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            //イベント
            if (SelectTimeLineCompleted != null)
            {
                // The null check above skips raising when no handler is attached.
                SelectTimeLineCompleted(this, new TimeLineUiUpdatedEventArgs(TimeLineEventType.Select));
            }
        }

    }
}
