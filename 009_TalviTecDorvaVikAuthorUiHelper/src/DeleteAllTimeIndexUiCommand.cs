/*
 * Clears every time index in the project's time index table in one step that cannot be undone.
 * Only the project reference is kept.
 */
using TalviTec.DorvaVik.Author.ProjectDataManager;

//******************************
//
// タイムインデックス一括削除UIコマンド
//
//******************************
namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// タイムインデックス一括削除UIコマンドです
    /// </summary>
    [UiCommand(UiCommandType.NoUndo)]
    public class DeleteAllTimeIndexUiCommand : IUiCommand
    {
        private IVideoProject _videoProject;

        /// <summary>
        /// タイムインデックス一括削除UIコマンドのコンストラクタです
        /// </summary>
        /// <param name="project">プロジェクトオブジェクト</param>
        public DeleteAllTimeIndexUiCommand(IVideoProject project)
        {
            _videoProject = project;
        }

        /// <summary>
        /// タイムインデックス一括削除を実行します
        /// </summary>
        public void Do()
        {
            // No snapshot is taken before this call, so this command gives no way to get back the
            // cleared time indexes.
            _videoProject.TimeIndexTable.ClearTimeIndex();
        }
    }
}
