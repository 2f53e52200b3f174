/*
 * Adds one sync command to the project's sync data as an undoable step. Do saves the sync command
 * array before the add. Undo trades that array with the live one through UpdateSyncCommands. Redo
 * calls Undo again, so each call swaps the before and after states.
 */
using TalviTec.DorvaVik.Author.ProjectDataManager;

//******************************
//
// シンクコマンド追加UIコマンド
//
//******************************
namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// シンクコマンド同時追加UIコマンドです
    /// </summary>
    [UiCommand(UiCommandType.Normal)]
    public class AddSyncCommandUiCommand : AbstractUndoUiCommand, IUiCommand, IUndoableUiCommand
    {
        private IVideoProject _videoProject;
        private ISyncCommand _syncCommand;

        /// <summary>
        /// コンストラクタです
        /// </summary>
        /// <param name="project">プロジェクトオブジェクト</param>
        /// <param name="syncCommand">シンクコマンドデータ</param>
        public AddSyncCommandUiCommand(IVideoProject project, ISyncCommand syncCommand)
        {
            _videoProject = project;
            _syncCommand = syncCommand;
        }

        /// <summary>
        /// シンクコマンド追加を実行します
        /// </summary>
        public void Do()
        {
            // The snapshot must be read before AddSyncCommand runs, so that Undo can bring back
            // the array without the new command.
            this.TargetSyncCommands = _videoProject.SyncData.GetSyncCommands();
            //プロジェクトに追加する
            _videoProject.SyncData.AddSyncCommand(_syncCommand);
        }

        /// <summary>
        /// シンクコマンド追加を取り消します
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
        /// シンクコマンド追加を取り消します
        /// </summary>
        public void Redo()
        {
            // Example: the commands are [S1] before Do and [S1, S2] after it. Undo keeps [S1, S2]
            // and restores [S1]. This call then restores [S1, S2] and keeps [S1].
            Undo();
        }
    }
}
