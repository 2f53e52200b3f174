/*
 * Hosts three interchangeable views of the project's sync pages (thumbnail, icon and detail) in
 * gridParent, shows one at a time, and carries the selected page id across when the view is
 * switched. The current view kind is kept in _listDisplayType and the selected id in _pageId.
 * Every switch handler first reads PageId from the view being left, then pushes it into the view
 * being shown. Playback changes arrive through the play control's CurrentSyncCommandChanged event
 * and are forwarded to all three views. The property menu opens a modal page settings dialog for
 * the remembered page.
 */
using System;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.Model;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using log4net;
using System.Windows;
using System.Windows.Controls;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// MaterialSyncPageListParent.xaml の相互作用ロジック
    /// </summary>
    public partial class MaterialSyncPageListParent : UserControl, IAuthorWindow, IDisposable
    {
        public enum ListDisplayType
        {
            Thumbnail, //サムネイル表示
            Icon, //アイコン表示
            Detail //詳細（プロパティ）表示
        }

        private static readonly ILog Logger =
            LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private IUiCommandProcessor _commandProcessor;

        //表示切替用コントローラ
        private MaterialSyncPageListIcon _icon;
        private IPlayControl _playControl;

        //コンテキストメニュー用変数
        private IVideoProject _project;
        private IAuthorViewHandler _viewHandler;

        private MaterialSyncPageListDetail _list;
        /// <summary>
        /// Holds Thumbnail, the enum default, until SetApplicationMode or a switch handler changes
        /// it. The Loaded handler uses it to check the matching radio button.
        /// </summary>
        private ListDisplayType _listDisplayType;

        //選択中のページID
        private int _pageId;

        private MaterialSyncPageListThumbnail _thumbnail;

        /// <summary>
        /// The finalizer passes false, which skips all cleanup, so handlers and child views are
        /// released only when Dispose is called.
        /// </summary>
        ~MaterialSyncPageListParent()
        {
            Logger.Debug("~MaterialSyncPageListParent()");
            Dispose(false);
        }

        #region IDisposable メンバ

        public void Dispose()
        {
            Logger.Debug("MaterialSyncPageListParent.Dispose()");
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;

            // Detached first so that no later sync command change reaches SetSelectedIndex once
            // _playControl is nulled below.
            _playControl.CurrentSyncCommandChanged -= _playControl_CurrentSyncCommandChanged;
            _viewHandler = null;
            _commandProcessor = null;
            _playControl = null;
            _project = null;
            _icon = null;

            // Each view is disposed before its reference is dropped, which ends its own project
            // subscriptions.
            if (_thumbnail != null)
            {
                _thumbnail.Dispose();
                _thumbnail = null;
            }

            if (_list != null)
            {
                _list.Dispose();
                _list = null;
            }
        }

        #endregion

        /// <summary>
        /// All three views are built up front and kept for the control's lifetime, until
        /// SetApplicationMode rebuilds two of them, so switching only swaps which one sits in
        /// gridParent.
        /// </summary>
        public MaterialSyncPageListParent(IAuthorViewHandler viewHandler, IVideoProject project,
                                          IUiCommandProcessor commandProcessor, IPlayControl playControl)
        {
            InitializeComponent();

            _viewHandler = viewHandler;
            _commandProcessor = commandProcessor;
            _playControl = playControl;
            _project = project;

            _playControl.CurrentSyncCommandChanged += _playControl_CurrentSyncCommandChanged;

            _thumbnail = new MaterialSyncPageListThumbnail(_viewHandler, _project);
            _icon = new MaterialSyncPageListIcon(_viewHandler, _project);
            _list = new MaterialSyncPageListDetail(_viewHandler, _project, _playControl);

            // A newly constructed control is not yet loaded, so this call returns at its IsLoaded
            // check. Synchronisation starts with the first command change after loading.
            SetSelectedIndex();
        }

        private void _playControl_CurrentSyncCommandChanged(object sender, CurrentSyncCommandEventArgs e)
        {
            SetSelectedIndex();
        }

        private void SetSelectedIndex()
        {
            if (!IsLoaded)
                return;

            if (_playControl.CurrentSyncCommand == null)
                return;

            // Skips repeat notifications for the same page, so the views are not reselected when a
            // command change keeps the same reference page. _pageId starts at 0, so a first
            // command that refers to page 0 pushes nothing.
            if (_pageId == _playControl.CurrentSyncCommand.ReferencePageId)
                return;

            _pageId = _playControl.CurrentSyncCommand.ReferencePageId;

            // All three views are updated, not only the visible one, so whichever view is shown
            // next already has the right page.
            _thumbnail.SetSelectedIndex(_pageId);
            _icon.SetSelectedIndex(_pageId);
            _list.SetSelectedIndex(_pageId);
        }

        //ここからは各コンテキストメニューのイベントハンドラ
        private void ucSyncPageParent_Loaded(object sender, RoutedEventArgs e)
        {
            //保存しているプロパティに該当する画面をラジオボタンで表示する
            switch (_listDisplayType)
            {
                case ListDisplayType.Thumbnail:
                    rbThumbnail.IsChecked = true;
                    break;
                case ListDisplayType.Icon:
                    rbIcon.IsChecked = true;
                    break;
                case ListDisplayType.Detail:
                    rbList.IsChecked = true;
                    break;
            }
        }

        //表示形式切り替え時に選択しているインデックスを作成
        //一時保存しておいて、切り替え画面で表示
        private void ctxThumbnail_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the grid detaches whichever view is shown, so the thumbnail view becomes
            // its only child.
            gridParent.Children.Clear();
            // The id is read from the view being left. Moving from the icon view with page 5
            // selected takes 5 from _icon.PageId and selects it in the thumbnails.
            switch (_listDisplayType)
            {
                case ListDisplayType.Thumbnail:
                    _pageId = _thumbnail.PageId;
                    break;
                case ListDisplayType.Icon:
                    _pageId = _icon.PageId;
                    break;
                case ListDisplayType.Detail:
                    _pageId = _list.PageId;
                    break;
            }
            _thumbnail.SetSelectedIndex(_pageId);
            gridParent.Children.Add(_thumbnail);
            // Updated only after the id has been read, because the switch above depends on the old
            // view kind.
            _listDisplayType = ListDisplayType.Thumbnail;
            // Keeps the radio buttons in step with a switch made from the context menu.
            rbThumbnail.IsChecked = true;
        }

        /// <summary>
        /// Same sequence as the thumbnail item, aimed at the icon view.
        /// </summary>
        private void ctxIcon_Click(object sender, RoutedEventArgs e)
        {
            gridParent.Children.Clear();
            switch (_listDisplayType)
            {
                case ListDisplayType.Thumbnail:
                    _pageId = _thumbnail.PageId;
                    break;
                case ListDisplayType.Icon:
                    _pageId = _icon.PageId;
                    break;
                case ListDisplayType.Detail:
                    _pageId = _list.PageId;
                    break;
            }
            _icon.SetSelectedIndex(_pageId);
            gridParent.Children.Add(_icon);
            _listDisplayType = ListDisplayType.Icon;
            rbIcon.IsChecked = true;
        }

        /// <summary>
        /// Same sequence as the thumbnail item, aimed at the detail view.
        /// </summary>
        private void ctxList_Click(object sender, RoutedEventArgs e)
        {
            gridParent.Children.Clear();
            switch (_listDisplayType)
            {
                case ListDisplayType.Thumbnail:
                    _pageId = _thumbnail.PageId;
                    break;
                case ListDisplayType.Icon:
                    _pageId = _icon.PageId;
                    break;
                case ListDisplayType.Detail:
                    _pageId = _list.PageId;
                    break;
            }
            _list.SetSelectedIndex(_pageId);
            gridParent.Children.Add(_list);
            _listDisplayType = ListDisplayType.Detail;
            rbList.IsChecked = true;
        }

        //コンテキストメニューから選択
        private void ctxProperty_Click(object sender, RoutedEventArgs e)
        {
            //現在のページインデックスを取得
            switch (_listDisplayType)
            {
                case ListDisplayType.Thumbnail:
                    _pageId = _thumbnail.PageId;
                    break;
                case ListDisplayType.Icon:
                    _pageId = _icon.PageId;
                    break;
                case ListDisplayType.Detail:
                    _pageId = _list.PageId;
                    break;
            }

            // The id comes from the visible view, so the dialog edits the page currently selected
            // there. The using block disposes the dialog once ShowDialog returns.
            using (var dialog = new MaterialPageSettingDialog(_project, _commandProcessor, _playControl, _pageId))
            {
                // Setting the owner ties the modal dialog to the window that hosts this control.
                dialog.Owner = Window.GetWindow(this);
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Radio-button counterpart of the context menu item. It leaves IsChecked alone because the
        /// button is already checked.
        /// </summary>
        private void rbThumbnail_Checked(object sender, RoutedEventArgs e)
        {
            gridParent.Children.Clear();
            switch (_listDisplayType)
            {
                case ListDisplayType.Thumbnail:
                    _pageId = _thumbnail.PageId;
                    break;
                case ListDisplayType.Icon:
                    _pageId = _icon.PageId;
                    break;
                case ListDisplayType.Detail:
                    _pageId = _list.PageId;
                    break;
            }

            _thumbnail.SetSelectedIndex(_pageId);
            gridParent.Children.Add(_thumbnail);
            _listDisplayType = ListDisplayType.Thumbnail;
        }

        private void rbIcon_Checked(object sender, RoutedEventArgs e)
        {
            gridParent.Children.Clear();
            switch (_listDisplayType)
            {
                case ListDisplayType.Thumbnail:
                    _pageId = _thumbnail.PageId;
                    break;
                case ListDisplayType.Icon:
                    _pageId = _icon.PageId;
                    break;
                case ListDisplayType.Detail:
                    _pageId = _list.PageId;
                    break;
            }

            _icon.SetSelectedIndex(_pageId);
            gridParent.Children.Add(_icon);
            _listDisplayType = ListDisplayType.Icon;
        }

        private void rbList_Checked(object sender, RoutedEventArgs e)
        {
            gridParent.Children.Clear();
            switch (_listDisplayType)
            {
                case ListDisplayType.Thumbnail:
                    _pageId = _thumbnail.PageId;
                    break;
                case ListDisplayType.Icon:
                    _pageId = _icon.PageId;
                    break;
                case ListDisplayType.Detail:
                    _pageId = _list.PageId;
                    break;
            }

            _list.SetSelectedIndex(_pageId);
            gridParent.Children.Add(_list);
            _listDisplayType = ListDisplayType.Detail;
        }

        //アプリケーションの表示形式により、初期設定画面を変更
        public void SetApplicationMode(ApplicationMode mode)
        {
            // The detail and thumbnail views are rebuilt from scratch for the new mode, and the
            // old ones are disposed so their project subscriptions end. The icon view is reused as
            // it is.
            if (_list != null)
            {
                _list.Dispose();
                _list = null;
            }
            _list = new MaterialSyncPageListDetail(_viewHandler, _project, _playControl);

            if (_thumbnail != null)
            {
                _thumbnail.Dispose();
                _thumbnail = null;
            }
            _thumbnail = new MaterialSyncPageListThumbnail(_viewHandler, _project);

            gridParent.Children.Clear();
            // Record mode starts in thumbnails and Edit mode in details; any other mode leaves
            // gridParent empty.
            switch (mode)
            {
                case ApplicationMode.Record:
                    gridParent.Children.Add(_thumbnail);
                    // _pageId survives the rebuild, so the new view selects the last remembered
                    // page.
                    _thumbnail.SetSelectedIndex(_pageId);
                    _listDisplayType = ListDisplayType.Thumbnail;
                    break;
                case ApplicationMode.Edit:
                    gridParent.Children.Add(_list);
                    _list.SetSelectedIndex(_pageId);
                    _listDisplayType = ListDisplayType.Detail;
                    break;
            }
        }

        //選択してるシンクページがあれがコンテキストメニューを有効にする
        public void SetSelectedItem(object selectedItem)
        {
            // Only a sync page enables the property item and replaces _pageId. Any other selection
            // disables the item and keeps the previous id.
            if (selectedItem is ISyncPage)
            {
                ctxProperty.IsEnabled = true;
                _pageId = ((ISyncPage) selectedItem).PageId;
            }
            else
                ctxProperty.IsEnabled = false;
        }

        /// <summary>
        /// Status text is ignored by this control.
        /// </summary>
        public void SetStatus(string status)
        {
        }
    }
}
