/*
 * Deletes one slide by id from the project's sync data in one step that cannot be undone. The
 * command keeps only the project and the slide id.
 */
using TalviTec.DorvaVik.Author.ProjectDataManager;

//******************************
//
// シンクスライド削除UIコマンド
//
//******************************
namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// シンクスライド削除UIコマンドです
    /// </summary>
    [UiCommand(UiCommandType.NoUndo)]
    public class DeleteSyncSlideUiCommand : IUiCommand
    {
        private IVideoProject _videoProject;
        private int _slideId;

        /// <summary>
        /// シンクスライド削除UIコマンドのコンストラクタです
        /// </summary>
        /// <param name="project">プロジェクトオブジェクト</param>
        /// <param name="slideId">削除対象のスライドID</param>
        public DeleteSyncSlideUiCommand(IVideoProject project, int slideId)
        {
            _videoProject = project;
            _slideId = slideId;
        }

        /// <summary>
        /// スライド削除を実行します
        /// </summary>
        public void Do()
        {
            // No snapshot is taken before this call, so this command gives no way to get back the
            // deleted slide.
            _videoProject.SyncData.DeleteSlide(_slideId);
        }
    }
}
