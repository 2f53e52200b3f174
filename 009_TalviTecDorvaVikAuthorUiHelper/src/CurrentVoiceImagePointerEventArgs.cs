using System;
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>Current voice image pointer event argument class</summary>
    public class CurrentVoiceImagePointerEventArgs : EventArgs
    {
        #region Instance variables
        
        /// <summary>Instance variable for the current voice image pointer</summary>
        private VoiceImagePointer _voiceImagePointer;
        
        #endregion

        #region Constructor, destructor
        
        /// <summary>Constructor</summary>
        /// <param name="voiceImagePointer">VoiceImagePointer after current time has elapsed</param>
        public CurrentVoiceImagePointerEventArgs(VoiceImagePointer voiceImagePointer)
        {
            // The value is null when no pointer has a time at or before the player time, so
            // subscribers must handle that case.
            this._voiceImagePointer = voiceImagePointer;
        }

        #endregion

        #region Properties
        
        /// <summary>Current voice image pointer retrieval</summary>
        public VoiceImagePointer VoiceImagePointer
        {
            get
            {
                return this._voiceImagePointer;
            }
        }

        #endregion
    }
}
