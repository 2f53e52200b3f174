using TalviTec.DorvaVik.Framework;

using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
	/// <summary>
	/// 同期情報を変更するCommandハンドラ
	/// </summary>
	[UiCommand(UiCommandType.Normal)]
	public class UpdateSyncCommandUiCommand : IUiCommand, IUndoableUiCommand
	{

		#region Variable Scope

		/// <summary>
		/// 動画プロジェクトデータのリファレンス
		/// </summary>
		private IVideoProject _videoProject;


		/// <summary>
		/// 変更後のSyncCommand
		/// </summary>
		private ISyncCommand _destSyncCommand;
		private ISyncCommand[] _targetSyncCommand;
		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="project">同期情報を変更する対象の動画プロジェクトデータ</param>
		/// <param name="destSyncCommand">変更後の同期情報</param>
		public UpdateSyncCommandUiCommand(IVideoProject project, ISyncCommand destSyncCommand)
		{
			this._videoProject = project;
			this._destSyncCommand = destSyncCommand;
		}

		#region IUiCommand メンバ

		/// <summary>
		/// A method of Do action
		/// </summary>
		public void Do()
		{
			// An unknown command id throws before any state is saved or changed.
			if (this._videoProject.SyncData.GetSyncCommand(this._destSyncCommand.CommandId) == null)
			{
				throw new MdDataNotConsistentException(UiHelperRsc.EX_UNDO_FAILURE);
			}

			// UNDOの為に、変更前のSyncCommandを保存しておく
			this._targetSyncCommand = this._videoProject.SyncData.GetSyncCommands();

			this._videoProject.SyncData.UpdateSyncCommand(this._destSyncCommand);
		}

		/// <summary>
		/// A method of Undo action
		/// </summary>
		public void Undo()
		{
			// すべてのCommandを入替える
			this._videoProject.SyncData.UpdateSyncCommands(true, this._targetSyncCommand);
		}

		/// <summary>
		/// A method of Redo action
		/// </summary>
		public void Redo()
		{
			// Redo reapplies only the single command, while Undo restores the full list that Do
			// saved.
			this._videoProject.SyncData.UpdateSyncCommand(this._destSyncCommand);
		}

		#endregion

	}
}
