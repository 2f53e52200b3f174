using System.ComponentModel;
using TalviTec.DorvaVik.Author.Ui.Logics;

namespace TalviTec.DorvaVik.Author.Ui.Controls
{
	/// <summary>
	/// CommandMenuList コントロールの、SyncCommandExecuting イベントのイベントデータを提供します。
	/// </summary>
	public class SyncCommandExecutingEventArgs : CancelEventArgs
	{
		/// <summary>
		/// CancelEventArgs lets a handler set Cancel to stop the command; the command and state are
		/// fixed when the event data is created.
		/// </summary>
		private readonly string _command;
		private readonly IProcessState _state;

		/// <summary>
		/// CommandMenuList コントロールの、SyncCommandExecuting イベントのイベントデータを提供します。
		/// </summary>
		/// <param name="command">操作を指定します。</param>
		/// <param name="state">動作状態を指定します。</param>
		public SyncCommandExecutingEventArgs(string command, IProcessState state)
		{
			_command = command;
			// The state object is passed through without any check, so it may be null if the
			// caller gives null.
			_state = state;
		}

		/// <summary>
		/// 現在の操作を取得します。
		/// </summary>
		/// <value>現在の操作を示す文字列です。</value>
		public string Command
		{
			get { return _command; }
		}

		/// <summary>
		/// 現在の動作状態を取得します。
		/// </summary>
		/// <value>現在の動作状態を示す <see cref="IProcessState"/> です。</value>
		public IProcessState State
		{
			get { return _state; }
		}
	}
}
