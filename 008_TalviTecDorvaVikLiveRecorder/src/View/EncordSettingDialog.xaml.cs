/*
 * Dialog that picks an encode profile and a DAF output path, then runs DAF creation. The
 * constructor preselects the profile stored in DepoSettings. The path and profile change handlers
 * keep OK enabled only while a path is entered and a profile is selected. OK stores the chosen
 * profile, saves the settings and hands the path to a CreateDafUiCommand run through the command
 * processor. It then shows a modal progress dialog watching a DafConvertState built on the same
 * manager, and closes once that dialog is dismissed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

using TalviTec.DorvaVik.Framework;
using TalviTec.DorvaVik.Author;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.SettingsManager;
using TalviTec.DorvaVik.LiveRecorder.Properties;
using TalviTec.DorvaVik.Author.Ui.Logics;
using TalviTec.DorvaVik.AuthorCommon.View;

namespace TalviTec.DorvaVik.LiveRecorder.View
{
    /// <summary>
    /// EncordSettingDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class EncordSettingDialog : Window
	{
        /// <summary>
        /// IUiCommandProcessor
        /// </summary>
        private readonly IUiCommandProcessor _commandProcessor;

        /// <summary>
        /// LiveMgrインスタンス
        /// </summary>
        private readonly ILiveMgr _liveMgr;

        /// <summary>
        /// ILiveProject
        /// </summary>
        private ILiveProject _project;
		
        /// <summary>
        /// Loaded in the constructor and written back by OK with the selected profile number.
        /// </summary>
        private IDepoSettings _depoSettings;

        /// <summary>
        /// Designer-only constructor: the manager, command processor and settings stay null, so
        /// only the two-argument constructor prepares what the OK path uses.
        /// </summary>
        public EncordSettingDialog()
        {
            InitializeComponent();
        }		

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="liveMgr"></param>
        /// <param name="commandProcessor"></param>
        public EncordSettingDialog(ILiveMgr liveMgr, IUiCommandProcessor commandProcessor)
        {
            // コンポーネント初期化
            InitializeComponent();
            // プロパティ設定
            _liveMgr = liveMgr;
            _project = (ILiveProject)liveMgr.Project;
            // コマンドプロセッサ設定
            _commandProcessor = commandProcessor;

            _depoSettings = new DepoSettings();
            // Stored profile numbers start at 1 and map to combo index number minus one, e.g.
            // ProfileNo 3 selects index 2. A ProfileNo of 0 or less falls back to index 1.
            int indeIndex = 1;
            if((int)_depoSettings.ProfileNo > 0) {
                indeIndex = (int)_depoSettings.ProfileNo - 1;
            }
            cmbProfileSelect.SelectedIndex = indeIndex;
        }

        /// <summary>
        /// OKボタンクリックイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Inverse of the constructor's mapping: index 0 is stored as profile 1, index 2 as
            // profile 3.
            _depoSettings.ProfileNo = (ProfileSelect)cmbProfileSelect.SelectedIndex + 1;
            _depoSettings.Save();
            // DAFConvert blocks until the progress dialog is closed, so this window closes only
            // after the conversion status has been shown.
            DAFConvert();
            this.Close();
        }

        /// <summary>
        /// Cancelボタンクリックイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #region DAFコンバート

        private void DAFConvert()
        {
            //DAF作成実行
            ExecuteCreateDafCommand(txtDafPath.Text);
        }

        private string GetSaveFile(string title, string filter, string filename, string ext, string message)
        {
            // ファイルダイアログ生成
            var dlg = new Microsoft.Win32.SaveFileDialog {
                                                             // タイトル
                                                             Title = title,
                                                             // デフォルトのファイルフィルタに設定
                                                             Filter = filter,
                                                             // デフォルトのファイル名を設定
                                                             FileName = filename
                                                         };
            // ダイアログ起動
            var result = dlg.ShowDialog();
            // ファイル名取得
            var path = dlg.FileName;
            // A cancelled dialog leads to a null return, which btnDafRef_Click writes into the
            // path box and so disables OK.
            bool isOk = result.Value;
            if (isOk) {
                // 拡張子チェック
                if (ext == System.IO.Path.GetExtension(path).ToLower()) {
                    // Only the chosen path's extension is lowercased, and GetExtension keeps the
                    // dot, so ext must be passed in lowercase with its leading dot; e.g. a chosen
                    // "out.DAF" is compared as ".daf".
                    return path;
                }
                // A wrong extension is reported to the user and also returns null rather than the
                // path.
                MessageBox.Show(message, Properties.Resources.TITLE_MAIN, MessageBoxButton.OK, MessageBoxImage.Hand);
                return null;
            }
            return null;
        }

        /// <summary>
        /// DAFファイル選択ダイアログ
        /// </summary>
        /// <returns></returns>
        private string GetDafFile()
        {
            // No default file name is offered; the extension check uses the DAF extension
            // resource.
            return GetSaveFile(
                Properties.Resources.TITLE_EXPORT,
                Properties.Resources.FILTER_DAF,
                null,
                Properties.Resources.FILE_EXT_DAF,
                Properties.Resources.MSG_MAIN_WINDOW_INVALID_DAF_EXT);
        }

        /// <summary>
        /// DAF作成コマンド実行
        /// </summary>
        /// <param name="file"></param>
        private void ExecuteCreateDafCommand(string file)
        {
            // The progress state and the command are both built on the same manager; the file path
            // goes only to the command.
            var state = new DafConvertState(_liveMgr);
            var createDafUiCommand = new CreateDafUiCommand(_liveMgr, file);
            ExecuteDafCreateCommandAndShowDialog(state, createDafUiCommand);
        }

        /// <summary>
        /// DAF作成コマンド起動とダイアログ表示
        /// </summary>
        /// <param name="state"></param>
        /// <param name="command"></param>
        private void ExecuteDafCreateCommandAndShowDialog(IProcessState state, IUiCommand command)
        {
            // コマンド起動
            DoCommand(command);
            // ダイアログ表示
            Window dialog = new ProcessStatusDisplayDialog(
                state, Properties.Resources.TITLE_MAIN, true, true, true, Properties.Resources.MSG_DAF_COMPLETE);
            // Owned by this window and shown modally, so the caller waits here until the user
            // dismisses it.
            dialog.Owner = this;
            dialog.ShowDialog();
        }

        /// <summary>
        /// コマンド処理実行メソッド
        /// </summary>
        /// <param name="command"></param>
        private void DoCommand(IUiCommand command)
        {
            // Only MdApplicationException is caught and shown; after it, the progress dialog is
            // still displayed. Other exceptions propagate to the OK handler.
            try {
                _commandProcessor.Do(command, true);
            } catch (MdApplicationException ex) {
                MessageBox.Show(ex.Message, Properties.Resources.TITLE_MAIN, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        #endregion DAFコンバート

        /// <summary>
        /// DAFファイル出力先入力イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtDafPath_TextChanged(object sender, TextChangedEventArgs e)
        {
            //OKボタン有効/無効切換
            this.SetEnableButtonOK();
        }

        /// <summary>
        /// 参照ボタンクリックイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDafRef_Click(object sender, RoutedEventArgs e)
        {
            // A null result from a cancelled or rejected choice clears the box, which through
            // TextChanged disables OK.
            txtDafPath.Text = GetDafFile();
        }

        private void cmbProfileSelect_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //OKボタン有効/無効切換
            this.SetEnableButtonOK();
        }

        /// <summary>
        /// OKボタン有効/無効切換
        /// </summary>
        private void SetEnableButtonOK()
        {
            // Called from both the path and profile change handlers, so OK always reflects the
            // current pair of inputs.
            btnOK.IsEnabled = this.IsEnableButtonOK();
        }

        /// <summary>
        /// OKボタン有効/無効判定
        /// </summary>
        /// <returns></returns>
        private bool IsEnableButtonOK()
        {
            // DAF出力先/コンボ
            if (!string.IsNullOrEmpty(txtDafPath.Text) && cmbProfileSelect.SelectedIndex >= 0) {
                // OK needs both a non-empty path and a selected profile (index 0 or more).
                return true;
            }
            return false;
        }

    }
}
