/*
 * Hosts the authoring window for the tool manager's project, turning project, command-stack,
 * player and timeline events into menu, toolbar, status-bar and title updates. The constructor
 * stores its four collaborators, notes whether the project is a video project and which mode it
 * uses, subscribes to events and mounts the main view. After the first render, import dialogs open
 * for any content the project still lacks. Edits, saves and DAF output are built as UI commands
 * and run through the command processor, often with a modal progress dialog. Closing offers to
 * save a dirty project, releases player media and, in continue mode, reopens content type
 * selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using TalviTec.DorvaVik.DEPOAuthor.View;
using TalviTec.DorvaVik.Author;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.Author.Ui;
using TalviTec.DorvaVik.Author.Ui.Logics;
using TalviTec.DorvaVik.Author.SettingsManager;
using TalviTec.DorvaVik.DEPOAuthor.Model;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.AuthorCommon.View;
using TalviTec.DorvaVik.Framework;
using TalviTec.DorvaVik.Server;
using TalviTec.DorvaVik.DEPOAuthor.Properties;

namespace TalviTec.DorvaVik.DEPOAuthor
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window, IDisposable, System.Windows.Markup.IComponentConnector
    {
        #region private member

        /// <summary>
        /// Holds the project and save state; elsewhere it is also cast to IAuthorMgr for narration,
        /// wave and content-type operations, so the injected object has to implement both
        /// interfaces.
        /// </summary>
        private IToolMgr _toolMgr;
        /// <summary>
        /// Supplies the main view, the per-mode layout list, the timeline panel, the player and the
        /// current AppMode; most menu enabling reads its state.
        /// </summary>
        private IAuthorViewHandler _viewHandler;
        /// <summary>
        /// Every edit command goes through this processor's Do, and its undo and redo stack events
        /// are what enable or disable the Undo and Redo menu items and buttons.
        /// </summary>
        private IUiCommandProcessor _commandProcessor;
        /// <summary>
        /// Paused before most modal operations and edits; its PlayerTime is the position used to
        /// decide and perform source division.
        /// </summary>
        private IPlayControl _playControl;

        /// <summary>
        /// Set to true only by the New menu and New button just before Close. mw_Closing reads it
        /// to decide whether to open the content type dialog, and resets it to false when the user
        /// cancels closing.
        /// </summary>
        private bool _isContinueMode;
        /// <summary>
        /// Fixed in the constructor from the project's runtime type; document projects leave it
        /// false and skip every timeline, player and sync-data path.
        /// </summary>
        private bool _isVideoProject;

        /// <summary>
        /// Last item reported by a layout through SetSelectedItem; the Delete menu acts on whatever
        /// is stored here, and null makes Delete do nothing.
        /// </summary>
        private object _selectedItem = null;
        /// <summary>
        /// Assigned only for video projects; for document projects it keeps the enum's default
        /// value, which SetApplicationMode still compares against.
        /// </summary>
        private VideoProjectMode _videoProjectMode;
        /// <summary>
        /// Cleared at the start of ImportSourceVideo and set by the cancel button of the initial
        /// source import dialog; mw_ContentRendered checks it to skip the follow-up capture or
        /// slide import when the user cancelled.
        /// </summary>
        private bool _isSrcCancel;

        /// <summary>
        /// Upper bound on source layers: mLayerAdd_Click refuses to add past it, and ImportSlide
        /// subtracts the current layer count from it to cap how many narrations one import may
        /// create.
        /// </summary>
        private const int SOURCE_LAYER_MAXLENGTH = 50;

        #endregion

        #region dispose
        /// <summary>
        /// デストラクタ
        /// </summary>
        ~MainWindow()
        {
            // The finalizer passes false, so the managed-cleanup block is skipped and nothing else
            // runs here.
            Dispose(false);
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        public void Dispose()
        {
            // Performs the managed cleanup and then suppresses finalization, since the finalizer
            // would have nothing left to do.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄するか</param>
        protected virtual void Dispose(bool disposing)
        {
            // Each collaborator is unsubscribed, disposed and set to null, so a second
            // Dispose(true) (for example Unloaded followed by an explicit call) skips those
            // blocks; the thumbnail singleton below is disposed on every call.
            if (disposing == true)
            {
                // マネージリソースの破棄

                // メンバ変数のイベント破棄
                if (_toolMgr != null)
                {
                    // Removing with a freshly created delegate works because delegate equality
                    // compares target and method, so this detaches the handler attached in the
                    // constructor.
                    _toolMgr.Project.IsDafCreatablePropertyChanged -= new IsDafCreatablePropertyChangedEventHandler(Project_IsDafCreatablePropertyChanged);
                    _toolMgr.SaveProjectCompleted -= new System.ComponentModel.AsyncCompletedEventHandler(ToolMgr_SaveProjectCompleted);
                    ((IDisposable)_toolMgr).Dispose();
                    _toolMgr = null;
                }

                // Undo and redo handlers are detached before disposal so the disposed processor
                // cannot call back into this window.
                if (_commandProcessor != null)
                {
                    _commandProcessor.UndoCommandStackChanged -= new CommandStackChangedEventHandler(_commandProcessor_UndoCommandStackChanged);
                    _commandProcessor.RedoCommandStackChanged -= new CommandStackChangedEventHandler(_commandProcessor_RedoCommandStackChanged);
                    ((IDisposable)_commandProcessor).Dispose();
                    _commandProcessor = null;
                }

                // The view handler is disposed directly through its own interface, unlike the
                // others, which are cast to IDisposable.
                if (_viewHandler != null)
                {
                    _viewHandler.Dispose();
                    _viewHandler = null;
                }

                // The play control is disposed last among the injected collaborators, after the
                // view handler that hosts the player.
                if (_playControl != null)
                {
                    ((IDisposable)_playControl).Dispose();
                    _playControl = null;
                }

                // Releases the shared ThumbnailCreator instance obtained through GetInstance.
                ThumbnailCreator.GetInstance().Dispose();
            }
        }
        #endregion

        #region mw_Unloaded
        /// <summary>
        /// Unloading the window is the point where all collaborators get released.
        /// </summary>
        private void mw_Unloaded(object sender, RoutedEventArgs e)
        {
            // Calls the public Dispose, which also suppresses finalization.
            Dispose();
        }
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="toolMgr">ツールマネージャー</param>
        /// <param name="viewHandler">ビューハンドラー</param>
        /// <param name="commandProcessor">コマンドプロセッサ</param>
        /// <param name="playControl">プレイコントロール</param>
        public MainWindow(IToolMgr toolMgr, IAuthorViewHandler viewHandler, IUiCommandProcessor commandProcessor, IPlayControl playControl)
        {
            // Must run first so the named XAML controls exist before the fields are assigned and
            // handlers or InitializeLayout touch them.
            InitializeComponent();

            // Loads the window icon from the application's embedded resources through a pack URI.
            this.Icon = System.Windows.Media.Imaging.BitmapFrame.Create(new System.Uri("pack://application:,,,/Resources/FX_DA.ico", System.UriKind.RelativeOrAbsolute));

            // The injected collaborators are stored before any subscription, because the handlers
            // and InitializeLayout read them through these fields.
            this._toolMgr = toolMgr;
            this._viewHandler = viewHandler;
            this._playControl = playControl;
            this._commandProcessor = commandProcessor;

            // A project is treated as video exactly when it implements IVideoProject; only then is
            // a mode read, so document projects leave the mode at its default.
            this._isVideoProject = toolMgr.Project is IVideoProject;
            if (this._isVideoProject)
            {
                this._videoProjectMode = ((IVideoProject)toolMgr.Project).Mode;
            }

            // A freshly opened window never starts in continue mode; only the New actions turn it
            // on.
            this._isContinueMode = false;

            // イベント登録
            this._toolMgr.Project.IsDafCreatablePropertyChanged += new IsDafCreatablePropertyChangedEventHandler(Project_IsDafCreatablePropertyChanged);
            // These subscriptions apply to every project type; the metadata subscription below
            // casts the project to IMetaDataProject, so every project passed in must implement it.
            this._toolMgr.SaveProjectCompleted += new System.ComponentModel.AsyncCompletedEventHandler(ToolMgr_SaveProjectCompleted);
            // Undo and redo stack changes drive both menu and button enabling and a status
            // refresh.
            this._commandProcessor.UndoCommandStackChanged += new CommandStackChangedEventHandler(_commandProcessor_UndoCommandStackChanged);
            this._commandProcessor.RedoCommandStackChanged += new CommandStackChangedEventHandler(_commandProcessor_RedoCommandStackChanged);
            ((IMetaDataProject)this._toolMgr.Project).MetaData.MetaDataItemUpdated += new MetaDataItemUpdatedEventHandler(Metadata_MetaDataItemUpdated);

            // Video projects get mode-specific data events plus player-time and timeline events;
            // document projects get none of these.
            if (this._isVideoProject)
            {
                // Slide-video mode listens to the sync data (slides, sync commands, script import
                // and offset) so the page and command counts in the status bar stay current.
                if (this._videoProjectMode == VideoProjectMode.SlideVideo)
                {
                    // スライド動画の場合
                    ((IVideoProject)this._toolMgr.Project).SyncCommandStateUpdated += new SyncCommandsUpdatedEventHandler(Project_SyncCommandStateUpdated);
                    ((IVideoProject)this._toolMgr.Project).SyncData.ImportSlideCompleted += new System.ComponentModel.AsyncCompletedEventHandler(SyncData_ImportSlideCompleted);
                    ((IVideoProject)this._toolMgr.Project).SyncData.SlideDeleted += new EventHandler(SyncData_SlideDeleted);
                    ((IVideoProject)this._toolMgr.Project).SyncData.SyncCommandRemoved += new SyncCommandUpdatedEventHandler(SyncData_SyncCommandRemoved);
                    ((IVideoProject)this._toolMgr.Project).SyncData.SyncCommandCleared += new EventHandler(SyncData_SyncCommandCleared);
                    ((IVideoProject)this._toolMgr.Project).SyncData.SyncCommandOffset += new EventHandler(SyncData_SyncCommandOffset);
                    ((IVideoProject)this._toolMgr.Project).SyncData.SyncCommandScriptImported += new ScriptImportedEventHandler(SyncData_SyncCommandScriptImported);
                }
                else if (this._videoProjectMode == VideoProjectMode.EasyCapture)
                {
                    // かんたんキャプチャーの場合
                    ((IVideoProject)this._toolMgr.Project).VoiceImageData.CaptureCommandRemoved += new EventHandler(VoiceImageData_CaptureCommandRemoved);
                    ((IVideoProject)this._toolMgr.Project).VoiceImageData.CaptureCommandCleared += new EventHandler(VoiceImageData_CaptureCommandCleared);
                    ((IVideoProject)this._toolMgr.Project).VoiceImageData.CaptureCommandUpdated += new CaptureCommandUpdatedEventHandler(VoiceImageData_CaptureCommandUpdated);
                    ((IVideoProject)this._toolMgr.Project).VoiceImageData.CaptureCommandsUpdated += new CaptureCommandsUpdatedEventHandler(VoiceImageData_CaptureCommandsUpdated);
                    ((IVideoProject)this._toolMgr.Project).VoiceImageData.CaptureImageImportCompleted += new System.ComponentModel.AsyncCompletedEventHandler(VoiceImageData_CaptureImageImportCompleted);
                    ((IVideoProject)this._toolMgr.Project).VoiceImageData.CaptureImageImported += new System.ComponentModel.AsyncCompletedEventHandler(VoiceImageData_CaptureImageImported);
                }

                // Player time changes re-evaluate menu state, mainly whether the source can be
                // divided at the new position.
                this._playControl.PlayerTimeChanged += new PlayerTimeChangedEventHandler(_playControl_PlayerTimeChanged);

                // The timeline panel is optional here: if the view handler returns something other
                // than a TimeLinePanel, no timeline events are wired.
                TimeLinePanel timeLinePanel = _viewHandler.GetTimeLinePanel() as TimeLinePanel;
                if (timeLinePanel != null)
                {
                    // Select, reorder, create and delete on the timeline all share one handler
                    // that refreshes duration and menu state.
                    timeLinePanel.SelectTimeLineCompleted += new TimeLinePanelUpdatedEventHandler(TimeLinePanel_ActionTimeLineCompleted);
                    timeLinePanel.ReorderTimeLineCompleted += new TimeLinePanelUpdatedEventHandler(TimeLinePanel_ActionTimeLineCompleted);
                    timeLinePanel.CreateTimeLineCompleted += new TimeLinePanelUpdatedEventHandler(TimeLinePanel_ActionTimeLineCompleted);
                    timeLinePanel.DeleteTimeLineCompleted += new TimeLinePanelUpdatedEventHandler(TimeLinePanel_ActionTimeLineCompleted);
                }
            }

            // Layout wiring runs last, after all subscriptions, and ends by putting the main view
            // into gridMain.
            this.InitializeLayout();
        }

        #region event methods

        #region イベントが中 -> コマンドプロセッサ

        #region _commandProcessor_UndoCommandStackChanged
        /// <summary>
        /// Fires whenever the undo stack changes, including after Do, Undo and Redo.
        /// </summary>
        private void _commandProcessor_UndoCommandStackChanged(object sender, CommandStackEventArgs e)
        {
            // A count above zero enables Undo, so an empty stack (count 0) disables it; the
            // toolbar button simply mirrors the menu item.
            this.mUndo.IsEnabled = e.StackCount > 0;
            this.btnUndo.IsEnabled = this.mUndo.IsEnabled;

            // An undo can change layers, so the total duration and the timeline-dependent menu
            // items are recomputed here.
            this.SetStatusVideo();
            this.SetMenuAndToolberStatus(this._viewHandler.AppMode);
        }
        #endregion

        #region _commandProcessor_RedoCommandStackChanged
        /// <summary>
        /// Same pattern as the undo handler, applied to the redo stack.
        /// </summary>
        void _commandProcessor_RedoCommandStackChanged(object sender, CommandStackEventArgs e)
        {
            // Redo is enabled only while the redo stack holds at least one command.
            this.mRedo.IsEnabled = e.StackCount > 0;
            this.btnRedo.IsEnabled = this.mRedo.IsEnabled;
            // Duration and menu state are refreshed because a redone command may add or remove
            // source material.
            this.SetStatusVideo();
            this.SetMenuAndToolberStatus(this._viewHandler.AppMode);
        }
        #endregion

        #endregion

        #region イベントが中 -> プロジェクト

        #region _playControl_PlayerTimeChanged
        /// <summary>
        /// Only menu state is refreshed; source division depends on CanSourceDivide at the current
        /// PlayerTime.
        /// </summary>
        void _playControl_PlayerTimeChanged(object sender, PlayerTimeEventArgs e)
        {
            this.SetMenuAndToolberStatus(this._viewHandler.AppMode);
        }
        #endregion

        #region Metadata_MetaDataItemUpdated
        /// <summary>
        /// The window title embeds the metadata title, so any metadata item update rebuilds it.
        /// </summary>
        void Metadata_MetaDataItemUpdated(object sender, MetaDataItemUpdatedEventArgs e)
        {
            this.SetWindowTitle();
        }
        #endregion

        #region Project_IsDafCreatablePropertyChanged
        /// <summary>
        /// May be raised from a worker thread.
        /// </summary>
        void Project_IsDafCreatablePropertyChanged(object sender, IsDafCreatablePropertyChangedEventArgs e)
        {
            // If called off the UI thread, the same handler is re-posted to the dispatcher with
            // the same arguments and this call returns, so controls are touched only on the UI
            // thread.
            if (!(Dispatcher.CheckAccess()))
            {
                Dispatcher.BeginInvoke(new IsDafCreatablePropertyChangedEventHandler(Project_IsDafCreatablePropertyChanged), this, e);
                return;
            }

            // Enables or disables both the Export menu item and the DAF button together.
            this.SetDafCreatable(e.IsDafCreatable);
        }
        #endregion

        #region ToolMgr_SaveProjectCompleted
        /// <summary>
        /// Saving may complete on another thread, hence the same dispatcher hand-off as above.
        /// </summary>
        void ToolMgr_SaveProjectCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (!(Dispatcher.CheckAccess()))
            {
                Dispatcher.BeginInvoke(new System.ComponentModel.AsyncCompletedEventHandler(ToolMgr_SaveProjectCompleted), this, e);
                return;
            }

            // After a save the current project file path may be new, and the title shows that
            // path.
            this.SetWindowTitle();
        }
        #endregion

        #region SyncData_SyncCommandScriptImported
        /// <summary>
        /// [イベント]同期コマンド[ScriptImported]
        /// </summary>
        /// <param name="sender">プロジェクトクラス</param>
        /// <param name="e">スクリプトインポートイベントデータ</param>
        void SyncData_SyncCommandScriptImported(object sender, ScriptImportedEventArgs e)
        {
            // Counts are refreshed before the modal summary is shown, so the status bar is already
            // current while the message box is open.
            this.SetStatusPageNum();
            this.SetStatusCommandNum();

            // The message always starts with the valid count, and each failure category is
            // appended only when its count is above zero; for example 12 valid and 0 of each
            // failure yields just the success line.
            StringBuilder message = new StringBuilder();
            message.AppendFormat(Properties.Resources.MSG_MAIN_FORM_LOAD_SCRIPT_RESULT_SUCCESS, e.CasesOfValid);
            // Sync commands rejected because of an unknown page id are reported only when present.
            if (e.CasesOfInvalidPageId > 0)
            {
                message.AppendFormat(Properties.Resources.MSG_MAIN_FORM_LOAD_SCRIPT_RESULT_INVALID_PAGE, e.CasesOfInvalidPageId);
            }

            // Sync commands rejected for malformed script lines get their own line in the summary.
            if (e.CasesOfInvalidScriptFormat > 0)
            {
                message.AppendFormat(Properties.Resources.MSG_MAIN_FORM_LOAD_SCRIPT_RESULT_INVALID_FORMAT, e.CasesOfInvalidScriptFormat);
            }

            // Shown as an information box with OK only; the import result itself is already
            // applied by the time this appears.
            MessageBox.Show(message.ToString(), Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }
        #endregion

        #region SyncData_SyncCommandOffset
        /// <summary>
        /// An offset shifts sync command times; the counts are refreshed the same way as after the
        /// other sync-data events.
        /// </summary>
        void SyncData_SyncCommandOffset(object sender, EventArgs e)
        {
            this.SetStatusPageNum();
            this.SetStatusCommandNum();
        }
        #endregion

        #region SyncData_SyncCommandCleared
        /// <summary>
        /// After all sync commands are cleared, the page and command counts are redrawn from the
        /// project.
        /// </summary>
        private void SyncData_SyncCommandCleared(object sender, EventArgs e)
        {
            this.SetStatusPageNum();
            this.SetStatusCommandNum();
        }
        #endregion

        #region SyncData_SyncCommandRemoved
        /// <summary>
        /// [イベント][SyncCommandRemoved]スクリプトをsortedCommandsから削除
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">スクリプトコマンド</param>
        void SyncData_SyncCommandRemoved(object sender, SyncCommandUpdatedEventArgs e)
        {
            // Recomputes both counts from the project rather than from the event data.
            this.SetStatusPageNum();
            this.SetStatusCommandNum();
        }
        #endregion

        #region Project_SyncCommandStateUpdated
        /// <summary>
        /// [イベント]アニメーション発火
        /// </summary>
        /// <param name="sender">プロジェクトデータ</param>
        /// <param name="e">アニメーションコマンド</param>
        void Project_SyncCommandStateUpdated(object sender, SyncCommandsUpdatedEventArgs e)
        {
            // A sync command state change recomputes the slide and command counts in the status
            // bar.
            this.SetStatusPageNum();
            this.SetStatusCommandNum();
        }
        #endregion

        #region SyncData_SlideDeleted
        /// <summary>
        /// [イベント]スライド削除イベント
        /// </summary>
        /// <param name="sender">プロジェクトデータ</param>
        /// <param name="e">（未使用）</param>
        private void SyncData_SlideDeleted(object sender, EventArgs e)
        {
            // Deleting a slide can also remove its commands, so both counts are redrawn.
            this.SetStatusPageNum();
            this.SetStatusCommandNum();
        }
        #endregion

        #region SyncData_ImportSlideCompleted
        /// <summary>
        /// [イベント]スライド追加完了通知を受信
        /// </summary>
        /// <param name="sender">プロジェクトデータ</param>
        /// <param name="e">（未使用）</param>
        private void SyncData_ImportSlideCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // Slide import completes asynchronously, so the call is re-posted to the UI thread
            // when needed.
            if (!(Dispatcher.CheckAccess()))
            {
                Dispatcher.BeginInvoke(new System.ComponentModel.AsyncCompletedEventHandler(SyncData_ImportSlideCompleted), this, e);
                return;
            }

            // Counts are read from the project after import, so pages added by the import are
            // included.
            this.SetStatusPageNum();
            this.SetStatusCommandNum();
        }
        #endregion

        #region VoiceImageData_CaptureImageImported
        /// <summary>
        /// [イベント]キャプチャー画像が追加完了
        /// </summary>
        /// <param name="sender">プロジェクトデータ</param>
        /// <param name="e">（未使用）</param>
        void VoiceImageData_CaptureImageImported(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // Off the UI thread, the call is re-posted to the ImportCompleted handler, which
            // performs the identical pair of status updates.
            if (!(Dispatcher.CheckAccess()))
            {
                Dispatcher.BeginInvoke(new System.ComponentModel.AsyncCompletedEventHandler(VoiceImageData_CaptureImageImportCompleted), this, e);
                return;
            }

            // In easy-capture mode the page slot shows the capture image count and the command
            // slot shows the capture command count.
            this.SetStatusEasyCaptureNum();
            this.SetStatusEasyCaptureCommandNum();
        }
        #endregion

        #region VoiceImageData_CaptureImageImportCompleted
        /// <summary>
        /// [イベント]キャプチャー画像が追加完了
        /// </summary>
        /// <param name="sender">プロジェクトデータ</param>
        /// <param name="e">（未使用）</param>
        void VoiceImageData_CaptureImageImportCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // Same dispatcher hand-off as the other asynchronous completion handlers.
            if (!(Dispatcher.CheckAccess()))
            {
                Dispatcher.BeginInvoke(new System.ComponentModel.AsyncCompletedEventHandler(VoiceImageData_CaptureImageImportCompleted), this, e);
                return;
            }

            // Both easy-capture counts are recomputed from the project's voice image data.
            this.SetStatusEasyCaptureNum();
            this.SetStatusEasyCaptureCommandNum();
        }
        #endregion

        #region VoiceImageData_CaptureCommandRemoved
        /// <summary>
        /// [イベント]キャプチャーがsortedCommandsから削除
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">スクリプトコマンド</param>
        void VoiceImageData_CaptureCommandRemoved(object sender, EventArgs e)
        {
            // Removing a capture command changes the command count; both counts are refreshed
            // together.
            this.SetStatusEasyCaptureNum();
            this.SetStatusEasyCaptureCommandNum();
        }
        #endregion

        #region VoiceImageData_CaptureCommandUpdated
        /// <summary>
        /// [イベント]キャプチャーが更新
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">スクリプトコマンド</param>
        void VoiceImageData_CaptureCommandUpdated(object sender, CaptureCommandUpdatedEventArgs e)
        {
            // A single capture command update still triggers a full recount of both values.
            this.SetStatusEasyCaptureNum();
            this.SetStatusEasyCaptureCommandNum();
        }
        #endregion

        #region VoiceImageData_CaptureCommandsUpdated
        /// <summary>
        /// [イベント]キャプチャーが変更されました
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">スクリプトコマンド</param>
        void VoiceImageData_CaptureCommandsUpdated(object sender, CaptureCommandsUpdatedEventArgs e)
        {
            // Bulk updates of capture commands refresh the same two status fields.
            this.SetStatusEasyCaptureNum();
            this.SetStatusEasyCaptureCommandNum();
        }
        #endregion

        #region VoiceImageData_CaptureCommandCleared
        /// <summary>
        /// プロジェクト[CaptureCommandCleared]キャプチャーのクリアに対するチェック
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">スクリプトデータ</param>
        void VoiceImageData_CaptureCommandCleared(object sender, EventArgs e)
        {
            // Clearing capture commands sets the command count shown to whatever the project now
            // reports, typically zero.
            this.SetStatusEasyCaptureNum();
            this.SetStatusEasyCaptureCommandNum();
        }
        #endregion

        #endregion

        #region イベントが中 -> MainWindow

        #region SetSelectedItem
        /// <summary>
        /// [コントロールイベント]編集アイテムが選択されたイベントの受信
        /// </summary>
        /// <param name="selectedItem">表示アイテム</param>
        public void SetSelectedItem(object selectedItem)
        {
            // The item is stored even when it is not deletable, so a later Delete click uses
            // whatever was last selected.
            _selectedItem = selectedItem;
            // These eight types are exactly those that DeleteSelectedItem turns into a delete
            // command; other selections, including sync pages, leave Delete disabled.
            if (selectedItem is ISyncCommand ||
                selectedItem is ISyncSlide ||
                selectedItem is ICaptureCommand ||
                selectedItem is CaptureInfo ||
                selectedItem is NarrationData ||
                selectedItem is TimeIndexItem ||
                selectedItem is ValidateTimeInfo ||
                selectedItem is CaptionData)
            {
                // Enabling Delete here is what makes mDelete_Click reachable for the stored item.
                this.mDelete.IsEnabled = true;
            }
            else
            {
                // Any other selection, including null, disables Delete.
                this.mDelete.IsEnabled = false;
            }
        }
        #endregion

        #region SetApplicationMode
        /// <summary>
        /// [コントロールイベント]ApplicationMode変更
        /// </summary>
        /// <param name="mode"></param>
        public void SetApplicationMode(ApplicationMode mode)
        {
            //  AuthorViewHandlerが初期化時NULLであるvideoPlayerを生成するように変更されたため
            //  初回リセット時に表示を再度設定するように変更
            if (this._videoProjectMode == VideoProjectMode.SlideVideo ||
                this._videoProjectMode == VideoProjectMode.EasyCapture)
            {
                // The main view object may be created after initialization, so if the current main
                // view is not yet a child of gridMain, the grid is emptied and that view is added;
                // this applies to slide-video and easy-capture modes only.
                if (this.gridMain.Children.IndexOf((UIElement)_viewHandler.GetMainView()) < 0)
                {
                    this.gridMain.Children.Clear();
                    this.gridMain.Children.Add((UIElement)_viewHandler.GetMainView());
                }
            }

            // Mode controls are refreshed first so the radio buttons and menu checks reflect the
            // new mode before other menu items are re-enabled.
            this.SetModeControls();
            // Uses the mode passed by the layout event rather than rereading it from the view
            // handler.
            this.SetMenuAndToolberStatus(mode);
        }
        #endregion

        #region SetStatus
        /// <summary>
        /// [インターフェース]ステータスメッセージを設定
        /// </summary>
        /// <param name="message">メッセージ</param>
        public void SetStatus(string message)
        {
            // The text is assigned even when empty, so clearing a message also blanks the label.
            errorText.Text = message;
            // Null or empty collapses the error panel so it takes no space; any other text makes
            // it visible.
            if (string.IsNullOrEmpty(message))
            {
                errorStackPanel.Visibility = Visibility.Collapsed;
            }
            else
            {
                errorStackPanel.Visibility = Visibility.Visible;
            }
        }
        #endregion

        #region IsContinueMode
        /// <summary>
        /// [インターフェース]継続モードの取得
        /// </summary>
        /// <returns>継続モード</returns>
        public bool IsContinueMode()
        {
            // Read during closing to decide whether the content type selection dialog opens.
            return this._isContinueMode;
        }
        #endregion

        #endregion

        #endregion

        #region private methods

        #region InitializeLayout
        /// <summary>
        /// レイアウト初期化
        /// </summary>
        private void InitializeLayout()
        {
            // The layout list order is fixed per mode: slide video is record, edit, preview; easy
            // capture is edit, preview; plain video and document have one layout at index 0. A
            // different order or type makes the casts below throw.
            List<IAuthorWindow> mainViewList = this._viewHandler.GetMainViewList();
            if (this._isVideoProject)
            {
                // タイムライン付きレイアウト
                if (this._videoProjectMode == VideoProjectMode.SlideVideo)
                {
                    // スライド動画の場合
                    // 収録編集レイアウトにイベントを設定
                    SlideVideoRecordLayout layoutRecord = (SlideVideoRecordLayout)mainViewList[0];
                    // The record layout can change mode, report a selection and set the status
                    // message, so all three events are wired.
                    layoutRecord.ApplicationModeChanged += new SlideVideoRecordLayout.ApplicationModeChangedEventHandler(SetApplicationMode);
                    layoutRecord.SelectedItemSetted += new SlideVideoRecordLayout.SetSelectedItemChangedEventHandler(SetSelectedItem);
                    layoutRecord.SetStatusSetted += new SlideVideoRecordLayout.SetStatusChangedEventHandler(SetStatus);

                    // 編集レイアウトにイベントを設定
                    SlideVideoEditLayout layoutEdit = (SlideVideoEditLayout)mainViewList[1];
                    // The edit layout reports mode changes and selections but has no status event.
                    layoutEdit.ApplicationModeChanged += new SlideVideoEditLayout.ApplicationModeChangedEventHandler(SetApplicationMode);
                    layoutEdit.SelectedItemSetted += new SlideVideoEditLayout.SetSelectedItemChangedEventHandler(SetSelectedItem);

                    // プレビューレイアウトにイベントを設定
                    SlideVideoPreviewLayout layoutPreview = (SlideVideoPreviewLayout)mainViewList[2];
                    // The preview layout only ever requests mode changes.
                    layoutPreview.ApplicationModeChanged += new SlideVideoPreviewLayout.ApplicationModeChangedEventHandler(SetApplicationMode);
                }
                else if (this._videoProjectMode == VideoProjectMode.EasyCapture)
                {
                    // かんたんキャプチャの場合
                    // 編集レイアウトにイベントを設定
                    EasyCaptureEditLayout layoutEdit = (EasyCaptureEditLayout)mainViewList[0];
                    // In easy-capture mode the edit layout is first in the list and reports mode
                    // changes and selections.
                    layoutEdit.ApplicationModeChanged += new EasyCaptureEditLayout.ApplicationModeChangedEventHandler(SetApplicationMode);
                    layoutEdit.SelectedItemSetted += new EasyCaptureEditLayout.SetSelectedItemChangedEventHandler(SetSelectedItem);

                    // プレビューレイアウトにイベントを設定
                    EasyCapturePreviewLayout layoutPreview = (EasyCapturePreviewLayout)mainViewList[1];
                    // The easy-capture preview layout only requests mode changes.
                    layoutPreview.ApplicationModeChanged += new EasyCapturePreviewLayout.ApplicationModeChangedEventHandler(SetApplicationMode);
                }
                else
                {
                    // 動画のレイアウト初期化
                    VideoLayout layout = (VideoLayout)mainViewList[0];
                    // Plain video has a single layout that handles mode, selection and status
                    // messages.
                    layout.ApplicationModeChanged += new VideoLayout.ApplicationModeChangedEventHandler(SetApplicationMode);
                    layout.SelectedItemSetted += new VideoLayout.SetSelectedItemChangedEventHandler(SetSelectedItem);
                    layout.SetStatusSetted += new VideoLayout.SetStatusChangedEventHandler(SetStatus);
                }
            }
            else
            {
                // 文書動画のレイアウト初期化
                DocumentLayout layout = (DocumentLayout)mainViewList[0];
                // Document projects only wire mode changes; this layout's event is named
                // ApplicationModelChanged.
                layout.ApplicationModelChanged += new DocumentLayout.ApplicationModeChangedEventHandler(SetApplicationMode);
            }

            // The main view has to be a UserControl for this cast to succeed before it is added to
            // gridMain.
            IAuthorWindow mainView = _viewHandler.GetMainView();
            // Added without clearing gridMain; SetApplicationMode later replaces the content if
            // the main view changes.
            gridMain.Children.Add((UserControl)mainView);
        }
        #endregion

        #region mw_Closing
        /// <summary>
        /// [イベント]ウィンドウ終了イベント
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">キャンセル引数</param>
        private void mw_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // 実行中止
            this._playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);

            // Only a dirty project triggers the save prompt; a clean one proceeds straight to
            // cleanup.
            if (this._toolMgr.IsDirty)
            {
                // The metadata title is inserted into the prompt so the user knows which content
                // is being closed.
                string title     = ((IMetaDataProject)this._toolMgr.Project).MetaData.MetaDataItem.Title;
                string caption   = Properties.Resources.TITLE_MSG;
                // Yes/No/Cancel with Yes as default: Yes saves, No closes without saving, Cancel
                // keeps the window open.
                MessageBoxResult result = MessageBox.Show(string.Format(Properties.Resources.MSG_MAIN_FORM_CLOSING, title), caption, MessageBoxButton.YesNoCancel, MessageBoxImage.Asterisk, MessageBoxResult.Yes);

                // Cancel aborts the close and clears continue mode, so a later plain close will
                // not reopen content selection.
                if (result == MessageBoxResult.Cancel)
                {
                    // Setting Cancel on the event args is what keeps the window open.
                    e.Cancel = true;
                    this._isContinueMode = false;
                    return;
                }
                else if (result == MessageBoxResult.Yes)
                {
                    // Yes routes to Save or Save As; if that fails or the user backs out of the
                    // file dialog, the close is cancelled as well.
                    if (!this.SaveOrSaveAsProject())
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }

            // Reached whenever closing is not cancelled, whether the user saved or chose No.
            TimeLinePanel timeLinePanel = this._viewHandler.GetTimeLinePanel() as TimeLinePanel;
            if (timeLinePanel != null)
            {
                // The timeline is persisted before media is released.
                timeLinePanel.SaveTimeLine();
            }

            //ビデオプレーヤのメディアエレメントを閉じる
            ReleaseMediaSource();

            // In continue mode the content type dialog is shown modeless while this window
            // finishes closing; the tool manager is passed to it as IAuthorMgr.
            if (this.IsContinueMode())
            {
                // 作成中・編集中・デモから継続モードの場合、コンテンツを選択する
                ContentsTypeSelectDialog dialog = new ContentsTypeSelectDialog((IAuthorMgr)this._toolMgr);
                dialog.Show();
            }
        }
        #endregion

        #region ReleaseMediaSource
        /// <summary>
        /// ビデオプレーヤのメディアエレメントを閉じる
        /// </summary>
        private void ReleaseMediaSource()
        {
            // Document projects have no media player, so nothing is released for them.
            if (this._isVideoProject)
            {
                // Easy capture uses a CapturePlayer with audio controls; every other video mode
                // uses a VideoPlayer with media controls.
                if (this._videoProjectMode == VideoProjectMode.EasyCapture)
                {
                    // The cast requires the view handler's player to be a CapturePlayer in this
                    // mode.
                    CapturePlayer player = (CapturePlayer)this._viewHandler.GetPlayer();
                    foreach (AudioControl control in player.AudioControls.Values)
                    {
                        // Each control's media player is closed in turn so the opened sources are
                        // released when the window goes away.
                        control._mediaPlayer.Close();
                    }
                }
                else
                {
                    // Slide-video and plain video both expect a VideoPlayer here.
                    VideoPlayer player = (VideoPlayer)_viewHandler.GetPlayer();
                    foreach (MediaControl control in player.MediaControls.Values)
                    {
                        // Every media control's player is closed, one per entry in the dictionary.
                        control._mediaPlayer.Close();
                    }
                }
            }
        }
        #endregion

        #region mw_Loaded
        /// <summary>
        /// [イベント]ウィンドウ読込イベント 
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">ルーテッドイベント</param>
        private void mw_Loaded(object sender, RoutedEventArgs e)
        {
            // Buttons copy whatever enabled state the menu items already have at load time.
            this.btnUndo.IsEnabled = this.mUndo.IsEnabled;
            this.btnRedo.IsEnabled = this.mRedo.IsEnabled;

            // Title, mode controls and DAF availability are set once here; later changes arrive
            // through events.
            this.SetWindowTitle();
            this.SetModeControls();
            // The parameterless overload reads IsDafCreatable from the project.
            this.SetDafCreatable();
        }
        #endregion

        #region mw_ContentRendered
        /// <summary>
        /// [イベント]読込描画イベント
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">ルーテッドイベント</param>
        private void mw_ContentRendered(object sender, EventArgs e)
        {
            // Runs after the first render so import dialogs open over a visible window; each
            // branch initializes its status and menus and then prompts for missing content.
            if (this._isVideoProject)
            {
                // All video branches read the project through this single cast.
                IVideoProject project = (IVideoProject)this._toolMgr.Project;

                // Plain video mode: the source import opens in non-initial mode, so no cancel hook
                // is attached.
                if (this._videoProjectMode == VideoProjectMode.VideoOnly)
                {
                    // 動画の場合
                    this.InitializeVideoProject();

                    // HasSource false means no layer has source material yet.
                    if (!project.SourceLayers.HasSource)
                    {
                        //ソースが無い時はソース取り込み選択
                        this.ImportSourceVideo(false);
                    }
                }
                else if (this._videoProjectMode == VideoProjectMode.EasyCapture)
                {
                    // かんたんキャプチャーの場合
                    this.InitializeEasyCaptureProject();

                    // Easy capture opens the source import in initial mode, which hooks the cancel
                    // button to set _isSrcCancel.
                    if (!project.SourceLayers.HasSource)
                    {
                        //ソースが無い時はソース取り込み選択
                        this.ImportSourceVideo(true);
                    }

                    //ｷｬﾌﾟﾁｬｰが無い時は取込
                    if (project.VoiceImageData.CaptureInfoCount == 0 &&
                        !this._isSrcCancel)
                    {
                        // Opens the capture image import dialog modally.
                        this.ImportCapture();
                    }
                }
                else
                {
                    // スライド動画の場合
                    this.InitializedWithSlideProject();

                    // Slide video also uses initial mode, so cancelling skips the slide import
                    // below.
                    if (!project.SourceLayers.HasSource)
                    {
                        //ソースが無い時はソース取り込み選択
                        this.ImportSourceVideo(true);
                    }

                    // With zero slides and no cancellation, the slide import runs, including its
                    // narration generation.
                    if (project.SyncData.Slides.Length == 0 &&
                        !this._isSrcCancel)
                    {
                        //スライドが無い時はスライド取込
                        this.ImportSlide();
                    }
                }

                // Menu state is recomputed after all imports so it reflects the content they
                // added.
                this.SetMenuAndToolberStatus(this._viewHandler.AppMode);

                // Direct cast here, so a video project's view handler must supply a TimeLinePanel.
                TimeLinePanel timeLinePanel = (TimeLinePanel)this._viewHandler.GetTimeLinePanel();
                // The timeline is built only after imports so it starts with the imported sources.
                timeLinePanel.InitializeTimeLine();
            }
            else
            {
                // 文書動画のとき
                this.InitializeDocumentProject();

                // A document project with no source files opens the document import immediately.
                if (((IDocumentProject)this._toolMgr.Project).DocumentData.SourceFileCount == 0)
                {
                    //ドキュメント取込
                    this.ImportDocument();
                }
            }
        }
        #endregion

        #region mNewCreate_Click
        /// <summary>
        /// メニュー[新規作成]
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">ルーティングイベント</param>
        private void mNewCreate_Click(object sender, RoutedEventArgs e)
        {
            // Marks continue mode before closing so mw_Closing opens the content type selection
            // once the window is closed.
            this._isContinueMode = true;
            this.Close();
        }
        #endregion

        #region mSourceVideoImport_Click
        /// <summary>メニュー[ソース動画選択]イベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">ルーティングイベント</param>
        private void mSourceVideoImport_Click(object sender, RoutedEventArgs e)
        {
            // The menu path always opens the import in non-initial mode, without the cancel hook.
            ImportSourceVideo(false);
        }
        #endregion

        #region mNarrationImport_Click
        /// <summary>メニュー[ナレーション取込]イベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">ルーティングイベント</param>
        private void mNarrationImport_Click(object sender, RoutedEventArgs e)
        {
            // Same narration import as the toolbar dropdown.
            ImportNarration();
        }
        #endregion

        #region mSlideImport_Click
        /// <summary>メニュー[スライド取込]イベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">ルーティングイベント</param>
        private void mSlideImport_Click(object sender, RoutedEventArgs e)
        {
            // Same slide import as the toolbar dropdown.
            ImportSlide();
        }
        #endregion

        #region InitializeDocumentProject
        /// <summary>
        /// 文書Initialize
        /// </summary>
        private void InitializeDocumentProject()
        {
            //メニュー
            this.mDocumentImport.IsEnabled = true;

            //ボタン
            this.ddmSourceImport.IsEnabled    = false;
            // Document projects enable only document import; source, narration, slide and image
            // imports stay off.
            this.ddmNarrationImport.IsEnabled = false;
            this.ddmSlideImport.IsEnabled     = false;
            this.ddmDocumentImport.IsEnabled  = true;
            this.ddmImageImport.IsEnabled     = false;

            //ステータス
            this.separatorCommand.Visibility   = System.Windows.Visibility.Collapsed;
            // The separators around the command, page and duration fields are hidden because
            // documents show none of those.
            this.separatorPage.Visibility      = System.Windows.Visibility.Collapsed;
            this.separatorVideoTime.Visibility = System.Windows.Visibility.Collapsed;
        }
        #endregion

        #region InitializeVideoProject
        /// <summary>
        /// 動画Initialize
        /// </summary>
        private void InitializeVideoProject()
        {
            // Plain video only shows the total duration; command and page counts are hidden below.
            this.SetStatusVideo();

            //メニュー
            this.mSourceVideoImport.IsEnabled = true;
            // Narration import and layer addition are available in plain video mode from the
            // start.
            this.mNarrationImport.IsEnabled = true;
            this.mLayerAdd.IsEnabled = true;
            this.mScreenCaptureSourceVideo.IsEnabled = true;

            //ボタン
            this.ddmSourceImport.IsEnabled = true;
            // Toolbar dropdowns mirror the menu: source and narration on, slide, document and
            // image off.
            this.ddmNarrationImport.IsEnabled = true;
            this.ddmSlideImport.IsEnabled = false;
            this.ddmDocumentImport.IsEnabled = false;
            this.ddmImageImport.IsEnabled = false;

            //ステータス
            this.statusCommand.Visibility = Visibility.Collapsed;
            // The page count is hidden together with its separator, leaving only the duration
            // field.
            this.statusPage.Visibility = Visibility.Collapsed;
            this.separatorCommand.Visibility = System.Windows.Visibility.Collapsed;
            this.separatorPage.Visibility = System.Windows.Visibility.Collapsed;
        }
        #endregion

        #region InitializedWithSlideProject
        /// <summary>
        ///  スライド動画Initialize
        /// </summary>
        private void InitializedWithSlideProject()
        {
            //動画情報
            this.SetStatusVideo();

            ////スライド情報
            this.SetStatusPageNum();

            ////同期コマンド情報
            this.SetStatusCommandNum();

            //メニュー
            this.SetMenuAndToolberStatus(this._viewHandler.AppMode);
        }
        #endregion

        #region InitializeEasyCaptureProject
        /// <summary>
        /// かんたんキャプチャーInitialize
        /// </summary>
        private void InitializeEasyCaptureProject()
        {
            //動画情報
            this.SetStatusEasyCaptureVoice();
            // Both easy-capture counts are filled in right after the duration.
            this.SetStatusEasyCaptureNum();
            this.SetStatusEasyCaptureCommandNum();

            //メニュー
            this.SetMenuAndToolberStatus(this._viewHandler.AppMode);
        }
        #endregion

        #region ShowCaptureDialog
        /// <summary>
        /// キャプチャーダイアログを表示
        /// </summary>
        /// <param name="dialog">ダイアログ</param>
        private void ShowCaptureDialog(Window dialog)
        {
            // The main window is hidden while the capture dialog runs and made visible again in
            // finally, even if the dialog throws.
            try
            {
                this.Visibility = System.Windows.Visibility.Hidden;
                // Owner is set before ShowDialog so the dialog is modal to this window.
                dialog.Owner = this;
                dialog.ShowDialog();
            }
            finally
            {
                //元に戻す
                this.Visibility = System.Windows.Visibility.Visible;
            }
        }
        #endregion

        #region CreateDaf
        /// <summary>
        /// Daf作成
        /// </summary>
        private void CreateDaf()
        {
            // Document projects skip these layer checks and go straight to the file prompt.
            if (this._toolMgr.Project is IVideoProject)
            {
                IVideoProject project = (IVideoProject)this._toolMgr.Project;

                //音声レイヤーが選択されていないとダメ
                if (!project.SourceLayers.HasAudioOutputLayer())
                {
                    // An audio output layer is mandatory; the error text names what is missing.
                    string message = "";
                    // Without a video output either, the message names both outputs; otherwise
                    // only the audio output label is used.
                    if (!project.SourceLayers.HasVideoOutputLayer())
                    {
                        //映像レイヤーも選択されていない場合
                        message = string.Format(Properties.Resources.EX_DAF_CONVERT_STATE_NO_SOURCE, Properties.Resources.LABEL_AUDIOOUTPUT_MOVIEOUTPUT);
                    }
                    else
                    {
                        //映像レイヤーは選択されている場合
                        message = string.Format(Properties.Resources.EX_DAF_CONVERT_STATE_NO_SOURCE, Properties.Resources.LABEL_AUDIOOUTPUT);
                    }
                    // The error box is shown and DAF creation stops without asking for a file.
                    System.Windows.MessageBox.Show(message, Properties.Resources.TITLE_MSG, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                    return;
                }

                // IsOverDuration blocks output when the playlist's total time exceeds the project
                // limit.
                if (project.SourceLayers.IsOverDuration)
                {
                    // プレイリストの動画時間がMax400hをオーバーした場合
                    System.Windows.MessageBox.Show(Properties.Resources.MSG_EX_TOTAL_TIME_OVER, Properties.Resources.TITLE_MSG, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                    return;
                }
            }

            //デフォルトはオーディオビデオ
            int outputType = 1;
            // Output type stays 1 for document and easy-capture projects; other video modes ask
            // the user through OutputTypeSelectDialog.
            if (this._toolMgr.Project is IVideoProject)
            {
                if (((IVideoProject)this._toolMgr.Project).Mode != VideoProjectMode.EasyCapture)
                {
                    //デフォルト以外、オーディオのみ選択可
                    OutputTypeSelectDialog dialog = new OutputTypeSelectDialog(this._playControl);
                    dialog.Owner = this as Window;
                    dialog.ShowDialog();
                    // A false DialogResult (cancel or closing the dialog) aborts without asking
                    // for a file.
                    if (!dialog.DialogResult.Value)
                    {
                        return;
                    }
                    // The chosen type replaces the default and is passed on to the DAF command.
                    outputType = dialog.OutputType;
                }
            }

            // Null means the user cancelled the save dialog or picked a name with the wrong
            // extension.
            string file = this.GetDafFile();
            if (file != null)
            {
                // For video projects, a silent wave is created first when no audio output reaches
                // the start position.
                if (this._toolMgr.Project is IVideoProject)
                {
                    //始点オフセットの形跡のチェック
                    if (!(((IVideoProject)this._toolMgr.Project).SourceLayers.HasAudioOutputToStartPosition()))
                    {
                        //先頭に無音をつける
                        ((IAuthorMgr)this._toolMgr).CreateSoundlessWave();
                    }
                }

                // Runs the DAF command together with its progress dialog.
                ExecuteCreateDafCommand(file, outputType);
            }
        }
        #endregion

        #region ImportSourceVideo
        /// <summary>
        /// ソース動画ファイルの取り込み
        /// </summary>
        /// <param name="isInit">動画Init時</param>
        private void ImportSourceVideo(bool isInit)
        {
            // Source import targets the layer currently selected in the project.
            IVideoProject project = (IVideoProject)this._toolMgr.Project;
            // This layer id is passed to the import dialog and used for the empty check below.
            int layerId = project.SourceLayers.SelectedId;

            //レイヤーの空チェック
            if (!project.SourceLayers.IsExecuteSourceImport(layerId))
            {
                // When the selected layer cannot take an import, an error is shown and the method
                // returns before the cancel flag is reset, so the flag keeps its previous value.
                System.Windows.MessageBox.Show(Properties.Resources.MSG_EX_SOURCE_IMPORT_MAXLEGNTH, Properties.Resources.TITLE_MSG, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                return;
            }

            //キャンセルフラグ
            this._isSrcCancel = false;

            // Initial mode passes true to the dialog and hooks its cancel button; the using block
            // disposes the dialog after it closes.
            if (isInit)
            {
                using (SourceImportDialog dialog = new SourceImportDialog((IAuthorMgr)this._toolMgr, this._commandProcessor, this._playControl, layerId, true))
                {
                    // The hook only sets _isSrcCancel; the dialog's own cancel handling still
                    // runs.
                    dialog.btnCancel.Click += new RoutedEventHandler(btnCancel_Click);
                    dialog.Owner = this;
                    dialog.ShowDialog();
                }
            }
            else
            {
                // Non-initial mode opens the same dialog with false and no cancel hook.
                using (SourceImportDialog dialog = new SourceImportDialog((IAuthorMgr)this._toolMgr, this._commandProcessor, this._playControl, layerId, false))
                {
                    dialog.Owner = this;
                    dialog.ShowDialog();
                }
            }
        }

        /// <summary>
        /// ソース動画インポートダイアログのキャンセルボタンクリックイベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">ルーティングイベント</param>
        void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            //キャンセルフラグ
            this._isSrcCancel = true;
        }
        #endregion

        #region ImportNarration
        /// <summary>
        /// ナレーション取り込み
        /// </summary>
        private void ImportNarration()
        {
            // Narrations are imported into the selected source layer.
            int layerId = ((IVideoProject)this._toolMgr.Project).SourceLayers.SelectedId;

            //ナレーション取り込みダイアログ開く
            using (NarrationSettingDialog dialog = new NarrationSettingDialog((IAuthorMgr)this._toolMgr, this._commandProcessor, this._playControl, layerId))
            {
                //初期設定開始中ステータス表示ダイアログ　ここから
                ProcessStatusDisplayDialog waitDialog = new ProcessStatusDisplayDialog(new Model.NarrationSettingOpenState(dialog));

                //一覧読み込みの非同期実行開始
                dialog.InitializeAsync();

                // The owner is resolved through GetWindow, which returns this window.
                waitDialog.Owner = GetWindow(this);
                waitDialog.ShowDialog();

                //[処理キャンセル]をクリックした場合は中断
                if (waitDialog.DialogResult == true)
                {
                    //ナレーション取り込みダイアログ開く
                    dialog.Owner = GetWindow(this);
                    dialog.ShowDialog();
                }
                else
                {
                    // The using block still disposes the closed dialog afterwards.
                    dialog.Close();
                }
            }
        }
        #endregion

        #region ShowMetadataDialog
        /// <summary>
        /// メタ情報ダイアログを開く
        /// </summary>
        private void ShowMetadataDialog()
        {
            // Playback is paused so the metadata dialog edits a static state.
            this._playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);

            // The dialog gets the command processor, so metadata edits join the undo stack.
            using (ContentsMetaSettingsDialog dialog = new ContentsMetaSettingsDialog((IMetaDataProject)this._toolMgr.Project, this._commandProcessor, Properties.Resources.TITLE_MSG))
            {
                dialog.Owner = this;
                dialog.ShowDialog();
            }
        }
        #endregion

        #region TimeLinePanel_ActionTimeLineCompleted
        /// <summary>
        /// タイムラインパネル(追加・削除)更新完了イベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void TimeLinePanel_ActionTimeLineCompleted(object sender, TimeLinePanelUpdatedEventArgs e)
        {
            //動画情報
            this.SetStatusVideo();

            //メニュー
            this.SetMenuAndToolberStatus(this._viewHandler.AppMode);
        }
        #endregion

        #region ExecuteCreateDafCommand
        /// <summary>
        /// DAF生成コマンド実行
        /// </summary>
        /// <param name="file">DAFファイル</param>
        /// <param name="outputType"></param>
        private void ExecuteCreateDafCommand(string file, int outputType)
        {
            //DAF作成
            DafConvertState convertState = new DafConvertState(this._toolMgr);
            // The state object drives the progress dialog while the command does the conversion
            // into the given file.
            CreateDafUiCommand command = new CreateDafUiCommand(this._toolMgr, file, outputType);

            // Uses the DAF variant of the progress dialog, which takes a completion message and
            // extra flags.
            this.ExecuteDafCreateCommandAndShowDialog(convertState, command);
        }
        #endregion

        #region GetDafFile
        /// <summary>
        /// DAFのファイル名の取得
        /// </summary>
        /// <returns>DAFのファイル名</returns>
        private string GetDafFile()
        {
            // No default file name is suggested; the file must end in the DAF extension or the
            // wrong-extension message is shown.
            return this.GetSaveFile(Properties.Resources.TITLE_DAF_SAVE, Properties.Resources.FILTER_DAF, null, Properties.Resources.FILE_EXT_DAF, Properties.Resources.MSG_MAIN_WINDOW_INVALID_DAF_EXT);
        }
        #endregion

        #region DAF変換ウインドウダイアログ

        #region SaveOrSaveAsProject
        /// <summary>
        /// プロジェクトの保存または名前をつけて保存
        /// </summary>
        /// <returns>成功の可否</returns>
        private bool SaveOrSaveAsProject()
        {
            // A project never saved has no current file, so Save falls back to Save As.
            if (this._toolMgr.CurrentProjectFile == null)
            {
                return this.SaveAsProject();
            }
            else
            {
                // An already saved project overwrites its current file without prompting.
                return this.SaveProject();
            }
        }
        #endregion

        #region SaveProject
        /// <summary>プロジェクトの保存を行う
        /// </summary>
        /// <returns>成功の可否</returns>
        private bool SaveProject()
        {
            // Playback is paused before saving.
            this._playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);

            // The save state and the command both work on the current project file.
            ProjectSaveState convertState = new ProjectSaveState(this._toolMgr, this._toolMgr.CurrentProjectFile);
            SaveProjectUiCommand command = new SaveProjectUiCommand(this._toolMgr);

            // Returns the progress dialog's result, which mw_Closing uses to decide whether to
            // cancel closing.
            return this.ExecuteCommandAndShowDialog(convertState, command);
        }
        #endregion

        #region SaveAsProject
        /// <summary>プロジェクトの名前変更を行う
        /// </summary>
        /// <param name="file">設定ファイル名</param>
        /// <returns>成功の可否</returns>
        private bool SaveAsProject(string file)
        {
            // The target file is passed both to the progress state and to the command.
            ProjectSaveState convertState = new ProjectSaveState(this._toolMgr, file);
            SaveProjectUiCommand command = new SaveProjectUiCommand(this._toolMgr, file);

            return this.ExecuteCommandAndShowDialog(convertState, command);
        }
        #endregion

        #region SaveAsProject
        /// <summary>プロジェクトの名前変更を行う
        /// </summary>
        /// <returns>成功の可否</returns>
        private bool SaveAsProject()
        {
            // Playback is paused before the file dialog opens.
            this._playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);

            string file = this.GetProjectFile();
            // A null file short-circuits to false, so a cancelled dialog also cancels a pending
            // close.
            return (file != null && this.SaveAsProject(file));
        }
        #endregion

        #region ExecuteCommandAndShowDialog
        /// <summary>
        /// コマンドを処理ダイアログ表示して実行
        /// </summary>
        /// <param name="state">プロセスステートコンテキスト</param>
        /// <param name="command">Uiコマンド</param>
        /// <returns>処理キャンセルの場合はFalse。それ以外は原則True</returns>
        private bool ExecuteCommandAndShowDialog(IProcessState state, IUiCommand command)
        {
            // The command is issued first and the progress dialog shown afterwards; the return
            // value depends only on the dialog result, so an exception handled inside DoCommand
            // does not by itself make this false.
            this.DoCommand(command);

            Window dialog = new ProcessStatusDisplayDialog(state, Properties.Resources.TITLE_MSG);
            dialog.Owner = (Window)this;
            // ShowDialog returns a nullable bool, and only an explicit true counts as success.
            return (dialog.ShowDialog() == true);
        }
        #endregion

        #region ExecuteDafCreateCommandAndShowDialog
        /// <summary>
        /// DAF生成コマンドを処理ダイアログ表示して実行
        /// DAF生成時は完了時にキャンセルボタンを利用不可にする
        /// </summary>
        /// <param name="state">プロセスステートコンテキスト</param>
        /// <param name="command">Uiコマンド</param>
        private void ExecuteDafCreateCommandAndShowDialog(IProcessState state, IUiCommand command)
        {
            this.DoCommand(command);

            // The three true flags and the completion message distinguish this dialog from the
            // plain save dialog; its result is ignored.
            Window dialog = new ProcessStatusDisplayDialog(state, Properties.Resources.TITLE_MSG, true, true, true, Properties.Resources.EX_DAF_CONVERT_STATE_COMPLETE);
            dialog.Owner = (Window)this;
            dialog.ShowDialog();
        }
        #endregion

        #region GetProjectFile
        /// <summary>
        /// プロジェクトファイル名の取得
        /// </summary>
        /// <returns>プロジェクトファイル名</returns>
        private string GetProjectFile()
        {
            MetaDataItem item = ((IMetaDataProject)this._toolMgr.Project).MetaData.MetaDataItem;
            string filename = null;
            // A missing metadata item leaves the suggested file name null, so the save dialog
            // opens blank.
            if (item != null)
            {
                filename = item.Title;
            }
            // The suggested project file name is the metadata title.
            return this.GetSaveFile(Properties.Resources.TITLE_PROJECT_SAVE, Properties.Resources.FILTER_PROJECT, filename,  Properties.Resources.FILE_EXT_DAPX, Properties.Resources.MSG_MAIN_WINDOW_INVALID_PROJEXT_EXT);
        }
        #endregion

        #region GetSaveFile
        /// <summary>
        /// ファイル名の取得
        /// </summary>
        /// <param name="title">ダイアログのタイトル</param>
        /// <param name="filter">ファイル名</param>
        /// <param name="filename">プロジェクトのファイル名</param>
        /// <param name="ext">拡張子</param>
        /// <param name="message">エラーメッセージ</param>
        /// <returns>ファイル名</returns>
        private string GetSaveFile(string title, string filter, string filename, string ext, string message)
        {
            // One SaveFileDialog helper serves both the project and DAF prompts.
            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();
            dialog.Title = title;
            dialog.Filter = filter;
            dialog.FileName = filename;

            // Cancelling the dialog falls through to returning null.
            if (dialog.ShowDialog() == true)
            {
                // GetExtension keeps the leading dot and the result is lowercased, so ext must be
                // lowercase with a dot to match; for example Talk.DAPX becomes .dapx before the
                // comparison.
                if (ext == System.IO.Path.GetExtension(dialog.FileName).ToLower())
                {
                    return dialog.FileName;
                }
                else
                {
                    // A wrong extension shows the caller's message and returns null instead of
                    // re-prompting.
                    MessageBox.Show(message, Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Hand);
                    return null;
                }
            }
            return null;
        }
        #endregion

        #region DoCommand
        /// <summary>
        /// コマンドの実行
        /// </summary>
        /// <param name="command">Uiコマンドインターフェース</param>
        private void DoCommand(IUiCommand command)
        {
            try
            {
                // Commands run with the second argument true.
                this._commandProcessor.Do(command, true);
            }
            catch (MdApplicationException ex)
            {
                // Only MdApplicationException is turned into a message box; any other exception
                // propagates to the caller.
                MessageBox.Show(ex.Message, Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        #endregion

        #endregion

        #region DeleteSelectedItem
        /// <summary>
        /// Deletion is only allowed in Edit mode; in other modes Delete silently does nothing.
        /// </summary>
        private void DeleteSelectedItem()
        {
            // 編集モードチェック
            if (this._viewHandler.AppMode != ApplicationMode.Edit)
            {
                return;
            }

            IUiCommand uiCommand = null;

            // Each deletable type maps to its own command builder; the first matching type wins.
            if (this._selectedItem is ISyncCommand)
            {
                uiCommand = this.GetDeleteSyncCommandCommand((ISyncCommand)this._selectedItem);
            }
            else if (this._selectedItem is ISyncSlide)
            {
                // Slides require confirmation, with No as the default; declining returns without
                // any command.
                if (MessageBox.Show(string.Format(Properties.Resources.MSG_SYNC_SLIDE_REMOVE_CONFIRMATION, ((ISyncSlide)this._selectedItem).Title), Properties.Resources.TITLE_MSG, MessageBoxButton.YesNo, MessageBoxImage.Asterisk, MessageBoxResult.No) != MessageBoxResult.Yes)
                {
                    return;
                }

                uiCommand = this.GetDeleteSyncSlideCommand((ISyncSlide)this._selectedItem);
            }
            else if (this._selectedItem is ValidateTimeInfo)
            {
                // May open its own confirmation and can return null when the info is not found.
                uiCommand = this.GetDeleteValidateTimeInfoCommand((ValidateTimeInfo)this._selectedItem);
            }
            else if (this._selectedItem is CaptionData)
            {
                uiCommand = this.GetDeleteCaptionCommand((CaptionData)this._selectedItem);
            }
            else if (this._selectedItem is NarrationData)
            {
                uiCommand = this.GetDeleteNarrationCommand((NarrationData)this._selectedItem);
            }
            else if (this._selectedItem is TimeIndexItem)
            {
                uiCommand = this.GetDeleteTimeIndexCommand((TimeIndexItem)this._selectedItem);
            }
            else if (this._selectedItem is ICaptureCommand)
            {
                uiCommand = this.GetDeleteCaptureCommandCommand((ICaptureCommand)this._selectedItem);
            }
            else if (this._selectedItem is CaptureInfo)
            {
                // Capture images also need confirmation, naming the image file; the default answer
                // is No.
                if (MessageBox.Show(string.Format(Properties.Resources.MSG_CAPTURE_REMOVE_CONFIRMATION, System.IO.Path.GetFileName(((CaptureInfo)this._selectedItem).FullSizeFilePath)), Properties.Resources.TITLE_MSG, MessageBoxButton.YesNo, MessageBoxImage.Asterisk, MessageBoxResult.No) != MessageBoxResult.Yes)
                {
                    return;
                }

                uiCommand = this.GetDeleteCaptureImageCommand((CaptureInfo)this._selectedItem);
            }else if(this._selectedItem is ISyncPage){
                // Sync pages are recognised but not deletable, so nothing happens.
                return;
            }
            else
            {
                // Any other selection throws MdDataNotConsistentException; every type that enables
                // Delete is handled above, so this is reached only for items selected with Delete
                // disabled.
                throw new MdDataNotConsistentException();
            }

            // DoCommand shows application errors instead of letting them escape.
            this.DoCommand(uiCommand);
        }
        #endregion

        #region プロジェクトから各コマンドを呼び出す
        #region GetDeleteValidateTimeInfoCommand
        /// <summary>
        /// [有効時間情報]Uiコマンドの取得
        /// </summary>
        /// <param name="info">有効時間情報</param>
        /// <returns>有効時間情報を削除するコマンド。削除対象が見つからない場合は null</returns>
        private IUiCommand GetDeleteValidateTimeInfoCommand(ValidateTimeInfo info)
        {
            // Works on the currently selected source layer.
            IVideoProject project = (IVideoProject)this._toolMgr.Project;

            int layerId = project.SourceLayers.SelectedId;
            List<ValidateTimeInfo> validateTimeInfoList = project.SourceLayers.GetSourceLayer(layerId).SourceInfo.ValidateTimeInfoList;
            // The info is looked up by id; if it no longer exists, null is returned and no prompt
            // is shown.
            ValidateTimeInfo validateTimeInfo = project.SourceLayers.GetSourceLayer(layerId).SourceInfo.GetValidateTimeInfo(info.InfoId);
            if (validateTimeInfo == null)
            {
                return null;
            }

            // Defaults to true so every deletion prompts about removing the file unless the effect
            // check below says otherwise.
            bool isCommandUiChk = true;
            // With only one info left, deleting it removes the last segment, so the effect check
            // decides whether to prompt.
            if (validateTimeInfoList.Count == 1)
            {
                //残り有効時間情報１つの場合は最後の情報か
                isCommandUiChk = DEPOAuthorUtility.checkDeleteSourceEffect(project, validateTimeInfo);
            }
            else if (validateTimeInfoList.Count != 0)
            {
                //開始で並び替え
                validateTimeInfoList.Sort(delegate(ValidateTimeInfo a, ValidateTimeInfo b)
                {
                    // The comparison is by start time in whole seconds: StartTime is divided by
                    // 1000 and truncated, so 1500 and 1999 both become 1 and compare equal.
                    return (int)(a.StartTime / 1000L) - (int)(b.StartTime / 1000L);
                }
                );

                // After sorting, only the last info by start time gets the effect check; earlier
                // ones keep the default prompt.
                if (validateTimeInfoList[validateTimeInfoList.Count - 1].InfoId == info.InfoId)
                {
                    //最後の情報か
                    isCommandUiChk = DEPOAuthorUtility.checkDeleteSourceEffect(project, validateTimeInfo);
                }
            }

            string confirmationMsg = "";
            // Each project mode has its own confirmation text; an unmatched mode leaves it empty.
            if (project.Mode == VideoProjectMode.VideoOnly)
            {
                confirmationMsg = Properties.Resources.MSG_CUT_SOURCE_CONFIRMATION2;
            }
            else if (project.Mode == VideoProjectMode.SlideVideo)
            {
                confirmationMsg = Properties.Resources.MSG_CUT_SOURCE_CONFIRMATION1;
            }
            else if (project.Mode == VideoProjectMode.EasyCapture)
            {
                confirmationMsg = Properties.Resources.MSG_CUT_SOURCE_CONFIRMATION3;
            }

            bool withFileRemove = false;
            // When the effect check says false, no prompt appears and the source file is kept.
            if (isCommandUiChk)
            {
                // Yes is the default answer, meaning remove the file as well.
                withFileRemove = MessageBox.Show(confirmationMsg, Properties.Resources.TITLE_MSG, MessageBoxButton.YesNo, MessageBoxImage.Asterisk, MessageBoxResult.Yes) == MessageBoxResult.Yes;
            }

            // The selected layer id is read again right before building the command.
            layerId = ((IVideoProject)this._toolMgr.Project).SourceLayers.SelectedId;
            return new DeleteValidateTimeInfoUiCommand((IVideoProject)this._toolMgr.Project, layerId, info.InfoId, withFileRemove);
        }
        #endregion

        #region GetDeleteCaptionCommand
        /// <summary>
        /// [字幕情報]Uiコマンドの取得
        /// </summary>
        /// <param name="captionData">字幕情報</param>
        /// <returns>字幕情報を削除するコマンド</returns>
        private IUiCommand GetDeleteCaptionCommand(CaptionData captionData)
        {
            // Captions are identified for deletion by CaptionId alone.
            return new DeleteCaptionUiCommand((IVideoProject)this._toolMgr.Project, captionData.CaptionId);
        }
        #endregion

        #region GetDeleteNarrationCommand
        /// <summary>
        /// [ナレーション情報]Uiコマンドの取得
        /// </summary>
        /// <param name="narrationData">ナレーション情報</param>
        /// <returns>ナレーション情報を削除するコマンド</returns>
        private IUiCommand GetDeleteNarrationCommand(NarrationData narrationData)
        {
            // Narrations are deleted by NarrationId.
            return new DeleteNarrationUiCommand((IVideoProject)this._toolMgr.Project, narrationData.NarrationId);
        }
        #endregion

        #region GetDeleteTimeIndexCommand
        /// <summary>
        /// [目次情報]Uiコマンドの取得
        /// </summary>
        /// <param name="timeIndexItem">目次情報</param>
        /// <returns>目次情報を削除するコマンド</returns>
        private IUiCommand GetDeleteTimeIndexCommand(TimeIndexItem timeIndexItem)
        {
            // The item is cast to TimeIndexOption to reach IndexId; any other TimeIndexItem type
            // throws InvalidCastException.
            return new DeleteTimeIndexUiCommand((IVideoProject)this._toolMgr.Project, ((TimeIndexOption)timeIndexItem).IndexId);
        }
        #endregion

        #region GetDeleteSyncSlideCommand
        /// <summary>
        /// 同期スライド削除コマンドの取得
        /// </summary>
        /// <param name="slide">同期スライド</param>
        /// <returns>同期スライド削除コマンド</returns>
        private DeleteSyncSlideUiCommand GetDeleteSyncSlideCommand(ISyncSlide slide)
        {
            // Confirmation already happened in DeleteSelectedItem; this only builds the command.
            return new DeleteSyncSlideUiCommand((IVideoProject)this._toolMgr.Project, slide.SlideId);
        }
        #endregion

        #region GetDeleteSyncCommandCommand
        /// <summary>
        /// 同期コマンド削除コマンドの取得
        /// </summary>
        /// <param name="command">同期コマンド</param>
        /// <returns>同期コマンド削除コマンド</returns>
        private DeleteSyncCommandUiCommand GetDeleteSyncCommandCommand(ISyncCommand command)
        {
            // Sync commands are deleted by CommandId without confirmation.
            return new DeleteSyncCommandUiCommand((IVideoProject)this._toolMgr.Project, command.CommandId);
        }
        #endregion

        #region GetDeleteCaptureCommandCommand
        /// <summary>
        /// キャプチャーコマンド削除コマンドの取得
        /// </summary>
        /// <param name="command">キャプチャーコマンド</param>
        /// <returns>キャプチャーコマンド削除コマンド</returns>
        private DeleteCaptureCommandUiCommand GetDeleteCaptureCommandCommand(ICaptureCommand command)
        {
            // Capture commands are deleted by CommandId without confirmation.
            return new DeleteCaptureCommandUiCommand((IVideoProject)this._toolMgr.Project, command.CommandId);
        }
        #endregion

        #region GetDeleteCaptureImageCommand
        /// <summary>
        /// キャプチャー画像削除コマンドの取得
        /// </summary>
        /// <param name="command">キャプチャー画像</param>
        /// <returns>キャプチャー画像削除コマンド</returns>
        private DeleteCaptureImageUiCommand GetDeleteCaptureImageCommand(CaptureInfo command)
        {
            // The capture image is identified by CaptureId; its file name was shown in the
            // confirmation.
            return new DeleteCaptureImageUiCommand((IVideoProject)this._toolMgr.Project, command.CaptureId);
        }
        #endregion
        #endregion

        #region PausePlayer
        /// <summary>
        /// プレーヤーの更新を一端停止
        /// </summary>
        private void PausePlayer()
        {
            // Sets the player to Pause through the play control.
            this._playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);
        }
        #endregion

        #region ImportSlide
        /// <summary>
        /// スライド取り込み
        /// </summary>
        private void ImportSlide()
        {
            // The tool manager is used as IAuthorMgr for wave creation and header reading, and its
            // project must be a video project.
            IAuthorMgr authorMgr = (IAuthorMgr)this._toolMgr;
            IVideoProject project = (IVideoProject)authorMgr.Project;

            // コマンドやスライドの変更を加えるとPPTNarrationの状態がおかしくなるので
            //スライド取り込み画面表示前にスライド数を保存
            int beforeImportPages = project.SyncData.GetPagesSortedByOrder().Length;

            // The page count taken just before this is the boundary between old and newly imported
            // pages; playback is then paused.
            this._playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);
            // The import dialog adds slides through the command processor.
            using (MaterialSyncImportDialog dialog = new MaterialSyncImportDialog(project, this._commandProcessor, Properties.Resources.TITLE_MSG))
            {
                dialog.Owner = (Window)this;
                dialog.ShowDialog();
            }

            //取込後のスライド
            ISyncPage[] pages = project.SyncData.GetPagesSortedByOrder();
            //ナレーション取込情報リスト
            List<PPTNarration> pPTNarrationList = new List<PPTNarration>();
            // noteStrList is kept parallel to pPTNarrationList, one note per narration, and is
            // passed to wave creation.
            List<string> noteStrList = new List<string>();
            // Turns true once at least one page yields a narration.
            bool readyImport = false;

            //ナレーション可能数を計算　５０ソース中に設定できるソース
            int narrationMax = SOURCE_LAYER_MAXLENGTH - project.SourceLayers.Count;

            //アニメーション重複対応
            int syncPageIdx = beforeImportPages;
            // Scans only pages added by this import: with 3 pages before and 8 after, indices 3 to
            // 7 are visited. narrationMax is 50 minus the layer count, so 47 layers allow 3
            // narrations.
            while (syncPageIdx < pages.Length)
            {
                //残り領域より多いナレーションの場合は中断
                if (pPTNarrationList.Count >= narrationMax)
                {
                    // Stops collecting once the layer budget is used up; remaining pages get no
                    // narration.
                    break;
                }

                //ノートがあってスライドページのときナレーション取込
                if (!String.IsNullOrEmpty(pages[syncPageIdx].Note.Trim()) &&
                     pages[syncPageIdx].PageType == SlidePageType.PowerPoint)
                {
                    // PPTNarration レイアウトにナレーションが設定されていない場合があるため、
                    // TextBox に直に Note を設定する
                    PPTNarration pNartion = new PPTNarration(pages[syncPageIdx].Note);
                    // Only PowerPoint pages whose note is not blank after trimming start a
                    // narration.
                    noteStrList.Add(pages[syncPageIdx].Note);

                    // The page and the following pages with AnimationCount 1 form one group; for
                    // example a note on page 3 with pages 4 and 5 at AnimationCount 1 and page 6
                    // at 2 gives pages 3 to 5, and scanning resumes at 6.
                    if (pages[syncPageIdx].PageType == SlidePageType.PowerPoint)
                    {
                        pNartion.SyncPage.Add(pages[syncPageIdx]);
                        syncPageIdx++;
                        //アニメーションの子(通常時印刷モードで白紙のスライド)対応
                        while (syncPageIdx < pages.Length &&
                                pages[syncPageIdx].AnimationCount == 1)
                        {
                            // Animation child pages join the current narration group instead of
                            // starting their own.
                            pNartion.SyncPage.Add(pages[syncPageIdx]);
                            syncPageIdx++;
                        }
                    }
                    // The finished group is stored in the same order as its note.
                    pPTNarrationList.Add(pNartion);
                    readyImport = true;
                }
                else
                {
                    // Pages without a usable note are skipped one by one.
                    syncPageIdx++;
                }
            }

            // With no narration collected, the talker and wave steps are skipped and only the
            // timeline is refreshed.
            if (readyImport)
            {
                // The talker dialog chooses the voice; only a true result continues to wave
                // creation.
                using (NarrationTalkerSettingDialog dialog = new NarrationTalkerSettingDialog(project))
                {
                    dialog.Owner = (Window)this;
                    dialog.ShowDialog();
                    if (dialog.DialogResult == true)
                    {
                        try
                        {
                            //ウェーブ生成ダイアログ　ここから
                            ProcessStatusDisplayDialog waitDialog = new ProcessStatusDisplayDialog(new CreateWavesState(authorMgr));
                            // Waves are generated asynchronously from the notes with the project's
                            // talker name; the wait dialog was created first so its state is ready
                            // to track the work.
                            authorMgr.CreateWavesAsync(noteStrList, project.NarrationDatas.PPTTalkerName);

                            waitDialog.Owner = (Window)this;
                            waitDialog.ShowDialog();

                            //[処理キャンセル]をクリックした場合は中断
                            if (waitDialog.DialogResult == true)
                            {
                                // The new narrations are laid out back to back, starting after the
                                // total duration of all source layers.
                                long startTime = project.SourceLayers.GetAllDuration();
                                //ナレーションリスト取得
                                List<NarrationData> narrationList = project.NarrationDatas.PPTNarrationDataList;

                                //コマンドリスト
                                List<ISyncCommand> commands = new List<ISyncCommand>();
                                //[スクリプト変換上限]同期コマンド上限 = 500 - プロジェクトの同期コマンド数
                                int maxSyncCommands = 500 - project.SyncData.GetSyncCommands().Length;
                                //[スクリプト変換上限]コマンド追加数カウント
                                int addSyncCommands = 0;
                                // Sync commands are capped at 500 in total; with 480 already
                                // present, at most 20 page commands are added.
                                bool overSyncCommand = false;

                                //ナレーション毎
                                for (int narIndex = 0; narIndex < narrationList.Count; narIndex++)
                                {
                                    //1音声のビットレート/分解能/チャネル数/音声形式取得
                                    authorMgr.ReadWaveHeader(narrationList[narIndex]);

                                    // narIndex indexes both narrationList and pPTNarrationList, so
                                    // the code relies on them lining up one to one.
                                    narrationList[narIndex].StartTime = startTime;

                                    //[スクリプト変換上限]同期コマンド上限オーバーしていればコマンドは追加しない
                                    if (overSyncCommand)
                                    {
                                        // Once the cap is hit, remaining narrations are still
                                        // placed end to end but get no page commands.
                                        startTime += narrationList[narIndex].Duration;
                                        continue;
                                    }

                                    long switchTime = startTime;
                                    //ページ毎
                                    long oneSyncPageDuration = narrationList[narIndex].Duration / pPTNarrationList[narIndex].SyncPage.Count;
                                    //0.5秒以下はコマンド実行タイミングが近すぎるためﾁｪｯｸ
                                    if (oneSyncPageDuration < 501)
                                    {
                                        // Page slots are at least 501 units long. A 3000 narration
                                        // over 3 pages gives 1000 each; 1200 over 3 gives 400,
                                        // raised to 501, so commands land at 0 and 501 and the
                                        // third page is dropped.
                                        oneSyncPageDuration = 501;
                                    }

                                    // Each page in the group gets one page switch command at
                                    // successive slot times.
                                    foreach (ISyncPage page in pPTNarrationList[narIndex].SyncPage)
                                    {
                                        //[スクリプト変換上限]同期コマンド上限オーバ
                                        if (addSyncCommands >= maxSyncCommands)
                                        {
                                            //[スクリプト変換上限]中断フラグ
                                            overSyncCommand = true;
                                            //上限コマンド数分以上の同期コマンドは追加しない
                                            break;
                                        }
                                        // A slot that would end past the narration stops the loop;
                                        // a narration shorter than 501 gets no command at all.
                                        if (switchTime + oneSyncPageDuration > startTime + narrationList[narIndex].Duration)
                                        {
                                            //１ページの動画時間が残りページ表示時間を超える時は残りのページはコマンドを作成しない
                                            break;
                                        }
                                        // Builds a page switch to the page's id at switchTime.
                                        ISyncCommand command = new PageCommand(0, page.PageId, switchTime);
                                        commands.Add(command);
                                        switchTime = switchTime + oneSyncPageDuration;
                                        //[スクリプト変換上限]同期コマンド上限ﾁｪｯｸ
                                        addSyncCommands++;
                                    }
                                    // The next narration starts where this one ends, whether or
                                    // not commands were created.
                                    startTime += narrationList[narIndex].Duration;
                                }

                                // Narrations and page commands are submitted together as one UI
                                // command.
                                AddNarrationBatchUiCommand command2 = new AddNarrationBatchUiCommand(project, narrationList, commands);
                                // Called directly rather than through DoCommand; application
                                // errors are handled by the surrounding catch.
                                this._commandProcessor.Do(command2, true);
                            }
                        }
                        catch (MdApplicationException ex)
                        {
                            // Covers wave creation, header reading and the batch command; other
                            // exception types propagate.
                            MessageBox.Show(ex.Message, Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                    }
                }
            }

            //タイムライン更新(include RecordMode)
            TimeLinePanel timeLinePanel = this._viewHandler.GetTimeLinePanel() as TimeLinePanel;
            // The timeline narration view is reloaded whether or not anything was imported.
            if (timeLinePanel != null)
            {
                timeLinePanel.LoadTimeLineNarration();
            }
        }
        #endregion

        #region ImportCapture
        /// <summary>
        /// キャプチャー画像取込
        /// </summary>
        private void ImportCapture()
        {
            // The capture image dialog works on the video project with the command processor and
            // play control, and is disposed after closing.
            using (CaptureImageImportDialog dialog = new CaptureImageImportDialog((IVideoProject)this._toolMgr.Project, this._commandProcessor, this._playControl))
            {
                dialog.Owner = this;
                dialog.ShowDialog();
            }
        }
        #endregion

        #region ImportDocument
        /// <summary>
        /// ドキュメント取込
        /// </summary>
        private void ImportDocument()
        {
            // Documents are imported through the command processor; the dialog is disposed after
            // closing.
            using (DocumentImportDialog dialog = new DocumentImportDialog((IDocumentProject)this._toolMgr.Project, this._commandProcessor))
            {
                dialog.Owner = this;
                dialog.ShowDialog();
            }
        }
        #endregion

        #region SetModeControl
        /// <summary>
        /// アプリケーションモードに応じたコントロールの設定を行います。
        /// </summary>
        private void SetModeControls()
        {
            // Each mode has a menu item and a radio button that are updated together.
            this.SetModeControls(ApplicationMode.Record, this.mRecordMode, this.rbRecordMode);
            this.SetModeControls(ApplicationMode.Edit,   this.mEditMode,   this.rbEditMode);
            this.SetModeControls(ApplicationMode.Preview,this.mPreviewMode,this.rbPreviewMode);
        }

        /// <summary>
        /// アプリケーションモードに応じた具体的なコントロールの設定を行います。
        /// </summary>
        /// <param name="mode">アプリケーションモード</param>
        /// <param name="menuItem">メニューアイテム</param>
        /// <param name="button">ボタン</param>
        private void SetModeControls(ApplicationMode mode, MenuItem menuItem, RadioButton button)
        {
            // A mode that the view handler cannot switch to is disabled, and only the current mode
            // is checked.
            bool enabled = _viewHandler.CanSet(mode);
            bool isChecked = (_viewHandler.AppMode == mode);

            menuItem.IsEnabled = enabled;
            button.IsEnabled = enabled;

            menuItem.IsChecked = isChecked;
            button.IsChecked = isChecked;
        }
        #endregion

        #region SetMenuAndToolberStatus
        /// <summary>
        /// メニューとツールバーの状態設定を行います。
        /// </summary>
        /// <param name="mode">アプリケーションモード</param>
        private void SetMenuAndToolberStatus(ApplicationMode mode)
        {
            // Preview mode disables all editing menus; any other mode leaves them enabled.
            bool enabled = !(mode == ApplicationMode.Preview);

            if (this._isVideoProject)
            {
                // Video projects must supply a TimeLinePanel here, as this is a direct cast.
                TimeLinePanel panel = (TimeLinePanel)this._viewHandler.GetTimeLinePanel();

                // ソース動画編集
                bool enableSourceEdit = (panel.GetCurrentSelectedTimeLine().Type == TimeLineType.Source);
                // Division needs a source timeline selected, a divisible point at the current
                // player time and a mode other than Preview.
                this.mLayerSourceDevision.IsEnabled = enableSourceEdit && ((IVideoProject)this._toolMgr.Project).SourceLayers.CanSourceDivide(this._playControl.PlayerTime) && enabled;
                this.mSourceVideoImport.IsEnabled   = enableSourceEdit && enabled;
                this.mNarrationImport.IsEnabled     = enableSourceEdit && enabled;

                //タイムライン追加・削除
                this.mLayerLower.IsEnabled  = panel.IsLowestTimeLine()    && enabled;
                // Move, delete and add follow the timeline panel's answers, each also forced off
                // in Preview.
                this.mLayerUpper.IsEnabled  = panel.IsHighestTimeLine()   && enabled;
                this.mLayerDelete.IsEnabled = panel.CanRemoveTimeLine()   && enabled;
                this.mLayerAdd.IsEnabled    = panel.CanAddTimeLine()      && enabled;

                //ボタン
                this.ddmSourceImport.IsEnabled    = enabled;
                // Source and narration dropdowns depend only on the mode, not on the selected
                // timeline.
                this.ddmNarrationImport.IsEnabled = enabled;

                // スライド動画編集
                if (this._videoProjectMode == VideoProjectMode.SlideVideo)
                {
                    // Slide-video mode enables slide import, script tools and both screen captures
                    // outside Preview.
                    this.mSlideImport.IsEnabled            = enabled;
                    this.mScriptOffset.IsEnabled           = enabled;
                    this.mScriptImport.IsEnabled           = enabled;
                    this.mScriptExport.IsEnabled           = enabled;
                    this.mScreenCaptureSourceVideo.IsEnabled = enabled;
                    this.mScreenCaptureSlide.IsEnabled     = enabled;

                    //ボタン
                    this.ddmSlideImport.IsEnabled    = enabled;
                    // Document import is never available in video projects.
                    this.ddmDocumentImport.IsEnabled = false;
                    this.ddmImageImport.IsEnabled    = false;
                }
                else if (this._videoProjectMode == VideoProjectMode.EasyCapture)
                {
                    //ボタン
                    this.ddmSlideImport.IsEnabled  = false;
                    // Easy capture enables image import in place of slide import.
                    this.ddmDocumentImport.IsEnabled = false;
                    this.mImageImport.IsEnabled      = enabled;
                    this.ddmImageImport.IsEnabled    = enabled;
                }

                //テキストリボン状態
                if (enabled)
                {
                    // Outside Preview the buttons copy the menu items' undo and redo state.
                    this.btnUndo.IsEnabled = this.mUndo.IsEnabled;
                    this.btnRedo.IsEnabled = this.mRedo.IsEnabled;
                }
                else
                {
                    // In Preview the buttons are forced off, though the menu items keep their
                    // state inside the disabled Edit menu.
                    this.btnUndo.IsEnabled = false;
                    this.btnRedo.IsEnabled = false;
                }
            }

            // Edit and Tool menus are switched for every project type, including documents.
            this.menuEdit.IsEnabled = enabled;
            this.mTool.IsEnabled    = enabled;
        }
        #endregion

        #region SetDafCreatable
        /// <summary>
        /// DAFが作成可能か
        /// </summary>
        private void SetDafCreatable()
        {
            // Reads the project's current IsDafCreatable flag.
            this.SetDafCreatable(this._toolMgr.Project.IsDafCreatable);
        }
        #endregion

        #region SetDafCreatable
        /// <summary>
        /// DAF作成ボタンの活性化を行う
        /// </summary>
        /// <param name="creatable">DAFが作成可能か</param>
        private void SetDafCreatable(bool creatable)
        {
            // The Export menu item and the DAF button always share the same state.
            this.mExport.IsEnabled = creatable;
            this.btnDaf.IsEnabled = creatable;
        }
        #endregion

        #region SetStatusメソッド
        /// <summary>
        /// かんたんキャプチャーのステータス情報（コマンド数）を設定する
        /// </summary>
        private void SetStatusEasyCaptureCommandNum()
        {
            // In easy capture the status command slot shows the capture command count.
            this.SetStatusEasyCaptureCommandNum(((IVideoProject)this._toolMgr.Project).VoiceImageData.CaptureCommandCount);
        }

        /// <summary>
        /// かんたんキャプチャーのステータス情報（キャプチャ数）を設定する
        /// </summary>
        private void SetStatusEasyCaptureNum()
        {
            // The page slot shows the number of capture images.
            this.SetStatusEasyCaptureNum(((IVideoProject)this._toolMgr.Project).VoiceImageData.CaptureInfoCount);
        }

        /// <summary>
        /// かんたんキャプチャーのステータス情報（動画情報）を設定する
        /// </summary>
        private void SetStatusEasyCaptureVoice()
        {
            // Easy capture's duration comes from the voice playlist, not from the source layers.
            long duration = ((IVideoProject)this._toolMgr.Project).VoiceImageData.PlayListDuration;
            this.SetStatusEasyCaptureVoice(duration);
        }

        /// <summary>
        /// コマンド数を設定する。
        /// </summary>
        private void SetStatusCommandNum()
        {
            // The displayed count is the length of the sync command array.
            this.SetStatusCommandNum(((IVideoProject)this._toolMgr.Project).SyncData.Commands.Length);
        }

        /// <summary>
        /// スライド数を設定する。
        /// </summary>
        private void SetStatusPageNum()
        {
            // Pages, not slides, are counted here.
            this.SetStatusPageNum(((IVideoProject)this._toolMgr.Project).SyncData.Pages.Length);
        }

        /// <summary>
        /// 動画時間を設定する。
        /// </summary>
        private void SetStatusVideo()
        {
            // Document projects have no duration field, so nothing is updated.
            if (!(this._toolMgr.Project is IVideoProject))
            {
                return;
            }

            // Total duration over all source layers; plain and slide video use the video label
            // path, any other mode the easy-capture path, which formats the same way.
            long duration = ((IVideoProject)this._toolMgr.Project).SourceLayers.GetAllDuration();
            if (((IVideoProject)this._toolMgr.Project).Mode == VideoProjectMode.VideoOnly ||
                ((IVideoProject)this._toolMgr.Project).Mode == VideoProjectMode.SlideVideo)
            {
                this.SetStatusVideo(duration);
            }
            else
            {
                this.SetStatusEasyCaptureVoice(duration);
            }
        }

        /// <summary>
        /// かんたんキャプチャーのステータス情報（キャプチャー）を設定する
        /// </summary>
        /// <param name="num">キャプチャー数</param>
        private void SetStatusEasyCaptureCommandNum(int num)
        {
            // Reuses the statusCommand label with the easy-capture format.
            this.statusCommand.Content = string.Format(Properties.Resources.LABEL_STATUS_EASYCAPTURE_COMMAND, num);
        }

        /// <summary>
        /// かんたんキャプチャーのステータス情報（キャプチャー画像）を設定する
        /// </summary>
        /// <param name="num">キャプチャー画像</param>
        private void SetStatusEasyCaptureNum(int num)
        {
            // Reuses the statusPage label for the capture image count.
            this.statusPage.Content = string.Format(Properties.Resources.LABEL_STATUS_EASYCAPTURE_CAPTURE, num);
        }

        /// <summary>
        /// かんたんキャプチャーのステータス情報（動画情報）を設定する
        /// </summary>
        /// <param name="duration">動画時間</param>
        private void SetStatusEasyCaptureVoice(long duration)
        {
            // The duration is treated as milliseconds and must fit in int. It is added to a fixed
            // midnight so the resource format shows a time of day: 3,723,500 becomes 1 h 2 min 3.5
            // s.
            DateTime zeroDateTime = new DateTime(2000, 1, 1);
            TimeSpan dTimeSpan = new TimeSpan(0, 0, 0, 0, (int)duration);
            this.statusVideoTime.Content = string.Format(Properties.Resources.LABEL_STATUS_VIDEO, zeroDateTime.Add(dTimeSpan).ToString(Properties.Resources.TIME_CODE_FORMAT_DECI_SEC));
        }

        /// <summary>
        /// コマンド数を設定する。
        /// </summary>
        /// <param name="num">表示するコマンド数</param>
        private void SetStatusCommandNum(int num)
        {
            // Fills the label with the count using the command resource format.
            this.statusCommand.Content = string.Format(Properties.Resources.LABEL_STATUS_COMMAND, num);
        }

        /// <summary>
        /// スライド数を設定する。
        /// </summary>
        /// <param name="num">表示するスライド数</param>
        private void SetStatusPageNum(int num)
        {
            // Fills the page label with the page resource format.
            this.statusPage.Content = string.Format(Properties.Resources.LABEL_STATUS_PAGE, num);
        }

        /// <summary>
        /// 動画時間を設定する。
        /// </summary>
        /// <param name="duration">表示する動画時間</param>
        private void SetStatusVideo(long duration)
        {
            // Same conversion as the easy-capture version: milliseconds added to a fixed midnight
            // and formatted with the resource pattern, so a duration of 24 hours or more wraps
            // into the next day.
            DateTime zeroDateTime = new DateTime(2000, 1, 1);
            TimeSpan dTimeSpan = new TimeSpan(0, 0, 0, 0, (int)duration);
            this.statusVideoTime.Content = string.Format(Properties.Resources.LABEL_STATUS_VIDEO, zeroDateTime.Add(dTimeSpan).ToString(Properties.Resources.TIME_CODE_FORMAT_DECI_SEC));
        }
        #endregion

        #region SetWindowTitle
        /// <summary>
        /// アプリケーションのウィンドウタイトルを変更します。
        /// </summary>
        private void SetWindowTitle()
        {
            // The metadata item must exist here, since its Title is read without a null check.
            MetaDataItem item = ((IMetaDataProject)this._toolMgr.Project).MetaData.MetaDataItem;

            string title = this._toolMgr.CurrentProjectFile;
            // An unsaved project shows the not-saved resource text in place of a file path.
            if (title == null)
            {
                title = Properties.Resources.TITLE_MAIN_WINDOW_NOT_SAVED;
            }
            // The title combines the content title and the file path or the not-saved text.
            this.SetWindowTitle(string.Format(Properties.Resources.TITLE_MAIN_WINDOW, item.Title, title));
        }

        /// <summary>
        /// アプリケーションのウィンドウタイトルを変更します。
        /// </summary>
        /// <param name="title">タイトル</param>
        private void SetWindowTitle(string title)
        {
            this.Title = title;
        }
        #endregion

        #endregion

        #region menu_click methods

        #region mCaptureImport_Click
        /// <summary>     
        /// キャプチャ画像取込
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void mCaptureImport_Click(object sender, RoutedEventArgs e)
        {
            // Menu and toolbar share the same capture import.
            ImportCapture();
        }
        #endregion

        #region mDocumentImport_Click
        /// <summary>     
        /// 文書取込
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void mDocumentImport_Click(object sender, RoutedEventArgs e)
        {
            // Same document import as the dropdown.
            ImportDocument();
        }
        #endregion

        #region mExport_Click
        /// <summary>     
        /// メニュー[表示動画出力]
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void mExport_Click(object sender, RoutedEventArgs e)
        {
            // The menu and the DAF button both run the same validation and output flow.
            CreateDaf();
        }
        #endregion

        #region mOverwrite_Click
        /// <summary>     
        /// 上書き保存
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void mOverwrite_Click(object sender, RoutedEventArgs e)
        {
            // The success result is ignored here.
            this.SaveOrSaveAsProject();
        }
        #endregion

        #region mNameAddSave_Click
        /// <summary>     
        /// プロジェクトに名前を付けて保存
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void mNameAddSave_Click(object sender, RoutedEventArgs e)
        {
            // Always prompts for a file, even if the project was saved before.
            this.SaveAsProject();
        }
        #endregion

        #region mExit_Click
        /// <summary>     
        /// ウィンドウを閉じる
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void mExit_Click(object sender, RoutedEventArgs e)
        {
            // Close raises mw_Closing, which handles the save prompt and cleanup.
            this.Close();
        }
        #endregion

        #region mUndo_Click
        /// <summary>     
        /// [メニュー]元に戻す
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void mUndo_Click(object sender, RoutedEventArgs e)
        {
            // プレビューモードであればなにもしない
            if (this._viewHandler.AppMode == ApplicationMode.Preview)
            {
                // Undo is ignored in Preview even if triggered by a shortcut.
                return;
            }

            this._playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);
            // Playback is paused first; the undo stack event then refreshes the buttons and menus.
            this._commandProcessor.Undo();
        }
        #endregion

        #region mRedo_Click
        /// <summary>     
        /// [メニュー]やり直し
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void mRedo_Click(object sender, RoutedEventArgs e)
        {
            // プレビューモードであればなにもしない
            if (this._viewHandler.AppMode == ApplicationMode.Preview)
            {
                return;
            }

            this._playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);
            // Redo follows the same pause-then-execute order as Undo.
            this._commandProcessor.Redo();
        }
        #endregion

        #region mDelete_Click
        /// <summary>     
        /// [メニュー]削除
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void mDelete_Click(object sender, RoutedEventArgs e)
        {
            // With no stored selection, Delete does nothing.
            if (this._selectedItem == null)
            {
                return;
            }
            this.DeleteSelectedItem();
        }
        #endregion

        #region mLayerAdd_Click
        /// <summary>     
        /// [メニュー]ソースレイヤー追加
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void mLayerAdd_Click(object sender, RoutedEventArgs e)
        {
            // 実行中止
            this._playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);

            //ソースレイヤー追加
            if (((IVideoProject)this._toolMgr.Project).SourceLayers.Count < (SOURCE_LAYER_MAXLENGTH))
            {
                // A layer is added only while fewer than 50 exist; at 50 the error message is
                // shown instead.
                TimeLinePanel timeLinePanel = this._viewHandler.GetTimeLinePanel() as TimeLinePanel;
                if (timeLinePanel != null)
                {
                    timeLinePanel.AddTimeLine();
                }
            }
            else
            {
                System.Windows.MessageBox.Show(Properties.Resources.MSG_EX_SOURCE_LAYER_MAXLENGTH, Properties.Resources.TITLE_MSG, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
        }
        #endregion

        #region mLayerDelete_Click
        /// <summary>     
        /// [メニュー]ソースレイヤー削除
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void mLayerDelete_Click(object sender, RoutedEventArgs e)
        {
            // 実行中止
            this._playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);

            // Delete, move up and move down all pause playback and act through the timeline panel
            // if one exists.
            TimeLinePanel timeLinePanel = this._viewHandler.GetTimeLinePanel() as TimeLinePanel;
            if (timeLinePanel != null)
            {
                timeLinePanel.DeleteTimeLine();
            }
        }
        #endregion

        #region mLayerUpper_Click
        /// <summary>     
        /// [メニュー]ソースレイヤー上移動
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void mLayerUpper_Click(object sender, RoutedEventArgs e)
        {
            // 実行中止
            this._playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);

            TimeLinePanel timeLinePanel = this._viewHandler.GetTimeLinePanel() as TimeLinePanel;
            if (timeLinePanel != null)
            {
                // The panel moves the selected timeline up; its completion event refreshes menus.
                timeLinePanel.ReorderTimeLine(ReorderTimeLineDirection.Up);
            }
        }
        #endregion

        #region mLayerLower_Click
        /// <summary>     
        /// [メニュー]ソースレイヤー下移動
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void mLayerLower_Click(object sender, RoutedEventArgs e)
        {
            // 実行中止
            this._playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);

            TimeLinePanel timeLinePanel = this._viewHandler.GetTimeLinePanel() as TimeLinePanel;
            if (timeLinePanel != null)
            {
                // Moves the selected timeline down.
                timeLinePanel.ReorderTimeLine(ReorderTimeLineDirection.Down);
            }
        }
        #endregion

        #region mLayerSourceDevision_Click
        /// <summary>     
        /// ソースレイヤー分割
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void mLayerSourceDevision_Click(object sender, RoutedEventArgs e)
        {
            // 実行中止
            this._playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);

            // The selected source is divided at the current player time; menu enabling already
            // required CanSourceDivide there.
            DivideValidateTimeInfoUiCommand command = new DivideValidateTimeInfoUiCommand((IVideoProject)this._toolMgr.Project, this._playControl.PlayerTime);
            this.DoCommand(command);
        }
        #endregion

        #region mMetaEdit_Click
        /// <summary>     
        /// [編集]メタ情報設定
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void mMetaEdit_Click(object sender, RoutedEventArgs e)
        {
            // Menu and toolbar open the same metadata dialog.
            this.ShowMetadataDialog();
        }
        #endregion

        #region mToolBar_Click
        /// <summary>     
        /// [メニュー]ツールバーの表示非表示
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void mToolBar_Click(object sender, RoutedEventArgs e)
        {
            // チェック可能なメニューアイテムの場合
            if (mToolBar.IsCheckable)
            {
                // メニューアイテムのチェックされた方によって
                // UIコンポーネントの表示非表示を変更
                if (mToolBar.IsChecked)
                {
                    toolBar.Visibility = Visibility.Visible;
                }
                else
                {
                    toolBar.Visibility = Visibility.Collapsed;
                }
            }
        }
        #endregion

        #region mStatusBar_Click
        /// <summary>     
        /// [メニュー]ステータスバーの表示非表示
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void mStatusBar_Click(object sender, RoutedEventArgs e)
        {
            // チェック可能なメニューアイテムの場合
            if (mStatusBar.IsCheckable)
            {
                // メニューアイテムのチェックされた方によって
                // UIコンポーネントの表示非表示を変更
                if (mStatusBar.IsChecked)
                {
                    // Same toggle logic as the toolbar, applied to the status bar.
                    mainStatusBar.Visibility = Visibility.Visible;
                }
                else
                {
                    mainStatusBar.Visibility = Visibility.Collapsed;
                }
            }
        }
        #endregion

        #region mRecordMode_Click
        /// <summary>     
        /// 収録モード
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void mRecordMode_Click(object sender, RoutedEventArgs e)
        {
            // Menu and radio button both route through ChangeApplicationMode.
            this.ChangeApplicationMode(ApplicationMode.Record);
        }
        #endregion

        #region mEditMode_Click
        /// <summary>     
        /// 編集モード
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void mEditMode_Click(object sender, RoutedEventArgs e)
        {
            this.ChangeApplicationMode(ApplicationMode.Edit);
        }
        #endregion

        #region mPreviewMode_Click
        /// <summary>     
        /// プレビューモード
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void mPreviewMode_Click(object sender, RoutedEventArgs e)
        {
            this.ChangeApplicationMode(ApplicationMode.Preview);
        }
        #endregion

        #region mScriptOffset_Click
        /// <summary>     
        /// [ツール]スクリプトオフセット設定
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void mScriptOffset_Click(object sender, RoutedEventArgs e)
        {
            // The offset dialog gets the command processor so the offset change is recorded as a
            // command.
            using (OffsetInputDialog dialog = new OffsetInputDialog((IVideoProject)this._toolMgr.Project, this._commandProcessor, this._playControl))
            {
                dialog.Owner = this;
                dialog.ShowDialog();
            }
        }
        #endregion

        #region mScriptImport_Click
        /// <summary>
        /// [ツール]スクリプトファイル読込
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">ルーティングイベント</param>
        private void mScriptImport_Click(object sender, RoutedEventArgs e)
        {
            // Loading asks for confirmation first, with No as the default; the result summary
            // arrives later through the script import event.
            if (MessageBox.Show(Properties.Resources.MSG_MAIN_FORM_LOAD_SCRIPT, Properties.Resources.TITLE_MSG, MessageBoxButton.YesNo, MessageBoxImage.Asterisk, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();

                dialog.Title = Properties.Resources.TITLE_SCRIPT_LOAD;
                dialog.Filter = Properties.Resources.FILTER_SCRIPT_FILE;

                if (dialog.ShowDialog() == true)
                {
                    // The chosen script file is loaded into the video project's sync commands.
                    LoadSyncCommandScriptFileUiCommand command = new LoadSyncCommandScriptFileUiCommand((IVideoProject)this._toolMgr.Project, dialog.FileName);
                    this.DoCommand(command);
                }
            }
        }
        #endregion

        #region mScriptExport_Click
        /// <summary>
        /// [ツール]スクリプトファイル書き出し
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">ルーティングイベント</param>
        private void mScriptExport_Click(object sender, RoutedEventArgs e)
        {
            // Export needs no confirmation; the chosen file receives the sync command script.
            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();

            dialog.Title = Properties.Resources.TITLE_SCRIPT_SAVE;
            dialog.Filter = Properties.Resources.FILTER_SCRIPT_FILE;

            if (dialog.ShowDialog() == true)
            {
                SaveSyncCommandScriptFileUiCommand command = new SaveSyncCommandScriptFileUiCommand((IVideoProject)this._toolMgr.Project, dialog.FileName);
                this.DoCommand(command);
            }
        }
        #endregion

        #region mScreenCaptureSourceVideo_Click
        /// <summary>
        /// [メニュ]ソース映像キャプチャ
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">ルーティングイベント</param>
        private void mScreenCaptureSourceVideo_Click(object sender, RoutedEventArgs e)
        {
            // Applies the same empty-layer check as ImportSourceVideo before capturing into the
            // selected layer.
            IVideoProject project = (IVideoProject)this._toolMgr.Project;
            int layerId = project.SourceLayers.SelectedId;

            //レイヤーの空チェック
            if (!project.SourceLayers.IsExecuteSourceImport(layerId))
            {
                MessageBox.Show(Properties.Resources.MSG_EX_SOURCE_IMPORT_MAXLEGNTH, Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // Captures go to the work folder from the settings.
            IDepoSettings settings = new DepoSettings();
            using (PcScreenCaptureSourceDialog dialog = new PcScreenCaptureSourceDialog(project, this._commandProcessor, this._playControl, settings.WorkFolder, layerId))
            {
                // The dialog asks this window to close the target layer's player before it
                // replaces the source.
                dialog.VideoPlayerOpen += new PcScreenCaptureSourceDialog.VideoPlayerOpenEventHandler(dialog_VideoPlayerOpen);
                this.ShowCaptureDialog(dialog);
            }
        }

        /// <summary>
        /// The layer's player is looked up by layer id in the player's control dictionary and
        /// closed.
        /// </summary>
        void dialog_VideoPlayerOpen(int layerId)
        {
            if (this._videoProjectMode == VideoProjectMode.EasyCapture)
            {
                CapturePlayer player = (CapturePlayer)this._viewHandler.GetPlayer();
                player.AudioControls[layerId]._mediaPlayer.Close();
            }
            else
            {
                VideoPlayer player = (VideoPlayer)this._viewHandler.GetPlayer();
                player.MediaControls[layerId]._mediaPlayer.Close();
            }
        }
        #endregion

        #region mScreenCaptureSlide_Click
        /// <summary>
        /// [メニュー]スライドキャプチャ
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">ルーティングイベント</param>
        private void mScreenCaptureSlide_Click(object sender, RoutedEventArgs e)
        {
            // Slide capture also uses the settings work folder.
            IDepoSettings settings = new DepoSettings();

            try
            {
                using (PcScreenCaptureDialog dialog = new PcScreenCaptureDialog((IVideoProject)this._toolMgr.Project, this._commandProcessor, this._playControl, settings.WorkFolder, Properties.Resources.TITLE_MSG))
                {
                    this.ShowCaptureDialog(dialog);
                }
            }
            catch (MdApplicationException ex)
            {
                // Capture failures are shown with the exception text inserted into a resource
                // message.
                MessageBox.Show(string.Format(Properties.Resources.MSG_SCREEN_CAPTURE_ERROR, ex.Message), Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        #endregion

        #region mOption_Click
        /// <summary>
        /// メニュー[Dafオプション]
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">ルーティングイベント</param>
        private void mOption_Click(object sender, RoutedEventArgs e)
        {
            // The option dialog receives the play control and is disposed after closing.
            using (OptionSettingDialog dialog = new OptionSettingDialog(this._playControl))
            {
                dialog.Owner = this;
                dialog.ShowDialog();
            }
        }
        #endregion

        #region mTimeIndex_Click
        /// <summary>
        /// メニュー[ヘルプ表示(HTML)]
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">ルーティングイベント</param>
        private void mTimeIndex_Click(object sender, RoutedEventArgs e)
        {
            // The help file is looked for beside the executable named by the first command-line
            // argument and opened through the shell only if it exists; otherwise nothing happens.
            string filePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]), AuthorMiddleRsc.FILE_NAME_HELP);
            if (System.IO.File.Exists(filePath))
            {
                System.Diagnostics.Process.Start(filePath);
            }
        }
        #endregion

        #region mVersion_Click
        /// <summary>
        /// メニュー[バージョン情報]
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">ルーティングイベント</param>
        private void mVersion_Click(object sender, RoutedEventArgs e)
        {
            // Shown modally with this window as owner; this dialog is not disposed.
            VersionDisplayDialog dialog = new VersionDisplayDialog(this._playControl);

            dialog.Owner = this;
            dialog.ShowDialog();
        }
        #endregion

        #endregion

        #region button_click methods

        #region btnNew_Click
        /// <summary>     
        /// [ボタン]新規作成
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void btnNew_Click(object sender, RoutedEventArgs e)
        {
            // Same effect as the New menu: continue mode, then close.
            this._isContinueMode = true;
            this.Close();
        }
        #endregion

        #region ddmSourceImport_Click
        /// <summary>     
        /// ソース動画選択
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void ddmSourceImport_Click(object sender, RoutedEventArgs e)
        {
            // The toolbar source import also uses non-initial mode.
            ImportSourceVideo(false);
        }
        #endregion

        #region ddmNarrationImport_Click
        /// <summary>     
        /// ナレーション取込
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void ddmNarrationImport_Click(object sender, RoutedEventArgs e)
        {
            // Same narration import as the menu.
            ImportNarration();
        }
        #endregion

        #region ddmSlideImport_Click
        /// <summary>     
        /// スライド取込
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void ddmSlideImport_Click(object sender, RoutedEventArgs e)
        {
            // Same slide import as the menu.
            ImportSlide();
        }
        #endregion

        #region ddmImageImport_Click
        /// <summary>     
        /// キャプチャ画像取込
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void ddmImageImport_Click(object sender, RoutedEventArgs e)
        {
            // Same capture import as the menu.
            ImportCapture();
        }
        #endregion

        #region ddmDocumentImport_Click
        /// <summary>     
        /// 文書取込
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void ddmDocumentImport_Click(object sender, RoutedEventArgs e)
        {
            // Same document import as the menu.
            ImportDocument();
        }
        #endregion

        #region btnUndo_Click
        /// <summary>     
        /// [ボタン]元に戻す
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void btnUndo_Click(object sender, RoutedEventArgs e)
        {
            // プレビューモードであれば何もしない
            if (this._viewHandler.AppMode == ApplicationMode.Preview)
            {
                // Mirrors the Undo menu: ignored in Preview.
                return;
            }

            this._playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);
            // Pauses playback, then undoes.
            this._commandProcessor.Undo();
        }
        #endregion

        #region btnRedo_Click
        /// <summary>     
        /// [ボタン]やり直し
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void btnRedo_Click(object sender, RoutedEventArgs e)
        {
            // プレビューモードであれば何もしない
            if (this._viewHandler.AppMode == ApplicationMode.Preview)
            {
                // Mirrors the Redo menu: ignored in Preview.
                return;
            }

            this._playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);
            // Pauses playback, then redoes.
            this._commandProcessor.Redo();
        }
        #endregion

        #region btnMetadataSetting_Click
        /// <summary>     
        /// [ボタン]メタ情報設定
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void btnMetadataSetting_Click(object sender, RoutedEventArgs e)
        {
            // Same metadata dialog as the Edit menu.
            this.ShowMetadataDialog();
        }
        #endregion

        #region rbRecordMode_Click
        /// <summary>     
        /// [ボタン]収録モード
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void rbRecordMode_Click(object sender, RoutedEventArgs e)
        {
            // Radio buttons share the menu's mode change path.
            this.ChangeApplicationMode(ApplicationMode.Record);
        }
        #endregion

        #region rbEditMode_Click
        /// <summary>     
        /// [ボタン]編集モード
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void rbEditMode_Click(object sender, RoutedEventArgs e)
        {
            // Requests Edit mode through the view handler.
            this.ChangeApplicationMode(ApplicationMode.Edit);
        }
        #endregion

        #region rbPreviewMode_Click
        /// <summary>     
        /// [ボタン]プレビューモード
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void rbPreviewMode_Click(object sender, RoutedEventArgs e)
        {
            // Requests Preview mode through the view handler.
            this.ChangeApplicationMode(ApplicationMode.Preview);
        }
        #endregion

        #region btnDaf_Click
        /// <summary>     
        /// [ボタン]表示動画出力
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void btnDaf_Click(object sender, RoutedEventArgs e)
        {
            // Same DAF flow as the Export menu.
            this.CreateDaf();
        }
        #endregion

        #region btnExit_Click
        /// <summary>     
        /// [ボタン]アプリ終了
        /// </summary>     
        /// <param name="sender">送信元</param>     
        /// <param name="e">ルーティングイベント</param>
        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            // Close runs mw_Closing, including the save prompt.
            this.Close();
        }
        #endregion

        #endregion

        #region ChangeApplicationMode
        /// <summary>
        /// アプリケーションモード変更
        /// </summary>
        /// <param name="am"></param>
        private void ChangeApplicationMode(ApplicationMode am)
        {
            // The view handler's AppMode is assigned only when it differs, so clicking the current
            // mode's control does nothing.
            if (_viewHandler.AppMode != am)
            {
                _viewHandler.AppMode = am;
            }
        }
        #endregion
    }
}
