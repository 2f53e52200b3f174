/*
 * A WPF control that lists a live project's sync pages in page order and lets the user move the
 * selected page up or down through the command processor. Initialize binds the control to a
 * project: it rebuilds the list and subscribes to the project's sync data events, first
 * unsubscribing from the previous project if there was one. Slide import, slide deletion and page
 * order changes each rebuild the list from the sync data. After a reorder, the previously selected
 * page is selected again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.Framework;
using TalviTec.DorvaVik.LiveRecorder.Properties;
using TalviTec.DorvaVik.LiveRecorder.ViewModel;

namespace TalviTec.DorvaVik.LiveRecorder.View
{
    /// <summary>
    ///     Interaction logic for PageViewControl.xaml
    /// </summary>
    public partial class PageViewControl : UserControl
    {
        /// <summary>
        /// One list instance is kept for the control's lifetime and refilled in place on every
        /// rebuild.
        /// </summary>
        private readonly List<SlideItem> _syncList;
        private IUiCommandProcessor _commandProcessor;
        private ILiveProject _project;

        public PageViewControl()
        {
            InitializeComponent();

            _syncList = new List<SlideItem>();
            listPageView.DataContext = _syncList;
        }

        public void Initialize(ILiveProject project, IUiCommandProcessor commandProcessor)
        {
            if (_project != null)
            {
                ISyncData syncDataOld = _project.SyncData;
                syncDataOld.ImportSlideCompleted -= syncData_ImportSlideCompleted;
                syncDataOld.SlideDeleted -= SyncData_SlideDeleted;
                syncDataOld.PageOrderUpdated -= syncData_PageOrderUpdated;
            }

            _project = project;
            _commandProcessor = commandProcessor;
            // The list is filled before the events are subscribed, so it already shows the current
            // pages when the first event arrives.
            SetListViewSlidePages();

            ISyncData syncData = _project.SyncData;
            syncData.ImportSlideCompleted += syncData_ImportSlideCompleted;
            syncData.SlideDeleted += SyncData_SlideDeleted;
            syncData.PageOrderUpdated += syncData_PageOrderUpdated;
        }


        private void SetListViewSlidePages()
        {
            // Each page becomes a SlideItem that carries its parent slide's type and title. The
            // page itself is kept as the item's Tag so the button handlers can read its PageOrder.
            ISyncPage[] slidePages = _project.SyncData.GetPagesSortedByOrder();
            _syncList.Clear();
            foreach (ISyncPage syncPage in slidePages)
            {
                ISyncSlide syncSlide = _project.SyncData.GetSyncSlide(syncPage.ParentSlideId);
                if (syncSlide == null)
                {
                    // If a page's parent slide is missing, the rebuild stops with the list only
                    // partly refilled.
                    throw new ArgumentException();
                }
                _syncList.Add(new SlideItem((int) syncSlide.SlideType, syncPage.PageId, syncPage.Title, syncSlide.Title,
                    syncPage));
            }
            //Refresh scrollbar
            listPageView.DataContext = null;
            // List<T> raises no change notifications, so the DataContext is cleared and set again
            // to make the view re-read the rebuilt contents.
            listPageView.DataContext = _syncList;
        }

        #region move up down

        private void btnUp_Click(object sender, RoutedEventArgs e)
        {
            var selectPageView = (SlideItem) listPageView.SelectedItem;
            if (selectPageView == null) return;

            var slidePage = (ISyncPage) selectPageView.Tag;
            // Page orders start at 1; for example, a page at order 3 is moved to order 2.
            if (slidePage.PageOrder > 1) //Cannot move up the first page
            {
                var command = new UpdatePageOrderUiCommand(_project, slidePage.PageOrder, slidePage.PageOrder - 1);
                DoCommand(command);
            }
        }

        private void btnDown_Click(object sender, RoutedEventArgs e)
        {
            var selectPageView = (SlideItem) listPageView.SelectedItem;
            if (selectPageView == null) return;

            var slidePage = (ISyncPage) selectPageView.Tag;
            // The last position is taken from the item count, so with 5 pages a page at order 5 is
            // not moved.
            if (slidePage.PageOrder < listPageView.Items.Count)
                //Cannot move down the last page
            {
                var command = new UpdatePageOrderUiCommand(_project, slidePage.PageOrder, slidePage.PageOrder + 1);
                DoCommand(command);
            }
        }

        private void DoCommand(IUiCommand command)
        {
            try
            {
                // Only MdApplicationException is shown to the user as an error box; any other
                // exception propagates to the caller.
                _commandProcessor.Do(command, true);
            }
            catch (MdApplicationException ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.TITLE_MAIN, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion

        #region LiveProject event Handler

        private void syncData_ImportSlideCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // This event can arrive off the UI thread, so the handler re-posts itself to the
            // dispatcher and does the rebuild there.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new AsyncCompletedEventHandler(syncData_ImportSlideCompleted),
                    this, e);
                return;
            }
            SetListViewSlidePages();
        }
        /// <summary>
        /// Unlike the import handler, this handler has no dispatcher check and rebuilds the list on
        /// whatever thread raised the event.
        /// </summary>
        private void SyncData_SlideDeleted(object sender, EventArgs e)
        {
            SetListViewSlidePages();
        }

        private void syncData_PageOrderUpdated(object sender, SyncPagesUpdatedEventArgs e)
        {
            // The selection is captured before the rebuild, which replaces every item with a new
            // SlideItem. It is then restored through the old item's PageID, so a moved page stays
            // selected and can be moved again.
            var oldSelectedItem = (SlideItem) listPageView.SelectedItem;
            SetListViewSlidePages();
            //keep last select
            if (oldSelectedItem == null) return;
            listPageView.SelectedValue = oldSelectedItem.PageID;
            listPageView.ScrollIntoView(listPageView.SelectedItem);
        }

        #endregion
    }
}
