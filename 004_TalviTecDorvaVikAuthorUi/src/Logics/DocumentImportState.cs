/*
 * Tracks one asynchronous document import into a document project by listening for the import
 * completion event on the project's DocumentData and publishing the outcome as a final
 * ProgressState. The file name taken from the given path is the detail text while running and on
 * success, and it also appears in the error message.
 */
using System;
using System.ComponentModel;
using System.IO;

using TalviTec.DorvaVik.Framework;
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.Ui.Logics
{
	/// <summary>
	/// 文書取込み処理の進行状況を提供するクラスです。
	/// </summary>
	public class DocumentImportState : IProcessState
	{
		/// <summary>
		/// 文書取込み処理が終了したときに発生するイベントです。
		/// </summary>
		public event ProgressStateChangedEventHandler StateCanged;

		/// <summary>
		/// 文書取込み処理が中止されたときに発生するイベントです。
		/// </summary>
		public event AbortEventHandler ProcessAbort;

		private readonly string _fileName;
		private readonly IDocumentProject _project;
		private ProgressState _progressState;

		/// <summary>
		/// 文書取込み処理進行状況クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="project">文書として読み込む文書案件 <see cref="IDocumentProject"/> を指定します。</param>
		/// <param name="file">文書ファイルのフルパスを指定します。</param>
		public DocumentImportState(IDocumentProject project, string file)
		{
			_project = project;
			// Only the name part of the path is kept, for display and for the error text.
			_fileName = new FileInfo(file).Name;

			_progressState = new ProgressState(CommonUiResource.MSG_DOCUMENT_IMPORT_STATE, _fileName, false);

			// The handler is attached to whatever DocumentData returns now; the removal in the
			// handler reads the property again, so both reads must yield the same object for the
			// removal to take effect.
			_project.DocumentData.ImportSourceFileCompleted +=
				new AsyncCompletedEventHandler(DocumentData_ImportSourceFileCompleted);
		}

		/// <summary>
		/// 文書取込み処理が終了したときに発生する処理
		/// </summary>
		/// <param name="sender">イベント送信先</param>
		/// <param name="e">非同期操作イベントの情報を格納する <see cref="AsyncCompletedEventArgs"/> です。</param>
		private void DocumentData_ImportSourceFileCompleted(object sender, AsyncCompletedEventArgs e)
		{
			_project.DocumentData.ImportSourceFileCompleted -= 
				new AsyncCompletedEventHandler(DocumentData_ImportSourceFileCompleted);

			// Application exceptions get a message built from the file name and the original
			// message, keeping the original as inner exception; other errors are stored as is;
			// success gives progress 100.
			if (e.Error is MdApplicationException)
			{
				_progressState = new ProgressState(new MdApplicationException(string.Format(CommonUiResource.EX_DOCUMENT_IMPORT_STATE, _fileName, e.Error.Message), e.Error));
			}
			else if (e.Error != null)
			{
				_progressState = new ProgressState(e.Error);
			}
			else
			{
				_progressState = new ProgressState(CommonUiResource.MSG_DOCUMENT_IMPORT_STATE, _fileName, true);
			}

			// Raised after the field update, so listeners calling GetState see the final state.
			if (StateCanged != null)
			{
				StateCanged(this, new ProgressStateEventArgs(_progressState));
			}
		}

		/// <summary>
		/// 現在の文書取込み処理の進行状況を返します。
		/// </summary>
		/// <returns>現在の文書取込み進行状況を示す <see cref="ProgressState"/> を返します。</returns>
		public ProgressState GetState()
		{		
			return _progressState;
		}

		/// <summary>
		/// 文書取込み処理をキャンセルします。
		/// </summary>
		/// <remarks>現在は未実装です。</remarks>
		public void Abort()
		{
				throw new Exception("The method or operation is not implemented.");
		}
	}
}
