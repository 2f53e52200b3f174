/*
 * Relays mode, selection and status requests to handlers subscribed to this control's events, and
 * writes splitter positions to user settings when a drag finishes. Only a Preview mode request
 * raises ApplicationModeChanged. Selection and status values, null included, are forwarded
 * whenever a handler is attached. One splitter stores the timeline grid height and the other the
 * comment display grid height, and each is saved immediately.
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
	public partial class SlideVideoPreviewLayout : UserControl, IAuthorWindow, IDisposable
	{
		private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Reached only when Dispose was not called, since Dispose suppresses finalization.
		/// </summary>
		~SlideVideoPreviewLayout()
		{
			Logger.Debug("~SlideVideoPreviewLayout()");
			Dispose(false);
		}
		public void Dispose()
		{
			Logger.Debug("SlideVideoPreviewLayout.Dispose()");
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		protected virtual void Dispose(bool disposing)
		{
		}

		public SlideVideoPreviewLayout(IVideoProject project, IUiCommandProcessor commandProcessor, IPlayControl playControl)
		{
			InitializeComponent();
		}

		public delegate void ApplicationModeChangedEventHandler(ApplicationMode mode);

		public event ApplicationModeChangedEventHandler ApplicationModeChanged;

		public void SetApplicationMode(ApplicationMode mode)
		{
			// Any mode but Preview is ignored here, so subscribers see only Preview.
			if (ApplicationModeChanged != null && mode == ApplicationMode.Preview)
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
			// Height is truncated to whole pixels, so 180.9 becomes 180 before it is saved.
			Settings.Default.TimeLineLayoutSplitter = (int)gridTimeLine.ActualHeight;
			Settings.Default.Save();
		}

		private void GridSplitter_DragCompleted_1(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
		{
			// Writes to CommentLayoutSplitter, a setting separate from the timeline height above.
			Settings.Default.CommentLayoutSplitter = (int)gridCommentDisplay.ActualHeight;
			Settings.Default.Save();
		}
	}
}
