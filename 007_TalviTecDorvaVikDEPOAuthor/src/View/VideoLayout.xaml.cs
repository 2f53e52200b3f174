/*
 * Window content for the video layout. It keeps the project, command processor and play control
 * passed in at construction. It forwards three notifications (application mode, selected item and
 * status text) to the subscribers of the matching events. Disposal drops those references, and
 * finishing a drag of the timeline splitter stores the timeline height in the user settings.
 */
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using TalviTec.DorvaVik.DEPOAuthor.Properties;
using System;
using System.Windows.Controls;
using log4net;
using System.Reflection;
using TalviTec.DorvaVik.DEPOAuthor.Model;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    public partial class VideoLayout:IAuthorWindow, IDisposable
    {
        /// <summary>
        /// Signatures for the three forwarding events below; each one carries just the value passed
        /// to its matching Set method.
        /// </summary>
        public delegate void ApplicationModeChangedEventHandler(ApplicationMode mode);

        public delegate void SetSelectedItemChangedEventHandler(Object selectedItem);

        public delegate void SetStatusChangedEventHandler(string status);

        /// <summary>
        /// One logger for the class, named after the declaring type.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private IUiCommandProcessor _commandProcessor;

        private IPlayControl _playControl;

        private IVideoProject _project;

        /// <summary>
        /// Runs only if Dispose was never called. Dispose(false) then releases nothing, since only
        /// the disposing branch clears fields.
        /// </summary>
        ~VideoLayout()
        {
            Logger.Debug("~VideoLayout()");
            Dispose(false);
        }

        public void Dispose()
        {
            Logger.Debug("VideoLayout.Dispose()");
            Dispose(true);
            // Keeps the finalizer from running again after an explicit dispose.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _project = null;
                _commandProcessor = null;
                _playControl = null;
            }
        }

        public VideoLayout(
            IVideoProject project,
            IUiCommandProcessor commandProcessor,
            IPlayControl playControl)
        {
            
            InitializeComponent();

            _project = project;
            _commandProcessor = commandProcessor;
            _playControl = playControl;
        }

        public event ApplicationModeChangedEventHandler ApplicationModeChanged;

        /// <summary>
        /// Each Set method raises its event only when there are subscribers, so calling one with no
        /// listeners does nothing.
        /// </summary>
        public void SetApplicationMode(ApplicationMode mode)
        {
            if (ApplicationModeChanged != null)
            {
                ApplicationModeChanged(mode);
            }
        }

        public event SetSelectedItemChangedEventHandler SelectedItemSetted;

        public void SetSelectedItem(Object selectedItem)
        {
            if (SelectedItemSetted != null)
            {
                SelectedItemSetted(selectedItem);
            }
        }

        public event SetStatusChangedEventHandler SetStatusSetted;

        public void SetStatus(string status)
        {
            if (SetStatusSetted != null)
            {
                SetStatusSetted(status);
            }
        }

        #region イベント処理

        #region GridSplitter

        // Drag完了後のみ処理する
        private void gsTimeLine_DragCompleted(
            object sender,
            System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            // ActualHeight is a double and the cast truncates it, so 212.7 becomes 212. Save
            // writes the value to the user settings store so it outlives this session.
            Settings.Default.TimeLineLayoutSplitter = (int)gridTimeLine.ActualHeight;
            Settings.Default.Save();
        }

        #endregion

        #endregion
    }
}
