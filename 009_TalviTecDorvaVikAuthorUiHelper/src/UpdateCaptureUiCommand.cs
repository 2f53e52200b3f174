/*
 * Replaces one CaptureInfo in a project's voice image data, and can undo it by holding both
 * versions. It does not use AbstractUndoUiCommand. Do fetches the current info for the same
 * capture id into _undoCaptureInfo before writing the new one; Undo writes the saved info back,
 * and Redo writes the new one again.
 */
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// キャプチャ情報を更新するユーザーインターフェースコマンド
    /// </summary>
    /// 音声や見出しが編集された場合を想定する。
    /// キャプチャ情報全体を所有してstackに積む方式である。
    [UiCommand(UiCommandType.Normal)]
    public class UpdateCaptureUiCommand : IUiCommand, IUndoableUiCommand
    {
        #region "Private fields"
        /// <summary>
        /// ビデオプロジェクト
        /// </summary>
        private IVideoProject _videoProject;

        /// <summary>
        /// VoiceImageDataが保持するCaptureInfo
        /// </summary>
        private CaptureInfo _captureInfo;

        /// <summary>
        /// 複製したVoiceImageDataが保持するCatureInfo
        /// </summary>
        private CaptureInfo _undoCaptureInfo;
        #endregion "Private fields"

        #region "Constructors"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="project">ビデオプロジェクト情報</param>
        /// <param name="captureInfo">キャプチャ情報</param>
        public UpdateCaptureUiCommand(IVideoProject project, CaptureInfo captureInfo)
        {
            _videoProject = project;
            _captureInfo = captureInfo;
        }
        #endregion "Constructors"

        #region "IUiCommand members"
        /// <summary>
        /// コマンドを実行する
        /// </summary>
        public void Do()
        {
            _undoCaptureInfo = _videoProject.VoiceImageData.GetCaptureInfo(_captureInfo.CaptureId);
            // A missing capture id stops Do with MdDataNotConsistentException before anything is
            // written, so the processor never stacks the command.
            if (_undoCaptureInfo == null)
                throw new MdDataNotConsistentException(UiHelperRsc.EX_UNDO_FAILURE);

            _videoProject.VoiceImageData.UpdateCaptureInfo(_captureInfo);
        }
        #endregion "IUiCommand members"

        #region "IUndoableUiCommand members"
        /// <summary>
        /// コマンドを元に戻す
        /// </summary>
        public void Undo()
        {
            _videoProject.VoiceImageData.UpdateCaptureInfo(_undoCaptureInfo);
        }

        /// <summary>
        /// コマンドをやり直す
        /// </summary>
        public void Redo()
        {
            // Redo writes the caller's object directly rather than swapping, so both directions
            // depend only on the field set by the constructor and the one set in Do.
            _videoProject.VoiceImageData.UpdateCaptureInfo(_captureInfo);
        }
        #endregion "IUndoableUiCommand members"
    }
}
