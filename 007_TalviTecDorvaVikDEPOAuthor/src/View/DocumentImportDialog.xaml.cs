/*
 * A dialog that lets the user choose one file to import into the given project, by browsing,
 * typing a path or dropping a file onto the text box. Each edit of the text box, reported by a
 * CheckEditControl, turns OK on only when the text names an existing file. On OK, an "import all"
 * choice first needs a Yes to a confirmation naming the file's folder. The dialog then builds a
 * placeholder SourceFile and a SetDocumentUiCommand, passes the command to the command processor
 * and shows a modal ProcessStatusDisplayDialog before closing itself. Dispose unhooks the watcher
 * and drops the project and processor references.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.AuthorCommon.View;
using TalviTec.DorvaVik.AuthorCommon.ViewModel;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.Author.Ui.Logics;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
	/// <summary>
	/// ドキュメントインポートダイアログ
	/// </summary>
	public partial class DocumentImportDialog : Window, IDisposable
	{
        /// <summary>
        /// Id given to every SourceFile that GetSourceFile builds, so all imports share this same
        /// value.
        /// </summary>
        private const int DUMMY_SOURCEFILE_ID = -1;
        /// <summary>
        /// Title limit: a 25-character file name keeps only its first 20 characters as the title.
        /// </summary>
        private const int MAX_TITLE_STRING = 20; //タイトル文字列長
        /// <summary>
        /// Description limit: names up to 50 characters are kept whole, and longer ones are cut to
        /// 50.
        /// </summary>
        private const int MAX_DESCRIPTION_STRING = 50; //説明文字列長 
	    /// <summary>
	    /// Class-named logger, used here only to trace finalization and disposal.
	    /// </summary>
	    private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region デストラクタ、Disposeメソッド

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~DocumentImportDialog()
        {
            Logger.Debug("~DocumentImportDialog()");
            // Passing false means Dispose(bool) skips all of its work, so the finalizer only logs.
            Dispose(false);
        }

        /// <summary>
        /// Dispose時の処理
        /// </summary>
        public void Dispose()
        {
            Logger.Debug("DocumentImportDialog().Dispose");
            Dispose(true);
            // Suppressing finalization stops the finalizer from running a second, logging-only
            // Dispose(false) after an explicit Dispose.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose時の処理
        /// </summary>
        /// <param name="disposing">管理対象解放要求フラグ</param>
        protected virtual void Dispose(bool disposing)
        {
            // All cleanup sits under this flag, so a call with false does nothing.
            if (disposing)
            {
                if (_checkEditControl != null)
                {
                    // The handler is unhooked before the watcher is disposed, so the watcher keeps
                    // no delegate pointing back at this dialog.
                    _checkEditControl.WatchControlChanged -= DocumentImportDialog_WatchControlChanged;
                    _checkEditControl.Dispose();
                }
                if (_commandProcessor != null)
                {
                    // Only the reference is cleared: the processor and the project come from the
                    // caller and are not disposed here.
                    _commandProcessor = null;
                }
                if (_project != null)
                {
                    _project = null;
                }
            }
        }

        #endregion

        #region フィールド

        /// <summary>
        /// 入力チェックコントロール
        /// </summary>
        private CheckEditControl _checkEditControl;

        /// <summary>
        /// UIコマンドプロセッサ
        /// </summary>
        private IUiCommandProcessor _commandProcessor;

        /// <summary>
        /// プロジェクト
        /// </summary>
        private IDocumentProject _project;

        #endregion

        #region コンストラクタ
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="project">プロジェクト</param>
		/// <param name="commandProcessor">コマンド処理クラス</param>
		public DocumentImportDialog(IDocumentProject project, IUiCommandProcessor commandProcessor)
		{
			// InitializeComponent must run first, because SetAccessKey reads and rewrites
			// ckbImportAll's content, which exists only after the XAML is loaded.
			this.InitializeComponent();
			
			this._project = project;
			this._commandProcessor = commandProcessor;
            // The watcher is created and subscribed here, but the text box it watches is handed to
            // it later, in txtFileSelect_Loaded.
            _checkEditControl = new CheckEditControl();
            _checkEditControl.WatchControlChanged += DocumentImportDialog_WatchControlChanged;
            SetAccessKey();
		}
		
        #endregion

        #region プライベートメソッド

        /// <summary>
        /// アクセスキーのセット
        /// </summary>
        private void SetAccessKey()
        {
            // The check box's content is turned into text and the resource suffix is appended.
            // This runs once from the constructor, so the suffix is added once.
            ckbImportAll.Content = ckbImportAll.Content.ToString() + Properties.Resources.LABEL_HOTKEY_A;
        }

        /// <summary>
        /// テキストボックスのLoadedイベント
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">RoutedEventArgsクラス</param>
        private void txtFileSelect_Loaded(object sender, RoutedEventArgs e)
        {
            // Connects the watcher to the path box once it exists, so later edits raise
            // WatchControlChanged.
            _checkEditControl.SetControl(txtFileSelect);
        }

        /// <summary>
        /// btnReferのクリック時
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">RoutedEventArgsクラス</param>
        private void btnRefer_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();

            dialog.FileName = string.Empty;
            dialog.Title = Properties.Resources.TITLE_DOCUMENT_IMPORT;
            dialog.Filter = Properties.Resources.DIALOG_ALL_EXTENSION;
            // The filter comes from a resource string, and the default extension is a wildcard, so
            // no extension is forced onto a typed name.
            dialog.DefaultExt = "*.*";

            // Display OpenFileDialog by calling ShowDialog method 
            bool? result = dialog.ShowDialog();

            // Get the selected file name and display in a TextBox 
            if (result == true)
            {
                // OK is enabled directly here, because the path came from the file dialog rather
                // than from typing.
                txtFileSelect.Text = dialog.FileName;
                btnOK.IsEnabled = true;
            }
        }

        /// <summary>
        /// OK押下時処理
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">RoutedEventArgsクラス</param>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            bool isAll = ckbImportAll.IsChecked.Value;

            //実行確認ダイアログ表示
            if (isAll)
            {
                // The prompt appears only for "import all". It is filled with the path's
                // directory: C:\docs\a.pdf gives C:\docs. No is the default, and any answer other
                // than Yes, including closing the box, returns with this dialog still open.
                if (System.Windows.MessageBox.Show(
                        string.Format(Properties.Resources.MSG_DOCUMENT_IMPORT_DIALOG_CONFIRMATION,
                                        Path.GetDirectoryName(txtFileSelect.Text)),
                        Properties.Resources.TITLE_MSG,
                                        MessageBoxButton.YesNo, MessageBoxImage.Asterisk, MessageBoxResult.No)
                                            != MessageBoxResult.Yes)
                {
                    return;
                }
            }

            // The status object, the source file and the command are all built from the same text
            // box path, so the status dialog and the command refer to one file.
            IProcessState state = new DocumentImportState(_project, txtFileSelect.Text);
            ISourceFile sourceFile = GetSourceFile(txtFileSelect.Text);

            SetDocumentUiCommand command =
                new SetDocumentUiCommand(_project,
                    sourceFile,
                    isAll);

            SetDocumentProcessStatusDisplayDialog(command, state, txtFileSelect.Text);
        }

        /// <summary>
        /// Cancel押下時
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">RoutedEventArgsクラス</param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel closes the window without building or running any command.
            this.Close();
        }

        /// <summary>
        /// 初期フォルダーのDrop時処理
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">DragEventArgsクラス</param>
        private void txtFileSelect_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                // Every dropped path is written in turn, so the last one wins: for a drop of three
                // files, the third stays in the box.
                foreach (string file in files)
                {
                    txtFileSelect.Text = file;
                }
            }
        }
        /// <summary>
        /// 初期フォルダーのDragOver時処理
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">DragEventArgsクラス</param>
        private void txtFileSelect_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Shows the copy cursor only for file drops; for other data, Effects is left as it
                // was.
                e.Effects = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// 初期フォルダーのプレビューDragOver時処理
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">DragEventArgsクラス</param>
        private void txtFileSelect_PreviewDragOver(object sender, DragEventArgs e)
        {
            // Only a drop of exactly one file marks the preview event handled, which keeps the
            // TextBox's own drag handling from taking over. A drop of two or more files passes
            // through unmarked.
            if (e.Data.GetDataPresent(DataFormats.FileDrop) && ((string[])e.Data.GetData(DataFormats.FileDrop)).Length == 1)
            {
                // The value assigned is always true here, because the enclosing test has already
                // confirmed FileDrop data.
                e.Handled = e.Data.GetDataPresent(DataFormats.FileDrop);
            }
        }

        /// <summary>
        /// テキストボックス編集中のイベント
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">EventArgsクラス</param>
        private void DocumentImportDialog_WatchControlChanged(object sender, EventArgs e)
        {
            // OK starts disabled on every edit and is enabled again only when the text names an
            // existing file.
            btnOK.IsEnabled = false;
            if (txtFileSelect.Text != null)
            {
                string text = txtFileSelect.Text;
                try
                {
                    // File.Exists returns false rather than throwing for an empty, malformed or
                    // unreachable path, so such text leaves OK disabled.
                    btnOK.IsEnabled = File.Exists(text);
                }
                catch (Framework.MdApplicationException)
                {
                }
            }
        }

        /// <summary>
        /// 処理状態表示のセット
        /// </summary>
        /// <param name="command">IUiCommand</param>
        /// <param name="state">IProcessState</param>
        /// <param name="FilePath">ファイルパス</param>
        private void SetDocumentProcessStatusDisplayDialog(IUiCommand command, IProcessState state, string FilePath)
        {
            // The command is handed to the processor first. The status dialog is then shown
            // modally, and this dialog closes only after the status dialog returns.
            _commandProcessor.Do(command, true);

            Window window1 = new ProcessStatusDisplayDialog(state, Properties.Resources.TITLE_MSG);
			// Making this dialog the owner keeps the status window above it while the status
			// window is shown.
			window1.Owner = this;
			window1.ShowDialog();

			Close();
        }

        /// <summary>
        /// ISourceFileの取得
        /// </summary>
        /// <returns>ISourceFile</returns>
        private ISourceFile GetSourceFile(string filePath)
        {
            //資料タブ割り当て用に、ISourceFileInterface作成
            ISourceFile sourceFile = new SourceFile();
            sourceFile.Id = DUMMY_SOURCEFILE_ID;
            sourceFile.Url = filePath;
            // Only the name part is used: C:\docs\report.pdf gives "report.pdf" (10 characters),
            // which becomes both the title and the description unchanged. A 60-character name
            // gives a 20-character title and a 50-character description.
            string fileName = Path.GetFileName(filePath);
            if (fileName.Length > MAX_TITLE_STRING)
            {
                sourceFile.Title = fileName.Substring(0, MAX_TITLE_STRING); //タイトル文字列をマックスにする
            }
            else
            {
                sourceFile.Title = fileName;
            }
            if (fileName.Length > MAX_DESCRIPTION_STRING)
            {
                sourceFile.Description = fileName.Substring(0, MAX_DESCRIPTION_STRING); //説明文字列をマックスにする
            }
            else
            {
                sourceFile.Description = fileName;
            }
            
            return sourceFile;
        }

        #endregion
    }
}
