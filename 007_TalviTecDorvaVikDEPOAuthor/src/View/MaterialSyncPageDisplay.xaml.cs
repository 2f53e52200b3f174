/*
 * Shows the slide pages of a video project's sync data next to the video and keeps them in step
 * with playback in both directions. The constructor attaches handlers to the project's sync data
 * and to the play control, and Dispose detaches them. Playback changes and preview selections
 * reach pageControl through ExecuteSyncCommand. Commands the user issues on pageControl come back
 * through pageControl_SyncCommandExecuting, get the current player time and are recorded through
 * the command processor. The flags _eventProcessing and _commandDoProcessing mark which side
 * started a command so that it is not fed back to its source, and SetApplicationMode sets which
 * header and guide elements are visible.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TalviTec.DorvaVik.Author.Ui;
using TalviTec.DorvaVik.Framework;
using System.IO;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using TalviTec.DorvaVik.DEPOAuthor.Properties;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// MaterialSyncPageDisplay.xaml の相互作用ロジック
    /// </summary>
    public partial class MaterialSyncPageDisplay : System.Windows.Controls.UserControl, Model.IAuthorWindow, IDisposable
    {
        #region private const field

        /// <summary>
        /// Command id and player time given to the page command that SetSelectedItem builds when a
        /// page is picked in preview mode.
        /// </summary>
        private const int DUMMY_PLAYER_TIME = 0;
        private const int DUMMY_COMMAND_ID  = -1;

        #endregion private const field

        #region private field
        private IUiCommandProcessor _commandProcessor;
        private IPlayControl _playControl;
        private IVideoProject _project;
        private Model.ViewHandler.IAuthorViewHandler _viewHandler;
        /// <summary>
        /// True while a command from pageControl is being recorded; the play-control handlers skip
        /// execution while it is set, so the recorded command is not shown a second time.
        /// </summary>
        private bool _commandDoProcessing = false;
        /// <summary>
        /// True while a command coming from the play control is being executed on pageControl;
        /// pageControl_SyncCommandExecuting then only updates the page label and does not record
        /// the command.
        /// </summary>
        private bool _eventProcessing = false;
        /// <summary>
        /// Set by SetApplicationMode and cleared when pageControl executes any command; while it is
        /// set, a pause of the player redraws the current executable command.
        /// </summary>
        private bool _showGuide = false;
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Reached only when Dispose was not called; Dispose(false) does no work, because detaching
        /// events would touch other managed objects.
        /// </summary>
        ~MaterialSyncPageDisplay()
        {
            Logger.Debug("~MaterialSyncPageDisplay()");
            Dispose(false);
        }

        /// <summary>
        /// 資源解放
        /// </summary>
        public void Dispose()
        {
            Logger.Debug("MaterialSyncPageDisplay.Dispose()");
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the explicit Dispose path detaches the handlers added in the constructor, so
            // the sync data and play control stop referencing this control.
            if (disposing)
            {
                _project.SyncData.SyncPageUpdated -= new SyncPageUpdatedEventHandler(SyncData_SyncPageUpdated);
                _project.SyncData.ImportSlideCompleted -= new System.ComponentModel.AsyncCompletedEventHandler(SyncData_ImportSlideCompleted);
                _project.SyncData.SlideDeleted -= new EventHandler(SyncData_SlideDeleted);
                _playControl.CurrentExecutableSyncCommandChanged -= new CurrentSyncCommandChangedEventHandler(_playControl_CurrentExecutableSyncCommandChanged);
                _playControl.PlayerStatusChanged -= new PlayerStatusChangedEventHandler(_playControl_PlayerStatusChanged);
                
                // The fields are cleared only after detaching, because every unsubscription above
                // needs them still set.
                _viewHandler = null;
                _project = null;
                _commandProcessor = null;
                _playControl = null;
            }
        }
        #endregion private field

        #region constructor

        /// <summary>
        /// オプション資料再生画面(Materialを画面に出力する)コントロールを初期化する
        /// </summary>
        /// <param name="viewHandler">ビューハンドラ</param>
        /// <param name="project">project</param>
        /// <param name="commandProcessor">コマンドプロセッサ</param>
        /// <param name="playControl">再生コントロール</param>
        public MaterialSyncPageDisplay(Model.ViewHandler.IAuthorViewHandler viewHandler, IVideoProject project, IUiCommandProcessor commandProcessor, IPlayControl playControl)
        {
            InitializeComponent();
            this._viewHandler = viewHandler;
            this._project = project;
            this._commandProcessor = commandProcessor;
            this._playControl = playControl;
            // These subscriptions keep this control reachable from the project's sync data and the
            // play control until Dispose(true) removes them.
            this._project.SyncData.SyncPageUpdated += new SyncPageUpdatedEventHandler(SyncData_SyncPageUpdated);
            this._project.SyncData.ImportSlideCompleted += new System.ComponentModel.AsyncCompletedEventHandler(SyncData_ImportSlideCompleted);
            this._project.SyncData.SlideDeleted += new EventHandler(SyncData_SlideDeleted);
            this._playControl.CurrentExecutableSyncCommandChanged += new CurrentSyncCommandChangedEventHandler(_playControl_CurrentExecutableSyncCommandChanged);
            this._playControl.PlayerStatusChanged += new PlayerStatusChangedEventHandler(_playControl_PlayerStatusChanged);

            // Binds pageControl to the sync data and fills the page label before the control is
            // shown.
            this.SyncPageRefresh();
            this.SetAccessKey();
        }


        /// <summary>
        /// Appends each hotkey suffix to the label text from the XAML; it is called once from the
        /// constructor, since a second call would append the suffix again.
        /// </summary>
        private void SetAccessKey()
        {
            lblPointerBlue.Content = lblPointerBlue.Content.ToString() + Properties.Resources.LABEL_HOTKEY_B;
            lblPointerGreen.Content = lblPointerGreen.Content.ToString() + Properties.Resources.LABEL_HOTKEY_G;
            lblPointerRed.Content = lblPointerRed.Content.ToString() + Properties.Resources.LABEL_HOTKEY_R;

        }

        #endregion constructor


        /// <summary>
        /// 指定したMode用のUI表示を設定する
        /// </summary>
        /// <param name="mode">ApplicationMode</param>
        public void SetApplicationMode(Model.ViewHandler.ApplicationMode mode)
        {
            // Record and Preview reset pageControl and show only their own guide. Edit hides both
            // guides and leaves pageControl and the header as they were. Any other value changes
            // no element.
            switch (mode)
            {
                case ApplicationMode.Record:        // Recモード
                    this.pageControl.IsEditMode = true;
                    this.pageControl.SetAllHidden();
                    this.vbRecord.Visibility = Visibility.Visible;
                    this.vbPreview.Visibility = Visibility.Hidden;
                    this.gridSlidePageHeader.Visibility = Visibility.Visible;
                    // A fixed height of 36 for Record and 0 for Preview lets the header take or
                    // give up its space, not just hide its content.
                    this.gridSlidePageHeader.Height = 36;
                    this.txtPageInfo.Visibility = Visibility.Visible;
                    break;
                case ApplicationMode.Preview:       // 再生モード
                    this.pageControl.IsEditMode = false;
                    this.pageControl.SetAllHidden();
                    this.vbRecord.Visibility = Visibility.Hidden;
                    this.vbPreview.Visibility = Visibility.Visible;
                    this.gridSlidePageHeader.Visibility = Visibility.Hidden;
                    this.gridSlidePageHeader.Height = 0;
                    this.txtPageInfo.Visibility = Visibility.Hidden;
                    break;
                case ApplicationMode.Edit:       // 編集モード
                    this.vbRecord.Visibility = Visibility.Hidden;
                    this.vbPreview.Visibility = Visibility.Hidden;
                    break;
            }
            
            // Set for every mode, so the next pause in Record or Preview redraws the current
            // command.
            _showGuide = true;
        }

        /// <summary>
        /// 文書再生部にスライドページか、このコントロールにとって有効なコマンドが指示されたかを知らせるメソッド
        /// </summary>
        /// <param name="selectedItem">指示された文書ページ。それ以外の場合null </param>
        public void SetSelectedItem(object selectedItem)
        {
            // 再生モードの場合のみ描画する
            if (_viewHandler.AppMode == ApplicationMode.Preview)
            {
                // Anything other than a sync page, including null, is ignored.
                if (selectedItem is ISyncPage)
                {
                    ISyncPage page = (ISyncPage)selectedItem;
                    ISyncCommand command = new PageCommand(DUMMY_COMMAND_ID, page.PageId, DUMMY_PLAYER_TIME);
                    // The page is looked up again in the project's sync data by the id the command
                    // carries, so the page drawn is the one the project holds.
                    ExecuteSyncCommand(command, _project.SyncData.GetSyncPage(command.ReferencePageId));
                    // 一時停止でない場合は一時停止状態にする
                    if (_playControl.PlayerStatus != VideoPlayerStatus.Pause)
                    {
                        // Pausing keeps playback from replacing the chosen page with the next
                        // command.
                        _playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);
                    }
                }

            }
        }

        /// <summary>
        /// ステータステキストをセットする。
        /// </summary>
        /// <param name="status">ステータステキスト</param>
        public void SetStatus(string status)
        {
            //何もしない
        }

        #region イベントハンドラ

        /// <summary>
        /// 同期データ更新イベント
        /// </summary>
        /// <param name="sender">イベント送信者</param>
        /// <param name="e">イベントデータ</param>
        private void SyncData_SyncPageUpdated(object sender, SyncPageUpdatedEventArgs e)
        {
            // Only a page whose id already exists in the project is replaced and triggers a
            // redraw; a page with an unknown id is dropped.
            if (UpdateSyncPage(e.SyncPage))
            {
                SyncPageRefresh();
            }
        }

        /// <summary>
        /// マテリアルのインポート完了イベント
        /// </summary>
        /// <param name="sender">イベント送信者</param>
        /// <param name="e">イベント引数</param>
        private void SyncData_ImportSlideCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // Import completion can be reported off the UI thread, so the call is re-queued on the
            // dispatcher, with this control as sender and the same arguments, before it touches
            // pageControl.
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.BeginInvoke(new System.ComponentModel.AsyncCompletedEventHandler(SyncData_ImportSlideCompleted),
                    new object[] { this, e });
                return;
            }
            SyncPageRefresh();
        }

        /// <summary>
        /// 全スライド削除完了イベント
        /// </summary>
        /// <param name="sender">イベント送信者</param>
        /// <param name="e">イベント引数</param>
        private void SyncData_SlideDeleted(object sender, EventArgs e)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                // Same marshalling to the UI thread as for import completion.
                this.Dispatcher.BeginInvoke(new EventHandler(SyncData_SlideDeleted),
                    new object[] { this, e });
                return;
            }
            SyncPageRefresh();
        }

        /// <summary>
        /// カレント実行対象同期コマンドが切り替わったときし知らされるイベントのイベントハンドラ
        /// </summary>
        /// <param name="sender">イベント送信者</param>
        /// <param name="e">イベントデータ</param>
        private void _playControl_CurrentExecutableSyncCommandChanged(object sender, CurrentSyncCommandEventArgs e)
        {
            // 編集モードの場合処理しない
            if (_viewHandler.AppMode == ApplicationMode.Edit)
            {
                return;
            }
            // A null command means there is nothing to show, so the current page is left as it is.
            if (e.CurrentSyncCommand == null)
            {
                return;
            }
            if (!_commandDoProcessing)
            {
                // Marks the execution as playback driven, so pageControl_SyncCommandExecuting does
                // not record it as a new command.
                _eventProcessing = true;
                ExecuteSyncCommand(e.CurrentSyncCommand, _project.SyncData.GetSyncPage(e.CurrentSyncCommand.ReferencePageId));
                _eventProcessing = false;
            }
        }


        /// <summary>
        /// プレーヤのステータスが更新されたときに知らされるイベントのイベントハンドラ
        /// </summary>
        /// <param name="sender">イベント送信者</param>
        /// <param name="e">イベントデータ</param>
        private void _playControl_PlayerStatusChanged(object sender, PlayerStatusEventArgs e)
        {
            // 編集モードの場合処理しない
            if (_viewHandler.AppMode == ApplicationMode.Edit)
            {
                return;
            }
            // Nothing is redrawn while a command from pageControl is being recorded or when there
            // is no executable command.
            if (_playControl.CurrentExecutableSyncCommand != null && !_commandDoProcessing)
            {
                // Only a pause that comes after a mode change, and before any command has run on
                // pageControl, redraws the current executable command; later pauses leave the page
                // alone.
                if (_showGuide && e.PlayerStatus == VideoPlayerStatus.Pause)
                {
                    _eventProcessing = true;
                    ISyncCommand command = _playControl.CurrentExecutableSyncCommand;
                    ExecuteSyncCommand(command, _project.SyncData.GetSyncPage(command.ReferencePageId));
                    _eventProcessing = false;
                }
            }
        }

        #endregion イベントハンドラ

        private void btnPageNext_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // With no pages there is nothing to advance to, and the guides stay visible.
                if (this.pageControl.SyncData.GetPagesSortedByOrder().Length == 0)
                {
                    return;
                }

                this.vbRecord.Visibility = Visibility.Hidden;
                this.vbPreview.Visibility = Visibility.Hidden;

                // Advances pageControl and then pauses the player, as SetSelectedItem does after
                // picking a page.
                this.pageControl.Next();
                this._playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);
            }
            catch (MdApplicationException x)
            {
                this.ShowError(x);
            }
        }


        private void rbPointerBlue_Checked(object sender, RoutedEventArgs e)
        {
            // Each radio button only changes the color pageControl uses for new pointers;
            // SetPointer does not use the sender.
            SetPointer((RadioButton)sender, PointerColor.Blue);
        }

        private void rbPointerGreen_Checked(object sender, RoutedEventArgs e)
        {
            SetPointer((RadioButton)sender, PointerColor.Green);
        }

        private void rbPointerRed_Checked(object sender, RoutedEventArgs e)
        {
            SetPointer((RadioButton)sender, PointerColor.Red);
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            ISyncCommand command = _playControl.CurrentSyncCommand;
            if (command != null)
            {
                // Clearing needs a current command that the sync data accepts for a pointer with
                // no color; otherwise the method returns without recording anything.
                if (_project.SyncData.CanSetNonePointerCommand(command.CommandId))
                {
                    try
                    {
                        // The clear command reuses the current command's ids and position with no
                        // color, and takes the present player time.
                        ISyncCommand newCommand = this.AddClearSyncCommand(command, _playControl.PlayerTime);
                        AddSyncCommandUiCommand addCommand = new AddSyncCommandUiCommand(_project, newCommand);
                        // Recording goes through the command processor rather than straight into
                        // the sync data.
                        this._commandProcessor.Do(addCommand, true);
                    }
                    catch (MdOperationForbiddenException x)
                    {
                        // A forbidden operation is reported in the status bar instead of in a
                        // message box.
                        _viewHandler.SetStatus(x.Message);
                    }
                    catch (MdApplicationException x)
                    {
                        this.ShowError(x);
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }
            this._commandDoProcessing = false;
        }

        /// <summary>
        /// ユーザコントロールがLoaded時のハンドラ
        /// </summary>
        /// <param name="sender">イベント送信者</param>
        /// <param name="e">イベントデータ</param>
        private void ucMaterialSyncPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Blue is the default pointer color; checking it raises its Checked handler, which
            // sets pageControl's color.
            rbPointerBlue.IsChecked = true;
        }

        /// <summary>
        /// SyncCommandを実行中と知らされるイベントのイベントハンドラ
        /// </summary>
        /// <param name="sender">イベント送信者</param>
        /// <param name="e">イベントデータ</param>
        private void pageControl_SyncCommandExecuting(object sender, SyncCommandExecutingEventArgs e)
        {
            // The page label is refreshed for every executed command, whatever its source.
            txtPageInfo.Text = string.Format(Properties.Resources.LABEL_PAGE_NAME_FORMAT, pageControl.CurrentPage.PageId, pageControl.CurrentPage.Title);
            if (!_eventProcessing)
            {
                _commandDoProcessing = true;
                // The command is rebuilt with the player's current time, so a pointer drawn while
                // the player is at 45000 ms is recorded at 45000 ms, whatever time it held before.
                ISyncCommand info = RenewSyncCommand(e.SyncCommand, _playControl.PlayerTime);

                // 実行対象のコマンドがPageCommandでないなら、カレント実行対象同期コマンドが取得できているか確認する
                if (info.Type != SyncCommandType.Page && _playControl.CurrentSyncCommand == null)
                {
                    // A non-page command can't be recorded without a current command to compare
                    // pages with, so the flag is reset before leaving.
                    _commandDoProcessing = false;
                    return;
                }

                // 実行対象がPageCommandかカレント実行対象同期コマンドの指示ページと同じページを参照している
                if ( (info.Type == SyncCommandType.Page) ||
                     (info.ReferencePageId == _playControl.CurrentSyncCommand.ReferencePageId) )
                {
                    // A page command is recorded even when no current command exists, because the
                    // || stops before it reads CurrentSyncCommand. A pointer is recorded only on
                    // the page that the current command refers to.
                    try
                    {
                        AddSyncCommandUiCommand command = new AddSyncCommandUiCommand(_project, info);
                        _commandProcessor.Do(command, true);
                    }
                    catch (MdOperationForbiddenException x)
                    {
                        _viewHandler.SetStatus(x.Message);
                    }
                    catch (MdApplicationException x)
                    {
                        this.ShowError(x);
                    }
                }
                else
                {
                    // A pointer on a different page from the current command is refused and
                    // reported in the status bar.
                    _viewHandler.SetStatus(Properties.Resources.STATUS_COMMAND_PAGE_ID_CONFLICTIONG);
                }
                _commandDoProcessing = false;
            }
            
            // Any command that runs on pageControl ends the redraw on pause that a mode change set
            // up.
            _showGuide = false;
        }

        /// <summary>
        /// エラーが発生したと知らされるイベントのイベントハンドラ
        /// </summary>
        /// <param name="sender">イベント送信者</param>
        /// <param name="e">イベントデータ</param>
        private void pageControl_Error(object sender, ErrorEventArgs e)
        {
            // Application exceptions raised by pageControl are dropped here; any other exception
            // is rethrown from this handler.
            if (!(e.GetException() is MdApplicationException))
            {
                // アプリケーション例外以外は発生元に投げる
                throw e.GetException();
            }
        }

        #region privateメソッド

        /// <summary>
        /// Pageのリストを更新する
        /// </summary>
        private void SyncPageRefresh()
        {
            // Hands pageControl the project's current sync data; the label is updated only when
            // pageControl has a current page.
            this.pageControl.SyncData = _project.SyncData;
            if (this.pageControl.CurrentPage != null)
            {
                txtPageInfo.Text = string.Format(Properties.Resources.LABEL_PAGE_NAME_FORMAT, pageControl.CurrentPage.PageId, pageControl.CurrentPage.Title);
            }
        }

        /// <summary>
        /// SyncPageを更新する
        /// </summary>
        /// <param name="page">更新対象SyncPage</param>
        /// <returns>更新に成功したらtrue</returns>
        private bool UpdateSyncPage(ISyncPage page)
        {
            ISyncPage[] pages = _project.SyncData.Pages;
            // Linear search by PageId; the first match is replaced in the array returned by Pages
            // and the search stops.
            for (int i = 0; i < pages.Length; i++)
            {
                if (pages[i].PageId == page.PageId)
                {
                    pages[i] = page;
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// 同期コマンドを現在のメディアの再生時間を考慮した新しいコマンドに再生成する
        /// </summary>
        /// <param name="srcCommand">元になるコマンド</param>
        /// <param name="position">現在のメディア再生位置[ms]</param>
        private ISyncCommand RenewSyncCommand(ISyncCommand srcCommand, long position)
        {
            ISyncCommand resultCommand;
            // Only page and pointer commands can get a new time; any other type throws
            // ArgumentException, which pageControl_SyncCommandExecuting does not catch.
            switch (srcCommand.Type)
            {
                case (SyncCommandType.Page):
                    // Keeps the command id and the referenced page; only the time changes.
                    resultCommand = new PageCommand(srcCommand.CommandId, srcCommand.ReferencePageId, position);
                    break;
                case (SyncCommandType.Pointer):
                    IPointerCommand info = (IPointerCommand)srcCommand;
                    // Coordinates, color and referenced command id are copied unchanged; only the
                    // time becomes position.
                    resultCommand = new PointerCommand(info.CommandId, info.ReferencePageId,
                                                       position, info.X, info.Y, info.Color, info.ReferenceCommandId);
                    break;
                default:
                    throw new System.ArgumentException();
            }
            return resultCommand;
        }

        /// <summary>
        /// Pointerをクリアするための同期コマンドを生成する
        /// Clearするコマンドを作る
        /// </summary>
        /// <param name="srcCommand">元になるコマンド</param>
        /// <param name="position">現在のメディア再生位置[ms]</param>
        /// <returns>結果情報</returns>
        private ISyncCommand AddClearSyncCommand(ISyncCommand srcCommand, long position)
        {
            //無効コマンドはこのメソッドを呼ばない
            IPointerCommand info = (IPointerCommand)srcCommand;
            // The cast requires srcCommand to be a pointer command. For example, a blue pointer at
            // (120, 80) cleared while the player is at 30000 ms gives the same ids, page and
            // coordinates at 30000 ms with PointerColor.None.
            ISyncCommand resultCommand = new PointerCommand(info.CommandId, info.ReferencePageId,
                                               position, info.X, info.Y, PointerColor.None, info.ReferenceCommandId);
            return resultCommand;
        }

        /// <summary>
        /// ポインターを設定する
        /// </summary>
        /// <param name="sender">呼び出し元</param>
        /// <param name="color">ポインター色</param>
        private void SetPointer(RadioButton sender, PointerColor color)
        {
            pageControl.PointerColor = color;
        }

        /// <summary>
        /// 同期コマンドを実行する
        /// </summary>
        /// <param name="command">発火させる同期コマンド</param>
        /// <param name="page">発火させるマテリアルののページ</param>
        private void ExecuteSyncCommand(ISyncCommand command, ISyncPage page)
        {
            try
            {
                // Both guides are hidden before any page is shown, whichever path requested it.
                this.vbRecord.Visibility = Visibility.Hidden;
                this.vbPreview.Visibility = Visibility.Hidden;

                // If drawing fails with an application exception, the error is shown in a message
                // box and the guides stay hidden.
                pageControl.Execute(command, page);
            }
            catch (MdApplicationException x)
            {
                this.ShowError(x);
            }
        }

        /// <summary>
        /// メッセージボックスを出力
        /// </summary>
        /// <param name="exception">例外</param>
        private void ShowError(System.Exception exception)
        {
            // Uses the exception message as the text and the resource title as the caption.
            MessageBox.Show(exception.Message, Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Error);
        }
        
        #endregion privateメソッド
    }
}
