using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>Undoable UiCommand class to change id for source layer pointer (modified edit history by undo and redo)</summary>
    [UiCommand(UiCommandType.Normal)]
    public class SelectSourceLayerUiCommand : IUiCommand, IUndoableUiCommand
    {
        private IVideoProject _videoProject; //Project instance
        private int _layerId; //Changed source layer id
        private int _targetId; //Source layer id before change

        /// <summary>Constructor</summary>
        /// <param name="project">Project handle</param>
        /// <param name="layerId">Changed source layer id</param>
        public SelectSourceLayerUiCommand(IVideoProject project, int layerId)
        {
            this._videoProject = project;
            this._layerId = layerId;
        }

        /// <summary>Process of command execution</summary>
        public void Do()
        {
            // The previous selection is recorded on each Do, so Undo restores whatever was
            // selected right before this command ran.
            this._targetId = _videoProject.SourceLayers.SelectedId;
            _videoProject.SourceLayers.SetSelectedId(this._layerId);
        }

        /// <summary>Process of undoCommand execution</summary>
        public void Undo()
        {
            // Calling Undo before Do selects layer id 0, because the previous id has not been
            // recorded yet.
            _videoProject.SourceLayers.SetSelectedId(this._targetId);
        }

        /// <summary>Process of redoCommand execution</summary>
        public void Redo()
        {
            _videoProject.SourceLayers.SetSelectedId(this._layerId);
        }
    }
}
