using System;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>Player time event argument class</summary>
    public class PlayerTimeEventArgs : EventArgs
    {
        #region Instance variables
        
        /// <summary>Instance variable for the player time</summary>
        private long _playerTime;
        
        #endregion

        #region Constructor, destructor
        
        /// <summary>Constructor</summary>
        /// <param name="playerTime">Current video player time</param>
        public PlayerTimeEventArgs(long playerTime)
        {
            // This is raised only when the time differs from the previous value, before any
            // current-item change events.
            this._playerTime = playerTime;
        }

        #endregion

        #region Properties
        
        /// <summary>Player time retrieval</summary>
        public long PlayerTime
        {
            get
            {
                return this._playerTime;
            }
        }

        #endregion
    }
}
