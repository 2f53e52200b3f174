/*
 * Dialog that exports the current live-recorder project as an author project and can then launch
 * the author application on the exported file. The three-argument constructor stores the project
 * manager, command processor and record state. It enables the video-path area only when a recorded
 * video exists, and it appends an access-key suffix to the open-after-export checkbox label. The
 * Save handler builds an export command, adding video details when the video area is enabled, and
 * runs it through the command processor. It then shows a status dialog over a save-state object
 * tied to the same project path, and the window's DialogResult follows that outcome. Browse
 * buttons fill the two path boxes, and text changes in either box re-evaluate whether Save is
 * enabled.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Reflection;
using Microsoft.Win32;
using TalviTec.DorvaVik.Author;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.Ui.Logics;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.Framework;
using TalviTec.DorvaVik.AuthorCommon.View;
using TalviTec.DorvaVik.LiveRecorder.Model;
using TalviTec.DorvaVik.LiveRecorder.Properties;

namespace TalviTec.DorvaVik.LiveRecorder.View
{
    /// <summary>
    /// ExportProject.xaml の相互作用ロジック
    /// </summary>
    public partial class ExportProject : Window
    {
        /// <summary>
        /// ユーザインターフェースコマンドプロセッサ[共通]
        /// </summary>
        protected IUiCommandProcessor _commandProcessor;

        /// <summary>
        /// プロジェクト管理インターフェース
        /// </summary>
        protected ILiveMgr _liveMgr;

        /// <summary>
        /// 録画アプリプロジェクト録画状態インターフェース
        /// </summary>
        protected IProjectRecordState _projectRecordState;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ExportProject()
        {
            // Only builds the XAML tree; the three fields stay unset and Initialize and
            // SetAccessKey are not run, so export setup happens only through the three-argument
            // constructor.
            InitializeComponent();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="liveMgr">プロジェクト管理インターフェース</param>
        /// <param name="commandProcessor">コマンドプロセッサ</param>
        /// <param name="projectRecordState">プロジェクト録画状態インターフェース</param>
        public ExportProject(ILiveMgr liveMgr, IUiCommandProcessor commandProcessor, IProjectRecordState projectRecordState)
        {
            InitializeComponent();
            this._liveMgr = liveMgr;
            this._commandProcessor = commandProcessor;
            this._projectRecordState = projectRecordState;

            // Must follow the field assignments because Initialize reads the record state.
            Initialize();
            // Appends to whatever label text the control already holds, so each call adds the
            // suffix again.
            SetAccessKey();
        }
        
        /// <summary>
        /// [オープンのみ]チェックボックスにアクセスキー文字を追加
        /// </summary>
        private void SetAccessKey()
        {
            checkOpenAuthor.Content = checkOpenAuthor.Content.ToString() + Properties.Resources.LABEL_HOTKEY_A;
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        private void Initialize()
        {
            // btnSave_Click tests this same grid flag to choose between the export overloads.
            gridVideoPath.IsEnabled = this._projectRecordState.HasRecordedVideo;
        }

        /// <summary>
        /// [保存]ボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">引数</param>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Built before the command runs and given the same project path text; it is used only
            // afterwards, by the status dialog.
            var processState = new ProjectSaveState(this._liveMgr, this.txtProjectPath.Text);

            ExportAuthorProjectUiCommand command;
            // 動画パスチェック処理（指定がなければnull）
            VideoInfo videoInfo = null;
            String fileSourceVideoPath;
            // Branches on the grid's enabled state rather than on whether a video path was typed,
            // so the video overload is used whenever a recorded video exists.
            if (gridVideoPath.IsEnabled)
            {
                // ビデオパス
                videoInfo = new VideoInfo(txtVideoPath.Text, this._liveMgr.Project.SourceVideo.Duration);
                fileSourceVideoPath = _liveMgr.Project.SourceVideo.Path;
                // This overload receives both the destination video information and the path of
                // the existing source video.
                command = new ExportAuthorProjectUiCommand(this._liveMgr, this.txtProjectPath.Text, videoInfo, fileSourceVideoPath);
            }
            else
            {
                command = new ExportAuthorProjectUiCommand(this._liveMgr, this.txtProjectPath.Text);
            }
            // DoCommand has already shown the error message on failure; closing with false skips
            // the status window entirely.
            if (! DoCommand(command))
            {
                DialogResult = false;
                return;
            }

            // プロセスステータス出力画面を表示
            var ps = new ProcessStatusDisplayDialog(processState, Properties.Resources.TITLE_MAIN);
            // Modal; its result decides both whether the author application is launched and what
            // result this dialog returns to its caller.
            bool? isSucceeded = ps.ShowDialog();
            if (isSucceeded.Value)
            {
                //以下のオプションを入れることでファイル名に半角スペース等があった場合でも囲ってくれるらしい
                //MSDNより抜粋
                //
                //Because the filePath argument might contain one or more spaces to indicate multiple arguments, 
                //you should surround an argument with quotation marks (").
                //For example, the filePath argument could be "C:\Documents and Settings\Administrator\MyDDocs" to 
                //specify this particular folder as the argument for the opening process.
                
                //DepoAutorの起動
                if (checkOpenAuthor.IsChecked == true)
                {
                    string path = System.IO.Path.Combine(GetCurrentFolder(), Properties.Resources.FILE_NAME_DEPO_AUTHOR);
                    // The project path is wrapped in double quotes so that a path containing
                    // spaces reaches the launched program as a single argument.
                    Process p = Process.Start(path, "\"" + txtProjectPath.Text + "\"");
                }

                DialogResult = true;
            }
            else
            {
                DialogResult = false;
            }
        }
        /// <summary>
        /// [取消]ボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">引数</param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        /// <summary>
        /// プロジェクトの参照ボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">引数</param>
        private void btnProjectRef_Click(object sender, RoutedEventArgs e)
        {
            // プロジェクト保存ダイアログ取得
            var d = GetProjectSaveDialog();
            // Preloads the dialog with the current entry; an empty box keeps the blank file name
            // set by GetProjectSaveDialog.
            if(txtProjectPath.Text.Length > 0)
            {
                d.FileName = txtProjectPath.Text;
            }
            var result = d.ShowDialog();
          
            if (result == true)
            {
                // Only the chosen file's extension is lowercased before being compared with the
                // project extension resource; on a mismatch the text box keeps its previous value
                // and a warning is shown.
                if (GetProjectFileExtension() == Path.GetExtension(d.FileName).ToLower())
                {
                    txtProjectPath.Text = d.FileName;
                    return;
                }
                MessageBox.Show(Properties.Resources.MSG_PROJECT_SAVE_DIALOG_INVALID_EXT, null, MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// ビデオパスの参照ボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">引数</param>
        private void btnVideoRef_Click(object sender, RoutedEventArgs e)
        {
            // 動画保存ダイアログ取得
            var d = GetVideoSaveDialog();
           // Unlike the project browse, no extension check is made; any name the dialog accepts is
           // taken.
           if (txtVideoPath.Text.Length > 0)
            {
                d.FileName = txtVideoPath.Text;
            }
            var result = d.ShowDialog();
          
            if (result == true)
            {
                txtVideoPath.Text = d.FileName;
            }
        }

        /// <summary>
        /// プロジェクト用の保存ダイアログを取得
        /// </summary>
        /// <returns>保存ダイアログ</returns>
        private SaveFileDialog GetProjectSaveDialog()
        {
            var d = new SaveFileDialog();
            d.Filter = Properties.Resources.FILTER_PROJECT_DEPO_AUTHOR;
            d.FileName = string.Empty;
            return d;
        }

        /// <summary>
        /// 動画用の保存ダイアログを取得
        /// </summary>
        /// <returns>保存ダイアログ</returns>
        private SaveFileDialog GetVideoSaveDialog()
        {
            var d = new SaveFileDialog();
            d.Filter = Properties.Resources.FILTER_WMV;
            d.FileName = string.Empty;
            return d;
        }

        /// <summary>
        /// 指定された処理を行います。
        /// </summary>
        private bool DoCommand(IUiCommand command)
        {
            // Only MdApplicationException is turned into an error box and a false result; any
            // other exception propagates to the click handler.
            try
            {
                this._commandProcessor.Do(command, true);
                return true;
            }
            catch (TalviTec.DorvaVik.Framework.MdApplicationException e)
            {
                MessageBox.Show(e.Message, Properties.Resources.TITLE_MAIN, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
        }

        /// <summary>
        /// プロジェクトファイルの拡張子を取得する。
        /// </summary>
        /// <returns>プロジェクトファイルの拡張子</returns>
        string GetProjectFileExtension()
        {
            return Properties.Resources.FILE_EXT_DAPX;
        }

        private void txtProjectPath_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Both path boxes share this handler, so an edit in either one re-evaluates the Save
            // rule.
            SetEnableButtonSave();
        }

        private void txtVideoPath_TextChanged(object sender, TextChangedEventArgs e)
        {
            SetEnableButtonSave();
        }


        /// <summary>
        /// [保存]ボタンの活性非活性を設定します。
        /// </summary>
        private void SetEnableButtonSave()
        {
            btnSave.IsEnabled = IsEnableButtonSave();
        }

        /// <summary>
        /// [保存]ボタンの活性非活性が条件を満たすかを返します。
        /// </summary>
        /// <returns>条件を満たすか</returns>
        private bool IsEnableButtonSave()
        {
            // ビデオ:パス設定済みか、活性でないか
            if (txtVideoPath.Text.Length > 0 || !txtVideoPath.IsEnabled)
            {
                // プロジェクト:パス設定済みか、活性でないか
                if (txtProjectPath.Text.Length > 0 || !txtProjectPath.IsEnabled)
                {
                    // Save is enabled only when each box either has text or is disabled. For
                    // example, a disabled empty video box plus a non-empty project box gives true,
                    // while an empty enabled project box gives false whatever the video box holds.
                    return true;
                }
            }
            return false;
        }
		
		/// <summary>
        /// 実行フォルダパスを取得する。
        /// </summary>
        /// <returns>実行フォルダパス</returns>
        private string GetCurrentFolder()
        {
            // Resolves the author executable next to the entry assembly's file, independent of the
            // process's working directory.
            return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
        }
    }
}
