/*
 * Provides a dialog for editing the title, URL, keyword and comment of one page of a project, and
 * for stepping to the previous or next page in the project's page list. The constructor pauses
 * playback and stores the project, command processor and starting page ID. On Load the controls
 * are filled from the page and its parent slide, and the four text boxes are handed to a
 * CheckEditControl, whose change event enables the OK button. Edits reach the project only as an
 * UpdateSyncPageUiCommand passed to the command processor, which happens on OK and before each
 * page switch if the watcher reports a change.
 */
namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Imaging;
    using TalviTec.DorvaVik.Author.ProjectDataManager;
    using TalviTec.DorvaVik.AuthorCommon.ViewModel;
    using TalviTec.DorvaVik.Author.UiHelper;
    using TalviTec.DorvaVik.AuthorCommon.Model;

    /// <summary>
    /// 資料ページ設定画面
    /// </summary>
    public partial class MaterialPageSettingDialog : Window, IDisposable
    {
        /// <summary>
        /// Logger
        /// </summary>
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 編集監視オブジェクト
        /// </summary>
        private CheckEditControl _checkEditControl;

        /// <summary>
        /// コマンド処理オブジェクト
        /// </summary>
        private IUiCommandProcessor _commandProcessor;

        /// <summary>
        /// View対象プロジェクト
        /// </summary>
        private IVideoProject _project;

        /// <summary>
        /// 選択したページID
        /// </summary>
        private int _selectedPageId;

        /// <summary>
        /// Finalizer
        /// </summary>
        ~MaterialPageSettingDialog()
        {
            // Runs only if Dispose() was never called, and passes false, so the managed cleanup
            // branch below is skipped.
            Logger.Debug("~MaterialPageSettingDialog()");
            this.Dispose(false);
        }

        /// <summary>
        /// 破棄
        /// </summary>
        public void Dispose()
        {
            // Explicit disposal runs the managed cleanup and then suppresses the finalizer, so
            // that cleanup cannot run a second time from the finalizer.
            Logger.Debug("MaterialPageSettingDialog().Dispose");
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 破棄
        /// </summary>
        /// <param name="disposing">明示的な解放</param>
        protected virtual void Dispose(bool disposing)
        {
            // Managed cleanup runs only on explicit disposal. The handler is detached before the
            // watcher is disposed so the watcher can no longer enable BtnOK, and the project and
            // command processor references are dropped.
            if (disposing)
            {
                // マネージ リソースの解放
                if (_checkEditControl != null)
                {
                    _checkEditControl.WatchControlChanged -= this.PageDialog_WatchControlChanged;
                    _checkEditControl.Dispose();
                }

                if (_commandProcessor != null)
                {
                    // With these references cleared, DoUpdateCommand and page navigation can no
                    // longer work, so the dialog must not be used after Dispose.
                    _commandProcessor = null;
                }

                if (_project != null)
                {
                    _project = null;
                }
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="project">IVideoProject</param>
        /// <param name="commandProcessor">コマンド処理オブジェクト</param>
        /// <param name="playControl">IPlayControl</param>
        /// <param name="pageId">選択したページID</param>
        public MaterialPageSettingDialog(IVideoProject project, IUiCommandProcessor commandProcessor, IPlayControl playControl, int pageId)
        {
            InitializeComponent();

            // The player is paused while the dialog is open. This happens
            // right after InitializeComponent, before any field is assigned.
            playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);

            // playControl is used only for the pause above and is not stored. The page ID given
            // here is only the starting page, because navigation overwrites _selectedPageId.
            this._project = project;

            this._commandProcessor = commandProcessor;

            this._selectedPageId = pageId;

            // The watcher is created and subscribed here, but no control is attached to it until
            // PageDialog_Load runs.
            this._checkEditControl = new CheckEditControl();
            this._checkEditControl.WatchControlChanged += this.PageDialog_WatchControlChanged;

            // ショートカット割り当て
            this.SetAccessKey();
        }

        /// <summary>
        /// ショートカット割り当て
        /// </summary>
        private void SetAccessKey()
        {
            // Each label's current content is turned into a string and a hotkey suffix from
            // resources is appended. This runs once, from the constructor; running it again would
            // append each suffix a second time.
            LblTitle.Content = LblTitle.Content.ToString() + Properties.Resources.LABEL_HOTKEY_T;
            LblURL.Content = LblURL.Content.ToString() + Properties.Resources.LABEL_HOTKEY_U;
            LblKeyword.Content = LblKeyword.Content.ToString() + Properties.Resources.LABEL_HOTKEY_W;
            LblComment.Content = LblComment.Content.ToString() + Properties.Resources.LABEL_HOTKEY_G;
        }

        /// <summary>
        /// 初期化時の処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void PageDialog_Load(object sender, RoutedEventArgs e)
        {
            // The controls are filled before the text boxes are registered with the watcher, and
            // each text box is paired with its own label.
            this.InitShowPageControl();

            this._checkEditControl.SetControl(TxtTitle, LblTitle);
            this._checkEditControl.SetControl(TxtURL, LblURL);
            this._checkEditControl.SetControl(TxtKeyword, LblKeyword);
            this._checkEditControl.SetControl(TxtComment, LblComment);
        }

        /// <summary>
        /// コントロールを初期化
        /// </summary>
        private void InitShowPageControl()
        {
            // Looks up the selected page and then its parent slide through ParentSlideId. It fills
            // the controls, sets the navigation buttons and finally clears the watcher's change
            // state; both navigation handlers call it again after changing _selectedPageId.
            ISyncData syncData = this._project.SyncData;

            ISyncPage syncPage = syncData.GetSyncPage(this._selectedPageId);

            if (syncPage == null)
            {
                // An unknown page ID, or a page whose parent slide is missing, ends with an
                // ArgumentException that carries no message.
                throw new ArgumentException();
            }

            ISyncSlide syncSlide = syncData.GetSyncSlide(syncPage.ParentSlideId);

            if (syncSlide == null)
            {
                throw new ArgumentException();
            }

            this.SetControlsValue(syncSlide, syncPage);

            this.SetEnableBtnPrev(syncData, this._selectedPageId);

            this.SetEnableBtnNext(syncData, this._selectedPageId);

            // This is called last, after every control value has been written, and it runs on each
            // page switch as well as on Load.
            this._checkEditControl.ClearChange();
        }

        /// <summary>
        /// コントロールに値をセット
        /// </summary>
        /// <param name="syncSlide">ISyncSlide</param>
        /// <param name="syncPage">ISyncPage</param>
        private void SetControlsValue(ISyncSlide syncSlide, ISyncPage syncPage)
        {
            TxtFile.Content = syncSlide.Title;
            TxtTitle.Text = syncPage.Title;
            TxtKeyword.Text = syncPage.Text;
            // A note made only of whitespace is shown as empty, while any other note keeps its
            // surrounding spaces. For example, "   " becomes "", but " memo " stays " memo ".
            string note = syncPage.Note;
            if (string.IsNullOrEmpty(syncPage.Note.Trim()))
            {
                note = string.Empty;
            }

            TxtComment.Text = note;

            // Focus starts on the title, with its text selected, each time a page is shown.
            TxtTitle.Focus();
            TxtTitle.SelectAll();

            PicThumbnail.Source = this.GetThumbnailImage(syncPage);

            // The URL box is editable only for Url pages. For any other type it is cleared and
            // disabled, and its text is then ignored when the update is built.
            if (syncPage.PageType == SlidePageType.Url)
            {
                TxtURL.Text = syncPage.Url;
                TxtURL.IsEnabled = true;
            }
            else
            {
                TxtURL.Text = string.Empty;
                TxtURL.IsEnabled = false;
            }
        }

        /// <summary>
        /// サムネイル画像取得
        /// </summary>
        /// <param name="page">ISyncPage</param>
        /// <returns>BitmapImage</returns>
        private BitmapImage GetThumbnailImage(ISyncPage page)
        {
            BitmapImage thumbnailImage;
            // Url pages show a fixed image, found through a relative URI made by joining a folder
            // name and a file name from resources. Every other page type is cast to IImgPage to
            // read LargeThumbnailPath.
            if (page.PageType == SlidePageType.Url)
            {
                /* タイプがUrlの場合は、固定画像を取得する */
                thumbnailImage = AuthorCommonUtility.GetBitmapImage(new Uri(Properties.Resources.FOLDER_NAME_COMMON_CONTENTS + Properties.Resources.FILE_NAME_URL_IMAGE, UriKind.Relative));
            }
            else
            {
                /* サムネイル画像取得 */
                thumbnailImage = AuthorCommonUtility.GetBitmapImage(((IImgPage)page).LargeThumbnailPath);
            }

            return thumbnailImage;
        }

        /// <summary>
        /// 「前ページ」ボタンの有効／無効の確認
        /// </summary>
        /// <param name="syncData">ISyncData</param>
        /// <param name="pageId">PageID</param>
        private void SetEnableBtnPrev(ISyncData syncData, int pageId)
        {
            if (this.IsFirstPage(syncData, pageId))
            {
                BtnPagePrev.IsEnabled = false;
            }
            else
            {
                BtnPagePrev.IsEnabled = true;
            }
        }

        /// <summary>
        /// 「次ページ」ボタンの有効／無効の確認
        /// </summary>
        /// <param name="syncData">ISyncData</param>
        /// <param name="pageId">PageID</param>
        private void SetEnableBtnNext(ISyncData syncData, int pageId)
        {
            if (this.IsEndPage(syncData, pageId))
            {
                BtnPageNext.IsEnabled = false;
            }
            else
            {
                BtnPageNext.IsEnabled = true;
            }
        }

        /// <summary>
        /// 先頭データかどうかを判定
        /// </summary>
        /// <param name="syncData">ISyncData</param>
        /// <param name="pageId">PageID</param>
        /// <returns>判定結果</returns>
        private bool IsFirstPage(ISyncData syncData, int pageId)
        {
            // Membership is not checked; the method only compares against the ID at index 0 of
            // Pages.
            int firstIndex = 0;
            return syncData.Pages[firstIndex].PageId == pageId;
        }

        /// <summary>
        /// 最後のデータかどうかを判定
        /// </summary>
        /// <param name="syncData">ISyncData</param>
        /// <param name="pageId">PageID</param>
        /// <returns>判定結果</returns>
        private bool IsEndPage(ISyncData syncData, int pageId)
        {
            // Pages must hold at least one entry. With exactly one page, this method and
            // IsFirstPage both return true, so both navigation buttons are disabled.
            int endIndex = syncData.Pages.Length - 1;
            return syncData.Pages[endIndex].PageId == pageId;
        }

        /// <summary>
        /// 編集監視イベントの処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void PageDialog_WatchControlChanged(object sender, EventArgs e)
        {
            // Any change reported by the watcher enables OK. Nothing in this class disables it
            // again.
            BtnOK.IsEnabled = true;
        }

        /// <summary>
        /// 「OK」ボタンを押下した時の処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            // OK sends the update whether or not the watcher saw a change, and then closes the
            // dialog.
            this.DoUpdateCommand();
            this.Close();
        }

        /// <summary>
        /// 内容更新
        /// </summary>
        private void DoUpdateCommand()
        {
            // The page is read again from the project only to get its PageType. All the edited
            // values come from the text boxes.
            ISyncPage syncPage = this._project.SyncData.GetSyncPage(this._selectedPageId);

            if (syncPage == null)
            {
                throw new ArgumentException();
            }

            // The command receives a newly built page object carrying the current page ID, not the
            // page object held by the project.
            ISyncPage uiCommandSyncPage = this.GetSyncPageUiCommand(syncPage.PageType, this._selectedPageId);

            UpdateSyncPageUiCommand updateCommand = new UpdateSyncPageUiCommand(this._project, uiCommandSyncPage);
            // The update is handed to the command processor rather than written to the project
            // directly.
            this._commandProcessor.Do(updateCommand, true);
        }

        /// <summary>
        /// ISyncPageの作成
        /// </summary>
        /// <param name="slidePageType">ページタイプ</param>
        /// <param name="pageId">ページID</param>
        /// <returns>ISyncPage</returns>
        private ISyncPage GetSyncPageUiCommand(SlidePageType slidePageType, int pageId)
        {
            // All four boxes are read, but url is passed on only for the Url type.
            string title = TxtTitle.Text;
            string url = TxtURL.Text;
            string keyword = TxtKeyword.Text;
            string comment = TxtComment.Text;

            switch (slidePageType)
            {
                case SlidePageType.PowerPoint:
                    {
                        return new PptPage(pageId, title, keyword, comment);
                    }

                case SlidePageType.Document:
                    {
                        return new XdwPage(pageId, title, keyword, comment);
                    }

                case SlidePageType.JpegImage:
                    {
                        return new ImgPage(pageId, title, keyword, comment);
                    }

                case SlidePageType.Url:
                    {
                        return new UrlPage(pageId, title, keyword, comment, url);
                    }

                case SlidePageType.Movie:
                    {
                        return new WmvPage(pageId, title, keyword, comment);
                    }

                // A page type outside these five cases cannot be saved and throws
                // ArgumentException.
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// 「前ページ」ボタンを押下した時の処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void BtnPagePrev_Click(object sender, RoutedEventArgs e)
        {
            // Pending edits are saved before moving, because InitShowPageControl overwrites every
            // text box with the next page's values.
            if (this._checkEditControl.IsChanged)
            {
                this.DoUpdateCommand();
            }

            this._selectedPageId = this.GetPrevPageId(this._project.SyncData, this._selectedPageId);

            this.InitShowPageControl();
        }

        /// <summary>
        /// 1つ手前のデータのIDを取得する
        /// </summary>
        /// <param name="syncData">ISyncData</param>
        /// <param name="pageId">ページID</param>
        /// <returns>ページID</returns>
        private int GetPrevPageId(ISyncData syncData, int pageId)
        {
            // Returns the ID just before pageId. For pages with IDs [5, 8, 12], pageId 8 gives 5.
            // For the first page the loop returns at once with the initial 0, which is why
            // BtnPagePrev is disabled there.
            int prevPageId = 0;

            foreach (ISyncPage page in syncData.Pages)
            {
                if (page.PageId == pageId)
                {
                    return prevPageId;
                }

                prevPageId = page.PageId;
            }

            throw new ArgumentException();
        }

        /// <summary>
        /// 「次ページ」ボタンを押下した時の処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void BtnPageNext_Click(object sender, RoutedEventArgs e)
        {
            // As with the previous-page button, any edits are saved first so that loading the next
            // page does not discard them.
            if (this._checkEditControl.IsChanged)
            {
                this.DoUpdateCommand();
            }

            this._selectedPageId = this.GetNextPageId(this._project.SyncData, this._selectedPageId);

            this.InitShowPageControl();
        }

        /// <summary>
        /// 1つ次のデータのIDを取得する
        /// </summary>
        /// <param name="syncData">ISyncData</param>
        /// <param name="pageId">ページID</param>
        /// <returns>ページID</returns>
        private int GetNextPageId(ISyncData syncData, int pageId)
        {
            // The flag makes the loop return the entry after the match. For IDs [5, 8, 12], pageId
            // 8 gives 12. For the last page, 12, the loop ends with no entry left to return.
            bool find = false;

            foreach (ISyncPage page in syncData.Pages)
            {
                if (find)
                {
                    return page.PageId;
                }

                if (page.PageId == pageId)
                {
                    find = true;
                }
            }

            // This is reached when pageId is the last page or is not in Pages at all; BtnPageNext
            // is disabled on the last page.
            throw new ArgumentException();
        }

        /// <summary>
        /// 「キャンセル」ボタンを押下した時の処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel sends no update, so unsaved edits on the current page are dropped. Edits
            // already saved while moving between pages stay in effect.
            this.Close();
        }
    }
}
