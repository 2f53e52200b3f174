#region Header

//	File Name    :	ContentsMetaSettingsDialog.xaml.cs
//	Purpose      :	The dialog box for Meta-data setting.

#endregion Header

#region Using

using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using log4net;
using System.Reflection;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.AuthorCommon.ViewModel;
using TalviTec.DorvaVik.Server;
using TalviTec.DorvaVik.AuthorCommon.Properties;
using TalviTec.DorvaVik.Framework;

#endregion Using

namespace TalviTec.DorvaVik.AuthorCommon.View
{
	/// <summary>
	/// ContentsMetaSettingsDialog.xaml
	/// </summary>
	public partial class ContentsMetaSettingsDialog : IDisposable
	{
		#region Logger

		private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#endregion Logger

		#region Deconstructor
		/// <summary>
		/// Deconstructor
		/// </summary>
		~ContentsMetaSettingsDialog()
		{
			// Runs only when Dispose() was never called, because Dispose() suppresses
			// finalization. Dispose(false) then releases nothing, since every release step sits
			// under the disposing branch.
			Logger.Debug("~ContentsMetaSettingsDialog()");
			this.Dispose(false);
		}

		#region IDisposable メンバ

		/// <summary>
		/// Resource releasing
		/// </summary>
		public void Dispose()
		{
			Logger.Debug("ContentsMetaSettingsDialog().Dispose");
			this.Dispose(true);
			// Finalization is suppressed after cleanup so the finalizer does not later run a
			// second, empty pass.
			GC.SuppressFinalize(this);
		}

		#endregion IDisposable メンバ

		/// <summary>
		/// Resource releasing
		/// </summary>
		/// <param name="disposing">True to release the managed resources</param>
		protected virtual void Dispose(bool disposing)
		{
			// Every step here touches managed objects such as controls, handlers and the watcher,
			// so it runs only on the explicit Dispose path and never from the finalizer.
			if (disposing)
			{
				// Detaches the three validation handlers wired in the constructor. After this, a
				// text change no longer updates the error icons.
				this.txtTitle.TextChanged -= this.txtTitle_TextChanged;
				this.txtOption1.TextChanged -= this.txtOption1_TextChanged;
				this.txtOption2.TextChanged -= this.txtOption2_TextChanged;

				if (this._project != null)
				{
					this._project = null;
				}

				if (this._commandProcessor != null)
				{
					this._commandProcessor = null;
				}

				// The handler is removed before the watcher's Dispose so this dialog stops
				// receiving WatchControlChanged from it. The field itself is not set to null.
				if (this._checkEditControl != null)
				{
					this._checkEditControl.WatchControlChanged -= this._checkEditControl_WatchControlChanged;
					this._checkEditControl.Dispose();
				}
			}
		}

		#endregion Deconstructor

		#region Attribute
		/// <summary>
		/// Project
		/// </summary>
		private IMetaDataProject _project;

		/// <summary>
		/// UI Command processor
		/// </summary>
		private IUiCommandProcessor _commandProcessor;

		/// <summary>
		/// Dialog title
		/// </summary>
		private string _messageTitle = string.Empty;
	
		/// <summary>
		/// Tracks edits to the registered text boxes. Its IsChanged and WatchControlChanged drive
		/// both the OK button and the close confirmation.
		/// </summary>
		private CheckEditControl _checkEditControl;

		/// <summary>
		/// Set true by btnOk_Click so that a close after a successful update skips the
		/// unsaved-changes prompt. It goes back to false if the update throws.
		/// </summary>
		private bool _canClose;
		#endregion Attribute

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="project">Project</param>
		/// <param name="commandProcessor">UI command processor</param>
		/// <param name="messageTitle">Message title</param>
		public ContentsMetaSettingsDialog(IMetaDataProject project, IUiCommandProcessor commandProcessor, string messageTitle)
		{
			InitializeComponent();
			this._project = project;
			this._commandProcessor = commandProcessor;
			this._messageTitle = messageTitle;

			// Initial the Check/edit control manager
			this._checkEditControl = new CheckEditControl();

			// These handlers fire on every text change, including the ones made while project data
			// is loaded, so the error icons reflect the loaded values too.
			this.txtTitle.TextChanged += this.txtTitle_TextChanged;
			this.txtOption1.TextChanged += this.txtOption1_TextChanged;
			this.txtOption2.TextChanged += this.txtOption2_TextChanged;
			this._checkEditControl.WatchControlChanged += this._checkEditControl_WatchControlChanged;

			// Appends hotkey text to each label's XAML content. It runs once per instance, and a
			// second call would append the text again.
			this.SetAccessKey();

		}

		/// <summary>
		/// A private method that sets the hot key.
		/// </summary>
		private void SetAccessKey()
		{
			this.lblTitle.Content = this.lblTitle.Content.ToString() + Properties.Resources.LABEL_HOTKEY_T;
			this.lblAuthor.Content = this.lblAuthor.Content.ToString() + Properties.Resources.LABEL_HOTKEY_A;
			this.lblCopyright.Content = this.lblCopyright.Content.ToString() + Properties.Resources.LABEL_HOTKEY_G;
			this.lblDescription.Content = this.lblDescription.Content.ToString() + Properties.Resources.LABEL_HOTKEY_D;
			this.lblKeyword.Content = this.lblKeyword.Content.ToString() + Properties.Resources.LABEL_HOTKEY_W;
		}

		#endregion Constructor

		#region Event Handler implementation

		private void txtTitle_TextChanged(object sender, TextChangedEventArgs e)
		{
			// The title is trimmed before the check, so "   " counts as empty and shows the error
			// icon, while " Intro " passes.
			if (this.CheckTitle())
			{
				this.imgErrorTitle.Visibility = Visibility.Hidden;
				this.imgErrorTitle.ToolTip = null;
			}
			else
			{
				this.imgErrorTitle.Visibility = Visibility.Visible;
				this.imgErrorTitle.ToolTip = Properties.Resources.MSG_METADATA_DIALOG_TITLE;
			}
		}

		private void txtOption1_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Shares the numeric rule with option 2. For example, "12" hides the icon and "1a"
			// shows it with the numeric message.
			if (this.CheckOptionNumeric(this.txtOption1))
			{
				this.imgErrorOption1.Visibility = Visibility.Hidden;
				this.imgErrorOption1.ToolTip = null;
			}
			else
			{
				this.imgErrorOption1.Visibility = Visibility.Visible;
				this.imgErrorOption1.ToolTip = Properties.Resources.MSG_METADATA_DIALOG_NUMERIC;
			}
		}

		private void txtOption2_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (this.CheckOptionNumeric(this.txtOption2))
			{
				this.imgErrorOption2.Visibility = Visibility.Hidden;
				this.imgErrorOption2.ToolTip = null;
			}
			else
			{
				this.imgErrorOption2.Visibility = Visibility.Visible;
				this.imgErrorOption2.ToolTip = Properties.Resources.MSG_METADATA_DIALOG_NUMERIC;
			}

		}

		private void _checkEditControl_WatchControlChanged(object sender, EventArgs e)
		{
			// Every change the watcher reports re-evaluates OK, so the button follows both
			// validity and whether anything was edited.
			this.UpdateOkButton();
		}

		/// <summary>
		/// Method to update ok button
		/// </summary>
		private void UpdateOkButton()
		{
			// OK needs every field valid and at least one edit. A valid but unchanged form keeps
			// OK disabled, and so does a changed form with "4.2" in option 1.
			if (CheckAll() && this._checkEditControl.IsChanged)
			{
				this.btnOk.IsEnabled = true;
			}
			else
			{
				this.btnOk.IsEnabled = false;
			}
		}

		private void MetadataDialog_Loaded(object sender, RoutedEventArgs e)
		{
			// The icons are hidden first. Filling the boxes next raises TextChanged, which shows
			// an icon again for any loaded value that fails, such as an empty project title.
			this.imgErrorTitle.Visibility = Visibility.Hidden;
			this.imgErrorOption1.Visibility = Visibility.Hidden;
			this.imgErrorOption2.Visibility = Visibility.Hidden;

			MetaDataItem item = this.GetMetaDataItemFromProject();
			this.SetMetaDataItemToInput(item);

			// The boxes are registered with the watcher only after the project values have been
			// filled in.
			this.SetControlForDirty();

		}

		/// <summary>
		/// This enables OK only when all fields pass their checks; they are checked again when the
		/// watcher raises its change event.
		/// </summary>
		private void txtTitle_Loaded(object sender, RoutedEventArgs e)
		{
			if (this.CheckAll())
			{
				this.btnOk.IsEnabled = true;
			}
			else
			{
				this.btnOk.IsEnabled = false;
			}
		}

		private void btnOk_Click(object sender, RoutedEventArgs e)
		{
			// Set before the command runs so the Close below does not prompt about unsaved
			// changes.
			this._canClose = true;
			// The item is built from trimmed text. Its int.Parse calls rely on OK being enabled
			// only while CheckAll holds.
			MetaDataItem data = this.GetMetaDataItemFromInput();

			UpdateMetaDataUiCommand command = new UpdateMetaDataUiCommand(this._project, data);

			// Update the UI status
			if (this._checkEditControl.IsChanged)
			{
				this.btnOk.IsEnabled = true;
			}
			else
			{
				this.btnOk.IsEnabled = false;
			}

			try
			{
				// Execute the command
				this._commandProcessor.Do(command, true);
				// The dialog closes only after Do returns. An MdApplicationException keeps it open
				// and shows its message; other exception types are not caught here.
				this.Close();
			}
			catch (MdApplicationException me)
			{
				// Cleared so that a later close still asks about the unsaved edits.
				this._canClose = false;
				MessageBox.Show(me.Message, this._messageTitle,
					MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			// Closing raises MetadataDialog_Closing, which may ask for confirmation and cancel the
			// close.
			this.Close();
		}

		#endregion Event Handler implementation

		#region Private Method

		private bool CheckTitle()
		{
			if (!string.IsNullOrEmpty(this.GetTextValue(this.txtTitle)))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Option 1 and 2 must be empty or whole numbers in Int32 range. "", " 42 " and "-7" pass;
		/// "4.2" and "2147483648" fail.
		/// </summary>
		private bool CheckOptionNumeric(TextBox textBox)
		{
			int ret;
			return string.IsNullOrEmpty(textBox.Text) || int.TryParse(textBox.Text, out ret);
		}

		/// <summary>
		/// Check that input values match a specification.
		/// </summary>
		/// <returns>The result of checking.</returns>
		private bool CheckAll()
		{
			// Combines the title check with both numeric option checks. Option boxes 3 to 10 and
			// the other text fields accept any text.
			if (CheckTitle() && CheckOptionNumeric(this.txtOption1) && CheckOptionNumeric(this.txtOption2))
			{
				return true;
			}

			return false;
		}

		private MetaDataItem GetMetaDataItemFromInput()
		{
			// An empty option box gives a null number. int.Parse throws on any other text that
			// CheckOptionNumeric rejects, so call this only while CheckAll() holds.
			var item = new MetaDataItem
			{
				Title = this.GetTextValue(txtTitle),
				Author = this.GetTextValue(txtAuthor),
				Copyright = this.GetTextValue(txtCopyright),
				Description = this.GetTextValue(txtDescription),
				Keywords = this.GetTextValue(txtKeyword),
				User1 = string.IsNullOrEmpty(this.txtOption1.Text) ? (int?)null : int.Parse(this.txtOption1.Text),
				User2 = string.IsNullOrEmpty(this.txtOption2.Text) ? (int?)null : int.Parse(this.txtOption2.Text),
				User3 = this.GetTextValue(txtOption3),
				User4 = this.GetTextValue(txtOption4),
				User5 = this.GetTextValue(txtOption5),
				User6 = this.GetTextValue(txtOption6),
				User7 = this.GetTextValue(txtOption7),
				User8 = this.GetTextValue(txtOption8),
				User9 = this.GetTextValue(txtOption9),
				User10 = this.GetTextValue(txtOption10)
			};

			return item;
		}

		/// <summary>
		/// Method of gets the trimmed text of a text box.
		/// </summary>
		/// <param name="textBox">Text box</param>
		/// <returns>The trimmed text, or null</returns>
		private string GetTextValue(TextBox textBox)
		{
			// Returns null only when Text is null. Otherwise leading and trailing whitespace is
			// removed, so "  Intro  " becomes "Intro".
			if(textBox.Text != null)
			{
				return textBox.Text.Trim();
			}

			return null;
		}

		/// <summary>
		/// Method of gets the meta-data from the project. 
		/// </summary>
		/// <returns>Meta-data</returns>
		private MetaDataItem GetMetaDataItemFromProject()
		{
			// Reads the project's current meta-data. This needs _project to be non-null, so it
			// cannot run after Dispose has cleared the field.
			return this._project.MetaData.MetaDataItem;
		}

		/// <summary>
		/// Method of display the given Meta-data. 
		/// </summary>
		/// <param name="item">Meta-data</param>
		private void SetMetaDataItemToInput(MetaDataItem item)
		{
			// The item must not be null. Each text box takes the project's value directly.
			this.txtTitle.Text = item.Title;
			this.txtAuthor.Text = item.Author;
			this.txtCopyright.Text = item.Copyright;
			this.txtKeyword.Text = item.Keywords;

			// A null number leaves its box empty, and an empty box passes CheckOptionNumeric.
			if(item.User1 != null)
			{
				this.txtOption1.Text = item.User1.ToString();
			}

			if(item.User2 != null)
			{
				this.txtOption2.Text = item.User2.ToString();
			}
			this.txtDescription.Text = item.Description;
			this.txtOption3.Text = item.User3;
			this.txtOption4.Text = item.User4;
			this.txtOption5.Text = item.User5;
			this.txtOption6.Text = item.User6;
			this.txtOption7.Text = item.User7;
			this.txtOption8.Text = item.User8;
			this.txtOption9.Text = item.User9;
			this.txtOption10.Text = item.User10;
		}

		private void SetControlForDirty()
		{
			// Each input box is paired with its label here, all fifteen of them, from title
			// through option 10.
			this._checkEditControl.SetControl(this.txtTitle, this.lblTitle);
			this._checkEditControl.SetControl(this.txtAuthor, this.lblAuthor);
			this._checkEditControl.SetControl(this.txtCopyright, this.lblCopyright);
			this._checkEditControl.SetControl(this.txtDescription, this.lblDescription);
			this._checkEditControl.SetControl(this.txtKeyword, this.lblKeyword);
			this._checkEditControl.SetControl(this.txtOption1, this.lblOption1);
			this._checkEditControl.SetControl(this.txtOption2, this.lblOption2);
			this._checkEditControl.SetControl(this.txtOption3, this.lblOption3);
			this._checkEditControl.SetControl(this.txtOption4, this.lblOption4);
			this._checkEditControl.SetControl(this.txtOption5, this.lblOption5);
			this._checkEditControl.SetControl(this.txtOption6, this.lblOption6);
			this._checkEditControl.SetControl(this.txtOption7, this.lblOption7);
			this._checkEditControl.SetControl(this.txtOption8, this.lblOption8);
			this._checkEditControl.SetControl(this.txtOption9, this.lblOption9);
			this._checkEditControl.SetControl(this.txtOption10, this.lblOption10);
		}

		#endregion Private Method

		private void MetadataDialog_Closing(object sender, CancelEventArgs e)
		{
			// Prompts only when the close did not follow a successful OK and the watcher reports
			// edits. The default button is No, and any answer other than Yes cancels the close.
			if (!this._canClose &&
				this._checkEditControl.IsChanged &&
				MessageBox.Show(Properties.Resources.MSG_CLOSE_CONFIRMATION, this._messageTitle,
					MessageBoxButton.YesNo, MessageBoxImage.Asterisk, MessageBoxResult.No) != MessageBoxResult.Yes)
			{
				e.Cancel = true;
			}
		}
	}
}
