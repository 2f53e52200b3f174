namespace TalviTec.DorvaVik.Author.Ui.Controls
{
	/// <summary>
	/// CommandMenuList コントロールの、SyncCommandExecuting イベントを処理するメソッドを表します。
	/// </summary>
	public delegate void SyncCommandExecutingEventHandler(object sender, SyncCommandExecutingEventArgs e);
}
