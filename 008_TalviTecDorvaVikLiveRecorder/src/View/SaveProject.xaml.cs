/*
 * Shows the save dialog for a live-recorder project, used for both save-as and overwrite save, and
 * carries out the save when the user confirms. Window_Loaded decides which of the project-path and
 * video-path sections can be edited. The text-changed handlers keep the save button enabled only
 * while every editable path is filled in. On save, btnSave_Click builds a save command from the
 * enabled fields and runs it through DoCommand. Only if that succeeds does it open a progress
 * dialog bound to a ProjectSaveState captured beforehand, and the record state is updated with
 * DialogResult true only when that dialog also reports success.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using Microsoft.Win32;
using TalviTec.DorvaVik.Author.Ui.Logics;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.AuthorCommon.View;
using TalviTec.DorvaVik.AuthorCommon;
using TalviTec.DorvaVik.LiveRecorder.Model;
using TalviTec.DorvaVik.Framework;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.LiveRecorder.View
{
    /// <summary>
    /// SaveProject.xaml の相互作用ロジック
    /// </summary>
    public partial class SaveProject : Window
    {
        private readonly IUiCommandProcessor _commandProcessor;
        private readonly bool _isSaveAs;
        private readonly ILiveMgr _liveMgr;
        /// <summary>
        /// Shared with the caller: read to decide which sections are editable, and written with the
        /// saved video once the save completes.
        /// </summary>
        private readonly IProjectRecordState _projectRecordState;

        public SaveProject(ILiveMgr liveMgr, IUiCommandProcessor commandProcessor, IProjectRecordState projectRecordState, bool isSaveAs)
        {
            InitializeComponent();
            _liveMgr = liveMgr;
            _commandProcessor = commandProcessor;
            _projectRecordState = projectRecordState;
            _isSaveAs = isSaveAs;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (_isSaveAs)
            {
                // 名前を付けて保存は、項目を選択可能にする
                gridProjectPath.IsEnabled = true; // プロジェクトの保存先フォルダ
                // With save-as the project path is always editable, while the video path can be
                // changed only when a video has been recorded.
                gridVideoPath.IsEnabled = _projectRecordState.HasRecordedVideo; // ビデオの保存先フォルダ
            }
            else
            {
                // 上書き保存は、未選択項目のみ選択可能にする
                gridProjectPath.IsEnabled = _projectRecordState.NeedsSetProject; // プロジェクトの保存先フォルダ
                // For overwrite save, each section is editable only while the record state reports
                // that its path still has to be set.
                gridVideoPath.IsEnabled = _projectRecordState.NeedsSetVideo; // ビデオの保存先フォルダ
            }
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // プロジェクトの保存先フォルダ
            // ※ 名前を付けて保存の「プロジェクトファイルの保存先」が無効の場合は、現在のプロジェクトの保存先をセットする
            var updateProjectPath = (gridProjectPath.IsEnabled)
                ? txtProjectPath.Text
                : _liveMgr.CurrentProjectFile;

            // プロジェクト動画の保存とファイルの処理で利用する
            var saveState = new ProjectSaveState(_liveMgr, updateProjectPath);

            // ビデオの保存先
            VideoInfo insertVideoInfo;
            // When the video section is editable, the command receives the typed path with the
            // current source video's duration, plus the current source path as the file to remove;
            // otherwise both are passed as null.
            string removeVideoFile;
            if (gridVideoPath.IsEnabled)
            {
                var project = (IVideoProject) _liveMgr.Project;
                insertVideoInfo = new VideoInfo(txtVideoPath.Text, project.SourceVideo.Duration);
                removeVideoFile = project.SourceVideo.Path;
            }
            else
            {
                insertVideoInfo = null;
                removeVideoFile = null;
            }

            // プロジェクトの保存先フォルダ
            // ※ 名前を付けて保存の「プロジェクトファイルの保存先」が無効の場合は、nullをセットする
            var projectPath = (gridProjectPath.IsEnabled)
                ? txtProjectPath.Text
                : null;

            // プロジェクト保存
            var command = new SaveLiveProjectUiCommand(_liveMgr, projectPath, insertVideoInfo, removeVideoFile);
            // A failed command ends the dialog with false before any progress dialog is shown;
            // DoCommand catches only MdApplicationException, so other exceptions leave this
            // handler.
            if (!DoCommand(command))
            {
                DialogResult = false;
                return;
            }

            // 名前を付けて保存が有効場合は、プロジェクト動画を更新する
            // ※ プロジェクトファイル動画の登録処理を実行する
            var convertDialog = new ProcessStatusDisplayDialog(saveState, Properties.Resources.TITLE_MAIN)
            {
                Owner = this
            };

            // saveState was created before the command ran, so the progress dialog works with the
            // path chosen at that moment: the typed path, or the current project file when the
            // section is locked.
            var result = convertDialog.ShowDialog();
            if (result.Value)
            {
                // Recorded only once the save succeeded; null when the video path was locked, so an
                // overwrite save clears any pending video.
                _projectRecordState.SourceVideo = insertVideoInfo;

                // 動画の処理がOKの場合、動画の保存先フォルダを更新する
                if (gridVideoPath.IsEnabled)
                {
                    var project = (IVideoProject) _liveMgr.Project;
                    // The duration is read from the project again after the save, while the stored
                    // path is the one typed in the dialog.
                    _projectRecordState.SourceVideo = new VideoInfo(txtVideoPath.Text, project.SourceVideo.Duration);
                }

                DialogResult = true;
            }
            else
            {
                DialogResult = false;
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void btnProjectRef_Click(object sender, RoutedEventArgs e)
        {
            var saveFileDialog = GetProjectSaveDialog();
            // Starts the browse dialog from any path already typed.
            if (txtProjectPath.Text.Length > 0) saveFileDialog.FileName = txtProjectPath.Text;
            if (saveFileDialog.ShowDialog() == true)
            {
                // Path.GetExtension keeps the leading dot and the name is lowercased, so a file
                // named Talk.ABC yields ".abc"; the match succeeds only if GetProjectFileExtension
                // returns exactly that form, and on a mismatch the text box keeps its old value.
                if(GetProjectFileExtension() == Path.GetExtension(saveFileDialog.FileName).ToLower())
                {
                    txtProjectPath.Text = saveFileDialog.FileName;
                }
                else
                {
                    MessageBox.Show(Properties.Resources.MSG_PROJECT_SAVE_DIALOG_INVALID_EXT, null, MessageBoxButton.OK);
                }
            }
        }

        private void btnVideoRef_Click(object sender, RoutedEventArgs e)
        {
            var saveFileDialog = GetVideoSaveDialog();
            if (txtVideoPath.Text.Length > 0) saveFileDialog.FileName = txtVideoPath.Text;
            var result = saveFileDialog.ShowDialog();
            if (result == true)
            {
                // Unlike the project path, the chosen video file name is taken without an
                // extension check.
                txtVideoPath.Text = saveFileDialog.FileName;
            }
        }

        /// <summary>
        /// プロジェクト保存ダイアログを取得する
        /// </summary>
        private SaveFileDialog GetProjectSaveDialog()
        {
            // A new dialog is built on each call, so no state carries over between browses.
            return new SaveFileDialog()
            {
                Filter = Properties.Resources.FILTER_PROJECT_LIVE_RECORDER, // 拡張子指定
                FileName = string.Empty
            };
        }

        /// <summary>
        /// ビデオ保存ダイアログを取得する
        /// </summary>
        /// <returns></returns>
        private SaveFileDialog GetVideoSaveDialog()
        {
            return new SaveFileDialog()
            {
                Filter = Properties.Resources.FILTER_WMV, // 拡張子指定
                FileName = string.Empty
            };
        }

        /// <summary>
        /// Runs the command through the shared processor and turns an MdApplicationException into
        /// an error box and a false result; any other exception reaches the caller.
        /// </summary>
        private bool DoCommand(IUiCommand command)
        {
            try
            {
                _commandProcessor.Do(command, true);
                return true;
            }
            catch (MdApplicationException ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.TITLE_MAIN, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
        }
                /// <summary>
        /// プロジェクトファイルの拡張子を取得する
        /// </summary>
        protected virtual string GetProjectFileExtension()
        {
            // Virtual so a derived dialog can accept a different project extension in
            // btnProjectRef_Click.
            return Properties.Resources.FILE_EXT_LRPX;
        }

        /// <summary>
        /// プロジェクトファイルのテキストボックスのテキストが変更されたときの動作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtProjectPath_TextChanged(object sender, TextChangedEventArgs e)
        {
            SetEnableButtonSave();
        }

        /// <summary>
        /// サイバー動画ファイルのテキストボックスのテキストが変更されたときの動作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtVideoPath_TextChanged(object sender, TextChangedEventArgs e)
        {
            SetEnableButtonSave();
        }

        private void SetEnableButtonSave()
        {
            btnSave.IsEnabled = IsEnableButtonSave();
        }

        private bool IsEnableButtonSave()
        {
            // In WPF a text box inside a disabled grid reports IsEnabled false, so an empty path
            // blocks saving only in a section the user can edit; for example, an overwrite save
            // with both sections locked leaves the button enabled.
            if (txtVideoPath.Text.Length <= 0 && txtVideoPath.IsEnabled) return false;
            if (txtProjectPath.Text.Length <= 0 && txtProjectPath.IsEnabled) return false;

            return true;
        }
    }
}
