/*
 * Removes one capture image by id from the project's voice image data in one step that cannot be
 * undone. The command keeps only the project and the id.
 */
using TalviTec.DorvaVik.Author.ProjectDataManager;

//******************************
//
// キャプチャ画像削除UIコマンド
//
//******************************
namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// キャプチャ画像削除UIコマンドです
    /// </summary>
    [UiCommand(UiCommandType.NoUndo)]
    public class DeleteCaptureImageUiCommand : IUiCommand
    {
        private IVideoProject _videoProject;
        private int _captureId;

        /// <summary>
        /// キャプチャ画像削除UIコマンドのコンストラクタです
        /// </summary>
        /// <param name="project">プロジェクトオブジェクト</param>
        /// <param name="captureId">削除対象のキャプチャID</param>
        public DeleteCaptureImageUiCommand(IVideoProject project, int captureId)
        {
            _videoProject = project;
            _captureId = captureId;
        }

        /// <summary>
        /// キャプチャ画像削除を実行します
        /// </summary>
        public void Do()
        {
            // No snapshot is taken, so this command gives no way to get back the removed image.
            _videoProject.VoiceImageData.RemoveCaptureImage(_captureId);
        }
    }
}
