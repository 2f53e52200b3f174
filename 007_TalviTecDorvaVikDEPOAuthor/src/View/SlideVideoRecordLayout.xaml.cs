/*
 * Hosts a material tab and relays Record mode, selection and status requests to handlers
 * subscribed to this control's events. The five-argument constructor keeps the view handler,
 * project, command processor and play control in fields, and builds a MaterialTab from the same
 * objects. The three-argument constructor only loads the markup. Selection and status values,
 * including null, are forwarded whenever a handler is attached.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Timers;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.DEPOAuthor.Model;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.Properties;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using System.Reflection;
using log4net;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
	public partial class SlideVideoRecordLayout : UserControl, IAuthorWindow, IDisposable
	{
		private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		~SlideVideoRecordLayout()
		{
			Logger.Debug("~SlideVideoRecordLayout()");
			Dispose(false);
		}
		public void Dispose()
		{
			Logger.Debug("SlideVideoRecordLayout.Dispose()");
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		protected virtual void Dispose(bool disposing)
		{
			// Fields are cleared only on an explicit Dispose. During finalization the referenced
			// managed objects may already have been collected, so they are left alone.
			if (disposing)
			{
				_viewHandler = null;
				_project = null;
				_commandProcessor = null;
				_playControl = null;
			}
		}

		/// <summary>
		/// Only loads the XAML, so the fields stay null and no material tab is added.
		/// </summary>
		public SlideVideoRecordLayout(IVideoProject project, IUiCommandProcessor commandProcessor, IPlayControl playControl)
		{
			InitializeComponent();
		}

		IUiCommandProcessor _commandProcessor;
		IPlayControl _playControl;
		IVideoProject _project;
		IAuthorViewHandler _viewHandler;
		public SlideVideoRecordLayout(IAuthorMgr authorMgr, IAuthorViewHandler viewHandler, IVideoProject project, IUiCommandProcessor commandProcessor, IPlayControl playContorl)
		{
			InitializeComponent();

			_viewHandler = viewHandler;
			_project = project;
			_commandProcessor = commandProcessor;
			_playControl = playContorl;

			// The tab gets the same view handler, manager, command processor and play control as
			// this layout, and is added as a child of gridMaterialTab so it is shown inside that
			// grid.
			MaterialTab materialTab = new MaterialTab(viewHandler, authorMgr, commandProcessor, playContorl);
			gridMaterialTab.Children.Add(materialTab);
		}

		public delegate void ApplicationModeChangedEventHandler(ApplicationMode mode);

		public event ApplicationModeChangedEventHandler ApplicationModeChanged;

		public void SetApplicationMode(ApplicationMode mode)
		{
			// Only a Record mode request is passed on, and only when a listener is subscribed.
			if (ApplicationModeChanged != null && mode == ApplicationMode.Record)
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
	}
}
