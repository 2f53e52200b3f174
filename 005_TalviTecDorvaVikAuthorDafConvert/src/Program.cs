/*
 * Entry point that logs its arguments, registers a handler for unhandled exceptions, then runs
 * ConvertProcess.Execute with the arguments inside a using block, so the converter is disposed
 * even when Execute throws. Other exceptions also go to the error file log.
 */
using System;
using System.Threading;
using log4net;
using TalviTec.DorvaVik.Author.DafConvert;
using TalviTec.DorvaVik.Author.Utility;

namespace TalviTec.DorvaVik.Author.DafConvert
{
	[Obsolete]
	static class ConvertProcessMain
	{
		private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <param name="args">コマンドライン引数</param>
		static void Main(string[] args)
		{
			Logger.Info("Start ConvertProcess");
			Logger.Debug("args");
			for (int i = 0; i < args.Length; i++)
			{
				Logger.Debug(i + ":" + args[i]);
			}
			// Exceptions escaping the try below reach this handler and are also written to the
			// error file log.
			System.Threading.Thread.GetDomain().UnhandledException += new System.UnhandledExceptionEventHandler(ConvertProcessMain_UnhandledException);
			try
			{
				using (ConvertProcess converter = new ConvertProcess())
				{
					converter.Execute(args);
				}
			}
			catch (DafConvertException x)
			{
				// DafConvertException goes to the logger only, not to the error file log.
				Logger.Error(x);
			}
			catch (Exception x)
			{
				// ロガー
				Logger.Error(x);
				ErrorFileLogWriter.GetInstance().Error(x);
			}
		}

		static void ConvertProcessMain_UnhandledException(object sender, System.UnhandledExceptionEventArgs e)
		{
			Logger.Error("UnhandledException", (Exception)e.ExceptionObject);
			ErrorFileLogWriter.GetInstance().Error((Exception)e.ExceptionObject);
		}
	}
}
