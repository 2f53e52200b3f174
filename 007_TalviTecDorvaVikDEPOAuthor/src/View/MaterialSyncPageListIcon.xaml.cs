/*
 * Shows every page of every slide in the project's sync data as an icon control in a wrap panel,
 * and reports a clicked page's id through the PageSelected event. The constructor loads six type
 * icons, subscribes to project events and builds the panel. Each project event rebuilds the panel,
 * disposing the previous icon controls kept in _iconControls by page id. _syncPages holds the
 * pages in display order for update checks and for the non-empty test before PageSelected is
 * raised.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.AuthorCommon.Model;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using TalviTec.DorvaVik.DEPOAuthor.Properties;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// Interaction logic for MaterialSyncPageListIcon.xaml
    /// </summary>
    public partial class MaterialSyncPageListIcon : UserControl
    {

        /// <summary>
        /// Six icons in the order 0 XDW, 1 JPEG, 2 URL, 3 video, 4 PPTX, 5 PDF, matching the
        /// indices GetSlideImageIndex returns.
        /// </summary>
        private readonly List<BitmapImage> _imageList;
        /// <summary>
        /// Current icon controls keyed by page id; SetIconList disposes and replaces them on each
        /// build, and Dictionary.Add throws on a repeated page id.
        /// </summary>
        private readonly Dictionary<int, MaterialSyncPageListIconChildren> _iconControls; 

        private readonly IVideoProject _project;
        private readonly IAuthorViewHandler _viewHandler;
        private int _pageId;

        /// <summary>スライドの配列</summary>
        private ISyncPage[] _syncPages;

        /// <summary>
        /// インスタンスの初期化
        /// </summary>
        public MaterialSyncPageListIcon(IAuthorViewHandler viewHandler, IVideoProject project)
        {
            InitializeComponent();
            _imageList = new List<BitmapImage>();
            _viewHandler = viewHandler;
            _project = project;
            // Starts as an empty array so UpdateSyncPage and SetSelectedIndex can read its length
            // before the first build.
            _syncPages = new SyncPage[0];

            _iconControls = new Dictionary<int, MaterialSyncPageListIconChildren>();

            // Each of these events ends in RefreshIconList, which rebuilds the whole panel.
            _project.SyncData.SyncPageUpdated += SyncData_SyncPageUpdated;
            _project.SyncData.SlideDeleted += SyncData_SlideDeleted;
            _project.SyncData.ImportSlideCompleted += SyncData_ImportSlideCompleted;

            #region アイコンの画像を取得して保持する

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

            // Builds the panel once from the current slides.
            SetIconList();
        }
        #region Project関連イベント

        /// <summary>
        /// SyncPageUpdatedイベント
        /// </summary>
        private void SyncData_SyncPageUpdated(object sender, SyncPageUpdatedEventArgs e)
        {
            // Only pages already shown cause a rebuild; updates for unknown ids are ignored.
            if (UpdateSyncPage(e.SyncPage))
            {
                RefreshIconList();
            }
        }

        /// <summary>
        /// SlideDeletedイベント
        /// </summary>
        private void SyncData_SlideDeleted(object sender, EventArgs e)
        {
            // The handler re-posts itself to the UI thread with the same arguments and returns, so
            // the panel is rebuilt only on the dispatcher thread.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new EventHandler(SyncData_SlideDeleted), this, e);
                return;
            }
            RefreshIconList();
        }
        /// <summary>
        /// ImportSlideCompletedイベント
        /// </summary>
        private void SyncData_ImportSlideCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new System.ComponentModel.AsyncCompletedEventHandler(SyncData_ImportSlideCompleted), this, e);
                return;
            }
            RefreshIconList();
        }
        #endregion

        #region リスト再セット

        /// <summary>
        /// ページリストの再描画
        /// </summary>
        private void RefreshIconList()
        {
            int? selItemId = null;
            if (_viewHandler.CurrentPage != null)
            {
                selItemId = _viewHandler.CurrentPage.PageId;
            }

            // Removes the old icon controls from the panel; SetIconList then disposes them and
            // adds new ones.
            wrapPanelIcon.Children.Clear();

            SetIconList();
        }

        /// <summary>
        /// アイコンリストのセット
        /// </summary>
        private void SetIconList()
        {
            int idx = 0;

            // Disposes the previous build's controls before the dictionary forgets them.
            foreach (var iconChild in _iconControls.Values)
            {
                iconChild.Dispose();
            }
            _iconControls.Clear();

            ISyncSlide[] syncSlides = _project.SyncData.Slides;
            List<ISyncPage> syncPages = new List<ISyncPage>();
            foreach (ISyncSlide slide in syncSlides)
            {
                // 使用する画像のインデックスを取得する
                idx = GetSlideImageIndex(slide);

                foreach (ISyncPage page in slide.Pages)
                {
                    // リストに表示
                    var item = new MaterialSyncPageListIconChildren(this, _viewHandler, page, _imageList[idx]);
                    item.MouseDown += iconChild_MouseDown;
                    wrapPanelIcon.Children.Add(item);
                    _iconControls.Add(page.PageId, item);

                    syncPages.Add(page);
                }
            }
            // Pages are stored in the same order as the panel's children.
            _syncPages = syncPages.ToArray();
        }
        #endregion
        private void iconChild_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The sender is the clicked icon control, and its page id becomes the selection
            // reported through PageSelected.
            var child = (sender as MaterialSyncPageListIconChildren);
                                                                
            ISyncPage syncPage = child.GetSyncPage();

            _pageId = syncPage.PageId;
            SetSelectedIndex(_pageId);
        }
        #region PageOneList部

        /// <summary>
        /// 指定するページを選択する
        /// </summary>
        /// <param name="pageId">ページID</param>
        public void SetSelectedIndex(int pageId)
        {
            // Nothing is stored or raised while the list is empty. Otherwise the id is stored and
            // PageSelected is raised with it, skipped when there is no subscriber; the id is not
            // checked against the list.
            if (_syncPages.Length != 0)
            {
                _pageId = pageId;
                if (PageSelected != null)
                {
                    PageSelected(_pageId);
                }
            }

        }
        #endregion
        /// <summary>
        /// スライド種類に対応するイメージリストのインデックスの取得
        /// </summary>
        /// <param name="slide">スライド</param>
        /// <returns>指定したスライド種類に対応するイメージのインデックス</returns>
        private int GetSlideImageIndex(ISyncSlide slide)
        {
            // Any slide type not listed below throws ArgumentException, which aborts SetIconList.
            int idxImage = 0;
            switch (slide.SlideType)
            {
                case SlidePageType.Document:
                    // Document slides are told apart by extension, case-insensitively; PDF gets index
                    // 5, other files index 0.
                    if (Path.GetExtension(slide.Url).ToLower() == ".pdf")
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
        /// 同期ページを更新する
        /// </summary>
        private bool UpdateSyncPage(ISyncPage page)
        {
            // Replaces the entry with the same page id in place; returns false when the id is not
            // listed.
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

        /// <summary>
        /// Id of the last clicked page or the last id passed to SetSelectedIndex; it stays 0 until
        /// one is chosen.
        /// </summary>
        public int PageId
        {
            get { return _pageId; }
        }

        /// <summary> ページ選択時デリゲート </summary>
        public delegate void PageSelectedHandler(int pageId);

        /// <summary> ページ選択時プロパティ </summary>
        public event PageSelectedHandler PageSelected;

    }
}
