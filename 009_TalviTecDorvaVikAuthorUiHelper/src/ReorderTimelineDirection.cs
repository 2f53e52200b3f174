namespace TalviTec.DorvaVik.Author.UiHelper
{
	/// <summary>
	/// このタイムラインレイアウトの並び替えにおけるタイムラインの方向列挙です。
	/// </summary>
	public enum ReorderTimeLineDirection
	{
		/// <summary>
		/// 上
		/// </summary>
		Up = 0, //  VScrollBarの方向と一致させる（ScrollBarでの処理をしやすくするため）

		/// <summary>
		/// 下
		/// </summary>
		Down = 1,
	}
}
