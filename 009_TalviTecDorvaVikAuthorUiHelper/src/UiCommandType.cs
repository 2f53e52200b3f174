namespace TalviTec.DorvaVik.Author.UiHelper
{
	/// <summary>
	/// 唯一存在するタイプ列挙です。
	/// </summary>
	public enum UiCommandType : int
	{

		/// <summary>
		/// 追加タイプ
		/// </summary>
		Normal = 0,
		/// <summary>
		/// NoUndo and NoChange are used on commands that have no Undo method.
		/// </summary>
		NoUndo = 1,
		NoChange = 2,
		/// <summary>
		/// 処理の実行のみ（undo不可）
		/// </summary>
		ExecTask = 3,
	}
}
