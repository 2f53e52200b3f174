/*
 * Shows every page of every slide in the project's sync data as one row of a detail grid, with its
 * title, URL, keyword text, note and type icon, and keeps that grid in step with the project and
 * the player. The constructor subscribes to project and play-control events, loads six icons and
 * builds the grid. Project events rebuild the grid through RefreshDetailList, and the play
 * control's current-command event moves the selection. Grid rows and the _syncPages array are
 * filled in the same loop, so a row's index is also its page's index, and every lookup relies on
 * that. A mouse-down records the pressed page, a left-button drag carries it out as a
 * drag-and-drop object, and Dispose(true) detaches the event handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Collections.Generic;
using System.IO;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using TalviTec.DorvaVik.AuthorCommon.Model;
using TalviTec.DorvaVik.DEPOAuthor.Properties;
using TalviTec.DorvaVik.DEPOAuthor.Model;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    public partial class MaterialSyncPageListDetail : UserControl, IAuthorWindow, IDisposable
    {
        #region デストラクタ
        
        /// <summary>
        /// The finalizer passes false, so no handlers are detached and no fields are cleared from
        /// the finalizer thread.
        /// </summary>
        ~MaterialSyncPageListDetail()
        {
            Logger.Debug("~MaterialSyncPageListDetail()");
            Dispose(false);     // ファイナライザから破棄処理を行う場合
        }

        /// <summary>
        /// 破棄処理（Finazeからの場合はdisposing:false）
        /// </summary>
        public void Dispose()
        {
            Logger.Debug("MaterialSyncPageListDetail.Dispose()");
            Dispose(true);      // 明示的に破棄処理を行う場合
            // Explicit disposal has already done the cleanup, so the finalizer is not run for this
            // object.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing branch does work: it detaches this control from the project's sync
        /// data and from the play control so they stop calling it, then drops the references. The
        /// unsubscriptions must come before the fields are set to null, because they read _project
        /// and _playControl.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _project.SyncData.SyncPageUpdated -= SyncData_SyncPageUpdated;
                _project.SyncData.SlideDeleted -= SyncData_SlideDeleted;
                _project.SyncData.ImportSlideCompleted -= SyncData_ImportSlideCompleted;
                _playControl.CurrentSyncCommandChanged -= playControl_CurrentSyncCommandChanged;
                _viewHandler = null;
                _playControl = null;
                _project = null;
            }
        }
        #endregion

        /// <summary>
        /// 詳細表示用クラス
        /// </summary>
        public class PageDetailItem : ListViewItem
        {
            /// <summary>
            /// One grid row, filled in SetDetailList with the formatted page label, the page URL,
            /// the page text and the note. It derives from ListViewItem so the selection code can
            /// clear IsSelected through that type.
            /// </summary>
            public string itemTitle { get; set; }
            public string itemUrl { get; set; }
            public string itemKeyword { get; set; }
            public string itemNote { get; set; }
            /// <summary>アイコン</summary>
            public ImageSource itemIcon { get; set; }

        }

        /// <summary>
        /// Six icons in a fixed order: 0 XDW, 1 JPEG, 2 URL, 3 video, 4 PPTX, 5 PDF.
        /// GetSlideImageIndex returns positions in this list, so the order of the Add calls in the
        /// constructor must match it.
        /// </summary>
        private readonly List<BitmapImage> _imageList;

        private IVideoProject _project;
        private IAuthorViewHandler _viewHandler;
        /// <summary>
        /// Pointer position relative to this control at the last mouse-down; MouseMove compares
        /// against it to decide when a drag begins.
        /// </summary>
        private Point _mouseDownPosition;           // マウスダウン位置
        /// <summary>
        /// Page id of the last pressed row or of the last id passed to SetSelectedIndex; it is 0
        /// when a mouse-down hits no row, and PageId exposes it.
        /// </summary>
        private int _pageId = 0;
        private IPlayControl _playControl;

        /// <summary>スライドの配列</summary>
        private ISyncPage[] _syncPages;

        /// <summary>
        /// ログ出力用
        /// </summary>
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The fields must be assigned before the subscriptions and SetDetailList, since both use
        /// _project, and the icon list must be complete before SetDetailList indexes into it.
        /// </summary>
        public MaterialSyncPageListDetail(IAuthorViewHandler viewHandler, IVideoProject project, IPlayControl playControl)
        {
            InitializeComponent();
            _imageList = new List<BitmapImage>();
            _viewHandler = viewHandler;
            _playControl = playControl;
            _project = project;

            // These handlers rebuild or patch the grid when the project's sync data changes; they
            // stay attached until Dispose(true).
            _project.SyncData.SyncPageUpdated += SyncData_SyncPageUpdated;
            _project.SyncData.SlideDeleted += SyncData_SlideDeleted;
            _project.SyncData.ImportSlideCompleted += SyncData_ImportSlideCompleted;
            
            _playControl.CurrentSyncCommandChanged += playControl_CurrentSyncCommandChanged;

            #region アイコンの画像を取得して保持する

            // Each path joins the common-contents folder name with an icon file name from
            // resources and is used as a relative URI.
            string imagePathXdw = Properties.Resources.FOLDER_NAME_COMMON_CONTENTS + Properties.Resources.FILE_NAME_XDW_IMAGE_PATH;
            string imagePathJpeg = Properties.Resources.FOLDER_NAME_COMMON_CONTENTS + Properties.Resources.FILE_NAME_JPEG_IMAGE_PATH;
            string imagePathUrl = Properties.Resources.FOLDER_NAME_COMMON_CONTENTS + Properties.Resources.FILE_NAME_URL_IMAGE_PATH;
            string imagePathVideo = Properties.Resources.FOLDER_NAME_COMMON_CONTENTS + Properties.Resources.FILE_NAME_VIDEO_IMAGE_PATH;
            string imagePathPptx = Properties.Resources.FOLDER_NAME_COMMON_CONTENTS + Properties.Resources.FILE_NAME_PPTX_IMAGE_PATH;
            string imagePathPdf = Properties.Resources.FOLDER_NAME_COMMON_CONTENTS + Properties.Resources.FILE_NAME_PDF_IMAGE_PATH;
            string imgPath = Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]);

            _imageList.Add(AuthorCommonUtility.GetBitmapImage(new Uri(imagePathXdw, UriKind.Relative)));
            _imageList.Add(AuthorCommonUtility.GetBitmapImage(new Uri(imagePathJpeg, UriKind.Relative)));
            _imageList.Add(AuthorCommonUtility.GetBitmapImage(new Uri(imagePathUrl, UriKind.Relative)));
            _imageList.Add(AuthorCommonUtility.GetBitmapImage(new Uri(imagePathVideo, UriKind.Relative)));
            _imageList.Add(AuthorCommonUtility.GetBitmapImage(new Uri(imagePathPptx, UriKind.Relative)));
            _imageList.Add(AuthorCommonUtility.GetBitmapImage(new Uri(imagePathPdf, UriKind.Relative)));
            #endregion

            // Fills the grid once from the current slides, so it is populated before any project
            // event arrives.
            SetDetailList();
        }
        /// <summary>
        /// CurrentSyncCommandChangedイベント
        /// </summary>
        private void playControl_CurrentSyncCommandChanged(object sender, CurrentSyncCommandEventArgs e)
        {
            // 選択を解除
            foreach (var removedItem in dgDetailList.SelectedItems)
            {
                ((ListViewItem)removedItem).IsSelected = false;
            }

            // An empty grid has nothing to select, and a null current command leaves the selection
            // cleared. The referenced page id must be in _syncPages, otherwise GetListViewIndex
            // throws.
            if (dgDetailList.Items.Count != 0)
            {
                if (e.CurrentSyncCommand != null)
                {
                    // 指定されたIDのページのインデックスを取得
                    dgDetailList.SelectedIndex = GetListViewIndex(e.CurrentSyncCommand.ReferencePageId);
                }
            }
        }


        /// <summary>
        /// SyncPageUpdatedイベント
        /// </summary>
        private void SyncData_SyncPageUpdated(object sender, SyncPageUpdatedEventArgs e)
        {
            // Only a page that is already listed triggers a rebuild; an update for an unknown id
            // returns false and leaves the grid alone.
            if (UpdateSyncPage(e.SyncPage))
            {
                RefreshDetailList();
            }
        }

        /// <summary>
        /// SlideDeletedイベント
        /// </summary>
        private void SyncData_SlideDeleted(object sender, EventArgs e)
        {
            // The event may arrive on another thread, so the handler re-posts itself to the UI
            // thread with the same arguments and returns. The grid is therefore touched only on
            // the dispatcher thread.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new EventHandler(SyncData_SlideDeleted), this, e);
                return;
            }
            RefreshDetailList();
        }
        /// <summary>
        /// ImportSlideCompletedイベント
        /// </summary>
        private void SyncData_ImportSlideCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // Same thread hand-off as SlideDeleted, run when a slide import completes.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new System.ComponentModel.AsyncCompletedEventHandler(SyncData_ImportSlideCompleted), this, e);
                return;
            }
            RefreshDetailList();
        }

        /// <summary>
        /// アクティブ時処理
        /// </summary>
        private void PageListWindow_Activated(object sender, EventArgs e)
        {
            // 選択アイテムをなしにする（ドロップ先判別用）
            _viewHandler.SetSelectedItem(null);
        }

        /// <summary>
        /// 呼び出し先ウィンドウフォーカス消失時処理
        /// </summary>
        private void PageListWindow_Deactivate(object sender, EventArgs e)
        {
            // 選択アイテムをなしにする（ドロップ先判別用）
            _viewHandler.SetSelectedItem(null);
        }

        /// <summary>
        /// DetaiList選択変更時
        /// </summary>
        private void LvwPageList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The page is null when no row is selected, which clears the view handler's current
            // page. With several rows selected, SelectedIndex is the first selected row.
            ISyncPage page = GetSelectedSyncPage();
            _viewHandler.CurrentPage = page;
        }

        /// <summary>
        /// DetaiList上でのマウスダウン時
        /// </summary>
        private void LvwPageList_PreviewMouseDown(object sender, System.Windows.Input.MouseEventArgs e)
        {
            //マウスの位置を取得
            _mouseDownPosition = Mouse.GetPosition(this);

            // Hit-tests at the pointer to find the pressed visual; ContainerFromElement walks up
            // to the DataGridRow holding it, or gives null on headers and empty space.
            var point = e.GetPosition((UIElement)sender);
            DependencyObject visual = VisualTreeHelper.HitTest(dgDetailList, point).VisualHit;
            DataGridRow row = (DataGridRow)dgDetailList.ContainerFromElement(visual);

            if (row != null)
            {
                // マウスダウンしたアイテムのIDの取得
                int mouseDownIndex = dgDetailList.Items.IndexOf(row.Item);

                // A row's index equals its page's index because rows and _syncPages are built
                // together, so the page is read straight from _syncPages and handed to the view
                // handler as the selected item.
                ISyncPage syncPage = GetSyncPage(mouseDownIndex);
                _viewHandler.SetSelectedItem(syncPage);
                _pageId = syncPage.PageId;
            }
            else
            {
                // アイテム上でのマウスダウンでないなら、何も選択しない
                _viewHandler.SetSelectedItem(null);
                // An index of -1 clears the grid's selection, and a _pageId of 0 marks that no
                // page is pressed.
                dgDetailList.SelectedIndex = -1;
                _pageId = 0;
            }
        }

        /// <summary>
        /// DetaiList上でのマウス移動時
        /// </summary>
        private void LvwPageList_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // A drag starts only while the left button is held, the pointer has moved from the
            // mouse-down point and a row is selected. The page is wrapped in a DataObject under
            // the page drag format, and DoDragDrop offers only a move and does not return until
            // the drop ends.
            if (e.LeftButton == MouseButtonState.Pressed && MousePositionChanged(Mouse.GetPosition(this)) && dgDetailList.SelectedItem != null)
            {
                ISyncPage syncPage = GetSyncPage(dgDetailList.SelectedIndex);
                DataObject dataObject = new DataObject(Properties.Resources.DRAGDROP_FORMAT_PAGE, syncPage);
                DragDrop.DoDragDrop(sender as DataGrid, dataObject, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// マウスの位置が変更されているかチェック
        /// </summary>
        private bool MousePositionChanged(Point pt)
        {
            // Only X is compared: after a press at (10,5), a move to (10,40) gives false and a
            // move to (12,5) gives true.
            return (_mouseDownPosition.X != pt.X);
        }

        /// <summary>
        /// ページリストの再描画
        /// </summary>
        private void RefreshDetailList()
        {
            // The current page id is read before the grid is cleared, because clearing removes the
            // selected row and can reset the selection. After the rebuild the same page is
            // selected again if it still exists.
            int? selItemId = null;
            if (_viewHandler.CurrentPage != null)
            {
                selItemId = _viewHandler.CurrentPage.PageId;
            }

            CleanUpDetailList();
            SetDetailList();

            SelectItemDetailList(selItemId);
        }

        /// <summary>
        /// ページリストの更新
        /// </summary>
        private void CleanUpDetailList()
        {
            dgDetailList.Items.Clear();
        }

        /// <summary>
        /// ページリストのセット
        /// </summary>
        private void SetDetailList()
        {
            int idx = 0;
            // Slides are walked in order and each slide's pages in order, so row i and
            // _syncPages[i] always hold the same page, and every page shares its slide's icon. For
            // example, slides with 2 and 3 pages give rows 0 to 4, with the second slide's pages
            // at indices 2 to 4.
            ISyncSlide[] syncSlides = _project.SyncData.Slides;
            List<ISyncPage> syncPages = new List<ISyncPage>();
            foreach (ISyncSlide slide in syncSlides)
            {
                var idxImage = GetSlideImageIndex(slide);
                var imageIcon = _imageList[idxImage];

                foreach (ISyncPage page in slide.Pages)
                {
                    // リストに表示
                    string title = string.Format(Properties.Resources.LABEL_PAGE_NAME_FORMAT, page.PageId, page.Title);
                    // The label comes from the resource format, with the page id as argument 0 and
                    // the title as argument 1.
                    string[] listView = new string[] { title, page.Url, page.Text, page.Note };
                    var icon = imageIcon;
                    var item = new PageDetailItem()
                    {
                        itemTitle = listView[0],
                        itemUrl = listView[1],
                        itemKeyword = listView[2],
                        itemNote = listView[3],
                        itemIcon = icon
                    };

                    dgDetailList.Items.Add(item);

                    syncPages.Add(page);
                    idx++;
                }
            }
            // The old array is replaced only after the whole grid is filled, so later index
            // lookups see the new order.
            _syncPages = syncPages.ToArray();
        }
        /// <summary>
        /// Detaillistで１つ選択させる
        /// </summary>
        private void SelectItemDetailList(int? currentPageId)
        {
            // 選択を解除
            foreach (var removedItem in dgDetailList.SelectedItems)
            {
                ((ListViewItem)removedItem).IsSelected = false;
            }
            // A null id means no page was current before the rebuild. An id that no longer exists
            // simply leaves nothing selected instead of throwing.
            if (currentPageId != null)
            {
                for (int i = 0; i < _syncPages.Length; i++)
                {
                    if (_syncPages[i].PageId == currentPageId.Value)
                    {
                        dgDetailList.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// スライド種類に対応するイメージリストのインデックスの取得
        /// </summary>
        /// <param name="slide">スライド</param>
        /// <returns>指定したスライド種類に対応するイメージのインデックス</returns>
        private int GetSlideImageIndex(ISyncSlide slide)
        {
            // Any slide type not listed below throws ArgumentException, which aborts
            // SetDetailList.
            int idxImage = 0;
            switch (slide.SlideType)
            {
                case SlidePageType.Document:
                    // Document slides are told apart by extension, case-insensitively, so "A.PDF" gets
                    // the PDF icon at index 5 and other files get index 0.
                    if (System.IO.Path.GetExtension(slide.Url).ToLower() == ".pdf")
                    {
                        idxImage = 5;
                    }
                    else
                    {
                        idxImage = 0;
                    }
                    break;
                case SlidePageType.JpegImage:
                    idxImage = 1;
                    break;
                case SlidePageType.Url:
                    idxImage = 2;
                    break;
                case SlidePageType.Movie:
                    idxImage = 3;
                    break;
                case SlidePageType.PowerPoint:
                    idxImage = 4;
                    break;
                default:
                    throw new ArgumentException();
            }
            return idxImage;
        }


        /// <summary>
        /// リストビューのインデックスをページリストのインデックスに変換する
        /// </summary>
        /// <param name="pageId">リストビューのインデックス</param>
        /// <returns>ページリストのインデックス</returns>
        private int GetListViewIndex(int pageId)
        {
            // Searches linearly by page id and returns the row index; for example, ids [3, 7, 9]
            // with pageId 7 give 1. Throws ArgumentException when the id is not listed.
            for (int i = 0; i < _syncPages.Length; i++)
            {
                if (_syncPages[i].PageId == pageId)
                {
                    return i;
                }
            }

            throw new ArgumentException();
        }

        /// <summary>
        /// 同期ページの取得
        /// </summary>
        /// <param name="index">インデックス</param>
        /// <returns>同期ページ</returns>
        private ISyncPage GetSyncPage(int index)
        {
            // An index outside 0 to _syncPages.Length-1, including -1, throws
            // IndexOutOfRangeException.
            return _syncPages[index];
        }
        /// <summary>
        /// 選択された同期ページの取得
        /// </summary>
        /// <returns>同期ページ</returns>
        private ISyncPage GetSelectedSyncPage()
        {
            if (dgDetailList.SelectedItems.Count == 0)
            {
                return null;
            }

            return GetSyncPage(dgDetailList.SelectedIndex);
        }
        /// <summary>
        /// 同期ページを更新する
        /// </summary>
        private bool UpdateSyncPage(ISyncPage page)
        {
            // Replaces the entry with the same page id at the same position and returns true at
            // the first match.
            for (int i = 0; i < _syncPages.Length; i++)
            {
                if (_syncPages[i].PageId == page.PageId)
                {
                    _syncPages[i] = page;
                    return true;
                }
            }
            return false;
        }
        #region PageOneList部

        /// <summary>
        /// 指定するページを選択する
        /// </summary>
        /// <param name="pageId">ページID</param>
        public void SetSelectedIndex(int pageId)
        {
            // 0 is the no-page value and is ignored. Otherwise, when rows are present, the id is
            // stored and its row selected, which throws if the id is not listed.
            if ( pageId == 0)
            {
                return;
            }
            if (dgDetailList.Items.Count != 0)
            {
                _pageId = pageId;
                int index = GetListViewIndex(pageId);
                dgDetailList.SelectedIndex = index;
            }
        }
        #endregion

        #region IAuthorWindowの実装

        /// <summary>
        /// The IAuthorWindow members do nothing in this control.
        /// </summary>
        public void SetApplicationMode(ApplicationMode mode)
        {
        }

        public void SetSelectedItem(object selectedItem)
        {
        }

        public void SetStatus(string status)
        {
        }
        #endregion
        /// <summary> ページID </summary>
        public int PageId
        {
            get { return _pageId; }
        }
    }
}
