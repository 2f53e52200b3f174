/*
 * Runs a batch conversion from a CSV or text file picked in a WPF window, or named on the command
 * line. On Loaded, the startup arguments are checked: "/F" turns on log mode and may be followed
 * by a log file path, "/C" starts the run by itself, and the first other argument is taken as the
 * file path. Execute parses that file into a parameter list and hands it to the converter control.
 * The control's events append timestamped lines to txtLog, and each handler moves itself onto the
 * UI thread first. NowProcess/NonProcess switch the buttons, and an enabled Abort button means a
 * run is in progress, which blocks Alt+F4 and makes closing ask first; when the window closes in
 * log mode, the whole log text is appended to the log file.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using TalviTec.DorvaVik.Author;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.BatchStarter.Model;
using TalviTec.DorvaVik.BatchStarter.Properties;
using log4net;
using Microsoft.WindowsAPICodePack.Dialogs;
using TalviTec.DorvaVik.BatchStarter.View;

namespace TalviTec.DorvaVik.BatchStarter
{
    /// <summary>
    /// DAFファイル一括変換ツール メインウィンドウ
    /// </summary>
    public partial class MainWindow : Window
    {
        #region メンバ変数

        // ロガー
        private static readonly ILog Logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Win32 message for a system key press and the F4 virtual-key code; WndProc compares
        /// against both to catch Alt+F4.
        /// </summary>
        private const int WM_SYSKEYDOWN = 0x104;
        private const int VK_F4 = 0x73;

        /// <summary>
        /// Any argument that starts with this prefix is a switch; checkParam rejects every switch
        /// other than LOG_MODE and CON_MODE, and the comparison is case-sensitive, so "/f" is
        /// rejected.
        /// </summary>
        private const string CMD_PREFIX = "/";
        private const string LOG_MODE = CMD_PREFIX + "F";       // 稼動ログモード
        private const string CON_MODE = CMD_PREFIX + "C";       // 自動実行モード

        /// <summary>
        /// Used when "/F" is not followed by a file name; the file is placed in the executable's
        /// directory.
        /// </summary>
        private const string DEF_LOG_NAME    = "batch.log";
        /// <summary>
        /// Refers to constants declared further down, which is fine because they are const;
        /// isFileExt compares against these exact lowercase strings, so callers lower-case the
        /// extension first.
        /// </summary>
        private static readonly string[] ExeBatchList = new string[] {EXTENSION_CSV, EXTENSION_TXT};
        /// <summary>
        /// Set only when "/C" is given and a file path was found; it makes Loaded start the run and
        /// makes completion, abort or an Execute failure close the window.
        /// </summary>
        private bool _conMode;
        /// <summary>
        /// Set once the log file exists and is writable; it skips the file existence check in
        /// ValidateArgumentsCsv and makes Window_Closed write txtLog out.
        /// </summary>
        private bool _logMode;
        private readonly ICSV _csv;
        private readonly IDafConverterControl _dafConverterControl;
        /// <summary>
        /// Held from the constructor until Window_Loaded, because validation may show message boxes
        /// and close the window.
        /// </summary>
        private string[] _args;

        private const string EXTENSION_CSV = ".csv";
        private const string EXTENSION_TXT = ".txt";
        /// <summary>
        /// Written by the file dialog, argument validation, drag-and-drop and every TextChanged;
        /// read by Execute and quoted in every log line.
        /// </summary>
        private string _csvFilePath = "";
        private string _logFilePath = "";

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="depoMgr">DepoMgr</param>
        /// <param name="args">起動引数</param>
        public MainWindow(IDepoMgr depoMgr, string[] args)
        {
            //ウィンドウの初期化
            InitializeComponent();

            //アイコンの変更
            this.Icon = BitmapFrame.Create(new Uri("pack://application:,,,/Resources/FX_BS.ico", UriKind.RelativeOrAbsolute));

            // The event handlers are attached below before the window is shown, so no conversion
            // can start before they are in place.
            _dafConverterControl = new DafConverterControl(depoMgr);
            // Execute and Abort stay off until a file path exists; Loaded resets the same state
            // again through UnProcess.
            btnExecute.IsEnabled = false;
            mExecute.IsEnabled = false;
            btnAbort.IsEnabled = false;
            mAbort.IsEnabled = false;
            btnReference.IsEnabled = true;
            mReference.IsEnabled = true;
           

            // Per-file events: start, success, failure and abort, each carrying the current index
            // and the total count.
            _dafConverterControl.ConvertStarted += _dafConverterControl_ConvertStarted;
            _dafConverterControl.ConvertSucceeded += _dafConverterControl_ConvertSucceeded;
            _dafConverterControl.ConvertFailed += _dafConverterControl_ConvertFailed;
            _dafConverterControl.ConvertAborted += _dafConverterControl_ConvertAborted;

            // Whole-batch events; Completed and Aborted both return the buttons to idle and close
            // the window in auto mode.
            _dafConverterControl.BatchConvertBegun += _dafConverterControl_BatchConvertBegun;
            _dafConverterControl.BatchConvertCompleted += _dafConverterControl_BatchConvertCompleted;
            _dafConverterControl.BatchConvertAborted += _dafConverterControl_BatchConvertAborted;

            _csv = new Model.CSV();
            _args = args;

        }


        /// <summary>
        /// CSVファイルを選択する
        /// </summary>
        private void btnReference_Click(object sender, RoutedEventArgs e)
        {
            // Only a single existing file-system file can be chosen, filtered to .csv or .txt.
            CommonOpenFileDialog openFile = new CommonOpenFileDialog
            {
                EnsureReadOnly = true,
                IsFolderPicker = false,
                AllowNonFileSystemItems = false
            };
            
            openFile.Title = Properties.Resources.DIALOG_CSV_FILE_SELECT;
            openFile.Filters.Add(new CommonFileDialogFilter(Properties.Resources.LABEL_CSVFILE, EXTENSION_CSV));
            openFile.Filters.Add(new CommonFileDialogFilter(Properties.Resources.LABEL_TEXTFILE, EXTENSION_TXT));

            // The path is taken only on OK; setting the text box also fires TextChanged, which
            // assigns _csvFilePath again.
            if (openFile.ShowDialog(this) == CommonFileDialogResult.Ok)
            {
                _csvFilePath = openFile.FileName;
                txtCSVFilePath.Text = _csvFilePath;
                btnExecute.IsEnabled = true;
                mExecute.IsEnabled = true;
            }

        }

        /// <summary>
        /// 一括変換処理を実行する
        /// </summary>
        private void btnExecute_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The log is cleared, and the window enters the running state before parsing, so a
                // parse error lands in the catch, which restores the idle state.
                txtLog.Text = "";
                NowProcess();

                BatchStarter.Model.CsvParameter[] list = _csv.Parse(_csvFilePath);
                _dafConverterControl.BeginBatchConvert(list);
            }
            catch (Exception ex)
            {
                // Warning line format: current time, the warning text, the exception message, then
                // the file path in parentheses.
                txtLog.AppendText(System.DateTime.Now + " " + TalviTec.DorvaVik.BatchStarter.Properties.Resources.MSG_WARNING + ex.Message + " (" + _csvFilePath + ")\r\n");
                // NonProcess also disables Execute; editing or re-selecting the path re-enables it
                // through TextChanged.
                NonProcess();

                // In auto mode the failure is shown in a box and the window closes, so
                // Window_Closed still writes the log if log mode is on.
                if (_conMode)
                {
                    MessageBox.Show(ex.Message, Properties.Resources.DIALOG_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
                    Close();
                }
            }
        }

        /// <summary>
        /// 変換処理を中断する
        /// </summary>
        private void btnAbort_Click(object sender, RoutedEventArgs e)
        {
            // The return value is not needed here; only Window_Closing uses it.
            BatchConvertAbort();
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        private void mExit_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 一括変換処理中断
        /// </summary>
        /// <returns>true:継続して一括変換処理中, false:一括変換処理を中断する</returns>
        private bool BatchConvertAbort()
        {
            // OK aborts the batch and goes back to idle with Execute re-enabled, since the path is
            // still set. It returns false so a pending close can go ahead. Cancel returns true and
            // the run continues.
            if (MessageBox.Show(Properties.Resources.MSG_BATCH_STOP, Properties.Resources.DIALOG_TITLE, MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
            {
                _dafConverterControl.AbortBatchConvert();
                NonProcess();

                btnExecute.IsEnabled = true;
                mExecute.IsEnabled = true;
                return false; // 変換中の処理を cancel
            }
            return true; // 中断をキャンセル
        }

        /// <summary>
        /// コントロールの有効利用などを処理
        /// </summary>
        private void UnProcess()
        {
            // Idle state, the same as NonProcess; only the file choice is possible until a valid
            // path re-enables Execute.
            btnExecute.IsEnabled = false;
            mExecute.IsEnabled = false;

            btnAbort.IsEnabled = false;
            mAbort.IsEnabled = false;

            btnReference.IsEnabled = true;
            mReference.IsEnabled = true;
        }

        /// <summary>
        /// コントロールの有効利用などを処理
        /// </summary>
        private void NowProcess()
        {
            // Running state: only Abort is enabled, and its IsEnabled flag is what WndProc and
            // Window_Closing treat as "running".
            btnExecute.IsEnabled = false;
            mExecute.IsEnabled = false;

            btnAbort.IsEnabled = true;
            mAbort.IsEnabled = true;

            btnReference.IsEnabled = false;
            mReference.IsEnabled = false;
        }

        /// <summary>
        /// コントロールの有効利用などを処理
        /// </summary>
        private void NonProcess()
        {
            btnExecute.IsEnabled = false;
            mExecute.IsEnabled = false;

            btnAbort.IsEnabled = false;
            mAbort.IsEnabled = false;

            btnReference.IsEnabled = true;
            mReference.IsEnabled = true;
        }

        private void mOpen_Click(object sender, RoutedEventArgs e)
        {
            // The menu items reuse the button handlers, so both paths share the same enable rules.
            btnReference_Click(sender, e);
        }

        private void mExecute_Click(object sender, RoutedEventArgs e)
        {
            btnExecute_Click(sender, e);
        }

        private void mAbort_Click(object sender, RoutedEventArgs e)
        {
            btnAbort_Click(sender, e);
        }

        private void mContent_Click(object sender, RoutedEventArgs e)
        {

            // The help file is looked up next to the path in the first command-line element and
            // opened with its associated program only if it exists.
            string target = Path.Combine(Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]), AuthorMiddleRsc.FILE_NAME_HELP);
            if (File.Exists(target))
                System.Diagnostics.Process.Start(target);
        }

        private void mVerInfo_Click(object sender, RoutedEventArgs e)
        {
            VersionInformation dlg = new VersionInformation();
            dlg.Owner = this;
            dlg.ShowDialog();
        }

        /// <summary>
        /// Returns the index of the first argument that is neither "/F" nor "/C", skipping the
        /// argument right after "/F" as a log name. For example, with
        /// ["/F","log.txt","/C","a.csv"], index 1 is skipped, index 2 is "/C", and the result is 3;
        /// with ["/F","a.csv"], a.csv counts as the log name and the result is -1.
        /// </summary>
        private int getCsvFileNumber(string[] strs)
        {
            for (int i = 0; i < strs.Length; i++)
            {
                // logファイル名指定があるとき、とばす
                if (strs[i] == LOG_MODE)
                {
                    i++;
                }
                else if (strs[i] != LOG_MODE && strs[i] != CON_MODE)
                {
                    // csvファイル
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Exact, case-sensitive match against ExeBatchList; callers pass a lower-cased extension.
        /// </summary>
        private bool isFileExt(String fileExt)
        {
            for (int i = 0; i < ExeBatchList.Length; i++)
            {
                if (fileExt == ExeBatchList[i])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 起動引数一検証する
        /// バッチ稼動モードとそれ以外のモードと概ね２つのモードどちらかで起動される。
        /// バッチ稼動モードでは、設定ファイル（csvまたはtext）パスが指定してある。
        /// </summary>
        /// <param name="args">起動引数</param>
        private void ValidateArguments(string[] args)
        {
            // Without arguments, the window opens in plain interactive mode with nothing preset.
            int i = args.Length;
            if (i == 0)
            {
                return;
            }

            //5引数以上とか、指定できない値の指定があるとき終了
            if (i >= 5 || !checkParam(args))
            {
                // The longest valid form is "/F log /C file", which is four arguments, so five or
                // more is rejected, as is any unknown switch; the window then closes.
                MessageBox.Show(Properties.Resources.MSG_PARAM_ERROR, Properties.Resources.DIALOG_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
                Close();
                return;
            }

            /* ログ有りを指定 */
            int l = getStrNumber(args, LOG_MODE);
            // The argument after "/F" is a log name only if it exists and is not a switch;
            // isLogFile decides that.
            if (l != -1)
            {
                if (!isLogFile(args, l + 1))
                {
                    // ログファイル名の指定が無いので
                    // defalut logファイル名を使用
                    string dir = Path.GetDirectoryName(Path.GetFullPath(Environment.GetCommandLineArgs()[0]));
                    // The directory comes from the full path of the first command-line element, so
                    // a relative launch path still resolves.
                    _logFilePath = Path.Combine(dir, DEF_LOG_NAME);
                }
                else
                {
                    _logFilePath = args[l + 1];
                }
                // ファイルが存在しなければ作成する
                if (!File.Exists(_logFilePath))
                {
                    try
                    {
                        // The empty file is created so the read-only check below has a file to
                        // inspect; if creating it fails, the same read-only message is shown and
                        // the window closes.
                        using (FileStream fs = File.Create(_logFilePath))
                        {
                            fs.Close();
                        }
                    }
                    catch
                    {
                        MessageBox.Show("(" + _logFilePath + ")" + Properties.Resources.MSG_LOG_READONLY,
                            Properties.Resources.DIALOG_TITLE,
                            MessageBoxButton.OK,
                            MessageBoxImage.Hand);
                        Close();
                        return;
                    }
                }

                // 書き込み権限を持っているか
                if ((File.GetAttributes(this._logFilePath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    // The read-only file attribute is checked here; other reasons a write could
                    // fail only show up at close time in Window_Closed.
                    MessageBox.Show("(" + _logFilePath + ")" + Properties.Resources.MSG_LOG_READONLY,
                        Properties.Resources.DIALOG_TITLE,
                        MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                    Close();
                    return;
                }

                // ログ用ファイルが指定されていればログ出力モードtrue
                _logMode = true;
            }

            /* csv or textファイルを取得 */
            if (!ValidateArgumentsCsv(args))
            {
                // ValidateArgumentsCsv has already shown its own message before returning false.
                Close();
                return;
            }
            // 自動実行モード
            if ((getStrNumber(args, CON_MODE) != -1) && (this._csvFilePath.Length != 0))
            {
                // Auto mode needs both "/C" and a file path; "/C" alone only opens the window.
                _conMode = true;
            }
        }

        private bool ValidateArgumentsCsv(string[] args)
        {
            // -1 means no file argument, which is allowed, and the path stays empty.
            int c = getCsvFileNumber(args);
            if (c == -1)
            {
                return true;
            }

            // CSVファイルの存在チェック
            if (!_logMode && !File.Exists(args[c]))
            {
                // The existence check runs only when log mode is off; with "/F", a missing file is
                // not rejected here.
                MessageBox.Show("(" + args[c] + ")" + Properties.Resources.MSG_FILE_NONE,
                    Properties.Resources.DIALOG_TITLE,
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
                return false;
            }

            // 拡張子チェック
            FileInfo fi = new FileInfo(args[c]);
            // The extension check ignores case, so "DATA.CSV" is accepted here even though
            // isFileExt would need it lower-cased.
            if (string.Compare(fi.Extension, EXTENSION_CSV, true) == 0 ||
                string.Compare(fi.Extension, EXTENSION_TXT, true) == 0)
            {
                _csvFilePath = args[c];
                return true;
            }

            MessageBox.Show(Properties.Resources.MSG_EXTENSION_ERROR + "(" + args[c] + ")",
                Properties.Resources.DIALOG_TITLE,
                MessageBoxButton.OK,
                MessageBoxImage.Hand);
            return false;
        }

        /// <summary>
        /// Arguments without the prefix always pass; only switches are checked. For example,
        /// ["/C","a.csv"] passes and ["/X"] fails.
        /// </summary>
        private bool checkParam(string[] strs)
        {
            for (int i = 0; i < strs.Length; i++)
            {
                if (strs[i].StartsWith(CMD_PREFIX) && (strs[i] != LOG_MODE && strs[i] != CON_MODE))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the first index whose argument equals strkey exactly, or -1 if there is none.
        /// </summary>
        private int getStrNumber(string[] strs, string strkey)
        {
            for (int i = 0; i < strs.Length; i++)
            {
                if (strs[i] == strkey)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 指定ログファイルだと判定する
        /// </summary>
        /// <param name="strs"></param>
        /// <param name="no"></param>
        /// <returns></returns>
        private bool isLogFile(string[] strs, int no)
        {
            // With strs of length 1 and no = 1, the index is past the end, so the result is false.
            // Otherwise any non-switch argument counts as a log file name.
            if (strs.Length < no + 1)
            {
                return false;
            }
            if (strs[no].StartsWith(CMD_PREFIX))
            {
                return false;
            }
            return true;
        }

        #region イベントハンドラ

        /// <summary>
        /// ウィンドウのLoad時のイベントハンドラ
        /// </summary>

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // [ALT]+[F4]によるアプリケーションの終了を抑止する
            HwndSource source = HwndSource.FromHwnd(new WindowInteropHelper(this).Handle);
            // The hook is added in Loaded because the window handle exists by then; WndProc then
            // sees every message sent to this window.
            source.AddHook(WndProc);

            // Arguments are checked first, then UnProcess resets the buttons. Showing the path
            // afterwards fires TextChanged, which re-enables Execute for a .csv or .txt path.
            ValidateArguments(_args);
            UnProcess();
            if (!string.IsNullOrEmpty(this._csvFilePath))
            {
                this.txtCSVFilePath.Text = this._csvFilePath;
            }
            // バッチ自動実行モードが指定されているか。CSVファイルが指定されていれば、実行ボタンを起動する
            if (_conMode)
            {
                // Auto mode calls the Execute handler directly, so failures follow that handler's
                // close-in-auto-mode path.
                btnExecute_Click(sender, e);
            }
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Alt+F4 is swallowed only while Abort is enabled, which means a run is in progress;
            // otherwise the message goes on to normal handling.
            if (this.btnAbort.IsEnabled && msg == WM_SYSKEYDOWN && wParam.ToInt32() == VK_F4)
            {
                // [ALT]+[F4]による終了処理を抑止する
                handled = true;
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// ファイルDrop時のイベントハンドラ
        /// </summary>

        private void txtCSVFilePath_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Shows the copy cursor for any file drop; the file type is filtered in the
                // preview handler.
                e.Effects = DragDropEffects.Copy;
            }
        }

        private void txtCSVFilePath_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // With several files dropped, the loop leaves the last one as the path.
                string[] str = (string[])e.Data.GetData(DataFormats.FileDrop);
                foreach (string filePath in str)
                {
                    this.txtCSVFilePath.Text = filePath;
                    this._csvFilePath = filePath;
                }
            }
        }

        private void txtCSVFilePath_PreviewDragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] str = (string[])e.Data.GetData(DataFormats.FileDrop);
                // ファイルのみ処理する
                if (str.Length == 1 && isFileExt((Path.GetExtension(str[0])).ToLower()))
                {
                    // Only a single file with a .csv or .txt extension marks the preview event
                    // handled; other drops are left to the text box's default handling.
                    e.Handled = e.Data.GetDataPresent(DataFormats.FileDrop);
                }
            }
        }

        private void txtCSVFilePath_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (txtCSVFilePath.Text != null)
            {
                string path = txtCSVFilePath.Text;
                this._csvFilePath = path;
                // Execute is only ever enabled here; a path with another extension leaves the
                // current state unchanged.
                if (isFileExt((Path.GetExtension(path)).ToLower()))
                {
                    btnExecute.IsEnabled = true;
                    mExecute.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// 変換処理開始時のイベントハンドラ
        /// </summary>

        private void _dafConverterControl_ConvertStarted(object sender, ConvertProgressChangedEventArgs e)
        {
            // Converter events may arrive off the UI thread; the handler then re-posts itself with
            // the same arguments through the Dispatcher and returns, and the re-posted call passes
            // CheckAccess. Every event handler below uses this pattern.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new ConvertProgressChangedEventHandler(this._dafConverterControl_ConvertStarted), this, e);
                return;
            }

            // Line format: time, "(current/count)", the message, then the batch file path; for
            // example, "(2/5)" marks the second of five entries.
            this.txtLog.AppendText(DateTime.Now + " (" + e.Current + "/" + e.Count + ")" + Properties.Resources.MSG_DAF_START + "(" + this._csvFilePath + ")\r\n");
        }

        /// <summary>
        /// 変換処理終了時（成功時）のイベントハンドラ
        /// </summary>

        private void _dafConverterControl_ConvertSucceeded(object sender, ConvertProgressChangedEventArgs e)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new ConvertProgressChangedEventHandler(this._dafConverterControl_ConvertSucceeded), this, e);
                return;
            }

            this.txtLog.AppendText(DateTime.Now + " (" + e.Current + "/" + e.Count + ")" + Properties.Resources.MSG_DAF_SUCCESS + "(" + this._csvFilePath + ")\r\n");
        }

        /// <summary>
        /// 変換処理終了時（失敗時）のイベントハンドラ
        /// </summary>

        private void _dafConverterControl_ConvertFailed(object sender, ConvertProgressChangedEventArgs e)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new ConvertProgressChangedEventHandler(this._dafConverterControl_ConvertFailed), this, e);
                return;
            }

            // The failure reason comes from e.Error.Message, wrapped in full-width parentheses
            // before the file path.
            this.txtLog.AppendText(DateTime.Now + " (" + e.Current + "/" + e.Count + ")" + Properties.Resources.MSG_DAF_FAIL + "（" + e.Error.Message + "） (" + this._csvFilePath + ")\r\n");
        }

        /// <summary>
        /// 変換処理終了時（中止時）のイベントハンドラ
        /// </summary>

        private void _dafConverterControl_ConvertAborted(object sender, ConvertProgressChangedEventArgs e)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new ConvertProgressChangedEventHandler(this._dafConverterControl_ConvertAborted), this, e);
                return;
            }

            this.txtLog.AppendText(DateTime.Now + " (" + e.Current + "/" + e.Count + ")" + Properties.Resources.MSG_DAF_ABORT + "(" + this._csvFilePath + ")\r\n");
        }

        /// <summary>
        /// 一括変換処理開始時のイベントハンドラ
        /// </summary>

        private void _dafConverterControl_BatchConvertBegun(object sender, EventArgs e)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new EventHandler(this._dafConverterControl_BatchConvertBegun), this, e);
                return;
            }

            // The batch-level lines carry no per-entry counter, only the time, the message and the
            // file path.
            this.txtLog.AppendText(DateTime.Now + Properties.Resources.MSG_BATCH_BEGIN + "(" + this._csvFilePath + ")\r\n");
        }

        /// <summary>
        /// 一括変換処理終了時（正常終了）のイベントハンドラ
        /// </summary>

        private void _dafConverterControl_BatchConvertCompleted(object sender, BatchConvertCompletedEventArgs e)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new BatchConvertCompletedEventHandler(this._dafConverterControl_BatchConvertCompleted), this, e);
                return;
            }

            // The summary gives the succeeded, processed and total counts from the event
            // arguments, then the window returns to idle.
            this.txtLog.AppendText(DateTime.Now + Properties.Resources.MSG_BATCH_COMPLET + "(" + this._csvFilePath + ")\r\n" + Properties.Resources.MSG_BATCH_SUCCESS + e.Succeeded + "/ " + Properties.Resources.MSG_BATCH_PROCESS + e.Processed + "/ " + Properties.Resources.MSG_BATCH_COUNT + e.Count + "\r\n");
            NonProcess();

            // In auto mode, completion ends the program's window, and Window_Closed writes the log
            // if log mode is on.
            if (_conMode)
            {
                Close();
            }
        }

        /// <summary>
        /// 一括変換処理終了時（中止時）のイベントハンドラ
        /// </summary>
        private void _dafConverterControl_BatchConvertAborted(object sender, BatchConvertCompletedEventArgs e)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new BatchConvertCompletedEventHandler(this._dafConverterControl_BatchConvertAborted), this, e);
                return;
            }

            this.txtLog.AppendText(DateTime.Now + Properties.Resources.MSG_BATCH_ABORT + "(" + this._csvFilePath + ")\r\n" + Properties.Resources.MSG_BATCH_SUCCESS + e.Succeeded + "/ " + Properties.Resources.MSG_BATCH_PROCESS + e.Processed + "/ " + Properties.Resources.MSG_BATCH_COUNT + e.Count + "\r\n");
            NonProcess();

            // After an abort, Execute is re-enabled so the same file can be run again without
            // choosing it anew.
            btnExecute.IsEnabled = true;
            mExecute.IsEnabled = true;

            if (_conMode)
            {
                Close();
            }
        }
        #endregion


        private void Window_Closed(object sender, EventArgs e)
        {
            // In log mode, the whole txtLog text is appended to the log file; a write error goes
            // to the log4net logger because the window is already gone.
            if (_logMode)
            {
                // ログ出力を行う
                try
                {
                    File.AppendAllText(_logFilePath, this.txtLog.Text);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // While a run is in progress, closing asks for confirmation. Cancel keeps the run
            // going and cancels the close; OK aborts the batch and lets the window close.
            if (this.btnAbort.IsEnabled)
            {
                if (this.BatchConvertAbort())
                {
                    e.Cancel = true;
                }
            }
        }
    }
}
