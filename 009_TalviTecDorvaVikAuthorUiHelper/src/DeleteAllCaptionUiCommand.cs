/*
 * Clears every caption in the project's caption table in one step that cannot be undone. The
 * command keeps only the project reference.
 */
using TalviTec.DorvaVik.Author.ProjectDataManager;

//******************************
//
// キャプション一括削除UIコマンド
//
//******************************
namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// キャプション一括削除UIコマンドです
    /// </summary>
    [UiCommand(UiCommandType.NoUndo)]
    public class DeleteAllCaptionUiCommand : IUiCommand
    {
        private IVideoProject _videoProject;

        /// <summary>
        /// キャプション一括削除UIコマンドのコンストラクタです
        /// </summary>
        /// <param name="project">プロジェクトオブジェクト</param>
        public DeleteAllCaptionUiCommand(IVideoProject project)
        {
            _videoProject = project;
        }

        /// <summary>
        /// 一括削除を実行します
        /// </summary>
        public void Do()
        {
            // No snapshot is taken before this call, so this command gives no way to get back the
            // cleared captions.
            _videoProject.CaptionDataTable.ClearCaptionData();
        }
    }
}
