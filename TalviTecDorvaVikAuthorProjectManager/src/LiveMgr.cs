using System.ComponentModel;
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.ProjectManager
{
	/// <summary>
	/// ライブレコーダーのマネージャ（構築時にライセンスを確認する）
	/// </summary>
	public class LiveMgr : ToolMgr, ILiveMgr
	{
		public event AsyncCompletedEventHandler SaveLiveProjectCompleted;
		public event AsyncCompletedEventHandler ExportAuthorProjectCompleted;

		ILiveProject ILiveMgr.Project
		{
			get { return (ILiveProject)Project; }
		}

		public void CreateNewProject()
		{
			SetProject(new LiveProject(), null, null);
		}

		public void OpenProjectAsync(string projectFile)
		{
			OpenProjectAsync(projectFile, () => new LiveProject());
		}

		public void SaveLiveProjectAsync(VideoInfo newSourceVideo)
		{
			SaveLiveProjectAsync(newSourceVideo, CurrentProjectFile);
		}

		public void SaveLiveProjectAsync(VideoInfo newSourceVideo, string projectFile)
		{
			if (newSourceVideo != null)
			{
				((ILiveProject)Project).SetSourceVideo(newSourceVideo);
			}
			SaveProjectAsync(projectFile, e => SaveLiveProjectCompleted?.Invoke(this, e));
		}

		public void ExportAuthorProjectAsync(VideoInfo newSourceVideo, string projectFile)
		{
			VideoProject project = (VideoProject)Project;
			string workFolder = WorkFolder;
			AsyncWork.Run(() => AuthorProjectExport.Export(project, newSourceVideo, projectFile, workFolder),
				e => ExportAuthorProjectCompleted?.Invoke(this, e));
		}
	}
}
