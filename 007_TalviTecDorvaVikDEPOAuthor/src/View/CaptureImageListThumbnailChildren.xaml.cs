/*
 * Shows one capture as a thumbnail tile with its id, its title and the capture's small image. The
 * tile highlights itself when the parent thumbnail list raises CaptureSelected with its id. A
 * mouse press makes the capture current in the view handler, and a left-button drag starts a move
 * drag that carries the CaptureInfo kept in Tag.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using log4net;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.AuthorCommon.Model;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using TalviTec.DorvaVik.DEPOAuthor.Properties;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
	/// <summary>
	/// CaptureImageListThumbnailChildren.xaml の相互作用ロジック
	/// </summary>
	public partial class CaptureImageListThumbnailChildren : UserControl, IDisposable
	{
		private static readonly ILog Logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

		private CaptureImageListThumbnail _parent;
		private IAuthorViewHandler _viewHandler;
		private Point _mouseDownPosition;

		/// <summary>
		/// The finalizer only logs; Dispose(false) releases nothing.
		/// </summary>
		~CaptureImageListThumbnailChildren()
		{
			Logger.Debug("~CaptureImageListThumbnailChildren()");
			Dispose(false);
		}

		public void Dispose()
		{
			Logger.Debug("CaptureImageListThumbnailChildren.Dispose()");
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The parent's event holds a reference to this tile, so detaching is what stops a
				// tile from a rebuilt list from still answering selections.
				_parent.CaptureSelected -=_parant_CaptureSelected;

				_viewHandler = null;
				_parent = null;
			}
		}

		public CaptureImageListThumbnailChildren(CaptureImageListThumbnail parent, 
			IAuthorViewHandler viewHandler, 
			CaptureInfo captureInfo)
		{
			InitializeComponent();

			_viewHandler = viewHandler;
			_parent = parent;
			_parent.CaptureSelected += _parant_CaptureSelected;

			tblTitle.Text = string.Format(Properties.Resources.LABEL_PAGE_NAME_FORMAT, captureInfo.CaptureId, captureInfo.Title);			
			// Unlike the icon tile, this one loads the capture's own small-size image file.
			imgThumbnail.Source = AuthorCommonUtility.GetBitmapImage(captureInfo.SmallSizeFilePath);

			Tag = captureInfo;
		}

		private void _parant_CaptureSelected(int captureId)
		{
			if (GetCapture().CaptureId == captureId)
			{
				thumbnailBorder.BorderBrush = Brushes.Blue;
				Background = Brushes.LightBlue;
			}
			else
			{
				thumbnailBorder.BorderBrush = Brushes.White;
				Background = Brushes.White;
			}
		}

		public CaptureInfo GetCapture()
		{
			return (CaptureInfo)Tag;
		}

		private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// The press point is kept for the drag test in MouseMove.
			_mouseDownPosition = Mouse.GetPosition(this);

			_viewHandler.CurrentCapture = GetCapture();
			_viewHandler.SetSelectedItem(GetCapture());
		}

		private void UserControl_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.LeftButton == MouseButtonState.Pressed && MousePositionChanged(Mouse.GetPosition(this)))
			{
				CaptureInfo ci = GetCapture();
				DataObject d = new DataObject(Properties.Resources.DRAGDROP_FORMAT_CAPTURE, ci);
				// DragDrop.DoDragDrop blocks until the drop ends. The CaptureInfo is stored under
				// the resource format name, so only targets that ask for that format receive it.
				DragDrop.DoDragDrop(sender as UserControl, d, DragDropEffects.Move);
			}
		}

		private bool MousePositionChanged(Point pt)
		{
			// Only the X coordinate is compared with the press point, so a purely vertical
			// movement does not start a drag.
			return _mouseDownPosition.X != pt.X;
		}
	}
}
