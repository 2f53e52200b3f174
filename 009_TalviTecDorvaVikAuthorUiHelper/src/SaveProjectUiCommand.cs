using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.ProjectManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>Ui command to save the actual opened project</summary>
    [UiCommand(UiCommandType.NoUndo)]
    public class SaveProjectUiCommand : IUiCommand
    {
        private IToolMgr _toolMgr;
        private bool _isOverWrite;
        private string _projectFilePath;

        /// <summary>Constructor of SaveProjectUiCommand</summary>
        /// <param name="toolMgr">ToolMgr instance to submit the saving order</param>
        public SaveProjectUiCommand(IToolMgr toolMgr)
        {
            this._toolMgr = toolMgr;
            // Without a path, the project is saved over its current file.
            this._isOverWrite = true;
        }

        /// <summary>Constructor of SaveProjectUiCommand</summary>
        /// <param name="toolMgr">ToolMgr instance to submit the saving order</param>
        /// <param name="projectFilePath">Project file path for saving</param>
        public SaveProjectUiCommand(IToolMgr toolMgr, string projectFilePath)
        {
            this._toolMgr = toolMgr;
            this._isOverWrite = false;
            this._projectFilePath = projectFilePath;
        }

        /// <summary>Process for saving the project</summary>
        public void Do()
        {
            // The chosen constructor fixes the mode; the path is only used when overwriting is
            // off.
            if (_isOverWrite)
            {
                _toolMgr.SaveProjectAsync();
            }
            else
            {
                _toolMgr.SaveProjectAsync(ProjectFilePath);
            }
        }

        /// <summary>Project file path for saving</summary>
        public string ProjectFilePath
        {
            get { return _projectFilePath; }
        }
    }
}
