using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
	/// <summary>
	/// 目次情報テーブル更新UiCommand
	/// </summary>
	[UiCommand(UiCommandType.Normal)]
	public class UpdateTimeIndexesUiCommand : AbstractUndoUiCommand, IUiCommand, IUndoableUiCommand
	{
		#region Variable Scope

		/// <summary>
		/// 動画プロジェクトデータのリファレンス
		/// </summary>
		private IVideoProject _videoProject;


		/// <summary>
		/// 更新先目次情報テーブルのデータのリファレンス
		/// </summary>
		private TimeIndexItem[] _destTimeIndexes;


		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="project">更新対象の動画プロジェクトデータ</param>
		/// <param name="destTimeIndexes">更新先目次情報テーブルのデータ</param>
		public UpdateTimeIndexesUiCommand(IVideoProject project, TimeIndexItem[] destTimeIndexes)
		{
			this._videoProject = project;
			this._destTimeIndexes = destTimeIndexes;
		}

		#region IUiCommand メンバ

		/// <summary>
		/// A method of Do action
		/// </summary>
		public void Do()
		{
			this.TargetTimeIndexes = this._videoProject.TimeIndexTable.GetTimeIndexes();
			// The first argument is passed as true, the same as in every full-table replace in
			// these commands.
			this._videoProject.TimeIndexTable.UpdateTimeIndexes(true, this._destTimeIndexes);
		}

		/// <summary>
		/// A method of Undo action
		/// </summary>
		public void Undo()
		{
			// UNDO直前の状態を一時保存
			TimeIndexItem[] currentTimeIndexes = this._videoProject.TimeIndexTable.GetTimeIndexes();

			this._videoProject.TimeIndexTable.UpdateTimeIndexes(true, this.TargetTimeIndexes);

			// The swap makes Undo and Redo toggle, so Redo calls Undo.
			this.TargetTimeIndexes = currentTimeIndexes;
		}

		/// <summary>
		/// A method of Redo action
		/// </summary>
		public void Redo()
		{
			Undo();
		}

		#endregion
	}
}
