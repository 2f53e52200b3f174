/*
 * Removes one time index from the project's time index table as an undoable UI command. Do keeps a
 * snapshot of the whole table before the removal. Undo and Redo both swap the live table with the
 * stored snapshot, so each call flips between the before and after states.
 */
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// インデックス情報削除コマンド。
    /// </summary>
    [UiCommand(UiCommandType.Normal)]
    public class DeleteTimeIndexUiCommand : AbstractUndoUiCommand, IUiCommand , IUndoableUiCommand
    {
        private IVideoProject _videoProject;
        private int _indexId;

        /// <summary>
        /// コンストラクタ(インデックス領域削除時使用)
        /// </summary>
        /// <param name="project">VideoProject</param>
        /// <param name="indexId">削除するIndexのId</param>
        public DeleteTimeIndexUiCommand(IVideoProject project, int indexId)
        {
            _videoProject = project;
            _indexId = indexId;
        }

        /// <summary>
        /// Undo 機能実装用Do。
        /// タイムライン上からタイムインデックスを削除します。
        /// </summary>
        public void Do()
        {
            // The snapshot must be taken before RemoveTimeIndex, because Undo restores the entire
            // table rather than re-adding the single index.
            TargetTimeIndexes = _videoProject.TimeIndexTable.GetTimeIndexes();
            _videoProject.TimeIndexTable.RemoveTimeIndex(true, _indexId);
        }

        /// <summary>
        /// Undo 時に実行されます。
        /// </summary>
        public void Undo()
        {
            // The current table is read before the restore and then stored, so the next call can
            // put it back. Undo stores the post-delete table, and Redo brings it back.
            TimeIndexItem[] redoindexes = _videoProject.TimeIndexTable.GetTimeIndexes();
            _videoProject.TimeIndexTable.UpdateTimeIndexes(true, TargetTimeIndexes);
            TargetTimeIndexes = redoindexes;
        }

        /// <summary>
        /// Redo 時に実行されます。
        /// </summary>
        public void Redo()
        {
            Undo();
        }


    }
}
