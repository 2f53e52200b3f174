/*
 * Shows one capture as a tile in the icon list view and keeps its CaptureInfo in Tag for
 * GetCapture. The tile follows the parent list's CaptureSelected event to highlight itself when
 * its id is the selected one. A mouse press makes the capture current in the view handler, and
 * moving with the left button held starts a move drag that carries the CaptureInfo. Dispose must
 * be called to detach the tile from the parent's event.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.AuthorCommon.Model;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using TalviTec.DorvaVik.DEPOAuthor.Properties;
using System;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
	/// <summary>
	/// CaptureImageListIconChildren.xaml の相互作用ロジック
	/// </summary>
	public partial class CaptureImageListIconChildren : UserControl
	{
		private readonly CaptureImageListIcon _parent;
		private readonly IAuthorViewHandler _viewHandler;
		private Point _mouseDownPosition;

		public CaptureImageListIconChildren(CaptureImageListIcon parent, IAuthorViewHandler viewHandler, CaptureInfo captureInfo)
		{
			InitializeComponent();

			_viewHandler = viewHandler;
			_parent = parent;
			_parent.CaptureSelected += _parent_CaptureSelected;

			tblTitle.Text = string.Format(Properties.Resources.LABEL_PAGE_NAME_FORMAT, captureInfo.CaptureId, captureInfo.Title);
			var src = string.Concat(Properties.Resources.FOLDER_NAME_COMMON_CONTENTS, Properties.Resources.FILE_NAME_JPEG_IMAGE_PATH);
			// Every icon tile shows the same relative JPEG resource from the common contents
			// folder, not an image of its own capture.
			imgIcon.Source = AuthorCommonUtility.GetBitmapImage(new Uri(src, UriKind.Relative));

			Tag = captureInfo;
		}

		private void _parent_CaptureSelected(int captureId)
		{
			// Every tile receives each selection broadcast; only the tile whose id matches turns
			// blue, and all the others reset to white.
			if (GetCapture().CaptureId == captureId)
			{
				iconBorder.BorderBrush = Brushes.Blue;
				Background = Brushes.LightBlue;
			}
			else
			{
				iconBorder.BorderBrush = Brushes.White;
				Background = Brushes.White;
			}
		}

		public CaptureInfo GetCapture()
		{
			return (CaptureInfo)Tag;
		}

		public void Dispose()
		{
			_parent.CaptureSelected -= _parent_CaptureSelected;
		}

		private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// The press point is stored so that MouseMove can tell whether the pointer has moved
			// since the press.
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
