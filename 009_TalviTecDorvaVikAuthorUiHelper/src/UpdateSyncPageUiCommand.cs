using TalviTec.DorvaVik.Framework;

using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
	/// <summary>
	/// 同期情報を変更するCommandハンドラ
	/// </summary>
	[UiCommand(UiCommandType.Normal)]
	public class UpdateSyncPageUiCommand : IUiCommand, IUndoableUiCommand
	{

		#region Variable Scope

		/// <summary>
		/// 動画プロジェクトデータのリファレンス
		/// </summary>
		private IVideoProject _videoProject;


		/// <summary>
		/// 変更後のSyncPage
		/// </summary>
		private ISyncPage _destSyncPage;


		/// <summary>
		/// 変更前のSyncPage
		/// </summary>
		private ISyncPage _srcSyncPage;


		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="project">SyncPageを変更する対象の動画プロジェクトデータ</param>
		/// <param name="destSyncPage">変更後の同期情報</param>
		public UpdateSyncPageUiCommand(IVideoProject project, ISyncPage destSyncPage)
		{
			this._videoProject = project;
			this._destSyncPage = destSyncPage;
		}

		#region IUiCommand メンバ

		/// <summary>
		/// A method of Do action
		/// </summary>
		public void Do()
		{
			ISyncPage oldSyncPage = this._videoProject.SyncData.GetSyncPage(_destSyncPage.PageId);

			if (null == oldSyncPage)
			{
				// A missing page throws before anything changes, so _srcSyncPage stays unset.
				throw new MdDataNotConsistentException(UiHelperRsc.EX_UNDO_FAILURE);
			}
			
			// A clone is stored, so later edits to the live page cannot change the undo state.
			this._srcSyncPage = (ISyncPage)oldSyncPage.Clone();

			this._videoProject.SyncData.UpdateSyncPage(this._destSyncPage);
		}

		/// <summary>
		/// A method of Undo action
		/// </summary>
		public void Undo()
		{
			// Undo depends on Do having run successfully, because _srcSyncPage is set only there.
			this._videoProject.SyncData.UpdateSyncPage(this._srcSyncPage);
		}

		/// <summary>
		/// A method of Redo action
		/// </summary>
		public void Redo()
		{
			this._videoProject.SyncData.UpdateSyncPage(this._destSyncPage);
		}

		#endregion
	}
}
