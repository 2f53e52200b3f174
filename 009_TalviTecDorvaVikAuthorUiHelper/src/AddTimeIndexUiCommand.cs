/*
 * Adds one time index to the project's time index table as an undoable step. Do saves the time
 * index array before the add. Undo trades that array with the live one through UpdateTimeIndexes.
 * Redo calls Undo again, so each call swaps the before and after states.
 */
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// タイムインデックス追加のUIコマンドです。
    /// </summary>
    [UiCommand(UiCommandType.Normal)]
    public class AddTimeIndexUiCommand : AbstractUndoUiCommand, IUiCommand, IUndoableUiCommand
    {
        //プロジェクト構造オブジェクト
        private IVideoProject _videoProject;
        //追加対象のタイムインデックス
        private TimeIndexItem _timeIndex;

        /// <summary>
        /// タイムインデックス追加用のコンストラクタです。
        /// </summary>
        /// <param name="project">プロジェクト構造オブジェクト</param>
        /// <param name="timeIndex">追加対象のタイムインデックス</param>
        public AddTimeIndexUiCommand(IVideoProject project, TimeIndexItem timeIndex)
        {
            _videoProject = project;
            // The same item is added on every Do. Undo and Redo never add it again directly; they
            // only swap whole arrays.
            _timeIndex = timeIndex;
        }

        /// <summary>
        /// コマンドを実行します。
        /// </summary>
        public void Do()
        {
            //変更前のコマンドリストを保おく
            this.TargetTimeIndexes = _videoProject.TimeIndexTable.GetTimeIndexes();
            //プロジェクトに追加
            _videoProject.TimeIndexTable.AddTimeIndex(_timeIndex);
        }

        /// <summary>
        /// コマンドの実行を取消します。
        /// </summary>
        public void Undo()
        {
            //コマンドバックアップ前のコマンドリストを取得する
            TimeIndexItem[] currentTimeIndexItems = _videoProject.TimeIndexTable.GetTimeIndexes();
            //再Doのためにバックアップする
            _videoProject.TimeIndexTable.UpdateTimeIndexes(true, TargetTimeIndexes);
            //バックアップ情報を退避した情報に書き換える
            TargetTimeIndexes = currentTimeIndexItems;
        }

        /// <summary>
        /// コマンド実行を再度実行します。
        /// </summary>
        public void Redo()
        {
            // Example: the indexes are [T1] before Do and [T1, T2] after it. Undo keeps [T1, T2]
            // and restores [T1]. This call then restores [T1, T2] and keeps [T1].
            Undo();
        }
    }
}
