/*
 * Reports progress for importing a set of slides into a video project, driven by the project's
 * SyncData events. Each progress event advances a slide index, records any per-slide failure,
 * rebuilds the state as the index times 100 over the slide count and raises StateCanged. The
 * completion event detaches both handlers and produces a completed state, a single-error state, or
 * one application exception that lists every failed slide.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using TalviTec.DorvaVik.Framework;
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.Ui.Logics
{
	/// <summary>
	/// スライド取込み処理の進行状況を提供するクラスです。
	/// </summary>
	public class SlideImportState : IProcessState
	{
		/// <summary>
		/// スライド取込み処理の進行状況が変化したときに発生するイベントです。
		/// </summary>
		public event ProgressStateChangedEventHandler StateCanged;

		/// <summary>
		/// スライド取込み処理が中止されたときに発生するイベントです。
		/// </summary>
		public event AbortEventHandler ProcessAbort;

		/// <summary>
		/// These lists run in parallel: the URL at index i belongs to the exception at index i, and
		/// the completion handler pairs them by index.
		/// </summary>
		private readonly List<string> _exceptionFiles;
		private readonly List<Exception> _exceptions;
		private readonly IVideoProject _project;
		private readonly ISyncSlide[] _slides;

		/// <summary>
		/// Number of progress events received so far; it drives both the percentage and which title
		/// is shown.
		/// </summary>
		private int _currentSlideIndex;
		private ProgressState _progressState;

		/// <summary>
		/// スライド取込み処理進行状況クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="project">スライドを読み込む案件 <see cref="IVideoProject"/> を指定します。</param>
		/// <param name="slides">読み込むスライド <see cref="ISyncSlide"/> を指定します。</param>
		public SlideImportState(IVideoProject project, ISyncSlide[] slides)
		{
			_project = project;
			_slides = slides;

			_exceptions = new List<Exception>();
			_exceptionFiles = new List<string>();
			_currentSlideIndex = 0;

			// The slides array needs at least one element, because slide 0 is read here; the first
			// state is 0%.
			_progressState = GetProgressState(slides[_currentSlideIndex].Title, false);

			_project.SyncData.ImportSlideProgressChanged += SyncData_ImportSlideProgressChanged;
			_project.SyncData.ImportSlideCompleted += new AsyncCompletedEventHandler(SyncData_ImportSlideCompleted);
		}

		/// <summary>
		/// 最後のスライドのタイトルを取得します。
		/// </summary>
		/// <value>最後のスライドのタイトルを示す文字列です。</value>
		private string GetLastSlideTitle
		{
			// Used when the index has passed the end, so the detail never reads beyond the array.
			get { return _slides[_slides.Length - 1].Title; }
		}

		/// <summary>
		/// 次のスライドのタイトルを取得します。
		/// </summary>
		/// <returns>次のスライドのタイトルを示す文字列を返します。</returns>
		private string GetNextSlideTitle()
		{
			// The increment is a side effect: in the progress handler this argument is evaluated
			// first, so GetProgressState computes the percentage from the new index.
			_currentSlideIndex++;
			return _slides.Length > _currentSlideIndex ? _slides[_currentSlideIndex].Title : GetLastSlideTitle;
		}

		/// <summary>
		/// スライド取込み処理の進行状況が変化した際に発生する処理です。
		/// </summary>
		/// <param name="sender">イベント送信先</param>
		/// <param name="e">現在のスライド取込み進行状況を示す <see cref="ImportSlideProgressChangedEventArgs"/> です。</param>
		private void SyncData_ImportSlideProgressChanged(object sender, ImportSlideProgressChangedEventArgs e)
		{
			// Example with 4 slides: the first event moves the index to 1 and shows the second
			// title at 25%; the fourth moves it to 4 and shows the last title at 100, which
			// ProgressState lowers to 99.
			_progressState = GetProgressState(GetNextSlideTitle(), false);

			// A failed slide does not stop progress; its URL and error are kept for the completion
			// report.
			if (e.Exception != null)
			{
				_exceptionFiles.Add(e.Slide.Url);
				_exceptions.Add(e.Exception);
			}

			OnStateChanged();
		}

		/// <summary>
		/// スライド取込み処理の進行状況が変化した際のイベントを発生させます。
		/// </summary>
		private void OnStateChanged()
		{
			if (StateCanged != null)
			{
				StateCanged(this, new ProgressStateEventArgs(_progressState));
			}
		}

		/// <summary>
		/// スライド取込み処理が終了したときに発生する処理
		/// </summary>
		/// <param name="sender">イベント送信先</param>
		/// <param name="e">非同期操作イベントの情報を格納する <see cref="AsyncCompletedEventArgs"/> です。</param>
		private void SyncData_ImportSlideCompleted(object sender, AsyncCompletedEventArgs e)
		{
			_project.SyncData.ImportSlideCompleted -= SyncData_ImportSlideCompleted;
			_project.SyncData.ImportSlideProgressChanged -= SyncData_ImportSlideProgressChanged;

			// Full success needs no recorded slide failures, no error and no cancellation; the
			// state then shows the last title at 100.
			if (_exceptions.Count == 0 && e.Error == null && !e.Cancelled)
			{
				_progressState = GetProgressState(GetLastSlideTitle, true);
			}
			else if (_exceptions.Count == 0)
			{
				// Without slide failures, an error or a cancellation becomes an error state, using
				// OperationCanceledException when no error object is given.
				_progressState = new ProgressState(e.Error ?? new OperationCanceledException());
			}
			else
			{
				// With slide failures, e.Error and cancellation are not reported; instead each
				// failure adds one EX_SLIDE_IMPORT_STATE line with its URL and message.
				string exceptionMessage = string.Empty;

				for (int i = 0; i < _exceptions.Count; i++)
				{
					string currentFileName = _exceptionFiles[i];
					string currentExceptionMessage = _exceptions[i].Message;
					exceptionMessage += string.Format(CommonUiResource.EX_SLIDE_IMPORT_STATE, currentFileName, currentExceptionMessage) + Environment.NewLine;
				}

				_progressState = new ProgressState(
					new MdApplicationException(exceptionMessage));
			}

			OnStateChanged();
		}

		/// <summary>
		/// 指定した詳細メッセージでスライド取込み処理の進行状況を作成します。
		/// </summary>
		/// <returns>現在のスライド取込み進行状況を示す <see cref="ProgressState"/> を返します。</returns>
		/// <param name="detailMessage">詳細メッセージを指定します。</param>
		/// <param name="isCompleted">処理が終了した場合は true、それ以外は false を指定します。</param>
		private ProgressState GetProgressState(string detailMessage, bool isCompleted)
		{
			if (isCompleted)
			{
				return new ProgressState(CommonUiResource.MSG_SLIDE_IMPORT_STATE, detailMessage, isCompleted);
			}

			// Integer division rounds down, e.g. index 1 of 3 slides gives 33.
			int progress = ((_currentSlideIndex) * 100) / _slides.Length;

			return new ProgressState(CommonUiResource.MSG_SLIDE_IMPORT_STATE, detailMessage, "", progress);
		}

		/// <summary>
		/// 現在のスライド取込み処理の進行状況を返します。
		/// </summary>
		/// <returns>現在のスライド取込み進行状況を示す <see cref="ProgressState"/> を返します。</returns>
		public ProgressState GetState()
		{
			return _progressState;
		}

		/// <summary>
		/// スライド取込み処理をキャンセルします。
		/// </summary>
		/// <remarks>現在は未実装です。</remarks>
		public void Abort()
		{ }
	}
}
