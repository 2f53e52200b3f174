using System;
using System.IO;
using System.Linq;
using System.Threading;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.Tests.ProjectData;
using Xunit;

namespace TalviTec.DorvaVik.Tests.ProjectData2
{
	public class SlideKindsSaveTests : IDisposable
	{
		private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		public void Dispose()
		{
			Directory.Delete(_folder, true);
		}

		[Fact]
		public void JpegScreenCaptureAndUrlSlidesAreSavedReopenedAndSavedAgain()
		{
			var project = new VideoProject { Mode = VideoProjectMode.SlideVideo };
			var processor = new UiCommandProcessor();
			using (var completed = new SemaphoreSlim(0))
			{
				project.SyncData.ImportSlideCompleted += (sender, e) => completed.Release();
				// As MaterialSyncImportDialog adds a JPEG and a URL, then PcScreenCaptureDialog its recording (a movie slide).
				processor.Do(new AddSyncSlideUiCommand(project, new ISyncSlide[] {
					new SyncSlide(SlidePageType.JpegImage, "jpeg", SlideFiles.MakeJpeg(_folder, "a.jpg")), new SyncSlide(SlidePageType.Url, "web", "http://localhost/") }), true);
				Assert.True(completed.Wait(TimeSpan.FromSeconds(30)));
				processor.Do(new AddSyncSlideUiCommand(project, new ISyncSlide[] { new SyncSlide(SlidePageType.Movie, "screen", TestMedia.MakeVideo(_folder)) }, "screen"), true);
				Assert.True(completed.Wait(TimeSpan.FromSeconds(30)));
			}
			string work = Directory.CreateDirectory(Path.Combine(_folder, "work")).FullName;
			string file = Path.Combine(_folder, "lecture.dapx");
			ProjectStore.Save(project, ProjectStore.CreateFolder(work), file, work);

			// As ToolMgr saves an opened project again: into the folder it was opened in.
			string folder;
			IProject opened = ProjectStore.Open(file, work, () => new VideoProject(), out folder);
			ProjectStore.Save(opened, folder, file, work);
			var reopened = (IVideoProject)ProjectStore.Open(file, work, () => new VideoProject(), out folder);

			var kinds = new[] { SlidePageType.JpegImage, SlidePageType.Url, SlidePageType.Movie };
			Assert.Equal(kinds, reopened.SyncData.Slides.Select(slide => slide.SlideType).ToArray());
			Assert.Equal(kinds, reopened.SyncData.GetPagesSortedByOrder().Select(page => page.PageType).ToArray());
			Assert.True(File.Exists(((IImgPage)reopened.SyncData.GetPagesSortedByOrder()[2]).LargeThumbnailPath));
		}
	}
}
