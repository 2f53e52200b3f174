using System;
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>Current caption event argument class</summary>
    public class CurrentCaptionEventArgs : EventArgs
    {
        #region Instance variables
        
        /// <summary>Instance variable for the current caption data</summary>
        private CaptionData _captionData;
        
        #endregion

        #region Constructor, destructor
        
        /// <summary>Constructor</summary>
        /// <param name="captionData">Caption Data after current time has elapsed</param>
        public CurrentCaptionEventArgs(CaptionData captionData)
        {
            // The value may be null when the playhead leaves every caption; subscribers must
            // handle a null current caption.
            this._captionData = captionData;
        }

        #endregion

        #region Properties
        
        /// <summary>Current caption data retrieval</summary>
        public CaptionData CurrentCaptionCommand
        {
            get
            {
                return this._captionData;
            }
        }

        #endregion
    }
}
