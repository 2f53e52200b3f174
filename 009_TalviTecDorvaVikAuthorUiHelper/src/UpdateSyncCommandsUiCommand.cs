using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
	/// <summary>
	/// Command to update SyncCommand group.
	/// </summary>
	[UiCommand(UiCommandType.Normal)]
	public class UpdateSyncCommandsUiCommand : AbstractUndoUiCommand, IUiCommand, IUndoableUiCommand
	{

		#region Variable Scope

		/// <summary>
		/// 動画プロジェクトデータのリファレンス
		/// </summary>
		private IVideoProject _videoProject;


		/// <summary>
		/// 変更後のSyncCommand
		/// </summary>
		private ISyncCommand[] _destSyncCommands;


		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="project">SyncCommandsを変更する対象の動画プロジェクトデータ</param>
		/// <param name="destSyncCommands">変更後のSyncCommands</param>
		public UpdateSyncCommandsUiCommand(IVideoProject project, ISyncCommand[] destSyncCommands)
		{
			this._videoProject = project;
			this._destSyncCommands = destSyncCommands;
		}

		#region IUiCommand メンバ

		/// <summary>
		/// A method of Do action
		/// </summary>
		public void Do()
		{
			// The whole command set is saved before it is replaced, so Undo can swap it back.
			this.TargetSyncCommands = this._videoProject.SyncData.GetSyncCommands();

			this._videoProject.SyncData.UpdateSyncCommands(true, _destSyncCommands);
		}

		/// <summary>
		/// A method of Undo action
		/// </summary>
		public void Undo()
		{
			ISyncCommand[] currentSyncCommands = this._videoProject.SyncData.GetSyncCommands();

			this._videoProject.SyncData.UpdateSyncCommands(true, TargetSyncCommands);
			// Undo stores the replaced state, so each call toggles between the two sets. That is
			// why Redo simply calls Undo.
			this.TargetSyncCommands = currentSyncCommands;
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
