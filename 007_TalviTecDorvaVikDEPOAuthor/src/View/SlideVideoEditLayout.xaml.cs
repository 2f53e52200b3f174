/*
 * Relays mode, selection and status requests to handlers subscribed to this control's events, and
 * saves splitter positions to user settings when a drag ends. SetApplicationMode passes on only
 * the Edit mode. SetSelectedItem and SetStatus pass on any value, null included, as long as a
 * handler is attached. Each splitter handler reads the current size of the grid it resizes and
 * saves it at once.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Timers;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using TalviTec.DorvaVik.DEPOAuthor.Model;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.Properties;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using System.Reflection;
using log4net;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
	public partial class SlideVideoEditLayout : UserControl, IAuthorWindow, IDisposable
	{
		private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Runs only if Dispose was never called, and takes the disposing=false path.
		/// </summary>
		~SlideVideoEditLayout()
		{
			Logger.Debug("~SlideVideoEditLayout()");
			Dispose(false);
		}
		public void Dispose()
		{
			Logger.Debug("SlideVideoEditLayout.Dispose()");
			Dispose(true);
			// Stops the finalizer from running a second dispose pass after an explicit Dispose.
			GC.SuppressFinalize(this);
		}
		protected virtual void Dispose(bool disposing)
		{
		}

		public SlideVideoEditLayout(IVideoProject project, IUiCommandProcessor commandProcessor, IPlayControl playControl)
		{
			InitializeComponent();
		}

		public delegate void ApplicationModeChangedEventHandler(ApplicationMode mode);

		public event ApplicationModeChangedEventHandler ApplicationModeChanged;

		public void SetApplicationMode(ApplicationMode mode)
		{
			// Modes other than Edit are dropped without raising the event.
			if (ApplicationModeChanged != null && mode == ApplicationMode.Edit)
			{
				ApplicationModeChanged(mode);
			}
		}

		public delegate void SetSelectedItemChangedEventHandler(object selectedItem);

		public event SetSelectedItemChangedEventHandler SelectedItemSetted;

		public void SetSelectedItem(object selectedItem)
		{
			if (SelectedItemSetted != null)
			{
				SelectedItemSetted(selectedItem);
			}
		}

		public delegate void SetStatusChangedEventHandler(string status);

		public event SetStatusChangedEventHandler SetStatusSetted;

		public void SetStatus(string status)
		{
			if (SetStatusSetted != null)
			{
				SetStatusSetted(status);
			}
		}

		private void gsTimeLine_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
		{
			// The cast drops any fraction, so a height of 240.7 is stored as 240.
			Settings.Default.TimeLineLayoutSplitter = (int)gridTimeLine.ActualHeight;
			Settings.Default.Save();
		}

		private void GridSplitter_DragCompleted_1(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
		{
			// Stores the video player grid's width, unlike the timeline splitter above, which
			// stores a height.
			Settings.Default.SlideLayoutSplitter = (int)gridVideoPlayer.ActualWidth;
			Settings.Default.Save();
		}
	}
}
