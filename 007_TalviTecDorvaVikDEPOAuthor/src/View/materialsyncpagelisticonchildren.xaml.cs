/*
 * Shows one sync page as an icon with a title and image in the icon list, highlights itself when
 * the parent reports a selected page id, and starts a move drag that carries the page. The page is
 * kept in Tag and read back by GetSyncPage for highlighting, selection and the drag data.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using TalviTec.DorvaVik.DEPOAuthor.Properties;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// MaterialSyncPageListIconChildren.xaml の相互作用ロジック
    /// </summary>
    public partial class MaterialSyncPageListIconChildren : UserControl
    {
        private readonly MaterialSyncPageListIcon _parent;
        private readonly IAuthorViewHandler _viewHandler;

        private Point _mouseDownPosition;

        public MaterialSyncPageListIconChildren(
            MaterialSyncPageListIcon parent,
            IAuthorViewHandler viewHandler,
            ISyncPage page, BitmapImage image)
        {
            InitializeComponent();

            _viewHandler = viewHandler;
            _parent = parent;
            // The parent now holds a reference to this child through the event, and Dispose
            // removes the handler so a discarded child stops reacting and can be released.
            _parent.PageSelected += _parent_PageSelected;

            tblTitle.Text = string.Format(Properties.Resources.LABEL_PAGE_NAME_FORMAT, page.PageId, page.Title);
            imgIcon.Source = image;

            Tag = page;
        }

        public void Dispose()
        {
            _parent.PageSelected -= _parent_PageSelected;
        }

        private void _parent_PageSelected(int pageId)
        {
            // Every child hears every selection, so each one compares its own page id. With ids 1,
            // 2 and 3 and pageId 2, only the second child turns blue and the others reset to
            // white.
            if (GetSyncPage().PageId == pageId)
            {
                iconBorder.BorderBrush = Brushes.Blue;
                ucIconChild.Background = Brushes.LightBlue;
            }
            else
            {
                iconBorder.BorderBrush = Brushes.White;
                ucIconChild.Background = Brushes.White;
            }
        }

        public ISyncPage GetSyncPage()
        {
            return (ISyncPage) Tag;
        }

        private void ucIconChild_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Stored so that MouseMove can tell whether the pointer has moved since the press.
            _mouseDownPosition = Mouse.GetPosition(this);

            var page = GetSyncPage();
            _viewHandler.CurrentPage = page;
            _viewHandler.SetSelectedItem(page);
        }

        private void ucIconChild_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed)
                return;

            if (MousePositionChanged(Mouse.GetPosition(this)))
            {
                //DataObjectにドラッグされた情報を格納する
                var page = (ISyncPage) Tag;
                var dataObj = new DataObject(Properties.Resources.DRAGDROP_FORMAT_PAGE, page);
                //ドラッグ＆ドロップを開始する
                DragDrop.DoDragDrop(
                    sender as UserControl,
                    dataObj,
                    DragDropEffects.Move);
            }
        }

        private bool MousePositionChanged(Point pt)
        {
            // Only the horizontal coordinate is compared, so a drag begins as soon as X differs
            // from the press point, by any amount.
            return _mouseDownPosition.X != pt.X;
        }
    }
}
