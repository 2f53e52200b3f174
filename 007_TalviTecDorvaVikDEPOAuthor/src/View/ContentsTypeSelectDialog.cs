/*
 * Startup dialog: the user creates a video, slide-video or document project, or opens an existing
 * file. The radio handlers record the choice in _projectActionType, and the Start button
 * dispatches on it. New projects are created directly through the author manager, then
 * RunMainWindow builds the play control, command processor, view handler and main window before
 * this dialog closes. Opening a file starts an asynchronous load on the author manager while a
 * modal progress dialog owned by this window waits; the main window appears only when that dialog
 * returns true. For project files, narration waves are also regenerated before the main window is
 * shown.
 */
using System;
using System.Reflection;
using System.Windows;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.Ui.Logics;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.AuthorCommon.View;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using TalviTec.DorvaVik.DEPOAuthor.Properties;
using log4net;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Windows.Controls;
using TalviTec.DorvaVik.Author.Ui;
using System.Windows.Media.Imaging;
using TalviTec.DorvaVik.AuthorCommon.Model;
using System.Windows.Interop;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// ContentsTypeSelectDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class ContentsTypeSelectDialog : Window, IDisposable
    {
        /// <summary>
        /// Logger named after the declaring type and shared by all instances.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private IAuthorMgr _authorMgr = null;
        /// <summary>
        /// Holds the last checked radio option. If no option's Checked event fires, Start creates a
        /// video-only project.
        /// </summary>
        private ProjectActionType _projectActionType = ProjectActionType.CreateNewVideoProject;

        public enum ProjectActionType
        {
            CreateNewVideoProject,
            CreateNewSlideProject,
            CreateNewDocumentProject,
            OpenProject
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~ContentsTypeSelectDialog()
        {
            Logger.Debug("~ContentsTypeSelectDialog()");
            Dispose(false);
        }

        /// <summary>
        /// Disposeメソッド
        /// インスタンスが破棄されるとき
        /// </summary>
        public void Dispose()
        {
            Logger.Debug("ContentsTypeSelectDialog().Dispose");
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposeメソッド
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_authorMgr != null)
                {
                    // Only the reference is dropped; the author manager is handed on to the main
                    // window, not disposed here.
                    _authorMgr = null;
                }
            }
        }

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="authorMgr">オーサーマネージャ</param>
        public ContentsTypeSelectDialog(IAuthorMgr authorMgr)
        {
            InitializeComponent();
            // Sets the window icon from an image packed into the application's resources.
            this.Icon = BitmapFrame.Create(new Uri("pack://application:,,,/Resources/FX_DA.ico", UriKind.RelativeOrAbsolute));
            // Forces a full collection, waits for pending finalizers (such as the Dispose(false)
            // finalizers of earlier dialogs), then collects again to reclaim what those finalizers
            // released.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();

            _projectActionType = ProjectActionType.CreateNewVideoProject;
            _authorMgr = authorMgr;

            SetAccessKey();
        }

        #endregion

        #region <アクセスキー設定>
        /// <summary>
        /// 各Labelにアクセスキーを設定する。
        /// </summary>
        private void SetAccessKey()
        {
            // Appends a hotkey suffix to each option label. It runs once, from the constructor.
            rbVideo.Content = rbVideo.Content.ToString() + Properties.Resources.LABEL_HOTKEY_V;
            rbSlideVideo.Content = rbSlideVideo.Content.ToString() + Properties.Resources.LABEL_HOTKEY_W;
            rbDocument.Content = rbDocument.Content.ToString() + Properties.Resources.LABEL_HOTKEY_D;
            rbExist.Content = rbExist.Content.ToString() + Properties.Resources.LABEL_HOTKEY_G;
        }
        #endregion

        /// <summary>
        /// ビデオ選択の変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbVideo_Checked(object sender, RoutedEventArgs e)
        {
            _projectActionType = ProjectActionType.CreateNewVideoProject;
        }

        /// <summary>
        /// スライド選択の変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbSlideVideo_Checked(object sender, RoutedEventArgs e)
        {
            _projectActionType = ProjectActionType.CreateNewSlideProject;
        }

        /// <summary>
        /// ドキュメント選択の変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbDocument_Checked(object sender, RoutedEventArgs e)
        {
            _projectActionType = ProjectActionType.CreateNewDocumentProject;
        }

        /// <summary>
        /// 既存Projectファイル選択の変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbExist_Checked(object sender, RoutedEventArgs e)
        {
            _projectActionType = ProjectActionType.OpenProject;
        }

        /// <summary>
        /// 開始ボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            switch (_projectActionType)
            {
                case ProjectActionType.CreateNewVideoProject:
                    // The video and slide-video options call the same factory method and differ
                    // only in the Mode set right after.
                    _authorMgr.CreateNewVideoProject();
                    ((IVideoProject)_authorMgr.Project).Mode = VideoProjectMode.VideoOnly;
                    // The main window is shown before Close, so another window is already open
                    // when this one closes.
                    RunMainWindow();
                    Close();
                    break;
                case ProjectActionType.CreateNewSlideProject:
                    _authorMgr.CreateNewVideoProject();
                    ((IVideoProject)_authorMgr.Project).Mode = VideoProjectMode.SlideVideo;
                    RunMainWindow();
                    Close();
                    break;
                case ProjectActionType.CreateNewDocumentProject:
                    // Document projects take no Mode setting.
                    _authorMgr.CreateNewDocumentProject();
                    RunMainWindow();
                    Close();
                    break;
                case ProjectActionType.OpenProject:
                    OpenFileDialog dlg = new OpenFileDialog();
                    // Filter, title and extensions all come from localized resources.
                    dlg.FileName = "";
                    dlg.Title = Properties.Resources.LABEL_OPEN_CONTENT;
                    dlg.Filter = Properties.Resources.DIALOG_DAPX_DAF__EXTENSION;
                    dlg.RestoreDirectory = true;
                    // ShowDialog returns bool?, so only an explicit true counts as a chosen file.
                    if (dlg.ShowDialog() == true)
                    {
                        // The extension is matched after ToLower. A file matching neither
                        // extension is silently ignored, and this dialog stays open.
                        if (null != dlg.FileName && dlg.FileName.ToLower().EndsWith(Properties.Resources.FILE_EXT_DAF))
                        {
                            // Dafファイル
                            RunOpenDaf(dlg.FileName);
                        }
                        else if (null != dlg.FileName && dlg.FileName.ToLower().EndsWith(Properties.Resources.FILE_EXT_DAPX))
                        {
                            // プロジェクトファイル
                            _authorMgr.IsDapx = true;
                            // IsDapx is set only for project files, before the open starts.
                            RunOpenProject(dlg.FileName);
                        }
                    }
                    // When the user cancels the file dialog, this dialog stays open.
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 終了ボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void RunOpenDaf(string dafFilePath)
        {
            // The progress dialog is built with a state object for this file before the
            // asynchronous open starts. ShowDialog then blocks until that dialog closes.
            ProcessStatusDisplayDialog progressDialog = new ProcessStatusDisplayDialog(new DafOpenState(_authorMgr, dafFilePath));

            progressDialog.Owner = this;

            _authorMgr.OpenDafAsync(dafFilePath);

            progressDialog.ShowDialog();

            // Only a true result is treated as a successful open; otherwise this dialog stays open
            // for another choice.
            if (progressDialog.DialogResult == true)
            {
                if (_authorMgr.Project is IVideoProject && ((IVideoProject)_authorMgr.Project).Mode == VideoProjectMode.VideoOnly)
                {
                    // A video-only project loaded from this file type may be switched to
                    // slide-video; the prompt defaults to No.
                    if (MessageBox.Show(Properties.Resources.MSG_CONFIRM_CHANGE_PROJECT_TO_SLIDE, Properties.Resources.DIALOG_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Information, MessageBoxResult.No) == MessageBoxResult.Yes)
                    {
                        ((IVideoProject)_authorMgr.Project).Mode = VideoProjectMode.SlideVideo;
                    }
                }

                RunMainWindow();
                Close();
            }
        }

        /// <summary>
        /// Projectファイル形式選択時の処理
        /// </summary>
        /// <param name="projectFilePath"></param>
        private void RunOpenProject(string projectFilePath)
        {
            // Same pattern as RunOpenDaf: state object first, then the asynchronous open, then the
            // blocking progress dialog.
            ProcessStatusDisplayDialog openProjectDialog = new ProcessStatusDisplayDialog(new ProjectOpenState(_authorMgr, projectFilePath));

            openProjectDialog.Owner = this;

            _authorMgr.OpenProjectAsync(projectFilePath);

            openProjectDialog.ShowDialog();

            if (true == openProjectDialog.DialogResult)
            {
                //VideoProjectの場合は、Openに成功したことが確認できた時点でWaveの再作成を行う。
                if (_authorMgr.Project is IVideoProject)
                {
                    //ナレーション情報の取得
                    List<NarrationData> narList = ((IVideoProject)_authorMgr.Project).NarrationDatas.GetNarrationDataList();

                    // Waves are regenerated only when the project has at least one narration.
                    // Document projects skip this block entirely.
                    if (0 < narList.Count)
                    {
                        ProcessStatusDisplayDialog reCreateWavesDialog = new ProcessStatusDisplayDialog(new ReCreateWavesState(_authorMgr), String.Empty);
                        // The regeneration starts before Owner is set and before the dialog is
                        // shown. ShowDialog waits until it finishes.
                        _authorMgr.ReCreateWavesAsync(narList);

                        reCreateWavesDialog.Owner = this;

                        reCreateWavesDialog.ShowDialog();

                        //Waveの再作成に失敗
                        if (0 != _authorMgr.GetCreateWaveResult())
                        {
                            return;
                        }
                    }
                }
                //ナレーションが0個の場合には、Wave再取得を行わない

                RunMainWindow();
                Close();
            }
        }


        /// <summary>
        /// AuthorMgr作成から、初期画面起動までの処理
        /// </summary>
        private void RunMainWindow()
        {
            // One play control and one command processor are created here and passed to both the
            // view handler and the main window, so both use the same instances.
            PlayControl playControl = new PlayControl(_authorMgr);

            UiCommandProcessor commandProcessor = new UiCommandProcessor();

            AuthorViewHandlerFactory factory = new AuthorViewHandlerFactory();
            // The factory builds the view handler from the author manager, command processor and
            // play control.
            IAuthorViewHandler viewHandler = factory.CreateAuthorViewHandler(_authorMgr, commandProcessor, playControl);

            MainWindow w = new MainWindow(_authorMgr, viewHandler, commandProcessor, playControl);
            w.Show();
        }
    }
}
