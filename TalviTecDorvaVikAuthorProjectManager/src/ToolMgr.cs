using System;
using System.ComponentModel;
using TalviTec.DorvaVik.Author.Licence;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.SettingsManager;

namespace TalviTec.DorvaVik.Author.ProjectManager
{
	/// <summary>
	/// マネージャ共通：ライセンスの確認、プロジェクトの保存、DaF の書き出し、変更の有無
	/// </summary>
	public abstract class ToolMgr : IToolMgr
	{
		private IProject _project;
		private string _projectFolder;
		private bool _isDirty;
		private DafExport _dafExport;

		public event AsyncCompletedEventHandler OpenProjectCompleted;
		public event AsyncCompletedEventHandler SaveProjectCompleted;
		public event AsyncCompletedEventHandler CreateDafCompleted;

		/// <summary>
		/// ライセンスを確認する（無ければ LicenceNotFoundException など）
		/// </summary>
		protected ToolMgr()
		{
			LicenceValidator.Validate();
		}

		public IProject Project
		{
			get { return _project; }
		}

		public string CurrentProjectFile { get; private set; }

		public bool IsDirty
		{
			get { return _isDirty; }
		}

		/// <summary>変更なしにする</summary>
		public void ClearDirty()
		{
			_isDirty = false;
		}

		/// <summary>次の DaF 書き出しで先頭に置く無音の音声（AuthorMgr.CreateSoundlessWave）</summary>
		protected NarrationData SoundlessWave { get; set; }

		/// <summary>作業フォルダ（設定）</summary>
		protected static string WorkFolder
		{
			get { return new DepoSettings().WorkFolder; }
		}

		/// <summary>
		/// 編集するプロジェクトを替える（変更なしの状態から）
		/// </summary>
		protected void SetProject(IProject project, string projectFolder, string projectFile)
		{
			_project = project;
			_projectFolder = projectFolder ?? ProjectStore.CreateFolder(WorkFolder);
			CurrentProjectFile = projectFile;
			_isDirty = false;
			SoundlessWave = null;
			ProjectStore.WatchChanges(project, () => _isDirty = true);
		}

		/// <summary>
		/// プロジェクトファイルを開く
		/// </summary>
		protected void OpenProjectAsync(string projectFile, Func<VideoProject> newVideoProject)
		{
			string projectFolder = null;
			IProject project = null;
			AsyncWork.Run(() => project = ProjectStore.Open(projectFile, WorkFolder, newVideoProject, out projectFolder), e =>
			{
				if (e.Error == null)
				{
					SetProject(project, projectFolder, projectFile);
				}
				OpenProjectCompleted?.Invoke(this, e);
			});
		}

		public void SaveProjectAsync()
		{
			SaveProjectAsync(CurrentProjectFile);
		}

		public void SaveProjectAsync(string projectFile)
		{
			SaveProjectAsync(projectFile, e => SaveProjectCompleted?.Invoke(this, e));
		}

		/// <summary>
		/// プロジェクトを保存する（終わると completed）
		/// </summary>
		protected void SaveProjectAsync(string projectFile, Action<AsyncCompletedEventArgs> completed)
		{
			AsyncWork.Run(() => ProjectStore.Save(_project, _projectFolder, projectFile, WorkFolder), e =>
			{
				if (e.Error == null)
				{
					CurrentProjectFile = projectFile;
					_isDirty = false;
				}
				completed(e);
			});
		}

		public void CreateDafAsync(string dafFile, int outputType)
		{
			_dafExport = new DafExport(WorkFolder);
			_dafExport.CreateCompleted += (sender, e) =>
			{
				_dafExport = null;
				CreateDafCompleted?.Invoke(this, e);
			};
			_dafExport.CreateAsync(_project, _projectFolder, outputType, SoundlessWave, new DepoSettings(), dafFile);
			SoundlessWave = null;
		}

		public void CreateDafAbort()
		{
			DafExport dafExport = _dafExport;
			if (dafExport != null)
			{
				dafExport.Abort();
			}
		}

		public virtual void Dispose()
		{
			CreateDafAbort();
		}
	}
}
