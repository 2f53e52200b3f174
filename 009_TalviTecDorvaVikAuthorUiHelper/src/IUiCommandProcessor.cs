using System;

namespace TalviTec.DorvaVik.Author.UiHelper
{

	#region Event Handler

	/// <summary>
	/// コマンドスタック変更イベントデリゲート
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	public delegate void CommandStackChangedEventHandler(object sender, CommandStackEventArgs e);


	/// <summary>
	/// UnDoコマンド無し条件イベントデリゲート
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	public delegate void NoUndoCommandRequestedEventHandler(object sender, NoUndoCommandEventArgs e);
	#endregion


	/// <summary>
	/// 単一のコマンドスタックを管理するコマンドプロセッサのインターフェース
	/// </summary>
	public interface IUiCommandProcessor : IDisposable
	{
		#region event
		/// <summary>
		/// UnDoコマンドスタック変更
		/// </summary>
		event CommandStackChangedEventHandler UndoCommandStackChanged;


		/// <summary>
		/// ReDoコマンドスタック変更
		/// </summary>
		event CommandStackChangedEventHandler RedoCommandStackChanged;


		/// <summary>
		/// UnDoコマンド無し条件
		/// </summary>
		event NoUndoCommandRequestedEventHandler NoUndoCommandRequested;
		#endregion
	
		#region メソッド

		/// <summary>
		/// Undoを実行
		/// </summary>
		/// <returns>UnDoした結果、undo/redo可能となるコマンド</returns>
		IUndoableUiCommand Undo();


		/// <summary>
		/// Redoを実行
		/// </summary>
		/// <returns>Redoした結果、undo/redo可能となるコマンド</returns>
		IUndoableUiCommand Redo();


		/// <summary>
		/// Doを実行
		/// </summary>
		/// <param name="command"></param>
		void Do(IUiCommand command);
		/// <summary>
		/// コマンドを実行
		/// </summary>
		/// <param name="command"></param>
		/// <param name="isForced"></param>
		void Do(IUiCommand command, bool isForced);
		#endregion
	}



}
