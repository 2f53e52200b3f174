/*
 * Deletes one capture command by id as an undoable step. Do saves NextCommandId, the capture
 * command list and the voice image item list before calling RemoveCaptureCommand. Undo passes
 * those three values to UndoCaptureCommand and keeps the live ones, so that Redo, which calls
 * Undo, swaps them back.
 */
using System.Collections.Generic;
using TalviTec.DorvaVik.Author.ProjectDataManager;

//******************************
//
// キャプチャコマンド削除UIコマンド
//
//******************************
namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// キャプチャコマンド削除UIコマンドです
    /// </summary>
    [UiCommand(UiCommandType.Normal)]
    public class DeleteCaptureCommandUiCommand : AbstractUndoUiCommand, IUiCommand, IUndoableUiCommand
    {
        private IVideoProject _videoProject;
        private int _commandId;

        /// <summary>
        /// キャプチャコマンド削除UIコマンドのコンストラクタです
        /// </summary>
        /// <param name="project">プロジェクトオブジェクト</param>
        /// <param name="commandId">削除対象のキャプチャコマンドID</param>
        public DeleteCaptureCommandUiCommand(IVideoProject project, int commandId)
        {
            _videoProject = project;
            // The id is used only in Do. Undo and Redo work on whole saved lists, not on this id.
            _commandId = commandId;
        }

        /// <summary>
        /// キャプチャコマンド削除を実行します
        /// </summary>
        public void Do()
        {
            //変更前の情報を退避しておく
            NextCommandId = _videoProject.VoiceImageData.NextCommandId;
            // The voice image items are saved together with the command list, so that Undo also
            // restores whatever RemoveCaptureCommand changes in the items.
            TargetCaptureCommandList = _videoProject.VoiceImageData.GetCaptureCommandList();
            TargetVoiceImageItemList = _videoProject.VoiceImageData.GetVoiceImageItemList();

            //コマンドを削除する
            _videoProject.VoiceImageData.RemoveCaptureCommand(_commandId, false);

        }

        /// <summary>
        /// キャプチャコマンド削除を取り消します
        /// </summary>
        public void Undo()
        {
            //現在の情報を退避しておく
            List<ICaptureCommand> tempTargetCaptureCommandList = _videoProject.VoiceImageData.GetCaptureCommandList();
            List<VoiceImageItem> tempTargetVoiceImageItemList = _videoProject.VoiceImageData.GetVoiceImageItemList();
            // The live counter is kept too, so that Redo restores the exact NextCommandId that was
            // in place after the deletion.
            int tempNextCommandId = _videoProject.VoiceImageData.NextCommandId;

            //プロジェクトを退避情報で書き換える
            _videoProject.VoiceImageData.UndoCaptureCommand(TargetCaptureCommandList, TargetVoiceImageItemList, NextCommandId);

            //バックアップ情報を退避した情報に書き換える
            this.TargetCaptureCommandList = tempTargetCaptureCommandList;
            this.TargetVoiceImageItemList = tempTargetVoiceImageItemList;
            // After this swap, the object holds the after-delete state, which the next call, from
            // Redo, puts back into the project.
            this.NextCommandId = tempNextCommandId;
        }

        /// <summary>
        /// キャプチャコマンド削除を取り消します。
        /// </summary>
        public void Redo()
        {
            // Example: the commands are [C1, C2] before Do and [C1] after it. Undo keeps [C1] and
            // restores [C1, C2]. This call then restores [C1] and keeps [C1, C2].
            Undo();
        }
    }
}
