namespace TalviTec.DorvaVik.Author.UiHelper
{
	/// <summary>
	/// Undo/RedoのできるCommandインタフェースです。
	/// </summary>
	public interface IUndoableUiCommand : IUiCommand
	{
		/// <summary>
		/// A method of Undo action
		/// </summary>
		void Undo();

		/// <summary>
		/// A method of Redo action
		/// </summary>
		void Redo();
	}
}
