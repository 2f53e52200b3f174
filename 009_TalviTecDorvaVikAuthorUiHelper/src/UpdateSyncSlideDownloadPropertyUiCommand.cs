using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
	/// <summary>
	/// 「同期画像配信を許可しない」のUiHelper。
	/// </summary>
	[UiCommand(UiCommandType.NoChange)]
	public class UpdateSyncSlideDownloadPropertyUiCommand : IUiCommand
	{
		#region Variable Scope

		private bool _canDownload;

		private int _syncSlideId;

		private IVideoProject _videoProject;

		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="project"></param>
		/// <param name="syncSlideId"></param>
		/// <param name="canDownload"></param>
		public UpdateSyncSlideDownloadPropertyUiCommand(IVideoProject project, int syncSlideId, bool canDownload)
		{
			this._videoProject = project;
			this._syncSlideId = syncSlideId;
			this._canDownload = canDownload;
		}
		#region IUiCommand メンバ

		/// <summary>
		/// A method of Do action
		/// </summary>
		public void Do()
		{
			// This is a NoChange command with no Undo. It sets the download flag of one slide,
			// identified by its id.
			this._videoProject.SyncData.SetSlideCanDownload(this.SyncSlideId, this.CanDownload);
		}
		#endregion

		#region Properties

		/// <summary>
		/// SyncSlideId
		/// </summary>
		public int SyncSlideId
		{
			get
			{
				return this._syncSlideId;
			}
		}

		/// <summary>
		/// CanDownload
		/// </summary>
		public bool CanDownload
		{
			get
			{
				return this._canDownload;
			}
		}
		#endregion
	}
}
