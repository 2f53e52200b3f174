using System;
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>Current capture command event argument class</summary>
    public class CurrentCaptureCommandEventArgs : EventArgs
    {
        #region Instance variables
        
        /// <summary>Instance variable for the current capture command</summary>
        private ICaptureCommand _captureCommand;
        
        #endregion

        #region Constructor, destructor
        
        /// <summary>Constructor</summary>
        /// <param name="captureCommand">CaptureCommand after current time has elapsed</param>
        public CurrentCaptureCommandEventArgs(ICaptureCommand captureCommand)
        {
            // The value is null when the playhead is before every capture command, for example
            // after a seek back to zero.
            this._captureCommand = captureCommand;
        }

        #endregion

        #region Properties
        
        /// <summary>Current capture command retrieval</summary>
        public ICaptureCommand CurrentCaptureCommand
        {
            get
            {
                return this._captureCommand;
            }
        }

        #endregion
    }
}
