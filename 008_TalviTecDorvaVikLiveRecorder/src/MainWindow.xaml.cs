/*
 * Main WPF window of a live recorder: it keeps the live manager, the current project, a UI command
 * processor, settings and a record-state object built from the settings' work folder. The
 * constructor and Initialize build that state, subscribe to the project's IsDafCreatable change,
 * and hand the project and command processor to the slide and page controls. Menu and toolbar
 * handlers run modal dialogs, then refresh the view through SetSourceVideo, UpdateViewRecordState
 * and EnableMenuItemAndToolStripButton. New, Open and window closing first go through SaveCheck.
 * Closing the window disposes the thumbnail creator singleton and shuts the application down.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Diagnostics;

using Microsoft.Win32;

using TalviTec.DorvaVik.Framework;
using TalviTec.DorvaVik.Author;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.SettingsManager;
using TalviTec.DorvaVik.Author.Ui.Logics;
using TalviTec.DorvaVik.AuthorCommon.Model;
using TalviTec.DorvaVik.AuthorCommon.View;
using TalviTec.DorvaVik.LiveRecorder.Model;
using TalviTec.DorvaVik.LiveRecorder.View;
using TalviTec.DorvaVik.LiveRecorder.ViewModel;

namespace TalviTec.DorvaVik.LiveRecorder
{
    /// <summary>
    /// メインウィンドウの振る舞いを定義したクラスです。
    /// </summary>
    public partial class MainWindow : Window
    {
        public static readonly RoutedCommand RecordingCommand = new RoutedCommand();
        public static readonly RoutedCommand MetaDataCommand = new RoutedCommand();
        public static readonly RoutedCommand ConvertCommand = new RoutedCommand();

        /// <summary>
        /// Set once; the current project is always read from it, so _project must be re-read
        /// whenever the manager opens or creates a project.
        /// </summary>
        readonly ILiveMgr _liveMgr = null;

        IUiCommandProcessor _commandProcessor;
        IDepoSettings _depoSettings = null;

        ILiveProject _project = null;
        /// <summary>
        /// Built from the manager and the work folder. Initialize disposes it and builds a new one.
        /// </summary>
        IProjectRecordState _projectRecordState = null;

        #region Constructor
        public MainWindow(ILiveMgr liveMgr, IUiCommandProcessor commandProcessor)
        {
            InitializeComponent();
            this.Icon = BitmapFrame.Create(new Uri("pack://application:,,,/Resources/FX_LR.ico", UriKind.RelativeOrAbsolute));
            _liveMgr = liveMgr;
            // The cast throws InvalidCastException if the manager's project does not implement
            // ILiveProject.
            _project = (ILiveProject)_liveMgr.Project;

            _commandProcessor = commandProcessor;

            _depoSettings = new DepoSettings();

            // Needs the work folder, so the settings must be created first.
            _projectRecordState = new ProjectRecordState(liveMgr, _depoSettings.WorkFolder);

            // Runs before the controls are initialised. It pushes the source video through the
            // command processor and sets the labels and the enabled state of buttons.
            SetupMainWindow();

            var syncData = _project.SyncData;

            // Initialize removes this handler from the old project before it replaces _project,
            // then adds it to the new one.
            _project.IsDafCreatablePropertyChanged +=
                new IsDafCreatablePropertyChangedEventHandler(Project_IsDafCreatablePropertyChanged);

            ctlSlide.Initialize(_project, _commandProcessor);
            ctlPage.Initialize(_project, _commandProcessor);
            // Subscribed only here and not in Initialize, because ctlSlide stays the same control;
            // subscribing again would run the handler twice per event.
            ctlSlide.UpdateRecordState += new EventHandler(ctlSlide_UpdateRecordState);

            // Dirty state is reset after setup, so the window starts without a pending save prompt
            // in SaveCheck.
            _liveMgr.ClearDirty();
        }
        #endregion

        #region EventHandler
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // SaveCheck returns false when the user cancels or the save fails; cancelling the
            // event keeps the window open.
            if (!SaveCheck())
            {
                e.Cancel = true;
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Disposes the process-wide thumbnail creator. Shutdown then ends the application,
            // whatever the application's ShutdownMode is.
            ThumbnailCreator.GetInstance().Dispose();
            Application.Current.Shutdown();
        }
        #endregion

        #region Setup Window
        /// <summary>
        /// Order matters: UpdateViewRecordState reads _project.SourceVideo, which SetSourceVideo
        /// sets first.
        /// </summary>
        private void SetupMainWindow()
        {
            SetSourceVideo();

            UpdateViewRecordState();
            EnableMenuItemAndToolStripButton();
        }

        /// <summary>
        /// When the record state holds a recorded temporary video, its duration is probed and
        /// wrapped in a VideoInfo. Otherwise the command gets null. The command runs through
        /// DoCommand, so an MdApplicationException is shown rather than thrown.
        /// </summary>
        private void SetSourceVideo()
        {
            VideoInfo videoInfo = null;

            if (_projectRecordState.HasRecordedVideo)
            {
                IMediaFileInfo mediaFileInfo = new MediaFileInfo();

                mediaFileInfo.GetMediaInfo(_projectRecordState.TempRecordedVideo);

                videoInfo = new VideoInfo(_projectRecordState.TempRecordedVideo, mediaFileInfo.Duration);
            }

            var command = new SetSourceVideoUiCommand(_project, videoInfo);
            DoCommand(command);
        }

        /// <summary>
        /// Fills the summary labels. A null recording time shows the "no recording" text, null
        /// commands show a count of 0, and a missing source video hides the thumbnail and shows the
        /// "no data" text.
        /// </summary>
        private void UpdateViewRecordState()
        {
            if (_project.RecordingDateTime != null)
            {
                this.lblStartDateTime.Text = _project.RecordingDateTime.Start.ToString();
                this.lblEndDateTime.Text = _project.RecordingDateTime.End.ToString();
            }
            else
            {
                this.lblStartDateTime.Text = Properties.Resources.LABEL_NO_RECORDING_STATE;
                this.lblEndDateTime.Text = Properties.Resources.LABEL_NO_RECORDING_STATE;
            }

            if (_project.SyncData.Commands != null)
            {
                this.lblOperationCount.Text = _project.SyncData.Commands.Length.ToString();
            }
            else
            {
                this.lblOperationCount.Text = "0";
            }

            if (_project.SourceVideo != null)
            {
                this.imgVideoThumbnail.Visibility = Visibility.Visible;

                // サムネイルの表示
                SetPictureBoxVideoThumbnail();

                IMediaFileInfo mediaFileInfo = new MediaFileInfo();

                // The file is probed again on every refresh to get the duration that is shown.
                mediaFileInfo.GetMediaInfo(_project.SourceVideo.Path);

                // プロジェクトの内容画表示
                this.lblDuration.Text = LiveRecorderUtility.ConvertTimeViewWA(mediaFileInfo.Duration);
            }
            else
            {
                this.lblDuration.Text = Properties.Resources.LABEL_NO_RECORDING_DATA;

                // サムネイルの非表示
                this.imgVideoThumbnail.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// The main window is hidden while the modal dialog is open. The finally block shows it
        /// again even if ShowDialog throws.
        /// </summary>
        private void ShowCaptureDialog(Window dialog)
        {
            try
            {
                this.Visibility = Visibility.Hidden;
                dialog.Owner = this;
                dialog.ShowDialog();
            }
            finally
            {
                this.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Grabs the frame at position 0 of the source video, saves it under a random name in the
        /// work folder, loads it scaled to the image control's width, then deletes the file. It
        /// always returns true.
        /// </summary>
        private bool SetPictureBoxVideoThumbnail()
        {
            string tempPath = GetRandomFilePath();
            var imgSize = (int)imgVideoThumbnail.Width;
            var thumnail = ThumbnailCreator.GetInstance().GetThumbnail(_project.SourceVideo.Path, 0);
            thumnail.Save(tempPath);

            imgVideoThumbnail.Source = AuthorCommonUtility.GetBitmapImage(tempPath, imgSize);

            File.Delete(tempPath);

            return true;
        }

        /// <summary>
        /// Returns true at the first command whose IsValid is false. An empty command array returns
        /// false.
        /// </summary>
        private bool ContainsInvalidCommand()
        {
            foreach (var command in _project.SyncData.Commands)
            {
                if (!command.IsValid)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Path.GetRandomFileName returns a random eight-character name with a three-character
        /// extension and does not create the file.
        /// </summary>
        private string GetRandomFilePath()
        {
            string fileName = Path.GetRandomFileName();

            return Path.Combine(_depoSettings.WorkFolder, fileName);
        }

        /// <summary>
        /// Only MdApplicationException is caught and shown as an error box; any other exception
        /// passes to the caller.
        /// </summary>
        private void DoCommand(IUiCommand command)
        {
            try
            {
                _commandProcessor.Do(command, true);
            }
            catch (MdApplicationException appException)
            {
                MessageBox.Show(appException.Message,
                    Properties.Resources.TITLE_MAIN, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion

        #region Menu Event

        /// <summary>
        /// The manager creates the new project, and Initialize then rebuilds the window state
        /// around it.
        /// </summary>
        private void menuNewCreate_Click(object sender, RoutedEventArgs e)
        {
            if (!SaveCheck())
            {
                return;
            }

            _liveMgr.CreateNewProject();
            Initialize();
        }

        private void menuOpenProject_Click(object sender, RoutedEventArgs e)
        {
            if (!SaveCheck())
            {
                return;
            }

            OpenFileDialog openFileDialog = new OpenFileDialog()
            {
                Filter = Properties.Resources.FILTER_PROJECT_LIVE_RECORDER,
                FileName = string.Empty
            };

            bool? result;
            string arg;

            // ダイアログ表示
            result = openFileDialog.ShowDialog();
            arg = openFileDialog.FileName;

            // OpenFileDialog.ShowDialog returns true or false here, so the cast is taken only to
            // test for a chosen file.
            if ((bool)result)
            {
                // The state object and progress dialog are created before OpenProjectAsync starts.
                // The dialog is then shown modally while the load runs.
                IProcessState processState = new ProjectOpenState(_liveMgr, arg);
                Window dialog = new ProcessStatusDisplayDialog(processState, Properties.Resources.TITLE_MAIN);
                dialog.Owner = this;

                // その後、プロセス開始
                _liveMgr.OpenProjectAsync(arg);

                // 非同期処理中のダイアログ表示
                result = dialog.ShowDialog();

                // ダイアログ結果
                if (result == true)
                {
                    // Only a successful load switches the window to the newly opened project.
                    Initialize();
                }
            }
        }

        /// <summary>
        /// 画面を初期化します。
        /// </summary>
        private void Initialize()
        {
            // The old record state is released before a new one replaces it.
            _projectRecordState.Dispose();

            var syncData = _project.SyncData;

            // Unsubscribes from the old project before _project is replaced, so the old project no
            // longer drives the Convert buttons.
            _project.IsDafCreatablePropertyChanged -= Project_IsDafCreatablePropertyChanged;

            // A new command processor is made. The controls below receive it, and later dialogs
            // use the field.
            _commandProcessor = new UiCommandProcessor();
            _project = (ILiveProject)_liveMgr.Project;
            _depoSettings = new DepoSettings();
            _projectRecordState = new ProjectRecordState(_liveMgr, _depoSettings.WorkFolder);

            SetupMainWindow();

            _project.IsDafCreatablePropertyChanged +=
                new IsDafCreatablePropertyChangedEventHandler(Project_IsDafCreatablePropertyChanged);

            ctlSlide.Initialize(_project, _commandProcessor);
            ctlPage.Initialize(_project, _commandProcessor);

            _liveMgr.ClearDirty();
        }

        private void menuSaveAs_Click(object sender, RoutedEventArgs e)
        {
            ProjectSaveAs();
        }

        private void menuSave_Click(object sender, RoutedEventArgs e)
        {
            ProjectSave();
        }

        private void menuExport_Click(object sender, RoutedEventArgs e)
        {
            ExportProject dialog = new ExportProject(_liveMgr, _commandProcessor, _projectRecordState);
            dialog.Owner = this;
            // The nullable dialog result is cast directly; on true the source video is reloaded
            // from the project.
            bool result = (bool)dialog.ShowDialog();

            if (result)
            {
                // プロジェクトから最終動画を初期化
                SetSourceVideo();
            }
        }

        private void menuQuit_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Returns true when nothing is dirty, when the user answers No, or when the user answers
        /// Yes and ProjectSave succeeds. It returns false on Cancel or when the save fails.
        /// Example: a dirty project, the user answers Yes, and the save dialog is cancelled, so it
        /// returns false and the caller stops.
        /// </summary>
        private bool SaveCheck()
        {
            if (_liveMgr.IsDirty)
            {
                // The project's metadata title is formatted into the confirmation message.
                string projectTitle = _project.MetaData.MetaDataItem.Title;
                MessageBoxResult dr = MessageBox.Show(
                        String.Format(Properties.Resources.MSG_MAIN_WINDOW_CONFIRMATION_EXIT, projectTitle),
                        Properties.Resources.TITLE_MAIN, MessageBoxButton.YesNoCancel, MessageBoxImage.Information);
                if (dr == MessageBoxResult.Cancel)
                {
                    return false;
                }
                else if (dr == MessageBoxResult.Yes)
                {
                    if (ProjectSave() == false)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private void menuRecording_Click(object sender, RoutedEventArgs e)
        {
            // Same rule as EnableMenuItemStart: capture-encode mode, or at least one page in the
            // sync data.
            if (Properties.Settings.Default.IsCaptureEncodeMode ||
                _project.SyncData.Pages.Length >= 1)
            {
                RecordStart();
            }
        }

        private void menuMetaDataEdit_Click(object sender, RoutedEventArgs e)
        {
            MetaDataEdit();
        }

        private void menuConvert_Click(object sender, RoutedEventArgs e)
        {
            // Checked again here although the menu item is already disabled by
            // EnableMenuItemConvert.
            if (_liveMgr.Project.IsDafCreatable)
            {
                DAFConvert();
            }
        }

        private void menuCapture_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Building the dialog and showing it both sit inside the try, so an
                // MdApplicationException from either one is reported with the screen-capture error
                // message.
                var dialog = new PcScreenCaptureDialog(_project, _commandProcessor, _depoSettings.WorkFolder, Properties.Resources.TITLE_MAIN, false);
                ShowCaptureDialog(dialog);
            }
            catch (MdApplicationException appException)
            {
                MessageBox.Show(
                    string.Format(Properties.Resources.MSG_MAIN_WINDOW_SCREEN_CAPTURE_ERROR, appException.Message),
                    Properties.Resources.TITLE_MAIN, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void menuCaptureSetting_Click(object sender, RoutedEventArgs e)
        {
            CaptureSetting dialog = new CaptureSetting();
            dialog.Owner = this;

            // ダイアログ表示
            dialog.ShowDialog();

            // Capture settings can change IsCaptureEncodeMode, which decides whether the camera
            // preview and recording buttons are enabled.
            EnableMenuItemAndToolStripButton();
        }

        private void menuOption_Click(object sender, RoutedEventArgs e)
        {
            OptionSetting dialog = new OptionSetting(_depoSettings);
            dialog.Owner = this;

            // ダイアログ表示
            dialog.ShowDialog();
        }

        private void menuHelp_Click(object sender, RoutedEventArgs e)
        {
            // The first command-line argument gives the executable's directory. The help file is
            // opened only if it exists there.
            string exePath = Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]);
            string path = Path.Combine(exePath, AuthorMiddleRsc.FILE_NAME_HELP);

            if (File.Exists(path))
            {
                Process.Start(path);
            }
        }

        private void menuVersion_Click(object sender, RoutedEventArgs e)
        {
            VersionInformation dialog = new VersionInformation();
            dialog.Owner = this;

            // ダイアログ表示
            dialog.ShowDialog();
        }

        #endregion

        #region ToolStrip Event

        private void toolBarCameraPreview_Click(object sender, RoutedEventArgs e)
        {
            // The view model supplies the video device that is passed to the preview.
            CaptureSettingsViewModel viewModel = new CaptureSettingsViewModel();

            CameraPreview dialog = new CameraPreview(viewModel.VideoDevice);
            dialog.Owner = this;

            dialog.ShowDialog();
        }

        private void toolBarRecording_Click(object sender, RoutedEventArgs e)
        {
            RecordStart();
        }

        private void toolBarMetaEdit_Click(object sender, RoutedEventArgs e)
        {
            MetaDataEdit();
        }

        private void toolBarConvert_Click(object sender, RoutedEventArgs e)
        {
            DAFConvert();
        }

        #endregion

        private void RecordStart()
        {
            // Asks for confirmation when a recording or sync commands already exist; the default
            // button is No, and No aborts.
            if (_projectRecordState.HasRecordedVideo ||
                _project.SyncData.Commands.Length != 0)
            {
                if (MessageBox.Show(Properties.Resources.MSG_MAIN_WINDOW_CONFIRMATION_PRESENTATION,
                    Properties.Resources.TITLE_MAIN, MessageBoxButton.YesNo, MessageBoxImage.Information,
                    MessageBoxResult.No) == MessageBoxResult.No)
                {
                    return;
                }
            }

            try
            {
                // The dialog records to the record state's temporary video path.
                RecordingLecture dialog = new RecordingLecture(_project, _commandProcessor, _projectRecordState.TempRecordedVideo);
                dialog.Owner = this;

                // ダイアログ表示
                dialog.ShowDialog();

                // Warns after recording if any recorded sync command is not valid.
                if (ContainsInvalidCommand())
                {
                    MessageBox.Show(Properties.Resources.MSG_MAIN_WINDOW_INVALID_COMMAND,
                        Properties.Resources.TITLE_MAIN, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (MdApplicationException appException)
            {
                MessageBox.Show(appException.Message,
                    Properties.Resources.TITLE_MAIN, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            // The refresh runs whether the dialog finished normally or raised an
            // MdApplicationException.
            SetSourceVideo();
            UpdateViewRecordState();
            EnableMenuItemAndToolStripButton();
        }

        private void MetaDataEdit()
        {
            // The dialog is disposed by the using block once it closes.
            using (ContentsMetaSettingsDialog dialog = new ContentsMetaSettingsDialog(_liveMgr.Project, _commandProcessor, Properties.Resources.TITLE_MAIN))
            {
                dialog.Owner = this;

                // ダイアログ表示
                dialog.ShowDialog();
            }
        }

        private void DAFConvert()
        {
            EncordSettingDialog dialog = new EncordSettingDialog(_liveMgr, _commandProcessor);
            dialog.Owner = this;

            // ダイアログ表示
            dialog.ShowDialog();
        }

        private void ctlSlide_UpdateRecordState(object sender, EventArgs e)
        {
            UpdateViewRecordState();
            EnableMenuItemAndToolStripButton();
        }

        void Project_IsDafCreatablePropertyChanged(object sender, IsDafCreatablePropertyChangedEventArgs e)
        {
            // The event can be raised off the UI thread. The call is re-posted to the dispatcher
            // with the same arguments, and this call returns.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new IsDafCreatablePropertyChangedEventHandler(Project_IsDafCreatablePropertyChanged), this, e);
                return;
            }

            EnableMenuItemConvert();
        }

        private void EnableMenuItemAndToolStripButton()
        {
            EnableMenuItemCamera();
            EnableMenuItemStart();
            EnableMenuItemConvert();
        }

        private void EnableMenuItemCamera()
        {
            // The camera preview is enabled only in capture-encode mode.
            if (Properties.Settings.Default.IsCaptureEncodeMode)
            {
                this.toolBarCameraPreview.IsEnabled = true;
            }
            else
            {
                this.toolBarCameraPreview.IsEnabled = false;
            }
        }

        private void EnableMenuItemStart()
        {
            // Recording is possible in capture-encode mode, or when at least one page exists.
            bool canRecording = false;

            if (Properties.Settings.Default.IsCaptureEncodeMode ||
                _project.SyncData.Pages.Length >= 1)
            {
                canRecording = true;
            }

            this.toolBarRecording.IsEnabled = canRecording;
            this.menuRecording.IsEnabled = canRecording;
        }

        private void EnableMenuItemConvert()
        {
            // Both the menu item and the toolbar button follow the project's IsDafCreatable flag.
            bool canConvert = _liveMgr.Project.IsDafCreatable;

            this.toolBarConvert.IsEnabled = canConvert;
            this.menuConvert.IsEnabled = canConvert;
        }

        // プロジェクトを保存する
        private bool ProjectSave()
        {
            bool result = false;
            // If the project or video still has to be set, the SaveProject dialog is used.
            // Otherwise the project is saved to the current project file through a save command
            // and a progress dialog.
            if (_projectRecordState.NeedsSetProject || _projectRecordState.NeedsSetVideo)
            {
                SaveProject dialog = new SaveProject(_liveMgr, _commandProcessor, _projectRecordState, false);
                dialog.Owner = this;

                result = (bool)dialog.ShowDialog();
            }
            else
            {
                VideoInfo oldVideoInfo = null;
                string oldRecordingVideo = null;

                // When a new recording exists, the record state's video info and the project's
                // current source path are passed to the save command as the old values.
                if (_projectRecordState.HasRecordedVideo)
                {
                    oldVideoInfo = _projectRecordState.SourceVideo;
                    oldRecordingVideo = _project.SourceVideo.Path;
                }

                // The save state is created before the command runs, and the progress dialog built
                // from it is shown afterwards.
                IProcessState processState = new ProjectSaveState(_liveMgr, _liveMgr.CurrentProjectFile);
                var command = new SaveLiveProjectUiCommand(_liveMgr, null, oldVideoInfo, oldRecordingVideo);
                DoCommand(command);

                // After the save, the record state's SourceVideo is set to the value captured
                // above, which is null when there was no recording.
                _projectRecordState.SourceVideo = oldVideoInfo;

                Window dialog = new ProcessStatusDisplayDialog(processState, Properties.Resources.TITLE_MAIN);
                dialog.Owner = this;

                result = (bool)dialog.ShowDialog();
            }

            // On success the source video is reloaded and the dirty flag cleared. The return value
            // lets SaveCheck go on or stop.
            if (result == true)
            {
                // プロジェクトから最終動画を初期化
                SetSourceVideo();

                _liveMgr.ClearDirty();
                return true;
            }
            else
            {
                return false;
            }
        }

        // プロジェクトを保存する
        private void ProjectSaveAs()
        {
            // Always uses the SaveProject dialog, passing true where ProjectSave passes false.
            // Nothing is returned, so callers do not learn whether the save happened.
            SaveProject dialog = new SaveProject(_liveMgr, _commandProcessor, _projectRecordState, true);
            dialog.Owner = this;
            if (dialog.ShowDialog() == true)
            {
                // プロジェクトから最終動画を初期化
                SetSourceVideo();

                _liveMgr.ClearDirty();
            }
        }
    }
}
