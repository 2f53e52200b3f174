/*
 * Shows one page of a sync project at a time: image-type pages go in an image control, URL pages
 * behind a hyperlink, and movie pages in a media control, with a coloured arrow pointer drawn over
 * image pages. Assigning SyncData loads the ordered page list, and Next, Prev and movie pages do
 * nothing useful until it is set. Next and Prev, clicks in edit mode and outside callers all pass
 * commands into Execute, which dispatches on the command type to the page or pointer handlers.
 * Each of these handlers raises SyncCommandExecuting before the display changes. The current page
 * and the last pointer command are kept in fields, so navigation can find neighbouring pages and a
 * resize can redraw the pointer.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.Ui;
using Microsoft.Win32;
using TalviTec.DorvaVik.AuthorCommon.Model;
using TalviTec.DorvaVik.AuthorCommon.Properties;

namespace TalviTec.DorvaVik.AuthorCommon.View {
    /// <summary>
    /// Sync プロジェクトのコンテンツ（画像、ビデオ、ブラウザページ）を表示する WPF コントロールです。
    /// </summary>
    public partial class PageControl : UserControl {

        // ポインタ描画に関連する定数。
        protected const int UNDEFINED_COMMAND_ID = 0;                 //未定義の定数値
        /// <summary>
        /// Together with UNDEFINED_COMMAND_ID above, gives the id and time of commands built inside
        /// this control for page steps and mouse clicks.
        /// </summary>
        protected const int UNDEFINED_COMMAND_TIME = 0;               //未定義の定数値
        /// <summary>
        /// Arrow size at the 720 by 540 reference size below; GetArrowRect multiplies both by the
        /// control's scale against that reference.
        /// </summary>
        private const int ORIGIAL_ARROW_WIDTH = 52;
        private const int ORIGINAL_ARROW_HEIGHT = 38;
        /// <summary>
        /// Reference control size; the arrow is scaled by the ratio of the actual size to this, on
        /// whichever axis gives the smaller scale.
        /// </summary>
        private const int DENOMI_WIDTH = 720;
        private const int DENOMI_HEIGHT = 540;
        /// <summary>
        /// Returned by GetCurrentPageIndex when there is no current page or its id is not in
        /// _syncPages.
        /// </summary>
        private const int UNSET_PAGE_ID = -1;
        private const int DEFAULT_PAGE_INDEX = 0;

        /// <summary>
        /// Last pointer command drawn, kept so UserControl_SizeChanged can redraw the arrow at the
        /// new size. It is not cleared on page change, but SetPointer ignores it while the image
        /// grid is hidden.
        /// </summary>
        private IPointerCommand _activePointercommand;
        private ISyncPage _currentPage;
        /// <summary>
        /// Last clicked position in imageCtl coordinates, starting at (0,0); a new click within 0.1
        /// of it on both axes is ignored.
        /// </summary>
        private Point _pointerPosition;
        private ISyncData _syncData;
        /// <summary>
        /// Pages in display order; starts empty so Next and Prev do nothing until SyncData is
        /// assigned.
        /// </summary>
        private ISyncPage[] _syncPages;

        /// <summary>
        /// Raised from the ExecuteCommand overloads with the command being applied, before the new
        /// content or pointer is shown.
        /// </summary>
        public event SyncCommandExecutingEventHandler SyncCommandExecuting;
        public event ErrorEventHandler Error;

        #region Initialization
        public PageControl()
        {
            InitializeComponent();

            _currentPage = null;
            // Default colour for pointers created by clicks; the colour drawn comes from each
            // command, not from this property.
            PointerColor = PointerColor.Blue;

            // ReSharper disable RedundantExplicitArrayCreation
            _syncPages = new ISyncPage[] { };
            // ReSharper restore RedundantExplicitArrayCreation

            arrowImg.Visibility = Visibility.Hidden;

        }

        #endregion Initialization

        #region Destructor

        /// <summary>
        /// このオブジェクトが保持するリソースをすべて解放します。
        /// </summary> 
        public void Dispose()
        {
            // Drops the media control's source set by SetMediaCtl; the other controls are left as
            // they are.
            mediaCtl.Source = null;
        }

        #endregion

        #region Event

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Clearing the current page here means the first Next or Prev after loading shows the
            // first page.
            _currentPage = null;
        }

        /// <summary>
        /// 次ページを表示します。
        /// </summary>
        public void Next()
        {
            // ReSharper disable ConvertIfStatementToReturnStatement
            if (_syncPages.Length == 0) {
                return;
            }

            // 現在ページが存在しない場合は最初のページを表示する。
            if (!ExistsCurrentPage()) {
                // With no current page in the list, Next starts at the first page rather than the
                // second. This also covers a current page whose id is missing from a newly
                // assigned page list.
                this.ExecutePageCommand(_syncPages[0]);
                return;
            }

            // 現在ページが存在する場合、現在ページが最後ページでなければ次ページを表示する。
            if (ExistsNextPage) {
                // With three pages and the current one at index 1, this shows index 2; at index 2
                // ExistsNextPage is false and nothing happens.
                this.ExecutePageCommand(GetNextPage());
            }
            // ReSharper restore ConvertIfStatementToReturnStatement
        }

        /// <summary>
        /// 前ページを表示します。
        /// </summary>
        public void Prev()
        {
            // ReSharper disable ConvertIfStatementToReturnStatement
            if (_syncPages.Length == 0) {
                return;
            }

            // 現在ページが存在しない場合は最初のページを表示する。
            if (! ExistsCurrentPage()) {
                // Prev also falls back to the first page, not the last, when there is no current
                // page.
                this.ExecutePageCommand(_syncPages[0]);
                return;
            }

            // 現在ページが最初のページでなければ前ページを表示する。
            if (ExistsPrevPage) {
                // With the current page at index 0, ExistsPrevPage is false, so Prev stays on the
                // first page.
                ExecutePageCommand(GetPrevPage());
            }
            // ReSharper restore ConvertIfStatementToReturnStatement
        }

        private void OnSyncCommandExecuting(SyncCommandExecutingEventArgs e)
        {
            // Commands still execute when no handler is attached; the event is simply not raised.
            if (SyncCommandExecuting != null) {
                SyncCommandExecuting(this, e);
            }
        }

        /// <summary>
        /// 現在ページの次ページの ISyncPage を返します。
        /// </summary>
        /// <returns>現在ページの次ページの ISyncPage。</returns>
        private ISyncPage GetNextPage()
        {
            // The index must be valid and not the last one, or the array access throws
            // IndexOutOfRangeException; Next checks ExistsCurrentPage and ExistsNextPage before
            // calling this.
            int curPageIndex = GetCurrentPageIndex();
            return _syncPages[curPageIndex + 1];
        }

        /// <summary>
        /// 現在ページの前ページの ISyncPage を返します。
        /// </summary>
        /// <returns>現在ページの前ページの ISyncPage。</returns>
        private ISyncPage GetPrevPage()
        {
            // The index must be at least 1; Prev checks ExistsCurrentPage and ExistsPrevPage
            // first, since a -1 here would read index -2.
            int curPageIndex = GetCurrentPageIndex();
            return _syncPages[curPageIndex - 1];
        }

        /// <summary>
        /// _syncPages 配列での現在ページのインデックスを返します。
        /// </summary>
        /// <returns>現在ページの _syncPages 配列でのインデックス。 現在ページが存在しない場合は -1 を返す。</returns>
        private int GetCurrentPageIndex()
        {
            // 現在ページが存在しない場合は -1 を返す。
            if (this.CurrentPage == null) {
                return UNSET_PAGE_ID;
            }

            // Pages are matched by PageId, not by reference, so another object with the same id
            // counts as the current page; if ids repeat, the first match wins.
            for (int i = 0; i < _syncPages.Length; ++i) {
                if (_syncPages[i].PageId == this.CurrentPage.PageId) {
                    return i;
                }
            }

            // 見つからなかった場合は UNSET_PAGE_ID 値を返す。
            return UNSET_PAGE_ID;
        }

        private void ExecutePageCommand(ISyncPage page)
        {
            // Wraps the page in a page command so that navigation goes through Execute and its
            // IsCommandExecuting handling, like commands from outside.
            IPageCommand command = new PageCommand(UNDEFINED_COMMAND_ID, page.PageId, UNDEFINED_COMMAND_TIME);
            this.Execute(command, page);
        }

        /// <summary>
        /// 現在ページが _syncPages に存在するかどうかを返します。
        /// </summary>
        /// <returns>現在ページが _syncPages に存在する場合は true を、そうでない場合は false を返す。</returns>
        private bool ExistsCurrentPage()
        {
            // ReSharper disable ConvertIfStatementToReturnStatement
            if (this.GetCurrentPageIndex() == UNSET_PAGE_ID) {
                return false;
            }

            return true;
            // ReSharper restore ConvertIfStatementToReturnStatement
        }

        private void ExecuteCommand(IPageCommand command, ISyncPage page)
        {
            // The current page is recorded before the event and before the content is set, so it
            // changes even if a Set method below throws, for example on an invalid URI.
            _currentPage = page;

            this.OnSyncCommandExecuting(new SyncCommandExecutingEventArgs(command));

            // Page types not listed here leave the display unchanged, while the current page is
            // still updated and the event still raised.
            switch (page.PageType) {
                case SlidePageType.JpegImage:
                case SlidePageType.PowerPoint:
                case SlidePageType.Document:
                    this.SetImageCtl(command, page);
                    break;
                case SlidePageType.Url:
                    this.SetBrowserCtl(command, page);
                    break;
                case SlidePageType.Movie:
                    this.SetMediaCtl(command, page);
                    break;
            }
        }

        private void ExecuteCommand(IPointerCommand command, ISyncPage page)
        {
            // A pointer command is drawn only when it targets the page already shown; otherwise
            // the control switches to that page and draws no pointer.
            if (this.IsSamePage(page)) {
                this.OnSyncCommandExecuting(new SyncCommandExecutingEventArgs(command));
                _activePointercommand = command;
                SetPointer(command);
            } else {
                // Builds a fresh page command, so the event is raised for that page command and
                // _activePointercommand keeps its previous value.
                this.ExecuteCommand(page);
            }
        }

        private void ExecuteCommand(ISyncPage page)
        {
            IPageCommand command = new PageCommand(UNDEFINED_COMMAND_ID, page.PageId, UNDEFINED_COMMAND_TIME);
            this.Execute(command, page);
        }

        /// <summary>
        /// 指定された ISyncPage が現在表示されているページと同じページであるかを返します。
        /// </summary>
        /// <param name="newPage">表示候補のページ。</param>
        /// <returns>指定されたページが現在表示されているページと同じであるかどうか。</returns>
        private bool IsSamePage(ISyncPage newPage)
        {
            // ReSharper disable ConvertIfStatementToReturnStatement

            if (newPage == null) {
                // A null page is rejected with ArgumentException rather than treated as a
                // different page.
                throw new ArgumentException();
            }

            // With no current page, every page counts as different, so the first pointer command
            // only switches the page.
            if (this.CurrentPage != null && this.CurrentPage.PageId == newPage.PageId) {
                return true;
            }

            return false;
            // ReSharper restore ConvertIfStatementToReturnStatement
        }

        private bool IsSamePointerPosition(Point newPointerPosition)
        {
            // Coordinates are compared as floats with a 0.1 tolerance: (10.0, 20.0) against
            // (10.05, 20.08) counts as the same position.
            bool isSamePointerPositionX = IsSameFloatValue((float)PointerPosition.X, (float)newPointerPosition.X);
            bool isSamePointerPositionY = IsSameFloatValue((float)PointerPosition.Y, (float)newPointerPosition.Y);

            return isSamePointerPositionX && isSamePointerPositionY;
        }

        private static bool IsSameFloatValue(float val1, float val2)
        {
            return Math.Abs(val1 - val2) < 0.1f;
        }

        /// <summary>
        /// コントロールを非表示にします。
        /// </summary>
        public void SetAllHidden()
        {
            // Also hides the arrow, so switching content clears the pointer; a resize calls
            // SetPointer with the stored command, which can show it again while an image page is
            // displayed.
            browserCtlGrid.Visibility = Visibility.Hidden;
            imageCtlGrid.Visibility = Visibility.Hidden;
            mediaCtlGrid.Visibility = Visibility.Hidden;
            arrowImg.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// strUri の形式が正しいことを確認する。
        /// </summary>
        /// <param name="strUri">確認対象の URI 文字列。</param>
        private void CheckUri(string strUri)
        {
            // Constructing a Uri validates the string; a relative, malformed or null string makes
            // it throw, and the failure is rethrown as SyncCommandExecutionException with the
            // string and the original message in its text.
            try {
                // ReSharper disable once ObjectCreationAsStatement
                new Uri(strUri);
            }
            catch (Exception ex) {
                throw new SyncCommandExecutionException(
                    string.Format(Properties.Resources.EX_PAGE_BROWSER_CONTROL_INVALID_URL, strUri, ex.Message), ex);
            }
        }

        /// <summary>
        /// imageCtl にスライドを表示するコンテンツを設定する。
        /// </summary>
        /// <param name="command"></param>
        /// <param name="page">現在のページ。</param>
        private void SetImageCtl(IPageCommand command, ISyncPage page)
        {
            arrowImg.Visibility = Visibility.Hidden;

            // Pages of the image types must implement IImgPage; any other page makes this cast
            // throw InvalidCastException.
            IImgPage imgPage = (IImgPage)page;
            // The check runs before SetAllHidden, so a bad path throws while the previous content
            // is still shown.
            this.CheckUri(imgPage.LargeThumbnailPath);

            SetAllHidden();
            imageCtl.Source = AuthorCommonUtility.GetBitmapImage(imgPage.LargeThumbnailPath);
            imageCtlGrid.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// mediaCtl にビデオスライドを表示するコンテンツを設定する。
        /// </summary>
        /// <param name="command"></param>
        /// <param name="page">現在のページ。</param>
        private void SetMediaCtl(IPageCommand command, ISyncPage page)
        {
            arrowImg.Visibility = Visibility.Hidden;

            // Needs SyncData to be assigned; the movie file is found through the page's parent
            // slide rather than the page itself.
            var parentSlide = _syncData.GetSyncSlide(page.ParentSlideId);
            // Only the file name of the slide's Url is kept and joined to the slide's folder:
            // folder D:\work\s1 and a Url ending in clip.wmv give D:\work\s1\clip.wmv.
            var strUri = Path.Combine(parentSlide.FolderPath, Path.GetFileName(parentSlide.Url));
            this.CheckUri(strUri);
            SetAllHidden();
            mediaCtl.Source = new Uri(strUri);
            mediaCtlGrid.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// browserCtl に Web ページスライドを表示するコンテンツを設定する。
        /// </summary>
        /// <param name="command"></param>
        /// <param name="page">現在のページ。</param>
        private void SetBrowserCtl(IPageCommand command, ISyncPage page)
        {
            arrowImg.Visibility = Visibility.Hidden;

            this.CheckUri(page.Url);

            SetAllHidden();
            // The page is not loaded inside the control; only the hyperlink target is set, and
            // clicking it goes through hyperlink_RequestNavigate.
            hyperlink.NavigateUri = new Uri(page.Url);
            browserCtlGrid.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 現在のモードに対応した適切なポインタ画像を Command で指定された場所に貼付ける
        /// </summary>
        /// <param name="command"></param>
        private void SetPointer(IPointerCommand command)
        {
            // 画像ポインタはスライドに Image 指定がある場合だけ描画する。
            if (imageCtlGrid.Visibility == Visibility.Hidden) {
                // This also covers stored commands replayed by a resize while a movie or URL page
                // is shown.
                return;
            }

            // 色情報
            switch (command.Color) {
                // Each case loads the arrow resource for the command's colour from this assembly.
                case PointerColor.Blue:
                    arrowImg.Source = AuthorCommonUtility.
                        GetBitmapImageByIcon(new Uri("/AuthorCommon;component/Contents/Pointing_Arrow_Blue.png", UriKind.Relative), 108);
                    arrowImg.Visibility = Visibility.Visible;
                    break;
                case PointerColor.Green:
                    arrowImg.Source = AuthorCommonUtility.
                        GetBitmapImageByIcon(new Uri("/AuthorCommon;component/Contents/Pointing_Arrow_Green.png", UriKind.Relative), 108);
                    arrowImg.Visibility = Visibility.Visible;
                    break;
                case PointerColor.Red:
                    arrowImg.Source = AuthorCommonUtility.
                        GetBitmapImageByIcon(new Uri("/AuthorCommon;component/Contents/Pointing_Arrow_Red.png", UriKind.Relative), 108);
                    arrowImg.Visibility = Visibility.Visible;
                    break;
                // None hides the arrow, but its size and position below are still updated. A
                // colour without a case leaves the previous image and visibility.
                case PointerColor.None:
                    arrowImg.Visibility = Visibility.Hidden;
                    break;
            }

            // ポインターの表示位置と大きさを調節
            Rect rectForArrowImg = GetArrowRect(command);
            arrowImg.Width = rectForArrowImg.Width;
            arrowImg.Height = rectForArrowImg.Height;
            
            // Placement uses Canvas attached properties, which take effect only while arrowImg
            // sits in a Canvas.
            Canvas.SetLeft(arrowImg, rectForArrowImg.Left);
            Canvas.SetTop(arrowImg, rectForArrowImg.Top);
        }

        /// <summary>
        /// マウスドラッグ開始でポインターの変更を通知する。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imageCtl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicks create pointers only in edit mode, and never while Execute is running.
            if (this.IsCommandExecuting || ! this.IsEditMode) {
                return;
            }

            var point = e.GetPosition(this.imageCtl);

            // 座標が同じとき、コマンドを実行しない。
            if (this.IsSamePointerPosition(point)) {
                return;
            }

            PointerPosition = point;

            // The position is stored as a percentage of the image's rendered size: a click at 180
            // in a 360-wide image gives X = 50, so the pointer keeps its relative place when the
            // size changes.
            float x = (float)(point.X / imageCtl.ActualWidth * 100);
            float y = (float)(point.Y / imageCtl.ActualHeight * 100);
            
            var command = new PointerCommand(UNDEFINED_COMMAND_ID, CurrentPage.PageId, UNDEFINED_COMMAND_TIME,
                                             x, y, PointerColor, 0);
            // The target is the current page, so IsSamePage is true in the pointer handler and the
            // arrow is drawn at once.
            this.Execute(command, CurrentPage);
        }

        /// <summary>
        /// Command で指定された場所に表示するポインター画像の矩形を返す
        /// 大きさはコントロールのサイズに合わせて調整する。
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        private Rect GetArrowRect(IPointerCommand command)
        {
            // 基準サイズに対するコントロールの縮尺を求める
            float rectangleRelationScale = (float)(this.ActualWidth / DENOMI_WIDTH);
            // The scale is the smaller of the width and height ratios: a 1440 by 810 control gives
            // 2 from the width, but 540 * 2 = 1080 exceeds 810, so the scale becomes 810 / 540 =
            // 1.5 and the arrow is 78 by 57.
            if (this.ActualHeight < (DENOMI_HEIGHT * rectangleRelationScale)) {
                rectangleRelationScale = (float)(this.ActualHeight / DENOMI_HEIGHT);
            }

            // Turns the stored percentages back into imageCtl coordinates at its current size.
            var left = command.X * (float)imageCtl.ActualWidth / 100;
            var top = command.Y * (float)imageCtl.ActualHeight / 100;

            var nativePointFroLeftTop = this.imageCtl.PointToScreen(PointFromScreen(new Point(left, top)));

            var width = ORIGIAL_ARROW_WIDTH * rectangleRelationScale;
            var height = ORIGINAL_ARROW_HEIGHT * rectangleRelationScale;

            // The rectangle's right edge sits on the anchor and it is centred on it vertically:
            // anchor (300, 200) with a 78 by 57 arrow gives left 222 and top 171.5.
            return new Rect(nativePointFroLeftTop.X - width, nativePointFroLeftTop.Y - height / 2.0f, width, height);
        }

        /// <summary>
        /// サイズ変更時にポインターの表示位置と大きさを再調整する。
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // ロード前は何もしない。
            if (!this.IsLoaded)
            {
                return;
            }

            // _activePointercommand が null のとき、
            // ポインターの切り替え等を行わない。
            if (_activePointercommand == null)
            {
                return;
            }

            // Redraws the stored pointer, with size and position recomputed from the new
            // ActualWidth and ActualHeight.
            SetPointer(_activePointercommand);
        }

        /// <summary>
        /// URLクリック時にOS のweb ブラウザを使用する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            //既定のWebブラウザで起動
            System.Diagnostics.Process.Start(hyperlink.NavigateUri.AbsoluteUri);
            // Marking the event handled stops it from going further once the system browser has
            // been started with the absolute URI.
            e.Handled = true;
        }
        #endregion Event

        #region コマンド実行

        /// <summary>
        /// 同期データで指定されたページに従って、コントロールのコンテンツを表示します。
        /// </summary>
        /// <param name="command">スライド表示の命令。</param>
        /// <param name="page">表示ページ。</param>
        public void Execute(ISyncCommand command, ISyncPage page)
        {
            // Set during the dispatch so imageCtl_MouseDown ignores clicks; each handled command
            // type resets it below.
            this.IsCommandExecuting = true;

            switch (command.Type) {
                case SyncCommandType.Page:
                    this.ExecuteCommand((IPageCommand)command, page);
                    this.IsCommandExecuting = false;
                    break;
                case SyncCommandType.Pointer:
                    this.ExecuteCommand((IPointerCommand)command, page);
                    this.IsCommandExecuting = false;
                    break;
                // Start and End commands change nothing on screen and raise no event.
                case SyncCommandType.Start:
                case SyncCommandType.End:
                    this.IsCommandExecuting = false;
                    break;
                default:
                    throw new ArgumentException();
            }
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// Colour given to pointers created by mouse clicks.
        /// </summary>
        public PointerColor PointerColor { get; set; }

        /// <summary>
        /// Clicks on the image create pointer commands only while this is true.
        /// </summary>
        public bool IsEditMode { get; set; }

        /// <summary>
        /// Read-only; set by page commands and cleared when the control loads.
        /// </summary>
        public ISyncPage CurrentPage
        {
            get { return _currentPage; }
        }

        private Point PointerPosition
        {
            get { return _pointerPosition; }
            set { _pointerPosition = value; }
        }

        private bool IsCommandExecuting { get; set; }

        /// <summary>
        /// Setting replaces the page list with the data's pages in order but keeps the current
        /// page, so navigation continues from it if its id is in the new list. Assigning null
        /// throws NullReferenceException on the call below.
        /// </summary>
        public ISyncData SyncData
        {
            get { return _syncData; }
            set {
                _syncData = value;
                _syncPages = _syncData.GetPagesSortedByOrder();
            }
        }

        /// <summary>
        /// 現在ページの次にページが存在するかどうかを返します。
        /// </summary>
        /// <returns>現在ページの次にページが存在する場合は true を、そうでない場合は false を返す。</returns>
        private bool ExistsNextPage
        {
            get {

                if (_syncPages.Length == 0) {
                    return false;
                }

                int curPageIndex = GetCurrentPageIndex();
                // A current page missing from the list gives -1, which is not the last index, so
                // this returns true; Next avoids that case by checking ExistsCurrentPage first.
                return curPageIndex != _syncPages.Length - 1;
            }
        }

        /// <summary>
        /// 現在ページの前にページが存在するかどうかを返します。
        /// </summary>
        /// <returns>現在ページの前にページが存在する場合は true を、そうでない場合は false を返す。</returns>
        private bool ExistsPrevPage
        {
            get {
                if (_syncPages.Length == 0) {
                    return false;
                }

                int curPageIndex = GetCurrentPageIndex();
                // Index 0 gives false; -1 gives true, which Prev avoids by checking
                // ExistsCurrentPage first.
                return curPageIndex != 0;
            }
        }
        #endregion
    }

}
