/*
 * Starts the WPF authoring application. It shows a splash window and takes two global named
 * mutexes to refuse a second running copy, then builds the author manager. The first command-line
 * argument picks the start path: with none or an unknown one, the content-type selection dialog
 * opens; with the project or DAF extension, the file opens asynchronously behind a progress dialog
 * and, on success, the main window is built. Licence and environment exceptions during setup show
 * a message and shut down, other failures are logged to an error file, and exit disposes the
 * manager and releases the mutexes.
 */
using System;
using System.Threading;
using System.Windows;
using TalviTec.DorvaVik.Author;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.AuthorCommon;
using TalviTec.DorvaVik.Author.Ui;
using TalviTec.DorvaVik.Author.Ui.Logics;
using TalviTec.DorvaVik.Author.Utility;
using TalviTec.DorvaVik.DEPOAuthor.Properties;
using TalviTec.DorvaVik.AuthorCommon.View;
using TalviTec.DorvaVik.DEPOAuthor.View;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using System.Collections.Generic;

namespace TalviTec.DorvaVik.DEPOAuthor
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Named after App's type; it writes only debug entries, from HandleException and
        /// Application_Exit.
        /// </summary>
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Created in Application_Startup before ProcArguments, which sets IsDapx on it; it stays
        /// null when startup returns at a mutex check, which is why Application_Exit tests it.
        /// </summary>
        private IAuthorMgr _authorMgr;
        /// <summary>
        /// Set by ProcArguments only for modes 3 and 4, then read by RunOpenProject or RunOpenDaf.
        /// </summary>
        private static String _openContentFilePath;
        /// <summary>
        /// 1 opens the selection dialog, 3 opens a project and 4 opens a DAF file; any other value
        /// makes Application_Startup throw, and the outer catch reports that as a system error.
        /// </summary>
        private static int procMode = 1;
        /// <summary>
        /// Both mutexes sit in static fields so they stay referenced while the process runs and
        /// Application_Exit can release them.
        /// </summary>
        private static Mutex mutexDuplex = null;
        private static Mutex mutexExclude = null;

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // The splash window is shown before any check and closed in the finally block, so it
            // goes away on every path, including the early returns and the licence catches.
            DialogBase window = new SplashScreenDialog();
            window.Show();

            try
            {
                // This handler covers only the setup phase and is removed after a successful
                // start; until then, an exception outside the dispatcher is reported and the app
                // shuts down.
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                // The duplex mutex is checked first; if it is held elsewhere, the exclude mutex is
                // never created and mutexExclude stays null for Application_Exit.
                if (!HandleMutexDuplex())
                {
                    return;
                }
                if (!HandleMutexExclude())
                {
                    return;
                }
                try
                {
                    // Must come before ProcArguments, which writes IsDapx on this object.
                    _authorMgr = new AuthorMgr();
                    ProcArguments(e.Args);
                    if (procMode == 1)
                    {
                        ContentsTypeSelectDialog dialog = new ContentsTypeSelectDialog(_authorMgr);
                        dialog.Show();
                    }
                    else if (procMode == 3)
                    {
                        RunOpenProject();
                    }
                    else if (procMode == 4)
                    {
                        RunOpenDaf();
                    }
                    else
                    {
                        throw new Exception("Unsupposed proc mode (" + procMode + ").");
                    }
                }
                catch (LicenceInvalidException ex)
                {
                    // Each licence or environment catch shows its own message, shuts down and
                    // returns, which skips the handler removal and the ShutdownMode change below.
                    MessageBox.Show(string.Format(TalviTec.DorvaVik.DEPOAuthor.Properties.Resources.EX_MSG_LICENCE_VALID, ex.Message), TalviTec.DorvaVik.DEPOAuthor.Properties.Resources.TITLE_MAIN, MessageBoxButton.OK, MessageBoxImage.Error);
                    Shutdown();
                    return;
                }
                catch (LicenceNotFoundException)
                {
                    MessageBox.Show(TalviTec.DorvaVik.DEPOAuthor.Properties.Resources.EX_MSG_LICENCE, TalviTec.DorvaVik.DEPOAuthor.Properties.Resources.TITLE_MAIN, MessageBoxButton.OK, MessageBoxImage.Error);
                    Shutdown();
                    return;
                }
                catch (LicenceExpiredException)
                {
                    MessageBox.Show(TalviTec.DorvaVik.DEPOAuthor.Properties.Resources.EX_MSG_LICENCE_PERIOD, TalviTec.DorvaVik.DEPOAuthor.Properties.Resources.TITLE_MAIN, MessageBoxButton.OK, MessageBoxImage.Error);
                    Shutdown();
                    return;
                }
                catch (MdWmeNotInstalledException)
                {
                    MessageBox.Show(TalviTec.DorvaVik.DEPOAuthor.Properties.Resources.EX_MSG_ENV, TalviTec.DorvaVik.DEPOAuthor.Properties.Resources.TITLE_MAIN, MessageBoxButton.OK, MessageBoxImage.Error);
                    Shutdown();
                    return;
                }
                AppDomain.CurrentDomain.UnhandledException -= new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                // Set only after the first window is shown; from then on, closing the last open
                // window, for example the selection dialog, ends the application.
                this.ShutdownMode = ShutdownMode.OnLastWindowClose;
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                window.Close();
            }
        }

        /// <summary>
        /// Exceptions on the UI thread are logged and reported, then marked handled so WPF does not
        /// end the process abruptly; Shutdown still raises Exit, so cleanup runs.
        /// </summary>
        private void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            HandleException(e.Exception);
            e.Handled = true;
            Shutdown();
        }

        /// <summary>
        /// All steps share one try, so if one throws, for example Dispose, the later mutex releases
        /// are skipped and only a debug entry is logged.
        /// </summary>
        private void Application_Exit(object sender, ExitEventArgs e)
        {
            try
            {
                if (_authorMgr != null)
                {
                    _authorMgr.Dispose();
                }
                if (mutexDuplex != null)
                {
                    mutexDuplex.ReleaseMutex();
                    mutexDuplex.Close();
                }
                if (mutexExclude != null)
                {
                    // The mutex is released only after WaitOne succeeds, so ReleaseMutex is never
                    // called without ownership. WaitOne adds a second count to the one taken at
                    // startup, so both are released.
                    if (mutexExclude.WaitOne(0, false))
                    {
                        mutexExclude.ReleaseMutex();
                        mutexExclude.ReleaseMutex();
                        mutexExclude.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Debug("Application_Exit Error:", ex);
            }
        }

        private bool HandleMutexDuplex()
        {
            // The Global\ prefix makes the name visible across all sessions on the machine, so a
            // copy started in another user's session is refused too. The mutex is created unowned
            // and WaitOne(0, false) tries to take it without waiting.
            mutexDuplex = new Mutex(false, @"Global\" + TalviTec.DorvaVik.DEPOAuthor.Properties.Resources.MUTEX_DUPLEX);
            // If a previous owner ended without releasing, WaitOne throws AbandonedMutexException,
            // which the outer catch in Application_Startup reports as a system error.
            bool hasHandle = mutexDuplex.WaitOne(0, false);
            if (!hasHandle)
            {
                MessageBox.Show(TalviTec.DorvaVik.DEPOAuthor.Properties.Resources.EX_MSG_DUPLEX, TalviTec.DorvaVik.DEPOAuthor.Properties.Resources.TITLE_MAIN, MessageBoxButton.OK, MessageBoxImage.Error);
                this.Shutdown();
            }
            return hasHandle;
        }
        /// <summary>
        /// Same pattern as HandleMutexDuplex with its own name and message, so the two conflicts
        /// are reported differently.
        /// </summary>
        private bool HandleMutexExclude()
        {
            mutexExclude = new Mutex(false, @"Global\" + TalviTec.DorvaVik.DEPOAuthor.Properties.Resources.MUTEX_EXCLUDE);
            bool hasHandle = mutexExclude.WaitOne(0, false);
            if (!hasHandle)
            {
                MessageBox.Show(TalviTec.DorvaVik.DEPOAuthor.Properties.Resources.EX_MSG_EXCLUDE, TalviTec.DorvaVik.DEPOAuthor.Properties.Resources.TITLE_MAIN, MessageBoxButton.OK, MessageBoxImage.Error);
                this.Shutdown();
            }
            return hasHandle;
        }

        /// <summary>
        /// Reacts only to MdWmeNotInstalledException by showing the environment message and
        /// shutting down; any other exception is left alone.
        /// </summary>
        private void ValidateEnvironment(Exception e)
        {
            if (e is MdWmeNotInstalledException)
            {
                MessageBox.Show(TalviTec.DorvaVik.DEPOAuthor.Properties.Resources.EX_MSG_ENV, TalviTec.DorvaVik.DEPOAuthor.Properties.Resources.TITLE_MAIN, MessageBoxButton.OK, MessageBoxImage.Error);
                Shutdown();
            }
        }

        /// <summary>
        /// Logs at debug level, writes the exception through the shared error-file writer, then
        /// casts that writer back to read LogFilePath for the message. It does not shut down; each
        /// caller decides that.
        /// </summary>
        private void HandleException(Exception e)
        {
            Logger.Debug("HandleException", e);
            ILogWriter writer = ErrorFileLogWriter.GetInstance();
            writer.Error(e);

            MessageBox.Show(string.Format(TalviTec.DorvaVik.DEPOAuthor.Properties.Resources.EX_MSG_SYSTEM_ERROR, ((ErrorFileLogWriter)writer).LogFilePath), TalviTec.DorvaVik.DEPOAuthor.Properties.Resources.TITLE_MAIN, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// ExceptionObject need not be an Exception, so the as-cast may give null; the app shuts
        /// down either way.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = e.ExceptionObject as Exception;
            if (ex != null)
            {
                HandleException(ex);
            }
            Shutdown();
        }

        /// <summary>
        /// Only args[0] is examined and any later arguments are ignored. The argument is
        /// lower-cased before the suffix test, so "Course.DAPX" is checked as "course.dapx" against
        /// FILE_EXT_DAPX.
        /// </summary>
        private void ProcArguments(string[] args)
        {
            if (args == null || args.Length < 1)
            {
                procMode = 1;
                return;
            }

            // Only the project path sets IsDapx on the manager; the DAF path leaves it unchanged.
            if (args[0].ToLower().EndsWith(TalviTec.DorvaVik.DEPOAuthor.Properties.Resources.FILE_EXT_DAPX))
            {
                _authorMgr.IsDapx = true;
                _openContentFilePath = args[0];
                procMode = 3;
                return;
            }
            else if (args[0].ToLower().EndsWith(TalviTec.DorvaVik.DEPOAuthor.Properties.Resources.FILE_EXT_DAF))
            {
                _openContentFilePath = args[0];
                procMode = 4;
                return;
            }
            else
            {
                
                // An unrecognised argument is not fatal: after the message, the normal selection
                // dialog start is used.
                MessageBox.Show(string.Format(TalviTec.DorvaVik.DEPOAuthor.Properties.Resources.EX_MSG_ARGS, args[0]), TalviTec.DorvaVik.DEPOAuthor.Properties.Resources.DIALOG_TITLE, MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                procMode = 1;
                return;
            }
        }

        private void RunOpenDaf()
        {
            // The asynchronous open starts before ShowDialog, because ShowDialog blocks until the
            // dialog closes; a DialogResult of true is treated as success.
            Window progress = new ProcessStatusDisplayDialog(new DafOpenState(_authorMgr, _openContentFilePath));
            _authorMgr.OpenDafAsync(_openContentFilePath);
            progress.ShowDialog();
            if (progress.DialogResult == true)
            {
                if (_authorMgr.Project is IVideoProject)
                {
                    // A video project in VideoOnly mode asks whether to switch to SlideVideo, with
                    // No as the default button; both answers go on to the main window.
                    if (((IVideoProject)_authorMgr.Project).Mode == VideoProjectMode.VideoOnly)
                    {
                        if (MessageBox.Show(TalviTec.DorvaVik.DEPOAuthor.Properties.Resources.MSG_CONFIRM_CHANGE_PROJECT_TO_SLIDE, TalviTec.DorvaVik.DEPOAuthor.Properties.Resources.DIALOG_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Information, MessageBoxResult.No) == MessageBoxResult.Yes)
                        {
                            ((IVideoProject)_authorMgr.Project).Mode = VideoProjectMode.SlideVideo;
                        }
                    }
                }
                RunMainWindow();
            }
            else
            {
                // After a failed or cancelled open, the selection dialog is shown so a window
                // stays open under OnLastWindowClose.
                ContentsTypeSelectDialog dialog = new ContentsTypeSelectDialog(_authorMgr);
                dialog.Show();
            }
        }

        private void RunOpenProject()
        {
            Window progress = new ProcessStatusDisplayDialog(new ProjectOpenState(_authorMgr, _openContentFilePath));
            _authorMgr.OpenProjectAsync(_openContentFilePath);
            progress.ShowDialog();
            if (progress.DialogResult == true)
            {
                if (_authorMgr.Project is IVideoProject)
                {
                    // Narration waves are rebuilt only when the opened video project has at least
                    // one narration; unlike the DAF path, there is no VideoOnly prompt here.
                    List<NarrationData> narrationDatas = ((IVideoProject)_authorMgr.Project).NarrationDatas.GetNarrationDataList();
                    if (narrationDatas.Count > 0)
                    {
                        IProcessState processState = new ReCreateWavesState(_authorMgr);
                        Window progress2 = new ProcessStatusDisplayDialog(processState);
                        _authorMgr.ReCreateWavesAsync(narrationDatas);
                        progress2.ShowDialog();
                        // Success is read from the manager's wave result, not from progress2's
                        // DialogResult; any result other than OK returns to the selection dialog
                        // instead of the main window.
                        if (_authorMgr.GetCreateWaveResult() != CreateSoundWaveResult.OK)
                        {
                            ContentsTypeSelectDialog dialog = new ContentsTypeSelectDialog(_authorMgr);
                            dialog.Show();
                            return;
                        }
                    }
                }
                RunMainWindow();
            }
            else
            {
                ContentsTypeSelectDialog dialog = new ContentsTypeSelectDialog(_authorMgr);
                dialog.Show();
            }
        }

        private void RunMainWindow()
        {
            // The handler and the window receive the same manager, command processor and play
            // control instances, so they act on shared state.
            AuthorViewHandlerFactory viewHandlerFactory = new AuthorViewHandlerFactory();
            PlayControl playControl = new PlayControl(_authorMgr);
            UiCommandProcessor command = new UiCommandProcessor();
            IAuthorViewHandler handler = viewHandlerFactory.CreateAuthorViewHandler(_authorMgr, command, playControl);
            MainWindow mainWindow = new MainWindow(_authorMgr, handler, command, playControl);
            mainWindow.Show();
        }
    }
}
