/*
 * Clears every narration in the project in one step that cannot be undone. The command keeps only
 * the project reference and saves nothing beforehand.
 */
using TalviTec.DorvaVik.Author.ProjectDataManager;

//******************************
//
// ナレーション一括削除UIコマンド
//
//******************************
namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// ナレーション一括削除UIコマンドです
    /// </summary>
    [UiCommand(UiCommandType.NoUndo)]
    public class DeleteAllNarrationUiCommand : IUiCommand
    {
        private IVideoProject _videoProject;

        /// <summary>
        /// ナレーション一括削除UIコマンドのコンストラクタです
        /// </summary>
        /// <param name="project">プロジェクトオブジェクト</param>
        public DeleteAllNarrationUiCommand(IVideoProject project)
        {
            _videoProject = project;
        }

        /// <summary>
        /// ナレーション一括削除をを実行します
        /// </summary>
        public void Do()
        {
            // Source layers, captions and other data linked to the narrations are not saved here.
            // Whatever ClearNarrationData changes stays changed.
            _videoProject.NarrationDatas.ClearNarrationData();
        }
    }
}
