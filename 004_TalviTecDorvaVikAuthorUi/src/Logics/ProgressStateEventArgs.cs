using System;

namespace TalviTec.DorvaVik.Author.Ui.Logics
{
	/// <summary>
	/// 進行状況クラスのイベントデータを提供します。
	/// </summary>
	public class ProgressStateEventArgs : EventArgs
	{
		private readonly ProgressState _progressState;

		/// <summary>
		/// 進行状況クラスのイベントデータを提供します。
		/// </summary>
		/// <param name="progressState">進行状況を指定します。</param>
		public ProgressStateEventArgs(ProgressState progressState)
		{
			// Holds the state snapshot handed over at raise time; later changes to the sender's
			// state do not reach it.
			_progressState = progressState;
		}

		/// <summary>
		/// 現在の進行状況を返します。
		/// </summary>
		/// <returns>現在の進行状況を示す <see cref="ProgressState"/> を返します。</returns>
		public ProgressState GetState()
		{
			return _progressState;
		}
	}
}
