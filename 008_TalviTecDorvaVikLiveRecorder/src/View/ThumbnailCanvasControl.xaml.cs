/*
 * Builds one thumbnail child per page in a WPF panel and turns a thumbnail's selection, given as a
 * page ID, into a ChangeImage event carrying the matching page. It raises SetMask with the page
 * control's current page after each rebuild and again whenever that page control raises
 * SyncCommandExecuting. SetPageControl has to be called before SetThumbnailData, because the
 * rebuild reads the page control's current page whenever SetMask has subscribers.
 */
using System.Windows;
using System.Windows.Controls;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.AuthorCommon.View;
using TalviTec.DorvaVik.Author.Ui;

namespace TalviTec.DorvaVik.LiveRecorder.View
{
    /// <summary>
    /// サムネイル表示操作UserControl
    /// </summary>
    public partial class ThumbnailCanvasControl : UserControl
    {
        /// <summary>
        /// Page control whose current page drives masking and the skip-if-same check on selection.
        /// </summary>
        PageControl _pageCtl;
        /// <summary>
        /// Pages of the latest rebuild, searched by page ID when a thumbnail is selected.
        /// </summary>
        ISyncPage[] _pages;

        public ThumbnailCanvasControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 選択変更デリゲート
        /// </summary>
        /// <param name="page">選択されたページ。</param>
        public delegate void ChangeImageEventHandler(ISyncPage page);

        /// <summary>
        /// マスク設定デリゲート
        /// </summary>
        /// <param name="page">対象ページ。</param>
        public delegate void SetMaskEventHandler(ISyncPage page);

        /// <summary>
        /// 選択変更
        /// </summary>
        public event ChangeImageEventHandler ChangeImage;

        /// <summary>
        /// マスク設定イベント
        /// </summary>
        public event SetMaskEventHandler SetMask;


        /// <summary>
        /// PageControlを設定します。
        /// </summary>
        /// <param name="ctl">PageControl。</param>
        public void SetPageControl(PageControl ctl)
        {
            _pageCtl = ctl;
            // Each call adds another subscription, so calling this twice makes SetMask fire twice
            // per command.
            _pageCtl.SyncCommandExecuting += new SyncCommandExecutingEventHandler(pageCtl_SyncCommandExecuting);
        }

        //サムネイルデータを設定
        public void SetThumbnailData(ISyncPage[] pages)
        {
            // Kept so later selections resolve against this same array; a null array fails in the
            // loop below.
            _pages = pages;
            //----------
            //サムネイルを構築する
            thumbailPanel.Children.Clear();
            foreach (ISyncPage page in pages)
            {
                ThumbnailControl con = new TalviTec.DorvaVik.LiveRecorder.View.ThumbnailControl(this, page);
                // Thumbnails report selection by page ID through SelectedImage.
                con.SelectImage += new ThumbnailControl.SelectImageEventHandler(SelectedImage);
                thumbailPanel.Children.Add(con);
            }
            //------------
            //確定イメージに対してマスク
            if (SetMask != null)
            {
                // Marks the current page once the new thumbnails exist.
                SetMask(_pageCtl.CurrentPage);
            }
        }

        // ページ切替え のあとのページ情報の取得が遅いのか
        // ページ情報ができていないのでここでマスクの再評価を行う
        private void pageCtl_SyncCommandExecuting(object sender, TalviTec.DorvaVik.Author.Ui.SyncCommandExecutingEventArgs e)
        {
            // Re-applies the mask each time the page control runs a sync command.
            if (SetMask != null)
            {
                SetMask(_pageCtl.CurrentPage);
            }
        }

        /// <summary>
        /// 対象が選択された場合
        /// </summary>
        /// <param name="num"></param>
        private void SelectedImage(int num)
        {
            //現在の選択が同じなら何もしない
            if (_pageCtl != null && _pageCtl.CurrentPage != null && _pageCtl.CurrentPage.PageId == num)
            {
                // With current page ID 3 and thumbnail 3 selected, nothing is raised.
                return;
            }
            //----------
            //選択されたページを通知する
            if (ChangeImage != null)
            {
                // No event is raised when no page has this ID.
                ISyncPage page = GetPage(num);
                if (page != null)
                {
                    ChangeImage(page);
                }
            }
        }
        //ページIDからISyncPageの取得
        ISyncPage GetPage(int pageID)
        {
            // Linear scan; with duplicate IDs the first match in array order wins.
            foreach (ISyncPage cur in _pages)
            {
                if (cur.PageId == pageID)
                {
                    return cur;
                }
            }
            return null;
        }
    }
}
