/*
 * Adds one narration through NarrationDatas.AddNarrationData as an undoable step. Do saves the
 * source layer array first, and Undo trades that array with the current one through
 * UpdateSourceLayers. No narration list is saved, so undoing acts only on layer state. Redo
 * repeats the swap.
 */
using TalviTec.DorvaVik.Author.ProjectDataManager;

//******************************
//
// ナレーション追加UIコマンド
//
//******************************
namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// ナレーション追加UIコマンドです
    /// </summary>
    [UiCommand(UiCommandType.Normal)]
    public class AddNarrationUiCommand : AbstractUndoUiCommand, IUiCommand, IUndoableUiCommand
    {
        private IVideoProject _videoProject;
        private NarrationData _narrationData;

        /// <summary>
        /// コンストラクタです
        /// </summary>
        /// <param name="project">プロジェクトオブジェクト</param>
        /// <param name="narrationData">ナレーションデータ</param>
        public AddNarrationUiCommand(IVideoProject project, NarrationData narrationData)
        {
            _videoProject = project;
            _narrationData = narrationData;
        }

        /// <summary>
        /// ナレーション追加を実行します
        /// </summary>
        public void Do()
        {
            // The layers must be read before AddNarrationData runs, so that the saved array is the
            // state before the add.
            this.TargetLayers = _videoProject.SourceLayers.GetSourceLayers();
            _videoProject.NarrationDatas.AddNarrationData(_narrationData);
        }

        /// <summary>
        /// ナレーション追加を取り消します
        /// </summary>
        public void Undo()
        {
            //コマンドバックアップ前のコマンドリストを取得する
            SourceLayerData[] layers = _videoProject.SourceLayers.GetSourceLayers();
            //再Doのためにバックアップする
            _videoProject.SourceLayers.UpdateSourceLayers(TargetLayers);
            //バックアップ情報を退避した情報に書き換える
            TargetLayers = layers;
        }

        /// <summary>
        /// ナレーションの追加を取り消します
        /// </summary>
        public void Redo()
        {
            // Example: the layers are L0 before Do and L1 after it. Undo keeps L1 and restores L0.
            // This call then restores L1 and keeps L0.
            Undo();
        }
    }
}
