/*
 * Runs the recorder's WPF startup and shutdown. Startup shows a splash, claims two named
 * machine-wide mutexes without waiting, builds the live manager, opens the project named on the
 * command line or creates a new one, and shows the main window. Licence and environment exceptions
 * each get their own message and shut the app down. Any other failure, and any unhandled exception
 * on the dispatcher or app domain, goes through HandleException. On exit the manager is disposed
 * and the mutexes are released.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using TalviTec.DorvaVik.AuthorCommon.View;
using TalviTec.DorvaVik.Author;
using TalviTec.DorvaVik.Author.Ui.Logics;
using TalviTec.DorvaVik.Author.Utility;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.Author.ProjectManager;

namespace TalviTec.DorvaVik.LiveRecorder
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : System.Windows.Application
    {
        /// <summary>
        /// The argument is lowercased before the test, so "Show.LRPX" becomes "show.lrpx" and still
        /// matches ".lrpx".
        /// </summary>
        private const string EXTENSION_PROJECT_FILE = "lrpx";

        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Stays null if startup stops at a mutex check, which is why Application_Exit tests it
        /// before disposing.
        /// </summary>
        private ILiveMgr liveMgr;

        /// <summary>
        /// Assigned in HandleMutexDuplex whether or not the immediate wait succeeded.
        /// </summary>
        private Mutex mutexDuplex;
        private Mutex mutexExclude;

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // The splash goes up before any check, and the finally block closes it on every path,
            // including the early returns.
            var splash = new SplashScreenDialog();
            splash.Show();

            try
            {
                AppDomain currentDomain = AppDomain.CurrentDomain;
                // Subscribed before the mutex checks so that exceptions raised on non-UI threads
                // also reach HandleException.
                currentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                // On failure Shutdown has already been requested inside the helper, so returning
                // only skips the rest of startup.
                if (!this.HandleMutexDuplex())
                {
                    return;
                }

                if (!this.HandleMutexExclude())
                {
                    return;
                }

                try
                {
                    // The licence and environment exceptions caught below can come from any call
                    // in this block.
                    this.liveMgr = new LiveMgr();
                    this.ProcArguments(e.Args, this.liveMgr);
                    // No project was loaded from the arguments (none given, wrong extension, or
                    // the open did not set one), so a blank project is created.
                    if (this.liveMgr.Project == null)
                    {
                        this.liveMgr.CreateNewProject();
                    }

                    IUiCommandProcessor uiCommandProcessor = new UiCommandProcessor();

                    MainWindow mainWindow = new MainWindow(this.liveMgr, uiCommandProcessor);
                    mainWindow.Show();
                }
                catch (LicenceInvalidException licenceInvalidExceptions)
                {
                    // Only this licence case puts the exception's own message into the text shown
                    // to the user.
                    MessageBox.Show(
                        string.Format(LiveRecorder.Properties.Resources.EX_MSG_LICENCE_VALID, licenceInvalidExceptions.Message),
                        LiveRecorder.Properties.Resources.TITLE_MAIN,
                        MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                    this.Shutdown();
                }
                catch (LicenceNotFoundException)
                {
                    MessageBox.Show(
                        LiveRecorder.Properties.Resources.EX_MSG_LICENCE,
                        LiveRecorder.Properties.Resources.TITLE_MAIN,
                        MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                    this.Shutdown();
                }
                catch (LicenceExpiredException)
                {
                    MessageBox.Show(
                        LiveRecorder.Properties.Resources.EX_MSG_LICENCE_PERIOD,
                        LiveRecorder.Properties.Resources.TITLE_MAIN,
                        MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                    this.Shutdown();
                }
                catch (MdWmeNotInstalledException)
                {
                    MessageBox.Show(
                        LiveRecorder.Properties.Resources.EX_MSG_ENV,
                        LiveRecorder.Properties.Resources.TITLE_MAIN,
                        MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                    this.Shutdown();
                }
            }
            catch (Exception ex)
            {
                // Catches everything the inner handlers do not, including failures in the mutex
                // helpers, such as an AbandonedMutexException from WaitOne.
                this.HandleException(ex);
                this.Shutdown();
            }
            finally
            {
                splash.Close();
            }
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            try
            {
                if (this.liveMgr != null)
                {
                    this.liveMgr.Dispose();
                }

                if (this.mutexDuplex != null)
                {
                    // Release has to happen on the thread that acquired the mutex, which is the UI
                    // thread during startup.
                    this.mutexDuplex.ReleaseMutex();
                    this.mutexDuplex.Close();
                }

                // WaitOne adds a second count to the one taken at startup, so both are released.
                if (this.mutexExclude != null && this.mutexExclude.WaitOne(0, false))
                {
                    this.mutexExclude.ReleaseMutex();
                    this.mutexExclude.ReleaseMutex();
                    this.mutexExclude.Close();
                }
            }
            catch (Exception ex)
            {
                // Errors during exit are only logged, and no dialog is shown at this point.
                Logger.Error("Application Exit Error", ex);
            }
        }

        private bool HandleMutexDuplex()
        {
            // The "Global\\" prefix makes the name visible across sessions. Because initialOwner
            // is false, only the WaitOne(0) that follows decides ownership.
            this.mutexDuplex = new Mutex(false, "Global\\" + LiveRecorder.Properties.Resources.MUTEX_DUPLEX);
            // A zero timeout returns at once: true if this process now owns the mutex, false if
            // another holds it.
            bool flag = this.mutexDuplex.WaitOne(0, false);
            if (!flag)
            {
                MessageBox.Show(
                    LiveRecorder.Properties.Resources.EX_MSG_DUPLEX,
                    LiveRecorder.Properties.Resources.TITLE_MAIN,
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
                this.Shutdown();
            }

            return flag;
        }

        private bool HandleMutexExclude()
        {
            this.mutexExclude = new Mutex(false, "Global\\" + LiveRecorder.Properties.Resources.MUTEX_EXCLUDE);
            bool flag = this.mutexExclude.WaitOne(0, false);
            if (!flag)
            {
                MessageBox.Show(
                    LiveRecorder.Properties.Resources.EX_MSG_EXCLUDE,
                    LiveRecorder.Properties.Resources.TITLE_MAIN,
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
                this.Shutdown();
            }

            return flag;
        }

        /// <summary>
        /// Only the first argument is examined, and any further ones are ignored.
        /// </summary>
        private void ProcArguments(string[] args, ILiveMgr liveMgr)
        {
            if (args == null || args.Length < 1)
            {
                return;
            }

            if (args[0].ToLower().EndsWith("." + EXTENSION_PROJECT_FILE))
            {
                this.RunOpenProject(args[0], liveMgr);
                return;
            }

            // An unrecognised argument is reported, but startup continues and a new project is
            // created instead.
            MessageBox.Show(
                string.Format(LiveRecorder.Properties.Resources.EX_MSG_ARGS, args[0]),
                LiveRecorder.Properties.Resources.TITLE_MAIN,
                MessageBoxButton.OK,
                MessageBoxImage.Hand);
        }

        private void RunOpenProject(string projectFilePath, ILiveMgr liveMgr)
        {
            // プロジェクト・オープン状態の設定
            IProcessState nextState = new ProjectOpenState(liveMgr, projectFilePath);

            // The dialog is built around the open state before the asynchronous open begins.
            ProcessStatusDisplayDialog statusDialog = new ProcessStatusDisplayDialog(nextState, LiveRecorder.Properties.Resources.TITLE_MAIN);

            // Started before ShowDialog so that the work runs while the modal loop keeps the UI
            // responsive.
            liveMgr.OpenProjectAsync(projectFilePath);

            // ダイアログ（モード付き）を表示し、非同期処理が終了するのを待つ
            statusDialog.ShowDialog();
        }

        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Marking the exception handled suppresses WPF's default crash, so the message box and
            // an orderly shutdown happen instead.
            e.Handled = true;
            this.HandleException(e.Exception);
            this.Shutdown();
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception. In that case nothing is logged, but
            // shutdown still happens.
            Exception ex = e.ExceptionObject as Exception;

            if (ex != null)
            {
                this.HandleException(ex);
            }

            this.Shutdown();
        }

        private void HandleException(Exception e)
        {
            Logger.Debug("HandleException", e);

            // A shared instance. The cast below assumes it is an ErrorFileLogWriter so that the
            // user can be told which file holds the details.
            ILogWriter writeLogger = ErrorFileLogWriter.GetInstance();
            writeLogger.Error(e);
            MessageBox.Show(
                string.Format(LiveRecorder.Properties.Resources.EX_MSG_SYSTEM_ERROR, ((ErrorFileLogWriter)writeLogger).LogFilePath),
                LiveRecorder.Properties.Resources.TITLE_MAIN,
                MessageBoxButton.OK,
                MessageBoxImage.Hand);
        }
    }
}
