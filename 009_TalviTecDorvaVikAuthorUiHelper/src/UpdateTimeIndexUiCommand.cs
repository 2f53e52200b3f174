using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
	/// <summary>
	/// 目次情報テーブル更新UiCommand
	/// </summary>
	[UiCommand(UiCommandType.Normal)]
	public class UpdateTimeIndexUiCommand : AbstractUndoUiCommand, IUiCommand, IUndoableUiCommand
	{
		#region Variable Scope

		/// <summary>
		/// 動画プロジェクトデータのリファレンス
		/// </summary>
		private IVideoProject _videoProject;


		/// <summary>
		/// 更新先目次情報テーブルのデータのリファレンス
		/// </summary>
		private TimeIndexItem _destTimeIndex;


		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="project">更新対象の動画プロジェクトデータ</param>
		/// <param name="destTimeIndex">更新先目次情報テーブルのデータ</param>
		public UpdateTimeIndexUiCommand(IVideoProject project, TimeIndexItem destTimeIndex)
		{
			this._videoProject = project;
			this._destTimeIndex = destTimeIndex;
		}

		#region IUiCommand メンバ

		/// <summary>
		/// A method of Do action
		/// </summary>
		public void Do()
		{
			this.TargetTimeIndexes = this._videoProject.TimeIndexTable.GetTimeIndexes();
			// Only one entry is updated, but the whole table is saved, so Undo and Redo swap
			// complete tables.
			this._videoProject.TimeIndexTable.UpdateTimeIndex(this._destTimeIndex);
		}

		/// <summary>
		/// A method of Undo action
		/// </summary>
		public void Undo()
		{
			// UNDO直前の状態を一時保存
			TimeIndexItem[] currentTimeIndexes = this._videoProject.TimeIndexTable.GetTimeIndexes();
			this._videoProject.TimeIndexTable.UpdateTimeIndexes(true, this.TargetTimeIndexes);

			// Keeping the pre-undo table lets the next Redo, which is also Undo, toggle back.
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
