using System;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.ProjectManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>Handles playing events between each control and the main form</summary>
    public class PlayControl : IPlayControl, IDisposable
    {
        #region Instance variables

        /// <summary>Video project instance</summary>
        private IVideoProject _project;

        /// <summary>Timed status variable</summary>
        private VideoPlayerStatus _playerStatus;

        /// <summary>Timed status variable</summary>
        private long _playerTime;

        /// <summary>Timed status variable</summary>
        private ISyncCommand[] _syncCommands;

        /// <summary>Timed status variable</summary>
        private CaptionData[] _captionTable;

        /// <summary>Timed status variable</summary>
        private ICaptureCommand[] _captureCommands;

        /// <summary>Timed status variable</summary>
        private VoiceImagePointer[] _voiceImagePointers;

        #endregion

        #region Constructor, destructor

        /// <summary>Constructor</summary>
        /// <param name="toolMgr">ToolMgr instance to inhale the project from</param>
        public PlayControl(IToolMgr toolMgr)
        {
            // When the tool's project is not a video project, the cached arrays stay null and no
            // project events are subscribed.
            if (toolMgr.Project is IVideoProject)
            {
                this._project = (IVideoProject) toolMgr.Project;
                this._playerStatus = VideoPlayerStatus.Init;
                this._playerTime = 0;
                // Sync commands are deep-cloned so that change detection compares against a
                // snapshot taken before the project mutated its own command objects.
                this.SyncCommands = GetClone(this._project.SyncData.Commands);
                this.CaptionTable = _project.CaptionDataTable.GetCaptionDataList().ToArray();
                this.CaptureCommands = _project.VoiceImageData.GetCaptureCommandList().ToArray();
                this.VoiceImagePointers = _project.VoiceImageData.GetVoiceImagePointerList().ToArray();

                //SyncCommand
                this._project.SyncCommandStateUpdated += Me_SyncCommandStateUpdated;
                // Every subscription made here must be matched by a removal in Dispose, or the
                // project keeps this instance alive and keeps raising into it.
                this._project.SyncData.SyncCommandRemoved += SyncData_SyncCommandRemoved;
                this._project.SyncData.SyncCommandCleared += SyncData_SyncCommandCleared;
                this._project.SyncData.SyncCommandOffset += SyncData_SyncCommandOffset;
                this._project.SyncData.SyncCommandScriptImported += SyncData_SyncCommandScriptImported;
                this._project.SyncData.SlideDeleted += SyncData_SlideDeleted;
                //Caption
                this._project.CaptionStateUpdated += _project_CaptionStateUpdated;
                this._project.CaptionDataTable.CaptionRemoved += CaptionDataTable_CaptionRemoved;
                this._project.CaptionDataTable.CaptionCleared += CaptionDataTable_CaptionCleared;
                //CaptureCommand
                this._project.VoiceImageData.CaptureCommandRemoved += VoiceImageData_CaptureCommandRemoved;
                this._project.VoiceImageData.CaptureCommandCleared += VoiceImageData_CaptureCommandCleared;
                this._project.CaptureCommandStateUpdated += _project_CaptureCommandStateUpdated;
            }
            else
            {
                // With a null project, every Current* getter would iterate a null array, so
                // callers must not drive time on a non-video project.
                this._project = null;
            }
        }

        #endregion

        #region Properties

        /// <summary>Sync command list</summary>
        protected ISyncCommand[] SyncCommands
        {
            get
            {
                // All cached state is guarded by locking this instance, so external code that
                // locks the same object can block these accessors.
                lock (this)
                {
                    return this._syncCommands;
                }
            }
            set
            {
                lock (this)
                {
                    this._syncCommands = value;
                }
            }
        }


        /// <summary>Caption data table</summary>
        protected CaptionData[] CaptionTable
        {
            get
            {
                lock (this)
                {
                    return this._captionTable;
                }
            }
            set
            {
                lock (this)
                {
                    this._captionTable = value;
                }
            }
        }


        /// <summary>Capture command list</summary>
        protected ICaptureCommand[] CaptureCommands
        {
            get
            {
                lock (this)
                {
                    return this._captureCommands;
                }
            }
            set
            {
                lock (this)
                {
                    this._captureCommands = value;
                }
            }
        }


        /// <summary>Voice image pointer list</summary>
        protected VoiceImagePointer[] VoiceImagePointers
        {
            get
            {
                lock (this)
                {
                    return this._voiceImagePointers;
                }
            }
            set
            {
                lock (this)
                {
                    this._voiceImagePointers = value;
                }
            }
        }


        #endregion

        #region Interface impl

        #region Timed event related processes

        #region Player status and time events

        /// <summary>Timed event: Video player status changed event generator</summary>
        public event PlayerStatusChangedEventHandler PlayerStatusChanged;

        /// <summary>Timed event: Video player time changed event generator</summary>
        public event PlayerTimeChangedEventHandler PlayerTimeChanged;

        #endregion


        /// <summary>Timed event: Video player status property</summary>
        public VideoPlayerStatus PlayerStatus
        {
            get
            {
                lock (this)
                {
                    return this._playerStatus;
                }
            }
        }


        /// <summary>Timed event: Video player time property</summary>
        public long PlayerTime
        {
            get
            {
                lock (this)
                {
                    return this._playerTime;
                }
            }
        }


        /// <summary>Timed event: Video player status setter</summary>
        /// <param name="playerStatus">Video player status</param>
        public void SetVideoPlayerStatus(VideoPlayerStatus playerStatus)
        {
            // An unchanged status raises nothing, so repeated identical updates from the player do
            // not flood subscribers.
            if (this.PlayerStatus.Equals(playerStatus)) return;

            lock (this)
            {
                this._playerStatus = playerStatus;
            }

            this.OnPlayerStatusChanged(new PlayerStatusEventArgs(playerStatus));
        }


        /// <summary>Timed event: Video player time setter</summary>
        /// <param name="playerTime">Information of player time</param>
        public void SetVideoPlayerTime(long playerTime)
        {
            // An unchanged time returns early, so no current-item events fire and the Current*
            // lookups are not evaluated twice for nothing.
            if (this.PlayerTime == playerTime) return;
            // The current items must be captured before the time is stored, because every Current*
            // getter reads PlayerTime.
            ISyncCommand oldCurrentSyncCommand = this.CurrentSyncCommand;
            ISyncCommand oldCurrentExecutableSyncCommand = this.CurrentExecutableSyncCommand;
            CaptionData oldCurrentCaption = this.CurrentCaption;
            ICaptureCommand oldCurrentCaptureCommand = this.CurrentCaptureCommand;
            VoiceImagePointer oldCurrentVoiceImagePointer = this.CurrentVoiceImagePointer;

            lock (this)
            {
                this._playerTime = playerTime;
            }

            // The time event fires before any current-item event, so handlers can rely on
            // PlayerTime already holding the new value.
            this.OnPlayerTimeChanged(new PlayerTimeEventArgs(playerTime));
            ISyncCommand newCurrentSyncCommand = this.CurrentSyncCommand;
            ISyncCommand newCurrentExecutableSyncCommand = this.CurrentExecutableSyncCommand;
            CaptionData newCurrentCaption = this.CurrentCaption;
            ICaptureCommand newCurrentCaptureCommand = this.CurrentCaptureCommand;
            VoiceImagePointer newCurrentVoiceImagePointer = this.CurrentVoiceImagePointer;
            // Each item kind is compared and raised independently, in a fixed order of sync,
            // executable sync, caption, capture and pointer.
            ExecuteCurrentSyncCommandChanged(oldCurrentSyncCommand, newCurrentSyncCommand);
            ExecuteCurrentExecutableSyncCommandChanged(oldCurrentExecutableSyncCommand, newCurrentExecutableSyncCommand);
            ExecuteCurrentCaptionChanged(oldCurrentCaption, newCurrentCaption);
            ExecuteCurrentCaptureCommandChanged(oldCurrentCaptureCommand, newCurrentCaptureCommand);
            ExecuteCurrentVoiceImagePointerChanged(oldCurrentVoiceImagePointer, newCurrentVoiceImagePointer);
        }


        /// <summary>Timed event: Current SyncCommand status changed event generator</summary>
        public event CurrentSyncCommandChangedEventHandler CurrentSyncCommandChanged;

        /// <summary>Timed event: Current ExecutableSyncCommand status changed event generator</summary>
        public event CurrentSyncCommandChangedEventHandler CurrentExecutableSyncCommandChanged;


        /// <summary>Current syncCommand retrieval</summary>
        public ISyncCommand CurrentSyncCommand
        {
            get
            {
                ISyncCommand currentCommand = null;
                // The last match wins, so with commands ordered by position this yields the latest
                // one at or before the player time; an empty array yields null.
                foreach (ISyncCommand syncCommand in this.SyncCommands)
                {
                    if (IsCurrentSmallSyncCommand(syncCommand))
                    {
                        currentCommand = syncCommand;
                    }
                }
                return currentCommand;
            }
        }


        /// <summary>Current ExecutableSyncCommand retrieval</summary>
        public ISyncCommand CurrentExecutableSyncCommand
        {
            get
            {
                ISyncCommand currentCommand = null;
                foreach (ISyncCommand syncCommand in this.SyncCommands)
                {
                    // Invalid commands are skipped, so this can point at an earlier command than
                    // CurrentSyncCommand does.
                    if (syncCommand.IsValid && IsCurrentSmallSyncCommand(syncCommand))
                    {
                        currentCommand = syncCommand;
                    }
                }
                return currentCommand;
            }
        }


        /// <summary>Timed event: Current Caption status changed event generator</summary>
        public event CurrentCaptionChangedEventHandler CurrentCaptionChanged;

        /// <summary>Current caption data retrieval</summary>
        public CaptionData CurrentCaption
        {
            get
            {
                CaptionData captionData = null;
                // Both caption bounds are inclusive, so at time 10 a caption spanning 5 to 10 is
                // still current; if captions overlap, the later one in the table wins.
                foreach (CaptionData caption in this.CaptionTable)
                {
                    if (IsCurrentSmallCaptionData(caption))
                    {
                        captionData = caption;
                    }
                }
                return captionData;
            }
        }


        /// <summary>Timed event: Current CaptureCommand status changed event generator</summary>
        public event CurrentCaptureCommandChangedEventHandler CurrentCaptureCommandChanged;

        /// <summary>Current capture command retrieval</summary>
        public ICaptureCommand CurrentCaptureCommand
        {
            get
            {
                ICaptureCommand captureCommand = null;
                foreach (ICaptureCommand syncCommand in this.CaptureCommands)
                {
                    if (IsCurrentSmallCaptureCommand(syncCommand))
                    {
                        captureCommand = syncCommand;
                    }
                }
                return captureCommand;
            }
        }


        /// <summary>Timed event: Current VoiceImagePointer status changed event generator</summary>
        public event CurrentVoiceImagePointerChangedEventHandler CurrentVoiceImagePointerChanged;

        /// <summary>Current voiceImagePointer retrieval</summary>
        public VoiceImagePointer CurrentVoiceImagePointer
        {
            get
            {
                VoiceImagePointer currentVoiceImagePointer = null;
                foreach (VoiceImagePointer syncCommand in this.VoiceImagePointers)
                {
                    if (IsCurrentSmallVoiceImagePointer(syncCommand))
                    {
                        currentVoiceImagePointer = syncCommand;
                    }
                }
                return currentVoiceImagePointer;
            }
        }


        /// <summary>Video position small environment inspection with sync command</summary>
        /// <param name="syncCommand">Sync command to examine if small or not</param>
        /// <returns>Whether video pointer was smaller than current sync time or not</returns>
        private bool IsCurrentSmallSyncCommand(ISyncCommand syncCommand)
        {
            // A command at exactly the player time counts as reached, so seeking onto position 500
            // selects the command at 500.
            if (this.PlayerTime >= syncCommand.Position)
            {
                return true;
            }
            return false;
        }


        /// <summary>Video position small environment inspection with caption data</summary>
        /// <param name="captionData">Caption Data to examine if small or not</param>
        /// <returns>Whether video pointer was between the caption's start time and the end time</returns>
        private bool IsCurrentSmallCaptionData(CaptionData captionData)
        {
            if ((captionData.StartTime <= this.PlayerTime) && (this.PlayerTime <= captionData.EndTime))
            {
                return true;
            }
            return false;
        }


        /// <summary>Video position small environment inspection with CaptureCommand</summary>
        /// <param name="captureCommand">CaptureCommand to examine if small or not</param>
        /// <returns>Whether CaptureCommand's start position was not after the video pointer</returns>
        private bool IsCurrentSmallCaptureCommand(ICaptureCommand captureCommand)
        {
            if (captureCommand.StartPosition <= this.PlayerTime)
            {
                return true;
            }
            return false;
        }


        /// <summary>Video position small environment inspection with VoiceImagePointer</summary>
        /// <param name="voiceImagePointer">VoiceImagePointer to examine if small or not</param>
        /// <returns>Whether video pointer was smaller than current sync time or not</returns>
        private bool IsCurrentSmallVoiceImagePointer(VoiceImagePointer voiceImagePointer)
        {
            if (voiceImagePointer.Time <= this.PlayerTime)
            {
                return true;
            }
            return false;
        }

        #endregion

        #region Disposing against occurring events

        /// <summary>Occurring event disposal</summary>
        public void Dispose()
        {
            // Only a project that was subscribed in the constructor is unsubscribed; calling
            // Dispose twice is harmless because removing an absent handler does nothing.
            if (this._project != null)
            {
                //SyncCommand
                this._project.SyncCommandStateUpdated -= Me_SyncCommandStateUpdated;
                this._project.SyncData.SyncCommandRemoved -= SyncData_SyncCommandRemoved;
                this._project.SyncData.SyncCommandCleared -= SyncData_SyncCommandCleared;
                this._project.SyncData.SyncCommandOffset -= SyncData_SyncCommandOffset;
                this._project.SyncData.SyncCommandScriptImported -= SyncData_SyncCommandScriptImported;
                this._project.SyncData.SlideDeleted -= SyncData_SlideDeleted;
                //Caption
                this._project.CaptionStateUpdated -= _project_CaptionStateUpdated;
                this._project.CaptionDataTable.CaptionRemoved -= CaptionDataTable_CaptionRemoved;
                this._project.CaptionDataTable.CaptionCleared -= CaptionDataTable_CaptionCleared;
                //CaptureCommand
                this._project.VoiceImageData.CaptureCommandRemoved -= VoiceImageData_CaptureCommandRemoved;
                this._project.VoiceImageData.CaptureCommandCleared -= VoiceImageData_CaptureCommandCleared;
                this._project.CaptureCommandStateUpdated -= _project_CaptureCommandStateUpdated;
            }
        }

        #endregion

        #region Event wrapper

        #region Player status and time event wrappers

        /// <summary>Event wrapper for timed playerStatus change</summary>
        /// <param name="e">Event argument</param>
        protected virtual void OnPlayerStatusChanged(PlayerStatusEventArgs e)
        {
            // The null check and the call read the event field twice, so a handler removed on
            // another thread in between can cause a null call.
            if (this.PlayerStatusChanged != null)
            {
                this.PlayerStatusChanged(this, e);
            }
        }


        /// <summary>Event wrapper for timed playerTime change</summary>
        /// <param name="e">Event argument</param>
        protected virtual void OnPlayerTimeChanged(PlayerTimeEventArgs e)
        {
            if (this.PlayerTimeChanged != null)
            {
                this.PlayerTimeChanged(this, e);
            }
        }


        #endregion


        /// <summary>Event wrapper for timed current sync command change</summary>
        /// <param name="e">Event argument</param>
        protected virtual void OnCurrentSyncCommandChanged(CurrentSyncCommandEventArgs e)
        {
            if (this.CurrentSyncCommandChanged != null)
            {
                this.CurrentSyncCommandChanged(this, e);
            }
        }


        /// <summary>Event wrapper for timed current executable sync command change</summary>
        /// <param name="e">Event argument</param>
        protected virtual void OnCurrentExecutableSyncCommandChanged(CurrentSyncCommandEventArgs e)
        {
            if (this.CurrentExecutableSyncCommandChanged != null)
            {
                this.CurrentExecutableSyncCommandChanged(this, e);
            }
        }


        /// <summary>Event wrapper for timed current caption change</summary>
        /// <param name="e">Event argument</param>
        protected virtual void OnCurrentCaptionChanged(CurrentCaptionEventArgs e)
        {
            if (this.CurrentCaptionChanged != null)
            {
                this.CurrentCaptionChanged(this, e);
            }
        }


        /// <summary>Event wrapper for timed current capture command change</summary>
        /// <param name="e">Event argument</param>
        protected virtual void OnCurrentCaptureCommandChanged(CurrentCaptureCommandEventArgs e)
        {
            if (this.CurrentCaptureCommandChanged != null)
            {
                this.CurrentCaptureCommandChanged(this, e);
            }
        }


        /// <summary>Event wrapper for timed current voice image pointer change</summary>
        /// <param name="e">Event argument</param>
        protected virtual void OnCurrentVoiceImagePointerChanged(CurrentVoiceImagePointerEventArgs e)
        {
            if (this.CurrentVoiceImagePointerChanged != null)
            {
                this.CurrentVoiceImagePointerChanged(this, e);
            }
        }


        /// <summary>Event wrapper for sync command state update</summary>
        /// <param name="sender">Event send source</param>
        /// <param name="e">Event arguments</param>
        protected void Me_SyncCommandStateUpdated(object sender, SyncCommandsUpdatedEventArgs e)
        {
            SyncCommandEvent();
        }


        /// <summary>Event wrapper for sync command state update</summary>
        /// <param name="sender">Event send source</param>
        /// <param name="e">Event arguments</param>
        protected void SyncData_SyncCommandRemoved(object sender, SyncCommandUpdatedEventArgs e)
        {
            SyncCommandEvent();
        }


        /// <summary>Event wrapper for sync command state update</summary>
        /// <param name="sender">Event send source</param>
        /// <param name="e">Event arguments</param>
        protected void SyncData_SyncCommandCleared(object sender, EventArgs e)
        {
            SyncCommandEvent();
        }


        /// <summary>Event wrapper for syncCommand offset update</summary>
        /// <param name="sender">Event send source</param>
        /// <param name="e">Event arguments</param>
        protected void SyncData_SyncCommandOffset(object sender, EventArgs e)
        {
            SyncCommandEvent();
        }


        /// <summary>Event wrapper for sync command state update</summary>
        /// <param name="sender">Event send source</param>
        /// <param name="e">Event arguments</param>
        protected void SyncData_SyncCommandScriptImported(object sender, ScriptImportedEventArgs e)
        {
            SyncCommandEvent();
        }


        /// <summary>Event wrapper for slide (thumbnail) command state update</summary>
        /// <param name="sender">Event send source</param>
        /// <param name="e">Event arguments</param>
        protected void SyncData_SlideDeleted(object sender, EventArgs e)
        {
            SyncCommandEvent();
        }


        /// <summary>Event wrapper for sync command state update</summary>
        private void SyncCommandEvent()
        {
            // The old current commands are taken from the previous clone, before the refresh, so
            // the comparison sees the state that existed before the edit.
            ISyncCommand oldCurrentSyncCommand = this.CurrentSyncCommand;
            ISyncCommand oldCurrentExecutableSyncCommand = this.CurrentExecutableSyncCommand;
            this.SyncCommands = GetClone(this._project.SyncData.Commands);
            ISyncCommand newCurrentSyncCommand = this.CurrentSyncCommand;
            ISyncCommand newCurrentExecutableSyncCommand = this.CurrentExecutableSyncCommand;
            ExecuteCurrentSyncCommandChanged(oldCurrentSyncCommand, newCurrentSyncCommand);
            ExecuteCurrentExecutableSyncCommandChanged(oldCurrentExecutableSyncCommand, newCurrentExecutableSyncCommand);
        }


        /// <summary>Process with a break off between current and new sync command</summary>
        /// <param name="oldCurrentSyncCommand">Former current sync command</param>
        /// <param name="newCurrentSyncCommand">Current sync command after modification</param>
        private void ExecuteCurrentSyncCommandChanged(ISyncCommand oldCurrentSyncCommand, ISyncCommand newCurrentSyncCommand)
        {
            // The event fires when one side is null and the other is not, or when the command ids
            // differ; a null-to-null change raises nothing.
            if (oldCurrentSyncCommand == null && newCurrentSyncCommand == null)
            {
                return;
            }
            else if (oldCurrentSyncCommand != null && newCurrentSyncCommand != null)
            {
                // Commands are compared by CommandId, not by reference, because every refresh
                // replaces them with new clones.
                if (oldCurrentSyncCommand.CommandId != newCurrentSyncCommand.CommandId)
                {
                    OnCurrentSyncCommandChanged(new CurrentSyncCommandEventArgs(newCurrentSyncCommand));
                }
            }
            else
            {
                OnCurrentSyncCommandChanged(new CurrentSyncCommandEventArgs(newCurrentSyncCommand));
            }
        }


        /// <summary>Process with a break off between current and new executable sync command</summary>
        /// <param name="oldCurrentExecutableSyncCommand">Former current executable sync command</param>
        /// <param name="newCurrentExecutableSyncCommand">Current executable sync command after modification</param>
        private void ExecuteCurrentExecutableSyncCommandChanged(ISyncCommand oldCurrentExecutableSyncCommand, ISyncCommand newCurrentExecutableSyncCommand)
        {
            if (oldCurrentExecutableSyncCommand == null && newCurrentExecutableSyncCommand == null)
            {
                return;
            }
            else if (oldCurrentExecutableSyncCommand != null && newCurrentExecutableSyncCommand != null)
            {
                if (oldCurrentExecutableSyncCommand.CommandId != newCurrentExecutableSyncCommand.CommandId)
                {
                    OnCurrentExecutableSyncCommandChanged(new CurrentSyncCommandEventArgs(newCurrentExecutableSyncCommand));
                }
            }
            else
            {
                OnCurrentExecutableSyncCommandChanged(new CurrentSyncCommandEventArgs(newCurrentExecutableSyncCommand));
            }
        }


        /// <summary>Sync command list duplication</summary>
        /// <param name="commands">Application data's sync command list</param>
        /// <returns>Cloned sync command list</returns>
        private ISyncCommand[] GetClone(ISyncCommand[] commands)
        {
            ISyncCommand[] clonedCommands = new ISyncCommand[commands.Length];
            for (int index = 0; index < clonedCommands.Length; index++)
            {
                // Every element must implement ICloneable, otherwise the cast throws
                // InvalidCastException.
                clonedCommands[index] = (ISyncCommand) ((ICloneable) commands[index]).Clone();
            }
            return clonedCommands;
        }


        #endregion

        #region Event wrapper about Caption

        /// <summary>Event wrapper for caption data state update</summary>
        /// <param name="sender">Event send source</param>
        /// <param name="e">Event arguments</param>
        protected void _project_CaptionStateUpdated(object sender, CaptionDatasUpdatedEventArgs e)
        {
            CaptionEvent();
        }


        /// <summary>Event wrapper for caption data state update</summary>
        /// <param name="sender">Event send source</param>
        /// <param name="e">Event arguments</param>
        protected void CaptionDataTable_CaptionRemoved(object sender, CaptionDataDeletedEventArgs e)
        {
            CaptionEvent();
        }


        /// <summary>Event wrapper for caption data state update</summary>
        /// <param name="sender">Event send source</param>
        /// <param name="e">Event arguments</param>
        protected void CaptionDataTable_CaptionCleared(object sender, EventArgs e)
        {
            CaptionEvent();
        }


        /// <summary>Event wrapper for caption data state update</summary>
        private void CaptionEvent()
        {
            CaptionData oldCaptionData = this.CurrentCaption;
            this.CaptionTable = _project.CaptionDataTable.GetCaptionDataList().ToArray();
            CaptionData newCaptionData = this.CurrentCaption;
            ExecuteCurrentCaptionChanged(oldCaptionData, newCaptionData);
        }


        /// <summary>Process with a break off between current and new caption</summary>
        /// <param name="oldCurrentCaption">Former current caption</param>
        /// <param name="newCurrentCaption">Current caption after modification</param>
        private void ExecuteCurrentCaptionChanged(CaptionData oldCurrentCaption, CaptionData newCurrentCaption)
        {
            if (oldCurrentCaption == null && newCurrentCaption == null)
            {
                return;
            }
            else if (oldCurrentCaption != null && newCurrentCaption != null)
            {
                // A caption whose text was edited under the same id still raises the event, so the
                // displayed text follows the edit.
                if (oldCurrentCaption.CaptionId != newCurrentCaption.CaptionId
                    || (oldCurrentCaption.CaptionId == newCurrentCaption.CaptionId 
                        && oldCurrentCaption.Caption !=newCurrentCaption.Caption))
                {
                    OnCurrentCaptionChanged(new CurrentCaptionEventArgs(newCurrentCaption));
                }
            }
            else
            {
                OnCurrentCaptionChanged(new CurrentCaptionEventArgs(newCurrentCaption));
            }
        }


        #endregion

        #region Event wrapper about CaptureCommand

        /// <summary>Event wrapper for capture command clearing</summary>
        /// <param name="sender">Event send source</param>
        /// <param name="e">Event arguments</param>
        private void VoiceImageData_CaptureCommandCleared(object sender, EventArgs e)
        {
            // Removal and clearing refresh the cached arrays and raise current-item events, but
            // do not reset durations as a state update does.
            CaptureCommandEvent();
        }

        /// <summary>Event wrapper for capture command removal</summary>
        /// <param name="sender">Event send source</param>
        /// <param name="e">Event arguments</param>
        private void VoiceImageData_CaptureCommandRemoved(object sender, EventArgs e)
        {
            CaptureCommandEvent();
        }


        /// <summary>Event wrapper for CaptureCommand state update</summary>
        /// <param name="sender">Event send source</param>
        /// <param name="e">Event arguments</param>
        private void _project_CaptureCommandStateUpdated(object sender, CaptureCommandsUpdatedEventArgs e)
        {
            ICaptureCommand oldCurrentCaptureCommand = this.CurrentCaptureCommand;
            VoiceImagePointer oldCurrentVoiceImagePointer = this.CurrentVoiceImagePointer;
            // Durations are reset from the total source-layer duration before the lists are
            // re-read, so the cached commands reflect the new durations.
            this._project.VoiceImageData.ResetCaptureCommandDuration(this._project.SourceLayers.GetAllDuration());
            this.CaptureCommands = _project.VoiceImageData.GetCaptureCommandList().ToArray();
            this.VoiceImagePointers = _project.VoiceImageData.GetVoiceImagePointerList().ToArray();
            ICaptureCommand newCurrentCaptureCommand = this.CurrentCaptureCommand;
            VoiceImagePointer newCurrentVoiceImagePointer = this.CurrentVoiceImagePointer;
            ExecuteCurrentCaptureCommandChanged(oldCurrentCaptureCommand, newCurrentCaptureCommand);
            ExecuteCurrentVoiceImagePointerChanged(oldCurrentVoiceImagePointer, newCurrentVoiceImagePointer);
        }


        /// <summary>Event wrapper for capture command state update</summary>
        private void CaptureCommandEvent()
        {
            ICaptureCommand oldCurrentCaptureCommand = this.CurrentCaptureCommand;
            VoiceImagePointer oldCurrentVoiceImagePointer = this.CurrentVoiceImagePointer;
            this.CaptureCommands = _project.VoiceImageData.GetCaptureCommandList().ToArray();
            this.VoiceImagePointers = _project.VoiceImageData.GetVoiceImagePointerList().ToArray();
            ICaptureCommand newCurrentCaptureCommand = this.CurrentCaptureCommand;
            VoiceImagePointer newCurrentVoiceImagePointer = this.CurrentVoiceImagePointer;
            ExecuteCurrentCaptureCommandChanged(oldCurrentCaptureCommand, newCurrentCaptureCommand);
            ExecuteCurrentVoiceImagePointerChanged(oldCurrentVoiceImagePointer, newCurrentVoiceImagePointer);
        }


        /// <summary>Process with a break off between current and new CaptureCommand</summary>
        /// <param name="oldCurrentCaptureCommand">Former current CaptureCommand</param>
        /// <param name="newCurrentCaptureCommand">Current CaptureCommand after modification</param>
        private void ExecuteCurrentCaptureCommandChanged(ICaptureCommand oldCurrentCaptureCommand, ICaptureCommand newCurrentCaptureCommand)
        {
            if (oldCurrentCaptureCommand == null && newCurrentCaptureCommand == null)
            {
                return;
            }
            else if (oldCurrentCaptureCommand != null && newCurrentCaptureCommand != null)
            {
                if (oldCurrentCaptureCommand.CommandId != newCurrentCaptureCommand.CommandId)
                {
                    OnCurrentCaptureCommandChanged(new CurrentCaptureCommandEventArgs(newCurrentCaptureCommand));
                }
            }
            else
            {
                OnCurrentCaptureCommandChanged(new CurrentCaptureCommandEventArgs(newCurrentCaptureCommand));
            }
        }


        /// <summary>Process with a break off between current and new VoiceImagePointer</summary>
        /// <param name="oldCurrentVoiceImagePointer">Former current VoiceImagePointer</param>
        /// <param name="newCurrentVoiceImagePointer">Current VoiceImagePointer after modification</param>
        private void ExecuteCurrentVoiceImagePointerChanged(VoiceImagePointer oldCurrentVoiceImagePointer, VoiceImagePointer newCurrentVoiceImagePointer)
        {
            if (oldCurrentVoiceImagePointer == null && newCurrentVoiceImagePointer == null)
            {
                return;
            }
            else if (oldCurrentVoiceImagePointer != null && newCurrentVoiceImagePointer != null)
            {
                // A change of pointer is detected by PointerId, not by reference, because the list
                // is re-read from the project.
                if (oldCurrentVoiceImagePointer.PointerId != newCurrentVoiceImagePointer.PointerId)
                {
                    OnCurrentVoiceImagePointerChanged(new CurrentVoiceImagePointerEventArgs(newCurrentVoiceImagePointer));
                }
            }
            else
            {
                OnCurrentVoiceImagePointerChanged(new CurrentVoiceImagePointerEventArgs(newCurrentVoiceImagePointer));
            }
        }


        #endregion

        #endregion
    }
}
