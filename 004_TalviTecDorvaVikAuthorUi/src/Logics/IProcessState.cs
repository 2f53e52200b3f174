namespace TalviTec.DorvaVik.Author.Ui.Logics
{
	/// <summary>
	/// プログレスダイアログなどに表示する動作状態を提供するインターフェイスです。
	/// </summary>
	public interface IProcessState
	{
		/// <summary>
		/// 動作状態が変化したときに発生するイベントです。
		/// </summary>
		event ProgressStateChangedEventHandler StateCanged;

		/// <summary>
		/// 動作が中止されたときに発生するイベントです。
		/// </summary>
		event AbortEventHandler ProcessAbort;

		/// <summary>
		/// 現在の動作状態を返します。
		/// </summary>
		/// <returns>現在の動作状態を示す <see cref="ProgressState"/> を返します。</returns>
		ProgressState GetState();

		/// <summary>
		/// 動作をキャンセルします。
		/// </summary>
		void Abort();
	}
}
