/*
 * Replaces a project's capture command list with copies of the given commands, undoably. Do saves
 * the current command list and voice image items, rebuilds each given Capture or Tag command as a
 * new object, and passes the new list to UpdateCaptureCommands. Undo swaps the saved lists with
 * the live ones, and Redo calls Undo to swap back.
 */
using System;
using System.Collections.Generic;

using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// キャプチャコマンドリストを更新するユーザーインターフェースコマンド
    /// </summary>
    [UiCommand(UiCommandType.Normal)]
    public class UpdateCaptureCommandsUiCommand : AbstractUndoUiCommand, IUiCommand, IUndoableUiCommand
    {

        #region Private fields
        /// <summary>
        /// ビデオプロジェクト
        /// </summary>
        private IVideoProject _videoProject;

        /// <summary>
        /// キャプチャコマンドリスト
        /// </summary>
        private List<ICaptureCommand> _captureCommands;
        #endregion

        #region "Constructors"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="project">ビデオプロジェクト</param>
        /// <param name="captureCommands">キャプチャコマンドリスト</param>
        public UpdateCaptureCommandsUiCommand(IVideoProject project, List<ICaptureCommand> captureCommands)
        {
            _videoProject = project;
            _captureCommands = captureCommands;
        }
        #endregion "Constructors"

        #region "IUiCommand members"
        /// <summary>
        /// コマンドを実行する
        /// </summary>
        public void Do()
        {
            TargetCaptureCommandList = _videoProject.VoiceImageData.GetCaptureCommandList();
            TargetVoiceImageItemList = _videoProject.VoiceImageData.GetVoiceImageItemList();
            // Unlike the single-command variant, the next command id is not saved; Undo passes the
            // live value instead, so the id counter is left as it currently is.
            List<ICaptureCommand> commands = new List<ICaptureCommand>();
            foreach (ICaptureCommand command in _captureCommands)
            {
                // Commands whose type is neither Capture nor Tag are not copied into the new list;
                // an empty or fully skipped input hands an empty list to UpdateCaptureCommands.
                if (command.Type == CaptureCommandType.Capture)
                {
                    CaptureCommand cap = new CaptureCommand(command.CommandId, command.ReferenceCaptureId);
                    cap.StartPosition = command.StartPosition;
                    cap.EndPosition = command.EndPosition;
                    commands.Add(cap);
                }
                else if (command.Type == CaptureCommandType.Tag)
                {
                    // The cast relies on a Tag-typed command being a TagCommand; otherwise
                    // InvalidCastException is thrown before the project is updated.
                    TagCommand tagCom = (TagCommand)command;
                    TagCommand t = new TagCommand(tagCom.CommandId, tagCom.ReferenceCaptureId, tagCom.ReferenceCommandId);
                    t.StartPosition = tagCom.StartPosition;
                    t.EndPosition = tagCom.EndPosition;
                    t.ColorType = tagCom.ColorType;
                    t.FontSize = tagCom.FontSize;
                    t.Text = tagCom.Text;
                    t.X = tagCom.X;
                    t.Y = tagCom.Y;
                    commands.Add(t);
                }
            }

            _videoProject.VoiceImageData.UpdateCaptureCommands(commands);
        }

        /// <summary>
        /// コマンドを元に戻す
        /// </summary>
        public void Undo()
        {
            // Live lists are read before the restore and kept afterwards. With A before Do and B
            // after, Undo shows A and keeps B; Redo shows B and keeps A.
            List<ICaptureCommand> tmpCaptureCommandList = _videoProject.VoiceImageData.GetCaptureCommandList();
            List<VoiceImageItem> tmpVoiceImageItemList = _videoProject.VoiceImageData.GetVoiceImageItemList();

            _videoProject.VoiceImageData.UndoCaptureCommand(
                this.TargetCaptureCommandList, this.TargetVoiceImageItemList, _videoProject.VoiceImageData.NextCommandId);

            this.TargetCaptureCommandList = tmpCaptureCommandList;
            this.TargetVoiceImageItemList = tmpVoiceImageItemList;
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
