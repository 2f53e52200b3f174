using System;

namespace TalviTec.DorvaVik.Author.Ui.Logics
{
	/// <summary>
	/// 進行状況を提供するクラスです。
	/// </summary>
	public class ProgressState
	{
		private readonly string _abortConfirmationMessage;
		private readonly string _detailMessage;
		private readonly Exception _error;
		private readonly bool _isCompleted;
		private readonly string _outlineMessage;
		private readonly int _progress;

		/// <summary>
		/// Progress always stays within 0 to 100; only the completed constructor yields 100.
		/// </summary>
		private const int PROGRESS_MIN = 0;
		private const int PROGRESS_MAX = 100;

		/// <summary>
		/// 進行状況クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="outlineMessage">概要メッセージを指定します。</param>
		/// <param name="detailMessage">詳細メッセージを指定します。</param>
		/// <param name="isCompleted">処理が完了、またはエラーになった場合は true、それ以外は false を設定します。</param>
		public ProgressState(string outlineMessage, string detailMessage, bool isCompleted)
			: this(outlineMessage, detailMessage, null, isCompleted)
		{
		}

		/// <summary>
		/// 進行状況クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="outlineMessage">概要メッセージを指定します。</param>
		/// <param name="detailMessage">詳細メッセージを指定します。</param>
		/// <param name="abortConfirmationMessage">処理を中止するメッセージボックスのメッセージを指定します。</param>
		/// <param name="isCompleted">処理が完了、またはエラーになった場合は true、それ以外は false を設定します。</param>
		public ProgressState(string outlineMessage, string detailMessage, string abortConfirmationMessage, bool isCompleted)
		{
			_outlineMessage = outlineMessage;
			_detailMessage = detailMessage;
			_abortConfirmationMessage = abortConfirmationMessage;
			_isCompleted = isCompleted;
			_error = null;

			// No partial value is possible here: a finished state is 100 and an unfinished one is
			// 0.
			if (isCompleted)
			{
				_progress = PROGRESS_MAX;
			}
			else
			{
				_progress = PROGRESS_MIN;
			}
		}

		/// <summary>
		/// 進行状況クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="outlineMessage">概要メッセージを指定します。</param>
		/// <param name="detailMessage">詳細メッセージを指定します。</param>
		/// <param name="abortConfirmationMessage">処理を中止するメッセージボックスのメッセージを指定します。</param>
		/// <param name="progress">処理済み率を指定します。</param>
		public ProgressState(string outlineMessage, string detailMessage, string abortConfirmationMessage, int progress)
		{
			_outlineMessage = outlineMessage;
			_detailMessage = detailMessage;
			_abortConfirmationMessage = abortConfirmationMessage;
			_isCompleted = false;
			_error = null;

			// Values are clamped to 0..99. Example: 150 becomes 99 and -5 becomes 0.
			if (progress < PROGRESS_MIN)
			{
				_progress = PROGRESS_MIN;
			}
            else if (progress >= PROGRESS_MAX)
            {
                // 変換終了時の PROGRESS_MAX はコンストラクタ2で設定する
                _progress = PROGRESS_MAX - 1;
            }
			else
			{
				_progress = progress;
			}

		}

		/// <summary>
		/// 進行状況クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="error">進行が失敗したときに発生した例外を指定します。</param>
		public ProgressState(Exception error)
		{
			_outlineMessage = null;
			_detailMessage = null;
			_abortConfirmationMessage = null;
			// Counts as completed with progress 0; consumers check Error to tell failure apart
			// from success.
			_isCompleted = true;
			_error = error;
			_progress = PROGRESS_MIN;
		}

		/// <summary>
		/// 概要メッセージを取得します。
		/// </summary>
		/// <value>概要メッセージを示す文字列です。</value>
		public string OutlineMessage
		{
			get
			{
				// Null messages read as empty, so display code need not check for null.
				return _outlineMessage == null ? string.Empty : _outlineMessage;
			}
		}

		/// <summary>
		/// 詳細メッセージを取得します。
		/// </summary>
		/// <value>詳細メッセージを示す文字列です。</value>
		public string DetailMessage
		{
			get
			{
				return _detailMessage == null ? string.Empty : _detailMessage;
			}
		}

		/// <summary>
		/// 処理が済んだ割合を取得します。
		/// </summary>
		/// <value>処理が済んだ割合を示す Int 値です。</value>
		public int Progress
		{
			get
			{
				return _progress;
			}
		}

		/// <summary>
		/// 処理が完了したかどうかを取得します。
		/// </summary>
		/// <value>処理が完了した場合は true、それ以外は false を示す Boolean 値を指定します。</value>
		public bool IsCompleted
		{
			get
			{
				return _isCompleted;
			}
		}

		/// <summary>
		/// 実行中に発生した例外を取得します。
		/// </summary>
		/// <value>実行中の例外がある場合はその例外を示す <see cref="Exception"/> の値を返します。</value>
		public Exception Error
		{
			get
			{
				return _error;
			}
		}

		/// <summary>
		/// 処理を中止するメッセージボックスのメッセージを取得します。
		/// </summary>
		/// <value>中止確認メッセージを示す文字列です。</value>
		public string AbortConfirmationMessage
		{
			get
			{
				return _abortConfirmationMessage == null ? string.Empty : _abortConfirmationMessage;
			}
		}
	}
}
