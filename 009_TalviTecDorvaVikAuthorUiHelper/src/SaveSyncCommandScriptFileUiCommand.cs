using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>Ui command to save the SynCommand script file</summary>
    [UiCommand(UiCommandType.NoChange)]
    public class SaveSyncCommandScriptFileUiCommand : IUiCommand
    {
        private IVideoProject _videoProject;
        private string _destFilePath;

        /// <summary>Constructor of SaveSyncCommandScriptFileUiCommand</summary>
        /// <param name="project">Video project whose sync commands are exported</param>
        /// <param name="destFilePath">Saving destination file path</param>
        public SaveSyncCommandScriptFileUiCommand(IVideoProject project, string destFilePath)
        {
            this._videoProject = project;
            this._destFilePath = destFilePath;
        }

        /// <summary>
        /// Process for saving the SyncCommand script file
        /// </summary>
        /// <exception cref="MdApplicationException">exception with the message given the SyncCommand command failed to be saved</exception>
        public void Do()
        {
            try
            {
                // Only MdApplicationException is wrapped; any other exception escapes unchanged.
                this._videoProject.SyncData.ExportSyncCommandScript(DestFilePath);
            }
            catch (MdApplicationException mdae)
            {
                throw new MdApplicationException(string.Format(UiHelperRsc.EX_SAVE_SYNC_COMMAND_SCRIPT_FILE, mdae.Message, mdae));
            }
        }

        /// <summary>Saving destination file path</summary>
        public string DestFilePath
        {
            get { return _destFilePath; }
        }
    }
}
