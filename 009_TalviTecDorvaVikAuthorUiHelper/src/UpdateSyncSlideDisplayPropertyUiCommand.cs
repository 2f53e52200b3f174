using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
	/// <summary>
	/// 「配信タイプを限定する」のUiHelper。
	/// </summary>
	[UiCommand(UiCommandType.NoChange)]
	public class UpdateSyncSlideDisplayPropertyUiCommand : IUiCommand
	{

		#region Variable Scope

		/// <summary>
		/// 新プロパティ
		/// </summary>
		private bool _limitsImageDeliveryType;


		/// <summary>
		/// Command対象プロジェクト
		/// </summary>
		private IVideoProject _videoProject;


		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="project"></param>
		/// <param name="limitsImageDeliveryType"></param>
		public UpdateSyncSlideDisplayPropertyUiCommand(IVideoProject project, bool limitsImageDeliveryType)
		{
			this._videoProject = project;
			this._limitsImageDeliveryType = limitsImageDeliveryType;
		}
		#region IUiCommand メンバ

		/// <summary>
		/// A method of Do action
		/// </summary>
		public void Do()
		{
			// This is a NoChange command with no Undo. It only sets the project-wide flag.
			this._videoProject.LimitsImageDeliveryType = this.LimitsImageDeliveryType;
		}
		#endregion

		#region Properties

		/// <summary>
		/// LimitsImageDeliveryType
		/// </summary>
		public bool LimitsImageDeliveryType
		{
			get
			{
				return this._limitsImageDeliveryType;
			}
		}
		#endregion
	}
}
