/*
 * Clears every capture command in the project's voice image data in one step that cannot be
 * undone. Only the project reference is kept.
 */
using TalviTec.DorvaVik.Author.ProjectDataManager;

//******************************
//
// キャプチャコマンド一括削除UIコマンド
//
//******************************
namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// キャプチャコマンド一括削除UIコマンドです。
    /// </summary>
    [UiCommand(UiCommandType.NoUndo)]
    public class DeleteAllCaptureCommandUiCommand : IUiCommand
    {
        private IVideoProject _videoProject;

        /// <summary>
        /// キャプチャコマンド一括削除UIコマンドのコンストラクタです。
        /// </summary>
        /// <param name="project">プロジェクトオブジェクト</param>
        public DeleteAllCaptureCommandUiCommand(IVideoProject project)
        {
            _videoProject = project;
        }

        /// <summary>
        /// 一括削除を実行します。
        /// </summary>
        public void Do()
        {
            // No snapshot is taken before this call, so this command gives no way to get back the
            // cleared capture commands.
            _videoProject.VoiceImageData.ClearCaptureCommand();
        }
    }
}
