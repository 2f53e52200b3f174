#region Header

//	File Name    :	MaterialSyncImportDialog.xaml.cs
//	Purpose      :	The dialog box for Slide Import. 

#endregion Header

#region Using
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.Author.Ui.Logics;
using System.Collections.Generic;
using TalviTec.DorvaVik.Author.ProjectDataManager;

using System.Reflection;
using log4net;
using TalviTec.DorvaVik.AuthorCommon.Properties;
using TalviTec.DorvaVik.Framework;

#endregion Using



namespace TalviTec.DorvaVik.AuthorCommon.View
{
	/// <summary>
	/// MaterialSyncImportDialog.xaml
	/// </summary>
	public partial class MaterialSyncImportDialog : IDisposable
	{
		#region Logger

		private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#endregion Logger

		#region Deconstructor
		/// <summary>
		/// Deconstructor
		/// </summary>
		~MaterialSyncImportDialog()
		{
			// Runs only when Dispose() was never called. Dispose(false) clears nothing, because
			// every step sits under the disposing branch.
			Logger.Debug("~MaterialSyncImportDialog()");
			this.Dispose(false);
		}

		#region IDisposable メンバ

		/// <summary>
		/// Resource releasing
		/// </summary>
		public void Dispose()
		{
			Logger.Debug("MaterialSyncImportDialog().Dispose");
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion IDisposable メンバ

		/// <summary>
		/// Resource releasing
		/// </summary>
		/// <param name="disposing">True to release the managed resources</param>
		protected virtual void Dispose(bool disposing)
		{
			// Explicit disposal only drops references. No handlers are detached and no controls
			// are disposed here.
			if (disposing)
			{
				if (this._project != null)
				{
					this._project = null;
				}

				if (this._commandProcessor != null)
				{
					this._commandProcessor = null;
				}

				if (this._syncSlides != null)
				{
					this._syncSlides = null;
				}
			}
		}

		#endregion Deconstructor

		private IVideoProject _project;

		private IUiCommandProcessor _commandProcessor;

		private string _messageTitle;

		/// <summary>
		/// Sync Slides
		/// </summary>
		private List<ISyncSlide> _syncSlides;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="project">Video project</param>
		/// <param name="commandProcessor">UI command processor</param>
		/// <param name="messageTitle">Message title</param>
		public MaterialSyncImportDialog(
			IVideoProject project,
			IUiCommandProcessor commandProcessor,
			string messageTitle)
		{
			InitializeComponent();
			this._project = project;
			this._commandProcessor = commandProcessor;
			this._messageTitle = messageTitle;

			this._syncSlides = new List<ISyncSlide>();
			// The window's data context is the plain slide list. The list view's own DataContext
			// is reset after each change, because List<T> raises no change notifications.
			this.DataContext = this._syncSlides;

			// Delete starts disabled until listSyncView_SelectionChanged sees a selection.
			this.btnDelete.IsEnabled = false;
		}

		#region Event Handler


		private void btnUrlAdd_Click(object sender, RoutedEventArgs e)
		{
			// The using block disposes the URL dialog after its result is read. A URL is added
			// only when DialogResult is true.
			using (var urlInputDialog = new UrlInputDialog())
			{
				urlInputDialog.Owner = this;
				urlInputDialog.ShowDialog();

				if (urlInputDialog.DialogResult == true)
				{
					AddUriSyncSlide(urlInputDialog.Url);
				}
			}
		}

		private void btnAdd_Click(object sender, RoutedEventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();

			openFileDialog.Title = Properties.Resources.TITLE_SLIDE_IMPORT;

			openFileDialog.Filter =
				Properties.Resources.FILTER_SLIDE_IMPORT;

			// The dialog result is not checked. A cancelled dialog leaves FileName empty, and its
			// extension "" matches no supported case, so nothing is added.
			openFileDialog.ShowDialog();

			if (IsSupportExtension(openFileDialog.FileName))
			{
				string filepath = openFileDialog.FileName;
				// Movie files are probed with MediaFileInfo before they are added. An
				// MdApplicationException shows its message and the file is skipped; other types
				// are added without a probe.
				if (GetSlidePageTypeByFilePath(filepath) == SlidePageType.Movie)
				{
					try
					{
						new MediaFileInfo().GetMediaInfo(filepath);
					}
					catch (MdApplicationException me)
					{
						System.Windows.MessageBox.Show(me.Message,
							Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Hand);
						return;
					}

				}
				
				AddFileSyncSlide(filepath);
			}
		}

		private void btnDelete_Click(object sender, RoutedEventArgs e)
		{
			foreach (ISyncSlide selectedSlide in this.listSyncView.SelectedItems)
			{
				this._syncSlides.Remove(selectedSlide);
			}

			// Clearing and then re-assigning DataContext makes the view re-read the list, since
			// List<T> does not notify the view of removals.
			this.listSyncView.DataContext = null;
			this.listSyncView.DataContext = this._syncSlides;

			// OK is disabled once the list is empty. Delete is disabled because the selection is
			// gone.
			if (this.listSyncView.Items.Count <= 0)
			{
				this.btnOK.IsEnabled = false;
			}

			this.btnDelete.IsEnabled = false;
		}


		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
			// One array snapshot is shared by the progress state and the command, so both see the
			// same slides in the same order.
			ISyncSlide[] syncSlides = _syncSlides.ToArray();

			SlideImportState state = new SlideImportState(this._project, syncSlides);

			AddSyncSlideUiCommand command = new AddSyncSlideUiCommand(this._project, syncSlides);

			// Runs the command and then shows the status dialog modally. This dialog closes only
			// after the status dialog is dismissed, and exceptions from the command are not caught
			// here.
			ExecuteAddSyncSlideCommandAndShowDialog(state, command);

			this.Close();
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		private void listSyncView_DragOver(object sender, DragEventArgs e)
		{
			// A single unsupported file among those dragged refuses the whole drag. Data in any
			// format other than FileDrop is refused too.
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				foreach (string filepath in GetFiles(e))
				{
					if (!IsSupportExtension(filepath))
					{
						e.Effects = DragDropEffects.None;
						e.Handled = true;
						return;
					}
				}

				e.Effects = DragDropEffects.Move;
			}
			else
			{
				e.Effects = DragDropEffects.None;
			}

			e.Handled = true;
			return;
		}

		private void listSyncView_Drop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				// Each dropped file is added in order, one slide per file.
				foreach (string filepath in GetFiles(e))
				{
					AddFileSyncSlide(filepath);
				}
			}
		}

		private void AddUriSyncSlide(String url)
		{
			// The URL serves as both the slide title and its address.
			string title = url;
			AddSyncSlide(SlidePageType.Url, title, url);
		}

		/// <summary>
		/// Method of adds a sync slide for the given file.
		/// </summary>
		/// <param name="filepath">The file path</param>
		private void AddFileSyncSlide(string filepath)
		{
			// The title is the file name with its extension, so "C:\slides\intro.pptx" gives
			// "intro.pptx".
			string title = System.IO.Path.GetFileName(filepath);
			SlidePageType slideType = GetSlidePageTypeByFilePath(filepath);

			AddSyncSlide(slideType, title, filepath);
		}

		private void AddSyncSlide(SlidePageType slideType, string title, string url)
		{
			ISyncSlide syncSlide = new SyncSlide(slideType, title, url);

			this._syncSlides.Add(syncSlide);
			this.listSyncView.DataContext = null;
			this.listSyncView.DataContext = this._syncSlides;

			this.btnOK.IsEnabled = true;
		}

		private bool IsSupportExtension(string file)
		{
			// Lowercasing makes the match case-insensitive, so ".PDF" is accepted. This list must
			// stay in step with GetSlidePageTypeByFilePath, which throws for any extension it does
			// not map.
			string ext = System.IO.Path.GetExtension(file).ToLower();
			switch (ext)
			{
				case ".ppt":
				case ".pptx":
				case ".xdw":
				case ".xbd":
				case ".pdf":
				case ".jpg":
				case ".jpeg":
				case ".wmv":
				case ".mp4":
				case ".3gp":
				case ".mov":
					return true;
				default:
					break;
			}

			return false;
		}

		private SlidePageType GetSlidePageTypeByFilePath(
			string filepath
		)
		{
			string ext = System.IO.Path.GetExtension(filepath).ToLower();
			switch (ext)
			{
				case ".ppt":
				case ".pptx":
					return SlidePageType.PowerPoint;

				case ".xdw":
				case ".xbd":
				case ".pdf":
					return SlidePageType.Document;

				case ".jpg":
				case ".jpeg":
					return SlidePageType.JpegImage;

				case ".wmv":
				case ".mp4":
				case ".3gp":
				case ".mov":
					return SlidePageType.Movie;

				default:
					break;
			}

			// Reached for any extension not listed above, including a path with no extension.
			throw new ArgumentException();

		}

		/// <summary>
		/// Method of obtains the file path from the drag-and-drop. 
		/// </summary>
		/// <param name="e">The object that has delivered data.</param>
		/// <returns>The file path array</returns>
		private string[] GetFiles(DragEventArgs e)
		{
			// FileDrop data is an array of paths. Both callers check GetDataPresent before calling
			// this.
			return (string[])e.Data.GetData(DataFormats.FileDrop);
		}

		private void ExecuteAddSyncSlideCommandAndShowDialog(IProcessState state, IUiCommand command)
		{
			this.DoCommand(command);

			// The status dialog reads progress from the state built in btnOK_Click. It is shown
			// modally after the command has been issued.
			ProcessStatusDisplayDialog dialog = new ProcessStatusDisplayDialog(state, this._messageTitle, false, false, true, null);
			dialog.Owner = this;
			dialog.ShowDialog();

		}

		/// <summary>
		/// Method of carries out the command. 
		/// </summary>
		/// <param name="command">Executes commands</param>
		private void DoCommand(IUiCommand command)
		{
			this._commandProcessor.Do(command, true);
		}

		#endregion Event Handler


		private void listSyncView_Loaded(object sender, RoutedEventArgs e)
		{
			ListView lv = sender as ListView;
			var gView = lv.View as GridView;
			// Stretches the first column to the list's full width once the list is loaded.
			gView.Columns[0].Width = lv.ActualWidth;
		}

		private void listSyncView_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// A SelectedIndex of -1 means nothing is selected, which disables Delete.
			this.btnDelete.IsEnabled = this.listSyncView.SelectedIndex == -1 ? false : true;
		}
	}
}
