/*
 * Adds one caption to the project's caption table as an undoable step. Do saves the caption list
 * before the add. Undo then trades that saved list with the live one through UndoCaptionDataList.
 * Because Undo swaps the lists instead of only restoring one, Redo simply calls Undo again, so the
 * calls must alternate starting with Do.
 */
using System.Collections.Generic;
using TalviTec.DorvaVik.Author.ProjectDataManager;

//******************************
//
// キャプション追加UIコマンド
//
//******************************
namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// キャプション追加UIコマンドです
    /// </summary>
    [UiCommand(UiCommandType.Normal)]
    public class AddCaptionUiCommand : AbstractUndoUiCommand, IUiCommand, IUndoableUiCommand
    {
        private IVideoProject _videoProject;
        private CaptionData _captionData;

        /// <summary>
        /// キャプション追加UIコマンドのコンストラクタです
        /// </summary>
        /// <param name="project">プロジェクトオブジェクト</param>
        /// <param name="captionData">キャプションデータ</param>
        public AddCaptionUiCommand(IVideoProject project, CaptionData captionData)
        {
            _videoProject = project;
            _captionData = captionData;
        }

        /// <summary>
        /// キャプションの追加を実行します
        /// </summary>
        public void Do()
        {
            // The snapshot must be read before AddCaptionData runs, so that Undo gets back a list
            // that does not yet contain the new caption.
            this.TargetCaptionDatas = _videoProject.CaptionDataTable.GetCaptionDataList();
            _videoProject.CaptionDataTable.AddCaptionData(_captionData);
        }

        /// <summary>
        /// キャプションの追加を取り消します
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
        /// キャプションの追加を取り消します
        /// </summary>
        public void Redo()
        {
            // Example: the list is [A] before Do and [A, B] after it. Undo keeps [A, B] and
            // restores [A]. This call then restores [A, B] and keeps [A] for the next Undo.
            Undo();
        }
    }
}
