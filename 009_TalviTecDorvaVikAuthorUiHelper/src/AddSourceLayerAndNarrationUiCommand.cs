/*
 * Creates a new source layer with a narration on it as one step. The constructor records which
 * layer id is selected. Do saves the layer array, adds a layer with AddSourceLayer(true), and adds
 * a new NarrationData copied from the one given. Undo puts back the saved layers and the saved
 * selection, but it does not keep the after-add state, and Redo is empty, so this command does not
 * reapply an add once it has been undone.
 */
using System;
using TalviTec.DorvaVik.Author.ProjectDataManager;

//******************************
//
// ソースレイヤー&&ナレーション追加UIコマンド
//
//******************************
namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// ソースレイヤー&&ナレーション追加UIコマンドです
    /// </summary>
    [UiCommand(UiCommandType.Normal)]
    public class AddSourceLayerAndNarrationUiCommand : AbstractUndoUiCommand, IUiCommand, IUndoableUiCommand
    {
        private IVideoProject _videoProject;
        private NarrationData _narrationData;
        private int _selectedId;

        /// <summary>
        /// コンストラクタです
        /// </summary>
        /// <param name="project">プロジェクトオブジェクト</param>
        /// <param name="narrationData">ナレーションデータ</param>
        public AddSourceLayerAndNarrationUiCommand(IVideoProject project, NarrationData narrationData)
        {
            _videoProject = project;
            _narrationData = narrationData;
            // The selection is read at construction rather than in Do. Undo therefore restores the
            // selection as it was when the command was created.
            _selectedId = project.SourceLayers.SelectedId;
        }

        /// <summary>
        /// ナレーション追加を実行します
        /// </summary>
        public void Do()
        {
            // The layers must be read before AddSourceLayer runs, so that the saved array does not
            // contain the layer that this Do creates.
            this.TargetLayers = _videoProject.SourceLayers.GetSourceLayers();

            // The given NarrationData is not added itself. A new one, bound to the new layer,
            // receives copies of its fields.
            NarrationData nData = new NarrationData(_videoProject.SourceLayers.AddSourceLayer(true));
            nData.Duration = _narrationData.Duration;
            nData.NarrationText = _narrationData.NarrationText;
            nData.Kana = _narrationData.Kana;
            nData.Path = _narrationData.Path;
            nData.TalkerName = _narrationData.TalkerName;
            nData.StartTime = _narrationData.StartTime;
            nData.Speed = _narrationData.Speed;
            nData.Volume = _narrationData.Volume;
            nData.Pitch = _narrationData.Pitch;
            nData.Range = _narrationData.Range;

            _videoProject.NarrationDatas.AddNarrationData(nData);
        }

        /// <summary>
        /// ナレーション追加を取り消します
        /// </summary>
        public void Undo()
        {
            _videoProject.SourceLayers.UpdateSourceLayers(TargetLayers);

            // The selection is set after the layers are restored, which returns it to the id read
            // in the constructor.
            _videoProject.SourceLayers.SetSelectedId(_selectedId);
        }

        /// <summary>
        /// 再実行では何もしません
        /// </summary>
        public void Redo()
        {
        }
    }
}
