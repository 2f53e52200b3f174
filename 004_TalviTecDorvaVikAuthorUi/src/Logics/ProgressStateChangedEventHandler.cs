namespace TalviTec.DorvaVik.Author.Ui.Logics
{
	/// <summary>
	/// ProgressState の動作状態が変更された時に発生するイベントを処理するメソッドを表します。
	/// </summary>
	public delegate void ProgressStateChangedEventHandler(object sender, ProgressStateEventArgs e);
}
