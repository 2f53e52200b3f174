using System.IO;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>Ui command to save the actual live project</summary>
    [UiCommand(UiCommandType.NoUndo)]
    public class SaveLiveProjectUiCommand : IUiCommand
    {
        private ILiveMgr _liveMgr;
        private VideoInfo _newSourceVideo;
        private string _originalVideoFilePath;
        private string _projectFilePath;

        /// <summary>Constructor of SaveProjectUiCommand</summary>
        /// <param name="liveMgr">LiveMgr instance to submit the saving order</param>
        /// <param name="projectFilePath">Project file path for saving if the project is important</param>
        /// <param name="newSourceVideo">Video infomation object for original video  for saving if the project is important</param>
        /// <param name="originalVideoFilePath">Original video file path for saving if the project is important and video file's path is changed</param>
        public SaveLiveProjectUiCommand(ILiveMgr liveMgr, string projectFilePath, VideoInfo newSourceVideo, string originalVideoFilePath)
        {
            this._liveMgr = liveMgr;
            this._projectFilePath = projectFilePath;
            this._newSourceVideo = newSourceVideo;
            this._originalVideoFilePath = originalVideoFilePath;
        }

        #region Save project

        /// <summary>Process for saving the project</summary>
        public void Do()
        {
            //When both the original video file path and the new source video are given.
            if (OriginalVideoFilePath != null && NewSourceVideo != null)
            {
                //Copy the video file.
                try
                {
                    // The copy overwrites an existing file at the destination, and any failure is
                    // rethrown with only its message kept.
                    File.Copy(OriginalVideoFilePath, NewSourceVideo.Path, true);
                }
                catch (System.Exception exception)
                {
                    throw new MdApplicationException(string.Format(UiHelperRsc.EX_SAVE_VIDEO_FILE, exception.Message));
                }

            }
            if (ProjectFilePath != null)
            {
                // Saving is started asynchronously, so completion and save errors are not reported
                // back through Do.
                _liveMgr.SaveLiveProjectAsync(NewSourceVideo, ProjectFilePath);
            }
            else
            {
                _liveMgr.SaveLiveProjectAsync(NewSourceVideo);
            }
        }

        /// <summary>Project file path for saving if the project is important</summary>
        public string ProjectFilePath
        {
            get { return _projectFilePath; }
        }

        /// <summary>Video infomation object for original video  for saving if the project is important</summary>
        public VideoInfo NewSourceVideo
        {
            get { return _newSourceVideo; }
        }

        /// <summary>Original video file path for saving if the project is important and video file's path is changed</summary>
        public string OriginalVideoFilePath
        {
            get { return _originalVideoFilePath; }
        }

        #endregion
    }
}
