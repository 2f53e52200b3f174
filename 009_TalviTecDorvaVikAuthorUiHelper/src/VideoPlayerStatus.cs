namespace TalviTec.DorvaVik.Author.UiHelper
{
	/// <summary>
	/// ビデオプレーヤのステータス列挙
	/// </summary>
	public enum VideoPlayerStatus
	{
		/// <summary>
		/// 初期化
		/// </summary>
		Init,

		
		/// <summary>
		/// 再生中
		/// </summary>
		Play,


		/// <summary>
		/// 一時停止
		/// </summary>
		Pause,


		/// <summary>
		/// 停止
		/// </summary>
		Stop
	}
}
