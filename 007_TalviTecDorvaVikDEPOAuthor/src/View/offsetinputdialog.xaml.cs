/*
 * Lets the user type a whole-number offset and, on OK, turns it into an OffsetSyncCommandUiCommand
 * that the supplied command processor runs against the project. Playback is paused as soon as the
 * dialog is built. The text-change handler parses every edit into _offset and turns the OK button
 * on or off, so the click handler reads only the last value that parsed. The project and the
 * processor given to the constructor are held until Dispose drops them.
 */
using System;
using System.Windows;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.Properties;
using TalviTec.DorvaVik.Framework;
using log4net;
using System.Reflection;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    public partial class OffsetInputDialog : IDisposable
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private IUiCommandProcessor _commandProcessor;
        /// <summary>
        /// Last value parsed from TxtOffset; TryParse sets it to 0 when parsing fails, but OK is
        /// disabled in that case.
        /// </summary>
        private int _offset;
        private IVideoProject _project;

        #region Constructor / Destructor

        /// <summary>
        /// The finalizer path passes false, so it only logs; the references are cleared only by an
        /// explicit Dispose.
        /// </summary>
        ~OffsetInputDialog()
        {
            Logger.Debug("~OffsetInputDialog()");
            Dispose(false);
        }

        #region IDisposable メンバ

        /// <summary>
        /// リソースの破棄
        /// </summary>
        public void Dispose()
        {
            Logger.Debug("OffsetInputDialog().Dispose");
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region リソースの破棄

        /// <summary>
        /// リソースの破棄
        /// </summary>
        /// <param name="disposing">true:Dispose処理</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._project != null)
                {
                    this._project = null;
                }
                if (this._commandProcessor != null)
                {
                    this._commandProcessor = null;
                }
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="project">IVideoProject</param>
        /// <param name="commandProcessor">IUiCommandProcessor</param>
        /// <param name="playControl">IPlayControl</param>
        public OffsetInputDialog(IVideoProject project, IUiCommandProcessor commandProcessor, IPlayControl playControl)
        {
            InitializeComponent();

            playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);

            // IVideoProjectのポインタ取得
            this._project = project;

            // IUiCommandProcessorのポインタ取得
            this._commandProcessor = commandProcessor;

            // エラー表示用アイコンの非表示化
            this.imgErrorOffset.Visibility = Visibility.Hidden;
        }

        #region イベントハンドラ

        /// <summary>
        /// オフセットテキストをユーザが編集した場合に呼び出されるハンドラ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void TxtOffset_TextChanged(object sender, EventArgs e)
        {
            //入力値検証
            if (int.TryParse(this.TxtOffset.Text, out this._offset))
            {
                // int.TryParse accepts a leading sign and surrounding whitespace, so "-3" parses
                // to -3; text that is empty, not numeric or outside the int range fails.
                this.imgErrorOffset.Visibility = Visibility.Hidden;
                this.imgErrorOffset.ToolTip = string.Empty;

                BtnOK.IsEnabled = true;
            }
            else
            {
                // On a failed parse the error icon is shown with its message as tooltip and OK is
                // disabled, which keeps BtnOK_Click from reading a stale value.
                this.imgErrorOffset.Visibility = Visibility.Visible;
                this.imgErrorOffset.ToolTip = Properties.Resources.MSG_OFFSET_DIALOG_INVALID;

                BtnOK.IsEnabled = false;
            }
        }

        /// <summary>
        /// OKボタン押下イベント
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RoutedEventArgs e</param>
        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            // The multiplication is done in long arithmetic, so the whole int range fits: 5
            // becomes 5000 and int.MaxValue becomes 2147483647000 without overflow. The third
            // command argument is passed as 0.
            long offset = this._offset * 1000L;
            var command = new OffsetSyncCommandUiCommand(_project, offset, 0);
            DoCommand(command);
        }

        #endregion

        /// <summary>
        /// コマンドを実行
        /// </summary>
        private void DoCommand(IUiCommand command)
        {
            try
            {
                // The window closes only after the command has run without throwing.
                this._commandProcessor.Do(command, true);
                this.Close();
            }
            catch (MdApplicationException ex)
            {
                // Only MdApplicationException is caught and shown to the user. Setting
                // DialogResult afterwards ends a dialog opened with ShowDialog, so the window
                // closes once the message is dismissed.
                MessageBox.Show(ex.Message, Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Error);
                this.DialogResult = true;
            }
        }
    }
}
