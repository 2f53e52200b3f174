/*
 * Clears the validate time information held by the project's source layers in one step that cannot
 * be undone. Only the project reference is kept.
 */
using TalviTec.DorvaVik.Author.ProjectDataManager;

//******************************
//
// 編集可能時間削除UIコマンド
//
//******************************
namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// 編集可能時間一括削除UIコマンドです
    /// </summary>
    [UiCommand(UiCommandType.NoUndo)]
    public class DeleteAllValidateTimeInfoUiCommand : IUiCommand
    {
        private IVideoProject _videoProject;

        /// <summary>
        /// 編集可能時間一括削除UIコマンドのコンストラクタです
        /// </summary>
        /// <param name="project">プロジェクトオブジェクト</param>
        public DeleteAllValidateTimeInfoUiCommand(IVideoProject project)
        {
            _videoProject = project;
        }

        /// <summary>
        /// 編集可能時間一括削除を実行します
        /// </summary>
        public void Do()
        {
            // No snapshot of the source layers is taken before this call, so this command gives no
            // way to get back the cleared information.
            _videoProject.SourceLayers.ClearValidateTimeInfo();
        }
    }
}
