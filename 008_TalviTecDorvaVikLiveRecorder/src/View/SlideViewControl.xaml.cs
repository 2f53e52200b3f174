/*
 * Shows the slides of a live project in a list and lets the user add, delete and flag them through
 * UI commands run by a shared command processor. Initialize must be called before any button is
 * used: it binds the control to a project, rewires that project's SyncData import and delete
 * events and fills the list. Edits never update the list directly. Instead the list is rebuilt
 * from SyncData.Slides whenever an import completes or a slide is deleted, with UpdateRecordState
 * raised first so the host can refresh its state. Per-row download checkboxes report back by row
 * number, which indexes into the same backing list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using TalviTec.DorvaVik.AuthorCommon.View;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.Framework;
using TalviTec.DorvaVik.LiveRecorder.ViewModel;

namespace TalviTec.DorvaVik.LiveRecorder.View
{
    /// <summary>
    /// SlideViewControl.xaml の相互作用ロジック
    /// </summary>
    public partial class SlideViewControl
    {
        /// <summary>
        /// Backing list for the ListView; row i holds the SlideItem built from the i-th slide,
        /// which item_UpdateDownload relies on.
        /// </summary>
        private readonly List<SlideItem> _syncList;
        private IUiCommandProcessor _commandProcessor;
        private ILiveProject _project;

        public SlideViewControl()
        {
            InitializeComponent();
            _syncList = new List<SlideItem>();
            listSlideView.DataContext = _syncList;
        }

        #region イベント
        public event EventHandler UpdateRecordState;
        #endregion

        #region メソッド

        /// <summary>
        /// スライド情報を表示する
        /// </summary>
        /// <param name="project"></param>
        public void Initialize(ILiveProject project, IUiCommandProcessor commandProcessor)
        {
            // Detaches from the previous project's SyncData so a re-initialized control stops
            // reacting to the old project's imports and deletions.
            if (_project != null)
            {
                // イベントの登録を解除する
                ISyncData syncData = _project.SyncData;
                syncData.ImportSlideCompleted -= syncData_ImportSlideCompleted;
                syncData.SlideDeleted -= SyncData_SlideDeleted;
            }

            _project = project;
            _commandProcessor = commandProcessor;
            // Runs after _project and _commandProcessor are set, because changing IsChecked raises
            // Checked or Unchecked, whose handlers send a command to the project.
            chkImageOnly.IsChecked = _project.LimitsImageDeliveryType;

            SetListViewSlideFiles();

            // インポートイベントへの登録
            ISyncData newSyncData = _project.SyncData;
            newSyncData.ImportSlideCompleted += syncData_ImportSlideCompleted;
            newSyncData.SlideDeleted += SyncData_SlideDeleted;
        }

        #endregion

        private void SlideViewControl_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            // The list is not refreshed here; a completed import reaches
            // syncData_ImportSlideCompleted, which rebuilds it.
            using (var dlg = new MaterialSyncImportDialog(_project, _commandProcessor, Properties.Resources.TITLE_MAIN))
            {
                dlg.Owner = Window.GetWindow(this);

                dlg.ShowDialog();
            }
        }

        private void btnDel_Click(object sender, RoutedEventArgs e)
        {
            var selectItem = (SlideItem)listSlideView.SelectedItem;
            if (selectItem == null) return;
            ISyncSlide slide = (ISyncSlide)selectItem.Tag;

            // The default button is No, so pressing Enter does not delete.
            var result = MessageBox.Show(
                string.Format(Properties.Resources.MSG_MAIN_WINDOW_CONFIRMATION_DELETE_SLIDE, slide.Title),
                Properties.Resources.TITLE_MAIN,
                MessageBoxButton.YesNo,
                MessageBoxImage.Asterisk,
                MessageBoxResult.No);

            if (result == MessageBoxResult.Yes)
            {
                var command = new DeleteSyncSlideUiCommand(_project, slide.SlideId);
                // The removal shows in the list through the SlideDeleted handler, not here.
                DoCommand(command);
            }
        }

        private void chkImageOnly_Checked(object sender, RoutedEventArgs e)
        {
            DoCheckEvent(true);
        }

        private void chkImageOnly_Unchecked(object sender, RoutedEventArgs e)
        {
            DoCheckEvent(false);
        }

        /// <summary>
        /// スライドの表示中のチェック状態の更新を行う
        /// </summary>
        /// <param name="isCheck">チェック状態</param>
        private void DoCheckEvent(bool isCheck)
        {
            var command = new UpdateSyncSlideDisplayPropertyUiCommand(_project, isCheck);
            DoCommand(command);
        }

        /// <summary>
        /// 資料リストビューから資料の取得
        /// </summary>
        private void SetListViewSlideFiles()
        {
            var slides = _project.SyncData.Slides;

            foreach (var item in _syncList)
            {
                // Handlers on the old items are detached before clearing, so discarded items stop
                // sending download updates.
                item.UpdateDownload -= item_UpdateDownload;
            }

            _syncList.Clear();
            int lineNum = 0;
            foreach (var slide in slides)
            {
                // lineNum counts from 0, so the third slide gets row number 2 and sits at
                // _syncList[2].
                var item = new SlideItem(lineNum, (int)slide.SlideType, slide.Title, slide.CanDownload, slide);
                item.UpdateDownload += item_UpdateDownload;
                _syncList.Add(item);
                lineNum++;
            }

            // 描画を更新
            listSlideView.DataContext = null;
            // The list is the same plain List<T> with no change notification, so DataContext was
            // cleared just before this to make the bindings read the refilled contents.
            listSlideView.DataContext = _syncList;
        }

        /// <summary>
        /// チェック状態を更新する
        /// </summary>
        /// <param name="lineNum">行番号</param>
        /// <param name="isChecked">タッチ操作状態</param>
        private void item_UpdateDownload(int lineNum, bool isChecked)
        {
            // Tag holds the slide's ISyncSlide, set when the row was built.
            var slide = (ISyncSlide)_syncList[lineNum].Tag;
            var command = new UpdateSyncSlideDownloadPropertyUiCommand(_project, slide.SlideId, isChecked);
            DoCommand(command);
        }

        private void DoCommand(IUiCommand command)
        {
            try
            {
                // Errors are shown to the user and swallowed, so callers get no result.
                _commandProcessor.Do(command, true);
            }
            catch (MdApplicationException ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.TITLE_MAIN, MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// スライドインポート完了
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void syncData_ImportSlideCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // BackgroundWorkerからのコールバックはスレッドが異なるため、ディスパッチャオブジェクトで処理する
            if (!Dispatcher.CheckAccess())
            {
                // Re-posts this same handler with the same arguments to the UI thread; that second
                // call passes the access check and does the work.
                Dispatcher.BeginInvoke(new AsyncCompletedEventHandler(syncData_ImportSlideCompleted),
                    this, e);
                return;
            }

            // Raised before the list rebuild, with null event arguments.
            if (UpdateRecordState != null)
            {
                UpdateRecordState(this, null);
            }
            SetListViewSlideFiles();
        }

        /// <summary>
        /// スライド削除イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SyncData_SlideDeleted(object sender, EventArgs e)
        {
            if (UpdateRecordState != null)
            {
                UpdateRecordState(this, null);
            }
            SetListViewSlideFiles();
        }
    }
}
