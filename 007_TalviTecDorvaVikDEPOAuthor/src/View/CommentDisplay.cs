/*
 * Shows the note of the slide page referenced by the play control's current sync command, in a
 * text block. The constructor subscribes to the project's sync-command updates and to the play
 * control's current-command changes. Those events, mode changes and loading all route through
 * SetSlideControl. SetSlideControl resolves the page in SyncData and shows its Note, or clears the
 * text when there is no command. Dispose(true) removes both subscriptions, so events stop reaching
 * this control only after an explicit Dispose.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.Model;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using log4net;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// CommentDisplay.xaml の相互作用ロジック
    /// </summary>
    public partial class CommentDisplay : UserControl, IAuthorWindow, IDisposable
    {
		/// <summary>
		/// Logger named after the declaring type and shared by all instances.
		/// </summary>
		private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private IPlayControl _playControl = null;
        private IVideoProject _project = null;
        #region デストラクタ

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~CommentDisplay()
        {
            Logger.Debug("~CommentDisplay()");
            Dispose(false);
        }

        /// <summary>
        /// Disposeメソッド
        /// インスタンスが破棄されるとき
        /// </summary>
        public void Dispose()
        {
            Logger.Debug("CommentDisplay.Dispose()");
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposeメソッド
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Removing a newly created delegate works because delegate removal matches on target
            // and method, not on instance identity.
            if (disposing)
            {
                //イベント削除
                _project.SyncCommandStateUpdated -= new SyncCommandsUpdatedEventHandler(_project_SyncCommandStateUpdated);
                _playControl.CurrentSyncCommandChanged -= new CurrentSyncCommandChangedEventHandler(_playControl_CurrentSyncCommandChanged);
                // The fields are cleared only after unsubscribing, since the unsubscribe lines
                // need both references.
                _project = null;
                _playControl = null;
            }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="project">プロジェクト</param>
        /// <param name="playControl">プレイコントロール</param>
        public CommentDisplay(IVideoProject project, IPlayControl playControl)
        {
            InitializeComponent();
            _project = project;
            _playControl = playControl;

            // イベントの登録
            _project.SyncCommandStateUpdated += new SyncCommandsUpdatedEventHandler(_project_SyncCommandStateUpdated);
            _playControl.CurrentSyncCommandChanged += new CurrentSyncCommandChangedEventHandler(_playControl_CurrentSyncCommandChanged);

        }
        #endregion

        #region IAuthorWindow メンバ

        /// <summary>
        /// 画面モードを設定
        /// </summary>
        /// <param name="mode"></param>
        public void SetApplicationMode(ApplicationMode mode)
        {
            // The mode value is not used; any mode change just redraws the note for the current
            // command.
            ISyncCommand currentSyncCommand = _playControl.CurrentSyncCommand;

            SetSlideControl(currentSyncCommand);
        }

        /// <summary>
        /// 選択項目を設定
        /// </summary>
        /// <param name="selectedItem"></param>
        public void SetSelectedItem(object selectedItem)
        {
        }

        /// <summary>
        /// ステータスを設定
        /// </summary>
        /// <param name="status">ステータス</param>
        public void SetStatus(string status)
        {
        }

        #endregion


        #region <イベント>
        /// <summary>
        /// スライド同期情報の変更イベント
        /// 変更された情報が、データに一致した場合に設定する。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _project_SyncCommandStateUpdated(object sender, SyncCommandsUpdatedEventArgs e)
        {
            // Only an update matching the current command redraws the note. For example, updates
            // for commands 3 and 5 while 5 is current show 5's note. With no current command,
            // nothing changes.
            foreach (ISyncCommand info in e.SyncCommands)
            {
                if ((_playControl.CurrentSyncCommand != null) && (info.CommandId == _playControl.CurrentSyncCommand.CommandId))
                {
                    SetSlideControl(info);
                }
            }
        }

        /// <summary>
        /// 同期コマンドが変更された場合に、表示内容を変更する。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _playControl_CurrentSyncCommandChanged(object sender, CurrentSyncCommandEventArgs e)
        {
            // A null current command here clears the text through SetSlideControl.
            ISyncCommand currentSyncCommand = e.CurrentSyncCommand;

            SetSlideControl(currentSyncCommand);
        }

        /// <summary>
        /// 渡された同期コマンドに従い画面を設定する
        /// </summary>
        /// <param name="command"></param>
		private void SetSlideControl(ISyncCommand command)
		{
            if (command != null)
            {
                // The command refers to its page by id, and the page is looked up in the project's
                // SyncData.
                ISyncPage syncPage = _project.SyncData.GetSyncPage(command.ReferencePageId);

                if (null == syncPage)
                {
                    // An unknown page id throws, and this method also runs inside the event
                    // handlers above.
                    throw new ArgumentException();
                }
                txtBlock.Text = syncPage.Note;
            }
            else
            {
                // No command means no page, so an empty note is shown.
                txtBlock.Text = string.Empty;
            }
		}
		#endregion

        #region ビューロード時のイベント
        /// <summary>
        /// ビューロード時のイベント
        /// ここで実施しないと、バインディングする値が取得できない
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Fills the note once the control has loaded, covering a current command that was set
            // before any change event arrived.
            SetSlideControl(_playControl.CurrentSyncCommand);
        }
        #endregion
    }
}
