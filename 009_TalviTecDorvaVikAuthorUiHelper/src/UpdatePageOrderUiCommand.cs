using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
	/// <summary>
	/// ページ順変更Commandハンドラ
	/// </summary>
	[UiCommand(UiCommandType.NoUndo)]
	public class UpdatePageOrderUiCommand : IUiCommand
	{

		#region Variable Scope

		/// <summary>
		/// 動画プロジェクトデータのリファレンス
		/// </summary>
		private IVideoProject _videoProject;


		/// <summary>
		/// 変更前のページ順
		/// </summary>
		private int _srcPageOrder;


		/// <summary>
		/// 変更後のページ順
		/// </summary>
		private int _destPageOrder;


		#endregion

		/// <summary>
		/// 変更前のページ順
		/// </summary>
		public int SrcPageOrder
		{
			get { return _srcPageOrder; }
		}

		/// <summary>
		/// 変更後のページ順
		/// </summary>
		public int DestPageOrder
		{
			get { return _destPageOrder; }
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="project">ページ順変更対象の動画プロジェクトデータ</param>
		/// <param name="srcPageOrder">変更前のページ順</param>
		/// <param name="destPageOrder">変更後のページ順</param>
		public UpdatePageOrderUiCommand(IVideoProject project, int srcPageOrder, int destPageOrder)
		{
			// This command is marked NoUndo and has no Undo, so the page reorder cannot be
			// reverted through the command stack.
			_videoProject   = project;
			_srcPageOrder   = srcPageOrder;
			_destPageOrder  = destPageOrder;
		}

		#region IUiCommand メンバ

		/// <summary>
		/// A method of Do action
		/// </summary>
		public void Do()
		{
			// ページ順の変更
			this._videoProject.SyncData.UpdatePageOrder(SrcPageOrder, DestPageOrder);
		}

		#endregion
	}
}
