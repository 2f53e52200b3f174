// Stand-in for Microsoft.WindowsAPICodePack.Dialogs (the Windows API Code Pack), which no package
// registry here serves: the members that the programs call, handing on to the file and folder
// dialogs of System.Windows.Forms.
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using Forms = System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
	public enum CommonFileDialogResult
	{
		None,
		Ok,
		Cancel
	}

	/// <summary>A file type filter: a display name and a list of extensions.</summary>
	public class CommonFileDialogFilter
	{
		public CommonFileDialogFilter(string displayName, string extensionList)
		{
			DisplayName = displayName;
			Extensions = extensionList.Split(',', ';').Select(x => x.Trim().TrimStart('*', '.')).ToArray();
		}

		internal string DisplayName { get; private set; }

		internal string[] Extensions { get; private set; }

		internal string ToFormsFilter()
		{
			string patterns = string.Join(";", Extensions.Select(x => "*." + x));
			return DisplayName + " (" + patterns + ")|" + patterns;
		}
	}

	/// <summary>Picks one file or one folder.</summary>
	public class CommonOpenFileDialog
	{
		public CommonOpenFileDialog()
		{
			Filters = new Collection<CommonFileDialogFilter>();
		}

		public string Title { get; set; }

		public string InitialDirectory { get; set; }

		public bool IsFolderPicker { get; set; }

		public bool EnsureReadOnly { get; set; }

		public bool AllowNonFileSystemItems { get; set; }

		public Collection<CommonFileDialogFilter> Filters { get; private set; }

		public string FileName { get; private set; }

		public CommonFileDialogResult ShowDialog(Window ownerWindow)
		{
			Forms.NativeWindow owner = new Forms.NativeWindow();
			if (ownerWindow != null)
			{
				owner.AssignHandle(new WindowInteropHelper(ownerWindow).Handle);
			}
			Forms.DialogResult result;
			if (IsFolderPicker)
			{
				using (Forms.FolderBrowserDialog dialog = new Forms.FolderBrowserDialog())
				{
					dialog.Description = Title;
					dialog.SelectedPath = InitialDirectory;
					result = dialog.ShowDialog(owner);
					FileName = dialog.SelectedPath;
				}
			}
			else
			{
				using (Forms.OpenFileDialog dialog = new Forms.OpenFileDialog())
				{
					dialog.Title = Title;
					dialog.InitialDirectory = InitialDirectory;
					dialog.ReadOnlyChecked = EnsureReadOnly;
					dialog.Filter = string.Join("|", Filters.Select(x => x.ToFormsFilter()));
					result = dialog.ShowDialog(owner);
					FileName = dialog.FileName;
				}
			}
			owner.ReleaseHandle();
			return result == Forms.DialogResult.OK ? CommonFileDialogResult.Ok : CommonFileDialogResult.Cancel;
		}
	}
}
