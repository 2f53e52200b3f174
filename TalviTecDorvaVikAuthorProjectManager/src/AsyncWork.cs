using System;
using System.ComponentModel;
using System.Threading;
using TalviTec.DorvaVik.Author.DafConvert;
using TalviTec.DorvaVik.Author.ProjectConvert;

namespace TalviTec.DorvaVik.Author.ProjectManager
{
	/// <summary>
	/// 非同期処理：作業スレッドで処理し、終わると呼び出し元のスレッド（UI）で完了を知らせる
	/// </summary>
	internal static class AsyncWork
	{
		/// <summary>
		/// work を作業スレッドで行い、completed に結果（失敗ならその例外、中止なら Cancelled）を渡す
		/// </summary>
		internal static void Run(Action work, Action<AsyncCompletedEventArgs> completed)
		{
			AsyncOperation operation = AsyncOperationManager.CreateOperation(null);
			ThreadPool.QueueUserWorkItem(state =>
			{
				Exception error = null;
				try
				{
					work();
				}
				catch (Exception ex)
				{
					error = ex;
				}
				bool isAborted = error is DafConvertAbortException || error is AbortException;
				operation.PostOperationCompleted(arg => completed(new AsyncCompletedEventArgs(error, isAborted, null)), null);
			});
		}
	}
}
