/*
 * Appends timestamped messages and formatted exception reports to a text file, one record per
 * call. Log and Error ignore null input, build a record through the overridable Create methods,
 * then pass it to WriteRecord, which opens the file in append mode, writes the record and closes
 * it again. GetInstance lazily creates one shared instance whose file sits in the per-user
 * application data folder, while the public constructor lets callers choose any path.
 * Access-denied and other I/O failures while writing are swallowed, so a record can be lost
 * without notice.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace TalviTec.DorvaVik.Author.Utility
{
	public class ErrorFileLogWriter : ILogWriter
	{
		private ErrorFileLogWriter()
		{
			_logFilePath= Path.Combine(Application.UserAppDataPath
				, AuthorUtilResource.FILE_NAME_ERROR_LOG);
		}

		public ErrorFileLogWriter(string logFilePath)
		{
			_logFilePath = logFilePath;
		}

		/// <summary>
		/// メッセージをログに記します。
		/// </summary>
		/// <param name="message">メッセージ</param>
		public void Log(string message)
		{
			if (message != null)
			{
				DateTime date = DateTime.Now;
				string record = CreateLogRecord(date, message);
				WriteRecord(record);
			}
		}

		/// <summary>
		/// 例外をログに記します。
		/// </summary>
		/// <param name="exception">例外</param>
		public void Error(Exception exception)
		{
			if (exception != null)
			{
				DateTime date = DateTime.Now;
				string record = CreateErrorRecord(date, exception);
				WriteRecord(record);
			}
		}

		/// <summary>
		/// ログのファイルパスを取得します。
		/// </summary>
		public string LogFilePath
		{
			get { return _logFilePath; }
		}

		/// <summary>
		/// 記録を書き込みます。
		/// </summary>
		/// <param name="record">記録</param>
		protected void WriteRecord(string record)
		{
			// The lock serializes writes only among callers sharing this instance; each instance
			// made with the public constructor locks on itself separately.
			lock (this)
			{
				StreamWriter writer = null;
				try
				{
					// Passing true appends to the file, creating it if it does not exist.
					writer = new StreamWriter(LogFilePath, true);
					writer.WriteLine(record);
					writer.Flush();
				}
				catch (UnauthorizedAccessException)
				{
					//以下２件はログ保存できなかった場合単一ホスト・マルチユーザのUnc環境において
					//非常に多数の例外が発出してしまうため、マスクします。
				}
				catch (IOException)
				{
				}
				finally
				{
					if (writer != null)
						writer.Close();
				}
			}
		}

		/// <summary>
		/// ログに記す記録を作成します。
		/// </summary>
		/// <param name="date">時刻</param>
		/// <param name="message">メッセージ</param>
		/// <returns>ログに記す記録</returns>
		protected virtual string CreateLogRecord(DateTime date, string message)
		{
			StringBuilder builder = new StringBuilder();
			// The record is one line of the form timestamp, tab, message, unless the message
			// itself contains line breaks.
			builder.Append(date.ToString("yyyy/MM/dd HH:mm:ss"));
			builder.Append('\t');
			builder.Append(message);
			return builder.ToString();
		}

		/// <summary>
		/// ログに記す記録を作成します。
		/// </summary>
		/// <param name="date">時刻</param>
		/// <param name="exception">例外</param>
		/// <returns>ログに記す記録</returns>
		protected virtual string CreateErrorRecord(DateTime date, Exception exception)
		{
			string result = null;
			StringWriter writer = new StringWriter();
			try
			{
				// A 100-character dashed line separates each error record from the one before it.
				writer.WriteLine(new string('-', 100));
				writer.WriteLine("[時刻]");
				writer.WriteLine(date.ToString("yyyy/MM/dd HH:mm:ss"));
				writer.WriteLine("[種類]");
				writer.WriteLine(exception.GetType().Name);
				writer.WriteLine("[メッセージ]");
				writer.WriteLine(exception.Message);
				writer.WriteLine("[詳細]");
				writer.WriteLine(exception.ToString());
				result = writer.ToString();
			}
			finally
			{
				writer.Close();
			}
			return result;
		}

		/// <summary>
		/// エラーログファイル出力クラスのインスタンスを作成する
		/// </summary>
		public static ILogWriter GetInstance()
		{
			if (_instace == null)
			{
				lock (_sync)
				{
					// The second check inside the lock stops two threads that both saw null from
					// each creating an instance.
					if (_instace == null)
					{
						_instace = new ErrorFileLogWriter();
					}
				}
			}
			return _instace;
		}

		private static readonly object _sync = new object();
		private static ErrorFileLogWriter _instace;
		private readonly string _logFilePath;
	}
}
