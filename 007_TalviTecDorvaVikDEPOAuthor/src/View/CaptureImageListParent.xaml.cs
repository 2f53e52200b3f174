/*
 * Hosts one of three capture list views (thumbnail, icon or detail) in gridParent and swaps
 * between them when a radio button is checked. On each swap it carries the selected capture id
 * from the view being left into the one being shown. _listDisplayType records which view is
 * showing, and it decides where the current id is read, both for a swap and for the property
 * dialog. It also follows the play control's current capture command and pushes that command's
 * referenced capture id into all three views. All three views are built in the constructor and
 * share the view handler and project passed in.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.AuthorCommon.Model;
using TalviTec.DorvaVik.DEPOAuthor.Model;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using log4net;
using System.Reflection;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
	/// <summary>
	/// CaptureImageListParent.xaml の相互作用ロジック
	/// </summary>
	public partial class CaptureImageListParent : UserControl, IAuthorWindow, IDisposable
	{
		private static readonly ILog Logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

		public enum ListDisplayType
		{
			Thumbnail,
			Icon,
			Detail
		}

		private IUiCommandProcessor _commandProcessor;
		private CaptureImageListIcon _icon;
		private IPlayControl _playControl;
		private IVideoProject _project;
		private CaptureImageListThumbnail _thumbnail;
		private IAuthorViewHandler _viewHandler;
		private int _captureId;
		private CaptureImageListDetail _list;
		private ListDisplayType _listDisplayType = ListDisplayType.Thumbnail;

		/// <summary>
		/// The finalizer path only logs, since Dispose(false) releases nothing.
		/// </summary>
		~CaptureImageListParent()
		{
			Logger.Debug("~CaptureImageListParent()");
			Dispose(false);
		}

		public void Dispose()
		{
			Logger.Debug("CaptureImageListParent.Dispose()");
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The handler is detached before _playControl is nulled. Of the three views, only
				// the thumbnail is disposed here; the icon and detail views are released by
				// nulling them.
				_playControl.CurrentCaptureCommandChanged -= _playControl_CurrentCaptureCommandChanged;
				_viewHandler = null;
				_commandProcessor = null;
				_playControl = null;
				_project = null;

				if (_thumbnail != null)
				{
					_thumbnail.Dispose();
					_thumbnail = null;
				}

				_icon = null;
				_list = null;
			}
		}

		public CaptureImageListParent(IAuthorViewHandler viewHandler, IVideoProject project, IUiCommandProcessor commandProcessor, IPlayControl playControl)
		{
			InitializeComponent();

			_viewHandler = viewHandler;
			_commandProcessor = commandProcessor;
			_playControl = playControl;
			_project = project;

			_playControl.CurrentCaptureCommandChanged += _playControl_CurrentCaptureCommandChanged;

			_thumbnail = new CaptureImageListThumbnail(_viewHandler, _project);
			_icon = new CaptureImageListIcon(_viewHandler, _project);
			_list = new CaptureImageListDetail(_viewHandler, _project, _playControl);
		}

		private void _playControl_CurrentCaptureCommandChanged(object sender, CurrentCaptureCommandEventArgs e)
		{
			SetSelectedIndex();
		}

		public void SetApplicationMode(ApplicationMode mode)
		{
			// Each call builds a fresh detail view and empties the grid. Only Edit mode puts the
			// detail view back, so in any other mode the grid stays empty until a radio button is
			// checked.
			_list = new CaptureImageListDetail(_viewHandler, _project, _playControl);

			gridParent.Children.Clear();

			if (mode == ApplicationMode.Edit)
			{
				gridParent.Children.Add(_list);
				_listDisplayType = ListDisplayType.Detail;
			}
		}

		public void SetSelectedItem(object selectedItem)
		{
			// The Property context item is enabled only for a CaptureInfo; any other object, or
			// null, disables it.
			if (selectedItem is CaptureInfo)
			{
				ctxProperty.IsEnabled = true;
			}
			else
			{
				ctxProperty.IsEnabled = false;
			}
		}

		public void SetStatus(string status)
		{
		}


		private void ucCaptureParent_Loaded(object sender, RoutedEventArgs e)
		{
			// Checks the radio button that matches the remembered display type, which is Thumbnail
			// unless SetApplicationMode ran first in Edit mode.
			switch (_listDisplayType)
			{
				case ListDisplayType.Thumbnail:
					{
						rbThumbnail.IsChecked = true;
						break;
					}
				case ListDisplayType.Icon:
					{
						rbIcon.IsChecked = true;
						break;
					}
				case ListDisplayType.Detail:
					{
						rbList.IsChecked = true;
						break;
					}
			}
		}

		private void ctxThumbnail_Click(object sender, RoutedEventArgs e)
		{
			// The context menu items only check a radio button rather than swapping views
			// themselves.
			rbThumbnail.IsChecked = true;
		}

		private void ctxIcon_Click(object sender, RoutedEventArgs e)
		{
			rbIcon.IsChecked = true;
		}

		private void ctxList_Click(object sender, RoutedEventArgs e)
		{
			rbList.IsChecked = true;
		}

		private void ctxProperty_Click(object sender, RoutedEventArgs e)
		{
			// The capture id is read from whichever view is showing; the detail view exposes it as
			// SelectedCaptureId.
			switch (_listDisplayType)
			{
				case ListDisplayType.Thumbnail:
					{
						_captureId = _thumbnail.CaptureId;
						break;
					}
				case ListDisplayType.Icon:
					{
						_captureId = _icon.CaptureId;
						break;
					}
				case ListDisplayType.Detail:
					{
						_captureId = _list.SelectedCaptureId;
						break;
					}
			}

			// The dialog is modal and owned by this control's window, and the using block disposes
			// it once ShowDialog returns.
			using (var dlg = new CaptureImageSettingDialog(_project, _commandProcessor, _playControl, _captureId))
			{
				dlg.Owner = Window.GetWindow(this);
				dlg.ShowDialog();
			}
		}

		private void rbThumbnail_Checked(object sender, RoutedEventArgs e)
		{
			gridParent.Children.Clear();

			// The switch reads _listDisplayType before it is updated at the end, so the id comes
			// from the view being left. For example, leaving the icon view with capture 5 selected
			// gives _captureId 5, and the thumbnail view is then told to select 5.
			switch (_listDisplayType)
			{
				case ListDisplayType.Thumbnail:
					{
						_captureId = _thumbnail.CaptureId;
						break;
					}
				case ListDisplayType.Icon:
					{
						_captureId = _icon.CaptureId;
						break;
					}
				case ListDisplayType.Detail:
					{
						_captureId = _list.SelectedCaptureId;
						break;
					}
			}

			_thumbnail.SetSelectedIndex(_captureId);
			gridParent.Children.Add(_thumbnail);

			_listDisplayType = ListDisplayType.Thumbnail;
		}

		private void rbIcon_Checked(object sender, RoutedEventArgs e)
		{
			gridParent.Children.Clear();

			// This is the same hand-over as for the thumbnail view, ending with the icon view
			// shown.
			switch (_listDisplayType)
			{
				case ListDisplayType.Thumbnail:
					{
						_captureId = _thumbnail.CaptureId;
						break;
					}
				case ListDisplayType.Icon:
					{
						_captureId = _icon.CaptureId;
						break;
					}
				case ListDisplayType.Detail:
					{
						_captureId = _list.SelectedCaptureId;
						break;
					}
			}

			_icon.SetSelectedIndex(_captureId);
			gridParent.Children.Add(_icon);

			_listDisplayType = ListDisplayType.Icon;
		}

		private void rbList_Checked(object sender, RoutedEventArgs e)
		{
			gridParent.Children.Clear();

			// This is the same hand-over, ending with the detail view shown.
			switch (_listDisplayType)
			{
				case ListDisplayType.Thumbnail:
					{
						_captureId = _thumbnail.CaptureId;
						break;
					}
				case ListDisplayType.Icon:
					{
						_captureId = _icon.CaptureId;
						break;
					}
				case ListDisplayType.Detail:
					{
						_captureId = _list.SelectedCaptureId;
						break;
					}
			}

			_list.SetSelectedIndex(_captureId);
			gridParent.Children.Add(_list);

			_listDisplayType = ListDisplayType.Detail;
		}

		private void SetSelectedIndex()
		{
			// Nothing happens before the control is loaded, when there is no current capture
			// command, or when the referenced id is already the current one.
			if (!IsLoaded)
			{
				return;
			}

			if (_playControl.CurrentCaptureCommand == null)
			{
				return;
			}

			if (_captureId == _playControl.CurrentCaptureCommand.ReferenceCaptureId)
			{
				return;
			}

			_captureId = _playControl.CurrentCaptureCommand.ReferenceCaptureId;
			// All three views are moved to the new id, shown or not, so a later swap starts from
			// the same selection.
			_thumbnail.SetSelectedIndex(_captureId);
			_icon.SetSelectedIndex(_captureId);
			_list.SetSelectedIndex(_captureId);
		}
	}
}
