namespace TalviTec.DorvaVik.Author.Ui
{
	/// <summary>
	/// 処理の中止イベントを処理するメソッドを表します。
	/// </summary>
	public delegate void AbortEventHandler(object sender, AbortEventArgs e);
}
