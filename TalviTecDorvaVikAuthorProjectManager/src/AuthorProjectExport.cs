using System.IO;
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.ProjectManager
{
	/// <summary>
	/// ライブプロジェクトをオーサーのプロジェクト（スライド動画）として書き出す：
	/// スライド・同期コマンド・メタデータはそのまま、収録動画はレイヤーのソースにする
	/// </summary>
	public static class AuthorProjectExport
	{
		/// <param name="newSourceVideo">収録動画（null かパスが空なら動画なし）</param>
		public static void Export(VideoProject liveProject, VideoInfo newSourceVideo, string projectFile, string workFolder)
		{
			string projectFolder = ProjectStore.CreateFolder(workFolder);
			try
			{
				liveProject.Save(projectFolder);
				VideoProject project = new VideoProject();
				project.Load(projectFolder);
				project.Mode = VideoProjectMode.SlideVideo;
				project.SetSourceVideo(null);
				if (newSourceVideo != null && newSourceVideo.Path != "")
				{
					project.SourceLayers.SetSource(project.SourceLayers.AddSourceLayer(false), 0, new SourceData
					{
						Path = newSourceVideo.Path,
						FileName = Path.GetFileName(newSourceVideo.Path),
						Duration = newSourceVideo.Duration,
						HasAudio = true,
						HasVideo = true
					});
				}
				ProjectStore.Save(project, projectFolder, projectFile, workFolder);
			}
			finally
			{
				Directory.Delete(projectFolder, true);
			}
		}
	}
}
