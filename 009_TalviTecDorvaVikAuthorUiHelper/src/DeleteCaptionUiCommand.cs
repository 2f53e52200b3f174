/*
 * Deletes one caption by id as an undoable step. Do saves the whole caption list before
 * RemoveCaptionData runs. Undo trades that list with the live one through UndoCaptionDataList.
 * Because Undo swaps, Redo calls Undo again to apply the deletion a second time.
 */
using System.Collections.Generic;
using TalviTec.DorvaVik.Author.ProjectDataManager;

//******************************
//
// キャプション削除UIコマンド
//
//******************************
namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// キャプション削除UIコマンドです
    /// </summary>
    [UiCommand(UiCommandType.Normal)]
    public class DeleteCaptionUiCommand : AbstractUndoUiCommand, IUiCommand, IUndoableUiCommand
    {
        private IVideoProject _videoProject;
        private int _captionId;

        /// <summary>
        /// キャプション削除UIコマンドのコンストラクタです
        /// </summary>
        /// <param name="project">プロジェクトオブジェクト</param>
        /// <param name="captionId">削除対象のキャプションID</param>
        public DeleteCaptionUiCommand(IVideoProject project, int captionId)
        {
            _videoProject = project;
            // Only the id is kept. If no caption has this id, what removal does is up to
            // RemoveCaptionData, but the snapshot is still saved and swapped.
            _captionId = captionId;
        }

        /// <summary>
        /// キャプション削除を実行します
        /// </summary>
        public void Do()
        {
            //今のキャプションのバックアップをとっておく
            this.TargetCaptionDatas = _videoProject.CaptionDataTable.GetCaptionDataList();
            //コマンドを削除する
            _videoProject.CaptionDataTable.RemoveCaptionData(true, _captionId);
        }

        /// <summary>
        /// キャプション削除を取り消します
        /// </summary>
        public void Undo()
        {
            //コマンドバックアップ前のコマンドリストを取得する
            List<CaptionData> currentTargetCaption = _videoProject.CaptionDataTable.GetCaptionDataList();
            //再Doのためにバックアップする
            _videoProject.CaptionDataTable.UndoCaptionDataList(TargetCaptionDatas);
            //バックアップ情報を退避した情報に書き換える
            TargetCaptionDatas = currentTargetCaption;
        }

        /// <summary>
        /// キャプション削除を取り消します
        /// </summary>
        public void Redo()
        {
            // Example: the list is [A, B] before Do and [A] after it. Undo keeps [A] and restores
            // [A, B]. This call then restores [A] and keeps [A, B].
            Undo();
        }
    }
}
