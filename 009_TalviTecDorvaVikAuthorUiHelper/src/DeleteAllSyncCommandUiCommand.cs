/*
 * Clears every sync command in the project's sync data in one step that cannot be undone. Only the
 * project reference is kept.
 */
using TalviTec.DorvaVik.Author.ProjectDataManager;

//******************************
//
// シンクコマンド一括削除UIコマンド
//
//******************************
namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// シンクコマンド一括削除UIコマンドです
    /// </summary>
    [UiCommand(UiCommandType.NoUndo)]
    public class DeleteAllSyncCommandUiCommand : IUiCommand
    {
        private IVideoProject _videoProject;

        /// <summary>
        /// シンクコマンド一括削除UIコマンドのコンストラクタです
        /// </summary>
        /// <param name="project">プロジェクトオブジェクト</param>
        public DeleteAllSyncCommandUiCommand(IVideoProject project)
        {
            _videoProject = project;
        }

        /// <summary>
        /// シンクコマンド一括削除を実行します
        /// </summary>
        public void Do()
        {
            // No snapshot is taken before this call, so this command gives no way to get back the
            // cleared sync commands.
            _videoProject.SyncData.ClearSyncCommand();
        }
    }
}
