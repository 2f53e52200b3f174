/*
 * Starts the batch-starter WPF application by showing a splash screen, refusing to run while
 * another copy or either of two mutually exclusive companion tools holds its named mutex, and then
 * opening the main window with the command-line arguments. Each check takes a Global named mutex
 * with a zero timeout and keeps it in a static field, so it stays owned until Application_Exit
 * releases it. Licence failures during main-window creation arrive as a type initialization error
 * and are shown as message boxes. Other startup exceptions are written to an error log file, and
 * the message shown to the user includes that file's path.
 */
using System;
using System.Windows;
using TalviTec.DorvaVik.Author;
using TalviTec.DorvaVik.Author.Utility;
using TalviTec.DorvaVik.BatchStarter.View;
using TalviTec.DorvaVik.BatchStarter.Properties;
using System.Threading;
using TalviTec.DorvaVik.AuthorCommon.View;


namespace TalviTec.DorvaVik.BatchStarter
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App
	{
		private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		
		/// <summary>
		/// Static fields keep the mutex handles, and their ownership, open for the whole process; a
		/// null field means that check was never reached.
		/// </summary>
		private static Mutex _mutexDa;
		private static Mutex _mutexLr;
		private static Mutex _mutexDuplex;

        private void Application_Startup(object sender, StartupEventArgs e)
		{
			#region スプラッシュウィンドウ表示
			var splash = new SplashScreenDialog();
			splash.Show();
			#endregion

			try
			{
				// AppDomainに未ハンドルの例外のハンドラを登録する
				AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

				// メインウィンドウ生成前に多重起動チェック
				if (!HandleMutexDuplex())
				{
					// Shutdown was already requested inside the check; returning skips the main
					// window, and the finally block still closes the splash.
					return;
				}

				// 相互排他アプリケーションの起動チェック
				if (!HandleMutexExclude())
				{
					return;
				}

				// メインウィンドウ生成
				try
				{
					var mainWindow = new MainWindow(SingletonFactory.GetInstanceDepoMgr(), e.Args);
					mainWindow.Show();
					// Returning here leaves the UnhandledException handler registered for the rest
					// of the run.
					return;
				}
				catch (TypeInitializationException ex)
				{
					// [App.Main]->System.TypeInitializationException
					ValidateLicence(ex.InnerException);
					// ValidateLicence shows text only for the three licence exception types, so
					// any other inner cause ends the application with no message.
					Shutdown();
				}

				// 未ハンドルの例外のハンドラの登録を外す
				AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
			}
			catch (Exception ex)
			{
				// UIスレッドで発生した例外をキャッチしてログに出力して処理を終了する場合はここで対処
				HandleException(ex);
			}
			finally
			{
				// Runs on every path, including the early returns and after HandleException, so
				// the splash is closed whatever happens.
				splash.Close();
			}
		}


		/// <summary>
		/// ライセンスエラーのメッセージ表示
		/// </summary>
		private static void ValidateLicence(Exception exception)
		{
			// A null exception matches none of the three checks and shows nothing.
			if (exception is LicenceInvalidException)
			{
				MessageBox.Show(string.Format(BatchStarter.Properties.Resources.EX_MSG_LICENCE_INVALID, exception.Message), BatchStarter.Properties.Resources.TITLE_MAIN, MessageBoxButton.OK, MessageBoxImage.Error);
				return;
			}
			if (exception is LicenceNotFoundException)
			{
				MessageBox.Show(BatchStarter.Properties.Resources.EX_MSG_LICENCE_NOT_FOUND, BatchStarter.Properties.Resources.TITLE_MAIN, MessageBoxButton.OK, MessageBoxImage.Error);
				return;
			}
			if (exception is LicenceExpiredException)
			{
				MessageBox.Show(BatchStarter.Properties.Resources.EX_MSG_LICENCE_EXPIRED, BatchStarter.Properties.Resources.TITLE_MAIN, MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}

		/// <summary>
		/// 未ハンドルの例外のハンドラ
		/// （メインのディスパッチ スレッド上で発生しなかった例外が、すべてこのイベントを発生させます。）
		/// </summary>
		private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			// Only logs; the handler cannot stop the process from terminating.
			var exception = (Exception)e.ExceptionObject;

			// 非UIスレッドで発生した致命的な例外はログに出力する
			Logger.Fatal("UnhandledException", exception);
		}

		private void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
		{
			//アプリケーションを終了する
			Logger.Fatal("UI UnhandledException", e.Exception);
			Shutdown();
		}

		private void Application_Exit(object sender, ExitEventArgs e)
		{
			try
			{
				if (_mutexDuplex != null)
				{
					_mutexDuplex.ReleaseMutex();
					_mutexDuplex.Close();
				}

				// WaitOne(0) succeeds only if this thread can own the mutex, so ReleaseMutex is
				// never reached for one held by the companion tool, which would throw. On this
				// thread it adds a second count to the one taken at startup, so both are released.
				if (_mutexDa != null && _mutexDa.WaitOne(0, false))
				{
					_mutexDa.ReleaseMutex();
					_mutexDa.ReleaseMutex();
					_mutexDa.Close();
				}

				if (_mutexLr != null && _mutexLr.WaitOne(0, false))
				{
					_mutexLr.ReleaseMutex();
					_mutexLr.ReleaseMutex();
					_mutexLr.Close();
				}
			}
			catch (Exception ex)
			{
				// A failure while releasing or closing a mutex is logged instead of propagating
				// out of the exit handler.
				Logger.Error("Application Exit Error", ex);
			}
		}

		/// <summary>
		/// 補足しなかった例外処理本体
		/// </summary>
		private void HandleException(Exception e)
		{
			Logger.Debug("HandleException", e);

			// シリアライズしたスタックトレースをログに出力する
			ILogWriter logWriter = ErrorFileLogWriter.GetInstance();
			logWriter.Error(e);

			// エラーの終了メッセージを表示する
			// ※スプラッシュウィンドウを残っている場合を考慮して必ずメインウィンドウのオーナーになるように
			//   Applicationの静的メソッドを使わずにMessageBoxクラスの静的メソッドを使用する。
			MessageBox.Show(string.Format(BatchStarter.Properties.Resources.EX_MSG_SYSTEM_ERROR, ((ErrorFileLogWriter)logWriter).LogFilePath), BatchStarter.Properties.Resources.TITLE_MAIN, MessageBoxButton.OK, MessageBoxImage.Error);
		}

		private bool HandleMutexDuplex()
		{
			// The Global prefix places the name in the machine-wide namespace, so instances in
			// other user sessions see the same mutex.
			_mutexDuplex = new Mutex(false, "Global\\" + BatchStarter.Properties.Resources.MUTEX_DUPLEX);
			// A zero timeout tests without blocking: true means this instance now owns the mutex,
			// false means another process holds it.
			bool ret = _mutexDuplex.WaitOne(0, false);
			if (!ret)
			{
				MessageBox.Show(BatchStarter.Properties.Resources.EX_MSG_DUPLEX, BatchStarter.Properties.Resources.TITLE_MAIN, MessageBoxButton.OK, MessageBoxImage.Error);
				Shutdown();
			}
			return ret;
		}

		private bool HandleMutexExclude()
		{
            _mutexDa = new Mutex(false, "Global\\" + BatchStarter.Properties.Resources.MUTEX_EXCLUDE_DA);
            // When the first tool's mutex is taken, the method returns before the second one is
            // created, leaving _mutexLr null so Application_Exit skips it.
            if(!_mutexDa.WaitOne(0, false))
            {
                MessageBox.Show(BatchStarter.Properties.Resources.EX_MSG_EXCLUDE_DA, BatchStarter.Properties.Resources.TITLE_MAIN, MessageBoxButton.OK, MessageBoxImage.Error);
				Shutdown();
			    return false;
            }

			// Reached only after this instance owns the first exclusion mutex, which it keeps even
			// if this second check fails.
			_mutexLr = new Mutex(false, "Global\\" + BatchStarter.Properties.Resources.MUTEX_EXCLUDE_LR);

			bool ret = _mutexLr.WaitOne(0, false);
			if (!ret)
			{
				MessageBox.Show(BatchStarter.Properties.Resources.EX_MSG_EXCLUDE_LR, BatchStarter.Properties.Resources.TITLE_MAIN, MessageBoxButton.OK, MessageBoxImage.Error);
                Shutdown();
			}
			// True only when both exclusion mutexes are owned by this instance.
			return ret;
		}
	}
}
