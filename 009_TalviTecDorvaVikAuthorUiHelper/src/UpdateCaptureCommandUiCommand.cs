/*
 * Replaces one capture or tag command in a project's EasyCapture data, undoably. Do saves the
 * capture command list, voice image items and next command id into the inherited Target
 * properties. It then builds a fresh command of the same kind from the given one and passes it to
 * UpdateCaptureCommand. Undo swaps the saved trio with the live one, and Redo calls Undo to swap
 * back.
 */
using System;
using System.Collections.Generic;

using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// キャプチャコマンドを更新するユーザーインターフェースコマンド
    /// </summary>
    [UiCommand(UiCommandType.Normal)]
    public class UpdateCaptureCommandUiCommand : AbstractUndoUiCommand, IUiCommand, IUndoableUiCommand
    {
        #region Private fields
        /// <summary>
        /// ビデオプロジェクト
        /// </summary>
        private IVideoProject _videoProject;

        /// <summary>
        /// キャプチャコマンド
        /// </summary>
        private ICaptureCommand _captureCommand;
        #endregion

        #region "Constructors"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="project">ビデオプロジェクト</param>
        /// <param name="captureCommand">キャプチャコマンド</param>
        public UpdateCaptureCommandUiCommand(IVideoProject project, ICaptureCommand captureCommand)
        {
            _videoProject = project;
            _captureCommand = captureCommand;
        }
        #endregion "Constructors"

        #region "IUiCommand members"
        /// <summary>
        /// コマンドを実行する
        /// </summary>
        public void Do()
        {
            // All three pieces are saved before any update, so UndoCaptureCommand can reset them
            // together.
            TargetCaptureCommandList = _videoProject.VoiceImageData.GetCaptureCommandList();
            TargetVoiceImageItemList = _videoProject.VoiceImageData.GetVoiceImageItemList();
            NextCommandId = _videoProject.VoiceImageData.NextCommandId;

            // Only Capture and Tag are handled; for any other type Do updates nothing, but the
            // snapshot above is still stored.
            if (_captureCommand.Type == CaptureCommandType.Capture)
            {
                // A new CaptureCommand is built from the id, the referenced capture id and the
                // positions, so the project receives a new instance rather than the caller's
                // object.
                CaptureCommand cap = new CaptureCommand(_captureCommand.CommandId, _captureCommand.ReferenceCaptureId);
                cap.StartPosition = _captureCommand.StartPosition;
                cap.EndPosition = _captureCommand.EndPosition;
                _videoProject.VoiceImageData.UpdateCaptureCommand(cap);
                return;
            }
            else if (_captureCommand.Type == CaptureCommandType.Tag)
            {
                // The cast assumes an object reporting the Tag type is a TagCommand; any other
                // class throws InvalidCastException here, after the snapshot was taken.
                TagCommand tagCom = (TagCommand)_captureCommand;
                TagCommand t = new TagCommand(tagCom.CommandId, tagCom.ReferenceCaptureId, tagCom.ReferenceCommandId);
                t.StartPosition = tagCom.StartPosition;
                t.EndPosition = tagCom.EndPosition;
                t.ColorType = tagCom.ColorType;
                t.FontSize = tagCom.FontSize;
                t.Text = tagCom.Text;
                t.X = tagCom.X;
                t.Y = tagCom.Y;
                _videoProject.VoiceImageData.UpdateCaptureCommand(t);
            }
        }

        /// <summary>
        /// コマンドを元に戻す
        /// </summary>
        public void Undo()
        {
            List<ICaptureCommand> tmpCaptureCommandList = _videoProject.VoiceImageData.GetCaptureCommandList();
            List<VoiceImageItem> tmpVoiceImageItemList = _videoProject.VoiceImageData.GetVoiceImageItemList();
            int tmpNextCommandId = _videoProject.VoiceImageData.NextCommandId;

            // The live trio is read first, the saved one restored, then the live one kept, so each
            // call flips between the state before Do and the state after it.
            _videoProject.VoiceImageData.UndoCaptureCommand(
                this.TargetCaptureCommandList, this.TargetVoiceImageItemList, this.NextCommandId);

            this.TargetCaptureCommandList = tmpCaptureCommandList;
            this.TargetVoiceImageItemList = tmpVoiceImageItemList;
            this.NextCommandId = tmpNextCommandId;
        }

        /// <summary>
        /// コマンドをやり直す
        /// </summary>
        public void Redo()
        {
            Undo();
        }
        #endregion "IUiCommand members"

    }
}
