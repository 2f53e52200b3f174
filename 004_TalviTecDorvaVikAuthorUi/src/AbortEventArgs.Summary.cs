using System;

namespace TalviTec.DorvaVik.Author.Ui
{
	/// <summary>
	/// 処理の中止イベントのイベントデータを提供します。
	/// </summary>
	public partial class AbortEventArgs : EventArgs
	{
	}
}
