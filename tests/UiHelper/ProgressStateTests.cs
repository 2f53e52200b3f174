using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.SettingsManager;
using TalviTec.DorvaVik.Author.Ui.Logics;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.Server;
using TalviTec.DorvaVik.Tests.ProjectData;
using Xunit;

namespace TalviTec.DorvaVik.Tests.UiHelper
{
	/// <summary>
	/// The progress states of the long tasks, fed by the classes the managers run (the managers themselves are refused by the licence check).
	/// </summary>
	public class ProgressStateTests : IDisposable
	{
		private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly Manager _manager;
		private readonly UiCommandProcessor _processor = new UiCommandProcessor();

		public ProgressStateTests()
		{
			_manager = new Manager(Directory.CreateDirectory(Path.Combine(_folder, "work")).FullName);
		}

		public void Dispose()
		{
			Directory.Delete(_folder, true);
		}

		[Fact]
		public void SavedThenOpenedProjectReachesTheCompletedStates()
		{
			var project = new VideoProject();
			project.MetaData.UpdateMetaDataItem(new MetaDataItem { Title = "lecture" });
			_manager.SetProject(project);
			string projectFile = Path.Combine(_folder, "lecture.dapx");

			// As MainWindow saves and exports, through the commands.
			ProgressState saved = Run(new ProjectSaveState(_manager, projectFile), () => _processor.Do(new SaveProjectUiCommand(_manager, projectFile), true));
			Assert.Null(saved.Error);
			Assert.Equal("lecture.dapx", saved.DetailMessage);

			_manager.SetProject(null);
			ProgressState opened = Run(new ProjectOpenState(_manager, projectFile), () => _manager.OpenProjectAsync(projectFile));
			Assert.Null(opened.Error);
			Assert.Equal("lecture", ((IVideoProject)_manager.Project).MetaData.MetaDataItem.Title);

			ProgressState failed = Run(new ProjectOpenState(_manager, projectFile), () => _manager.OpenProjectAsync(Path.Combine(_folder, "none.dapx")));
			Assert.NotNull(failed.Error);
		}

		[Fact]
		public void DafConvertOfTheRecordingReachesTheCompletedState()
		{
			string video = TestMedia.MakeVideo(Path.Combine(_folder, "media"));
			var project = new LiveProject();
			project.SetSourceVideo(new VideoInfo(video, 2000));
			project.SourceLayers.SetSource(project.SourceLayers.AddSourceLayer(false), 0,
				new SourceData { Path = video, FileName = "clip.mp4", Duration = 2000, HasAudio = true, HasVideo = true });
			_manager.SetProject(project);
			string daf = Path.Combine(_folder, "lecture.daf");

			ProgressState state = Run(new DafConvertState(_manager), () => _processor.Do(new CreateDafUiCommand(_manager, daf, 0), true));

			Assert.Null(state.Error);
			Assert.Equal(100, state.Progress);
			Assert.True(File.Exists(daf));
		}

		/// <summary>
		/// Starts the task and waits for the state to reach its completed state.
		/// </summary>
		private static ProgressState Run(IProcessState state, Action start)
		{
			using (var completed = new ManualResetEventSlim())
			{
				state.StateCanged += (sender, e) => { if (e.GetState().IsCompleted) completed.Set(); };
				start();
				Assert.True(completed.Wait(TimeSpan.FromMinutes(2)));
			}
			return state.GetState();
		}

		/// <summary>
		/// A tool manager handing on to what ToolMgr runs: ProjectStore for saving and opening, DafExport for the DaF.
		/// </summary>
		private class Manager : IToolMgr
		{
			private readonly string _work;
			private string _projectFolder;

			public Manager(string work)
			{
				_work = work;
			}

			public IProject Project { get; private set; }
			public string CurrentProjectFile { get; private set; }
			public bool IsDirty { get { return false; } }
			public event AsyncCompletedEventHandler OpenProjectCompleted;
			public event AsyncCompletedEventHandler SaveProjectCompleted;
			public event AsyncCompletedEventHandler CreateDafCompleted;

			public void SetProject(IProject project)
			{
				Project = project;
				_projectFolder = ProjectStore.CreateFolder(_work);
			}

			public void OpenProjectAsync(string projectFile)
			{
				Run(() => Project = ProjectStore.Open(projectFile, _work, () => new VideoProject(), out _projectFolder), e => OpenProjectCompleted(this, e));
			}

			public void SaveProjectAsync()
			{
				SaveProjectAsync(CurrentProjectFile);
			}

			public void SaveProjectAsync(string projectFile)
			{
				Run(() => ProjectStore.Save(Project, _projectFolder, projectFile, _work), e => SaveProjectCompleted(this, e));
			}

			public void CreateDafAsync(string dafFile, int outputType)
			{
				var export = new DafExport(_work);
				export.CreateCompleted += (sender, e) => CreateDafCompleted(this, e);
				export.CreateAsync(Project, _projectFolder, outputType, null, new DepoSettings(), dafFile);
			}

			public void CreateDafAbort()
			{
			}

			public void Dispose()
			{
			}

			private static void Run(Action work, Action<AsyncCompletedEventArgs> completed)
			{
				Task.Run(() =>
				{
					Exception error = null;
					try
					{
						work();
					}
					catch (Exception ex)
					{
						error = ex;
					}
					completed(new AsyncCompletedEventArgs(error, false, null));
				});
			}
		}
	}
}
