using System;

namespace TalviTec.DorvaVik.Author.Utility
{
	/// <summary>
	/// 重大なエラー等をログ出力するインターフェース
	/// </summary>
	public interface ILogWriter
	{
		/// <summary>
		/// ログを出力する
		/// </summary>
		void Log(string message);

		/// <summary>
		/// エラーログを出力する
		/// </summary>
		void Error(Exception exception);
	}
}
