/*
 * Lists the project's captures as thumbnail children in a wrap panel, one child per CaptureInfo,
 * and keeps them in _thumbControls keyed by CaptureId. Selection is broadcast through
 * CaptureSelected: each child subscribes when it is created and highlights itself when the id
 * matches its own. The project's update, removal and import events rebuild the whole list from the
 * project. Dispose detaches those handlers and disposes every child.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using log4net;
using System.Windows.Threading;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.DEPOAuthor.Model;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
	/// <summary>
	/// CaptureImageListThumbnail.xaml の相互作用ロジック
	/// </summary>
	public partial class CaptureImageListThumbnail : UserControl, IAuthorWindow, IDisposable
	{
		private static readonly ILog Logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
		private IVideoProject _project;
		/// <summary>
		/// Children are keyed by CaptureId, so Dictionary.Add throws if two captures share an id.
		/// </summary>
		private Dictionary<int, CaptureImageListThumbnailChildren> _thumbControls;
		private IAuthorViewHandler _viewHandler;
		private int _captureId;
		private List<CaptureInfo> _captureList;

		public delegate void CaptureSelectedHandler(int captureId);

		~CaptureImageListThumbnail()
		{
			Logger.Debug("~CaptureImageListThumbnail()");
			Dispose(false);
		}

		public void Dispose()
		{
			Logger.Debug("CaptureImageListThumbnail.Dispose()");
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_project != null)
				{
					_project.VoiceImageData.CaptureUpdated -= VoiceImageData_CaptureUpdated;
					_project.VoiceImageData.CaptureImageRemoved -= VoiceImageData_CaptureImageRemoved;
					_project.VoiceImageData.CaptureImageImported -= VoiceImageData_CaptureImageImportCompleted;
				}

				_project = null;
				_viewHandler = null;

				if (_thumbControls != null)
				{
					foreach (CaptureImageListThumbnailChildren captureChildren in _thumbControls.Values)
					{
						captureChildren.Dispose();
					}

					_thumbControls.Clear();
					_thumbControls = null;
				}
			}
		}

		public CaptureImageListThumbnail(IAuthorViewHandler viewHandler, IVideoProject project)
		{
			InitializeComponent();

			_viewHandler = viewHandler;
			_project = project;
			_captureList = new List<CaptureInfo>();
			_thumbControls = new Dictionary<int, CaptureImageListThumbnailChildren>();


			// These project events are removed again in Dispose.
			_project.VoiceImageData.CaptureUpdated += VoiceImageData_CaptureUpdated;
			_project.VoiceImageData.CaptureImageRemoved += VoiceImageData_CaptureImageRemoved;
			_project.VoiceImageData.CaptureImageImported += VoiceImageData_CaptureImageImportCompleted;

			SetThumbnailList();
		}

		public int CaptureId
		{
			get { return _captureId; }
		}

		public event CaptureSelectedHandler CaptureSelected;

		private void SetThumbnailList()
		{
			// The capture list is fetched again from the project on every build.
			_captureList = _project.VoiceImageData.GetCaptureInfoList();

			// Old children are disposed so they stop answering CaptureSelected. They are not
			// removed from the panel here; RefreshThumbnailList clears the panel beforehand.
			foreach (CaptureImageListThumbnailChildren captureChildren in _thumbControls.Values)
			{
				captureChildren.Dispose();
			}

			_thumbControls.Clear();

			foreach (CaptureInfo captureInfo in _captureList)
			{
				var child = new CaptureImageListThumbnailChildren(this, _viewHandler, captureInfo);
				child.MouseDown += thumbnailChild_MouseDown;

				wrapPanelThumbnail.Children.Add(child);
				_thumbControls.Add(captureInfo.CaptureId, child);
			}
		}

		private void thumbnailChild_MouseDown(object sender, MouseButtonEventArgs e)
		{
			CaptureInfo captureInfo = (sender as CaptureImageListThumbnailChildren).GetCapture();
			// The id is recorded here, and the broadcast that follows lets every child update its
			// highlight.
			_captureId = captureInfo.CaptureId;

			SetSelectedIndex(captureInfo.CaptureId);
		}

		public void SetSelectedIndex(int captureId)
		{
			// With no captures, the call is ignored and the stored id is left unchanged.
			if (_captureList.Count == 0)
			{
				return;
			}

			_captureId = captureId;

			if (CaptureSelected != null)
			{
				CaptureSelected(captureId);
			}
		}

		private void VoiceImageData_CaptureUpdated(object sender, CaptureUpdatedEventArgs e)
		{
			// Only an update for a capture that is already listed triggers a rebuild, and the
			// rebuild reads the list from the project again anyway.
			if (UpdateCapture(e.CaptureInfo))
			{
				RefreshThumbnailList();
			}
		}

		public void VoiceImageData_CaptureImageRemoved(object sender, CaptureImageRemovedEventArgs e)
		{
			RefreshThumbnailList();
		}

		public void VoiceImageData_CaptureImageImportCompleted(object sender, AsyncCompletedEventArgs e)
		{
			// Import completion may arrive off the UI thread. In that case it is re-posted to the
			// dispatcher with the same arguments and handled there later.
			if (!(Dispatcher.CheckAccess()))
			{
				Dispatcher.BeginInvoke(
					new AsyncCompletedEventHandler(VoiceImageData_CaptureImageImportCompleted), 
					new object[]{this, e});
				return;
			}

			RefreshThumbnailList();
		}

		private void RefreshThumbnailList()
		{
			// The panel must be cleared first because SetThumbnailList only adds children; without
			// this, each refresh would append another full set of tiles.
			wrapPanelThumbnail.Children.Clear();
			SetThumbnailList();
		}

		private bool UpdateCapture(CaptureInfo captureInfo)
		{
			// This is a linear search by id that replaces the first match only.
			for (int i = 0; i < _captureList.Count; i++)
			{
				if (_captureList[i].CaptureId == captureInfo.CaptureId)
				{
					_captureList[i] = captureInfo;
					return true;
				}
			}
			return false;
		}

		#region IAuthorWindow メンバ

		/// <summary>
		/// The IAuthorWindow members do nothing in this view.
		/// </summary>
		public void SetApplicationMode(ApplicationMode mode)
		{
		}

		public void SetSelectedItem(object selectedItem)
		{
		}

		public void SetStatus(string status)
		{
		}

		#endregion
	}
}
