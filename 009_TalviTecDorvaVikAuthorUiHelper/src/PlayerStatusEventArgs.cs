using System;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>Player status event argument class</summary>
    public class PlayerStatusEventArgs : EventArgs
    {
        #region Instance variables
        
        /// <summary>Instance variable for the player status</summary>
        private VideoPlayerStatus _playerStatus;
        
        #endregion

        #region Constructor, destructor
        
        /// <summary>Constructor</summary>
        /// <param name="playerStatus">Video player status</param>
        public PlayerStatusEventArgs(VideoPlayerStatus playerStatus)
        {
            // This is raised only when the status actually changes, never for a repeated identical
            // status.
            this._playerStatus = playerStatus;
        }

        #endregion

        #region Properties
        
        /// <summary>Player status retrieval</summary>
        public VideoPlayerStatus PlayerStatus
        {
            get
            {
                return this._playerStatus;
            }
        }

        #endregion
    }
}
