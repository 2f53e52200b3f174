/*
 * Deletes one sync command by id as an undoable step. Do saves the sync command array before
 * RemoveSyncCommand runs. Undo trades that array with the live one through UpdateSyncCommands.
 * Redo calls Undo again, so each call swaps the before and after states.
 */
using TalviTec.DorvaVik.Author.ProjectDataManager;

//******************************
//
// シンクコマンド削除UIコマンド
//
//******************************
namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// シンクコマンド削除UIコマンドです
    /// </summary>
    [UiCommand(UiCommandType.Normal)]
    public class DeleteSyncCommandUiCommand : AbstractUndoUiCommand, IUiCommand, IUndoableUiCommand
    {
        private IVideoProject _videoProject;
        private int _syncCommandId;

        /// <summary>
        /// シンクコマンド削除UIコマンドのコンストラクタです
        /// </summary>
        /// <param name="project">プロジェクトオブジェクト</param>
        /// <param name="syncCommandId">削除対象のシンクコマンドID</param>
        public DeleteSyncCommandUiCommand(IVideoProject project, int syncCommandId)
        {
            _videoProject = project;
            // Only the id is kept. Undo and Redo work on whole saved arrays, not on this id.
            _syncCommandId = syncCommandId;
        }

        /// <summary>
        /// シンクコマンド削除を実行します
        /// </summary>
        public void Do()
        {
            //今のシンクコマンドのバックアップをとっておく
            this.TargetSyncCommands = _videoProject.SyncData.GetSyncCommands();
            //コマンドを削除する
            _videoProject.SyncData.RemoveSyncCommand(true, _syncCommandId);
        }

        /// <summary>
        /// シンクコマンド削除を取り消します
        /// </summary>
        public void Undo()
        {
            //コマンドバックアップ前のコマンドリストを取得する
            ISyncCommand[] currentcommands = _videoProject.SyncData.GetSyncCommands();
            //再Doのためにバックアップする
            _videoProject.SyncData.UpdateSyncCommands(true, TargetSyncCommands);
            //バックアップ情報を退避した情報に書き換える
            TargetSyncCommands = currentcommands;
        }

        /// <summary>
        /// シンクコマンド削除を取り消します
        /// </summary>
        public void Redo()
        {
            // Example: the commands are [S1, S2] before Do and [S1] after it. Undo keeps [S1] and
            // restores [S1, S2]. This call then restores [S1] and keeps [S1, S2].
            Undo();
        }
    }
}
