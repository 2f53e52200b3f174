/*
 * Shows the project's sync pages as thumbnails in a wrap panel, one child control per page, and
 * broadcasts the selected page id so the children can mark the chosen one. The page list is taken
 * from the project's sync data and rebuilt whenever pages are updated, deleted or imported, and
 * the children are also indexed by page id. Project event handlers are attached in the constructor
 * and detached in Dispose(true), so Dispose has to be called before the control is abandoned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using TalviTec.DorvaVik.DEPOAuthor.Model;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using log4net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// 教材/完全同期タブの左側の、プレースホルダでサムネイル表示する領域
    /// </summary>
    public partial class MaterialSyncPageListThumbnail : UserControl, IAuthorWindow, IDisposable
    {
        public delegate void PageSelectedHandler(int pageId);

        private static readonly ILog Logger =
            LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private IVideoProject _project;

        /// <summary>
        /// Keyed by PageId, so Dictionary.Add throws if two pages share an id.
        /// </summary>
        private readonly Dictionary<int, MaterialSyncPageListThumbnailChildren> _thumbControls;
        private IAuthorViewHandler _viewHandler;

        private int _pageId;
        private ISyncPage[] _syncPages;

        ~MaterialSyncPageListThumbnail()
        {
            Logger.Debug("~MaterialSyncPageListThumbnail()");
            Dispose(false);
        }

        #region IDisposable メンバ

        public void Dispose()
        {
            Logger.Debug("MaterialSyncPageListThumbnail.Dispose()");
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _project.SyncData.SyncPageUpdated -= SyncData_SyncPageUpdated;
                _project.SyncData.SlideDeleted -= SyncData_SlideDeleted;
                _project.SyncData.ImportSlideCompleted -= SyncData_ImportSlideCompleted;

                _viewHandler = null;
                _project = null;
            }
        }

        #endregion

        public MaterialSyncPageListThumbnail(IAuthorViewHandler viewHandler, IVideoProject project)
        {
            InitializeComponent();

            _viewHandler = viewHandler;
            _project = project;

            // Starts empty and is replaced straight away by SetThumbnailList.
            _syncPages = new SyncPage[0];
            _thumbControls = new Dictionary<int, MaterialSyncPageListThumbnailChildren>();
            _project.SyncData.SyncPageUpdated += SyncData_SyncPageUpdated;
            _project.SyncData.SlideDeleted += SyncData_SlideDeleted;
            _project.SyncData.ImportSlideCompleted += SyncData_ImportSlideCompleted;

            SetThumbnailList();
        }

        public int PageId
        {
            get { return _pageId; }
        }

        public event PageSelectedHandler PageSelected;

        /// <summary>
        /// This method does not clear the wrap panel itself. Outside the constructor, where the
        /// panel is still empty, it is reached through RefreshThumbnailList, which clears the panel
        /// first; otherwise every page would appear twice.
        /// </summary>
        private void SetThumbnailList()
        {
            _syncPages = _project.SyncData.Pages;
            //既存のイベント登録の解放(リークしないように)
            foreach (var con in _thumbControls.Values)
            {
                con.Dispose();
            }
            _thumbControls.Clear();

            foreach (var page in _syncPages)
            {
                var child = new MaterialSyncPageListThumbnailChildren(this, _viewHandler, page);
                // A click on any child comes back to this control, which updates the remembered id
                // and raises PageSelected.
                child.MouseDown += thumbnailChild_MouseDown;
                wrapPanelThumbail.Children.Add(child);

                _thumbControls.Add(page.PageId, child);
            }
        }

        private void thumbnailChild_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var page = (sender as MaterialSyncPageListThumbnailChildren).GetSyncPage();
            _pageId = page.PageId;
            SetSelectedIndex(_pageId);
        }

        //シンクページが選択された時に、次から選択された時のスタート位置を記憶
        //サムネールの周りを強調
        public void SetSelectedIndex(int pageId)
        {
            // With no pages loaded the call is ignored and the previous id is kept.
            if (_syncPages.Length == 0)
                return;

            _pageId = pageId;
            if (PageSelected != null)
            {
                // The children receive the id and each highlights itself if the id is its own.
                PageSelected(_pageId);
            }
        }

        /// <summary>
        /// UpdateSyncPage returns true only when the updated page's id is already listed. With ids
        /// 1, 2 and 3, an update for 2 triggers a rebuild and an update for 7 does nothing.
        /// </summary>
        private void SyncData_SyncPageUpdated(object sender, SyncPageUpdatedEventArgs e)
        {
            //変更があったページをコピー
            if (UpdateSyncPage(e.SyncPage))
            {
                //再度描画
                RefreshThumbnailList();
            }
        }

        private void SyncData_SlideDeleted(object sender, EventArgs e)
        {
            // When called off the UI thread, the handler re-posts itself to the dispatcher with
            // the same arguments and returns, so the rebuild runs once, on the UI thread.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new EventHandler(SyncData_SlideDeleted), this, e);

                return;
            }

            RefreshThumbnailList();
        }

        private void SyncData_ImportSlideCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new AsyncCompletedEventHandler(SyncData_ImportSlideCompleted), this, e);

                return;
            }

            RefreshThumbnailList();
        }

        private void RefreshThumbnailList()
        {
            wrapPanelThumbail.Children.Clear();

            SetThumbnailList();
        }

        private bool UpdateSyncPage(ISyncPage page)
        {
            for (var i = 0; i < _syncPages.Length; i++)
            {
                if (_syncPages[i].PageId != page.PageId)
                    continue;
                // Replaces the entry in place. The rebuild that follows reads the pages from the
                // project again.
                _syncPages[i] = page;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Mode, selection and status calls are not handled by the thumbnail view.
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
    }
}
