namespace TalviTec.DorvaVik.Author.UiHelper
{
	/// <summary>
	/// このインターフェースはコマンドインタフェースです。
	/// </summary>
	public interface IUiCommand
	{
		/// <summary>
		/// A method of Do action
		/// </summary>
		void Do();
	}
}
