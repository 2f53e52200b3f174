/*
 * Starts an import of capture images from an array of CaptureInfo into the voice image data. The
 * command keeps no snapshot and is marked NoUndo.
 */
using TalviTec.DorvaVik.Author.ProjectDataManager;

//******************************
//
// キャプチャイメージ追加UIコマンド
//
//******************************
namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// キャプチャイメージ追加UIコマンドです
    /// </summary>
    [UiCommand(UiCommandType.NoUndo)]
    public class AddCaptureImageUiCommand : IUiCommand
    {
        private IVideoProject _videoProject;
        private CaptureInfo[] _captureInfo;
        /// <summary>
        /// コンストラクタです
        /// </summary>
        /// <param name="project">プロジェクトオブジェクト</param>
        /// <param name="cptInfos">キャプチャデータの配列</param>
        public AddCaptureImageUiCommand(IVideoProject project, CaptureInfo[] cptInfos)
        {
            this._videoProject = project;
            this._captureInfo = cptInfos;
        }
        /// <summary>
        /// キャプチャイメージ追加を実行します
        /// </summary>
        public void Do()
        {
            // Any value this call returns is discarded, so Do neither waits for the import nor
            // checks its result.
            _videoProject.VoiceImageData.CaptureImageImportAsync(_captureInfo);
        }
    }
}
