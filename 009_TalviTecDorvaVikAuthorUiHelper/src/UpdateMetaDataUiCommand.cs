/*
 * Applies one metadata item to a project when run. Do checks whether the held project is a video
 * project or a document project and passes the item to that project's MetaData.UpdateMetaDataItem.
 * No earlier state is kept, so the command has no Undo.
 */
using TalviTec.DorvaVik.Author.ProjectDataManager;
using MdComm = TalviTec.DorvaVik.Server;

namespace TalviTec.DorvaVik.Author.UiHelper
{
	/// <summary>
	/// Update MetaData info UiCommand
	/// </summary>
	[UiCommand(UiCommandType.NoChange)]
	public class UpdateMetaDataUiCommand : IUiCommand
	{
		#region Variable Scope

		private IProject _project = null;

		private MdComm.MetaDataItem _item = null;

		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public UpdateMetaDataUiCommand(IProject project, MdComm.MetaDataItem item)
		{
			this._project = project;
			this._item = item;
		}

		#region IUiCommand メンバ

		/// <summary>
		/// A method of Do action
		/// </summary>
		public void Do()
		{
			// A project that is neither kind is left unchanged. If the object implements both
			// interfaces, the video branch is taken.
			if (this._project is IVideoProject)
			{
				((IVideoProject)this._project).MetaData.UpdateMetaDataItem(this.Item);
			}
			else if (this._project is IDocumentProject)
			{
				((IDocumentProject)this._project).MetaData.UpdateMetaDataItem(this.Item);
			}
		}
		#endregion

		/// <summary>
		/// MetaData属性
		/// </summary>
		public MdComm.MetaDataItem Item
		{
			get { return this._item; }
		}

	}
}
