/*
 * Shows a progress window that follows an IProcessState. The constructor subscribes to the state's
 * change and abort events. Each state change is moved to the UI thread and passed to Update, which
 * shows texts and progress, closes the window on completion or reports an error. Updates that
 * arrive before the Loaded handler runs are dropped, so that handler sets the loaded flag and then
 * replays the current state once. The cancel button confirms with the latest state's abort
 * message, then calls Abort; the abort event closes the window with a false result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TalviTec.DorvaVik.Author.Ui.Logics;
using TalviTec.DorvaVik.Author.Ui;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.AuthorCommon.View
{
    /// <summary>
    /// ProcessStatusDisplayDialog.xaml との相互作用ロジック
    /// </summary>
    public partial class ProcessStatusDisplayDialog : Window
    {
        /// <summary>
        /// Progress bar value written when the process completes or is aborted.
        /// </summary>
        private const int PROGRESS_COMPLETE = 100;

        /// <summary>
        /// Source of the progress events; subscribed in the constructor and queried again when the
        /// window loads.
        /// </summary>
        private IProcessState _processState;

        /// <summary>
        /// Refreshed from each intermediate state in Update and shown by the cancel confirmation;
        /// it stays null until the first such update.
        /// </summary>
        private string _abortConfirmationMessage;
        private string _messageTitle;
        /// <summary>
        /// When null, completion sets DialogResult to true instead of showing a message and calling
        /// Close.
        /// </summary>
        private string _completeMessage;
        /// <summary>
        /// Backing field for the IsLoaded property below, read and written under lock(this), the
        /// same lock Update holds while it changes the display.
        /// </summary>
        private bool _isLoaded;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="processState">処理の進行状況を管理するオブジェクト</param>
        public ProcessStatusDisplayDialog(IProcessState processState)
            : this(processState, string.Empty)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="processState">処理の進行状況を管理するオブジェクト</param>
        /// <param name="messageTitle">メッセージボックスとして表示するときのタイトル文字列</param>
        public ProcessStatusDisplayDialog(IProcessState processState, string messageTitle)
            : this(processState, messageTitle, true, false, false, null)
        {
            InitializeComponent();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="processState">処理の進行状況を管理するオブジェクト</param>
        /// <param name="messageTitle">メッセージボックスとして表示するときのタイトル文字列</param>
        public ProcessStatusDisplayDialog(IProcessState processState, string messageTitle, bool showsDetail, bool showsCancelButton, bool showsProgressBar, string completeMessage)
        {
            // The controls must exist before the visibility flags below touch them.
            InitializeComponent();

            _processState = processState;
            // Events can be raised before the window has loaded; Update ignores them until the
            // Loaded handler replays the current state.
            _processState.StateCanged += new ProgressStateChangedEventHandler(ProcessState_StateCanged);
            _processState.ProcessAbort += new AbortEventHandler(ProcessState_Aborted);

            _messageTitle = messageTitle;
            _completeMessage = completeMessage;

            // Each flag can only make a part visible; a false flag leaves that control's
            // visibility unchanged.
            if (showsDetail)
            {
                this.lblDescription2.Visibility = Visibility.Visible;
            }
            if (showsCancelButton)
            {
                this.BTN_CANCEL.Visibility = Visibility.Visible;
            }

            if (showsProgressBar)
            {
                this.progressBar.Visibility = Visibility.Visible;
            }

            IsLoaded = false;
        }

        /// <summary>
        /// Lets Update be passed to Dispatcher.Invoke with the state as its single argument.
        /// </summary>
        private delegate void StateChangeDelegate(ProgressState progressState);

        /// <summary>
        /// 表示を更新する
        /// </summary>
        /// <param name="progressState"></param>
        private void Update(ProgressState progressState)
        {
            // Updates are skipped while the window is not loaded or not shown; the Loaded handler
            // catches up later with the latest state.
            if (progressState == null)
            {
                return;
            }

            if (IsLoaded == false)
            {
                return;
            }

            if (IsVisible == false)
            {
                 return;
            }

            lock (this)
            {
                // An error wins over completion, and further state-change events are unsubscribed
                // before the error is reported.
                if (progressState.Error != null)
                {
                    _processState.StateCanged -= new ProgressStateChangedEventHandler(ProcessState_StateCanged);

                    // Only MdApplicationException is shown to the user, after which the window
                    // closes with a false result if it is still shown.
                    if (progressState.Error is MdApplicationException)
                    {
                        MessageBox.Show(progressState.Error.Message,
                                        _messageTitle, MessageBoxButton.OK, MessageBoxImage.Error);

                        if (IsVisible)
                        {
                            this.DialogResult = false;
                        }
                    }
                    else
                    {
                        // Framework Exception などはここではハンドルしないので
                        // 再スローする
                        _processState.StateCanged -= new ProgressStateChangedEventHandler(ProcessState_StateCanged);

                        // Any other exception propagates out of Update, which runs on the UI
                        // thread when the event came from another thread.
                        throw progressState.Error;
                    }
                }
                else if (progressState.IsCompleted)
                {
                    this.progressBar.Value = PROGRESS_COMPLETE;

                    // With a completion message, the user confirms it and the window closes
                    // without setting DialogResult; without one, the true result closes it.
                    if (_completeMessage != null)
                    {
                        MessageBox.Show(_completeMessage, _messageTitle, MessageBoxButton.OK, MessageBoxImage.Information);
                        this.Close();
                    }
                    else
                    {
                        this.DialogResult = true;
                    }
                }
                else
                {
                    // Intermediate state: both texts, the abort prompt and the progress value are
                    // taken as given.
                    this.lblDescription1.Text = progressState.OutlineMessage;
                    this.lblDescription2.Text = progressState.DetailMessage;
                    this._abortConfirmationMessage = progressState.AbortConfirmationMessage;
                    this.progressBar.Value = progressState.Progress;
                }
            }
        }

        private void ProcessState_StateCanged(object sender, ProgressStateEventArgs e)
        {
            // Events may come from a worker thread; Invoke runs Update on the UI thread and waits
            // for it to finish.
            if (this.Dispatcher.CheckAccess() == false)
            {
                this.Dispatcher.Invoke(new StateChangeDelegate(Update), e.GetState());
            }
            else
            {
                Update(e.GetState());
            }
        }

        private void ProcessState_Aborted(object sender, AbortEventArgs e)
        {
            // An abort shows a full bar and closes with a false result, the same result an
            // application error gives.
            this.progressBar.Value = PROGRESS_COMPLETE;
            this.DialogResult = false;
        }

        /// <summary>
        /// ダイアログ読込時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProcessStatusDisplayDialog_Load(object sender, RoutedEventArgs e)
        {
            // Set before the replay so that Update does not skip the current state.
            IsLoaded = true;
            Update(_processState.GetState());
        }

        private void ProcessStatusDisplayDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// ダイアログ読込時フラグ
        /// </summary>
        /// <remarks>
        /// ダイアログ読込時前に ProgressState が変更された場合は
        /// ダイアログが Visible 状態になった時に再描画してやらないと
        /// 表示が正常な状態にならないため, その対応を行います.
        /// </remarks>
        private new bool IsLoaded
        {
            get
            {
                // The new property hides the inherited IsLoaded; the lock orders these reads
                // against the write in the Loaded handler.
                lock (this)
                {
                    return _isLoaded;
                }
            }
            set
            {
                lock(this)
                {
                    _isLoaded = value;
                }
            }
        }

        private void BTN_CANCEL_Click(object sender, RoutedEventArgs e)
        {
            // The default answer is No, so a stray Enter does not abort; on Yes the button is
            // disabled, so this button requests Abort only once.
            if (System.Windows.MessageBox.Show(_abortConfirmationMessage, _messageTitle, MessageBoxButton.YesNo, MessageBoxImage.Information, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                BTN_CANCEL.IsEnabled = false;
                _processState.Abort();
            }
        }
    }
}
