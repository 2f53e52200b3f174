/*
 * Adds a capture or tag command to the voice image data as an undoable step. Do saves the capture
 * command list, the voice image item list and NextCommandId. It then builds a new command whose id
 * is the saved NextCommandId and copies fields from the command it was given, so the passed object
 * itself is not added. Undo hands the three saved values to UndoCaptureCommand and keeps the live
 * ones in their place, which lets Redo repeat Undo to swap them back.
 */
using System;
using System.Collections.Generic;
using TalviTec.DorvaVik.Author.ProjectDataManager;

//******************************
//
// キャプチャコマンド追加UIコマンド
//
//******************************
namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// キャプチャコマンド追加UIコマンドです
    /// </summary>
    [UiCommand(UiCommandType.Normal)]
    public class AddCaptureCommandUiCommand : AbstractUndoUiCommand, IUiCommand, IUndoableUiCommand
    {
        private IVideoProject _videoProject;
        private ICaptureCommand _captureCommand;

        /// <summary>
        /// キャプチャコマンド追加UIコマンドのコンストラクタです
        /// </summary>
        /// <param name="project">プロジェクトオブジェクト</param>
        /// <param name="captureCommand">追加するコマンド</param>
        public AddCaptureCommandUiCommand(IVideoProject project, ICaptureCommand captureCommand)
        {
            _videoProject = project;
            _captureCommand = captureCommand;
        }

        /// <summary>
        /// コマンド追加を実行します
        /// </summary>
        public void Do()
        {
            //変更前の情報を退避しておく
            this.TargetCaptureCommandList = _videoProject.VoiceImageData.GetCaptureCommandList();
            this.TargetVoiceImageItemList = _videoProject.VoiceImageData.GetVoiceImageItemList();
            // This is read before the new command is built, so the id given to the new command and
            // the id that Undo later restores are the same number.
            this.NextCommandId = _videoProject.VoiceImageData.NextCommandId;

            // A Type other than Capture or Tag matches neither branch, so nothing is added. The
            // snapshot above is still kept, and Undo will still swap it in.
            if (_captureCommand.Type == CaptureCommandType.Capture)
            {
                //キャプチャコマンドを追加する
                CaptureCommand cmd = new CaptureCommand(NextCommandId, _captureCommand.ReferenceCaptureId);
                cmd.StartPosition = this._captureCommand.StartPosition;
                cmd.EndPosition = this._captureCommand.EndPosition;
                _videoProject.VoiceImageData.AddCaptureCommand(cmd);
            }
            else if (_captureCommand.Type == CaptureCommandType.Tag)
            {
                //タグコマンドを作成して追加する
                TagCommand origTagCommand = (TagCommand)_captureCommand;
                // The cast relies on every command with Type Tag being a TagCommand. Any other
                // class that reports Tag makes this line throw InvalidCastException.
                TagCommand cmd = new TagCommand(NextCommandId, origTagCommand.ReferenceCaptureId, origTagCommand.ReferenceCommandId);
                cmd.StartPosition = origTagCommand.StartPosition;
                cmd.EndPosition = origTagCommand.EndPosition;
                cmd.ColorType = origTagCommand.ColorType;
                cmd.FontSize = origTagCommand.FontSize;
                cmd.Text = origTagCommand.Text;
                // Position is not copied from the source tag. Every tag added here gets X and Y
                // set to 50.0f.
                cmd.X = 50.0f;
                cmd.Y = 50.0f;
                _videoProject.VoiceImageData.AddCaptureCommand(cmd);
            }
        }

        /// <summary>
        /// UIコマンドを取り消します
        /// </summary>
        public void Undo()
        {
            //現在の情報を退避しておく
            List<ICaptureCommand> tempTargetCaptureCommandList = _videoProject.VoiceImageData.GetCaptureCommandList();
            List<VoiceImageItem> tempTargetVoiceImageItemList = _videoProject.VoiceImageData.GetVoiceImageItemList();
            int tempNextCommandId = _videoProject.VoiceImageData.NextCommandId;

            //プロジェクトを退避情報で書き換える
            _videoProject.VoiceImageData.UndoCaptureCommand(TargetCaptureCommandList, TargetVoiceImageItemList, NextCommandId);

            //バックアップ情報を退避した情報に書き換える
            this.TargetCaptureCommandList = tempTargetCaptureCommandList;
            this.TargetVoiceImageItemList = tempTargetVoiceImageItemList;
            // After this swap, the object holds the after-add state, which the next call, from
            // Redo, puts back into the project.
            this.NextCommandId = tempNextCommandId;
        }

        /// <summary>
        /// 取り消しを取り消します
        /// </summary>
        public void Redo()
        {
            // This second call to Undo swaps the after-add state, saved by the first Undo, back
            // into the project.
            Undo();
        }
    }
}
