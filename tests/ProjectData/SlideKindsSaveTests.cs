using System;
using System.IO;
using System.Linq;
using System.Threading;
using TalviTec.DorvaVik.Author.DafConvert.Ex;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.Tests.Managers;
using Xunit;

namespace TalviTec.DorvaVik.Tests.ProjectData
{
	public class SlideKindsSaveTests : IDisposable
	{
		private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		public void Dispose()
		{
			Directory.Delete(_folder, true);
		}

		[Fact]
		public void JpegScreenCaptureAndUrlSlidesAreSavedReopenedSavedAgainAndExported()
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
				processor.Do(new AddSyncSlideUiCommand(project, new ISyncSlide[] { new SyncSlide(SlidePageType.Movie, "screen", TestMedia.MakeVideo(_folder, "screen.wmv")) }, "screen"), true);
				Assert.True(completed.Wait(TimeSpan.FromSeconds(30)));
			}
			// The lecture video that a DAF needs beside the slides.
			project.SourceLayers.SetSource(project.SourceLayers.AddSourceLayer(false), 0, new SourceData
				{ Path = TestMedia.MakeVideo(Path.Combine(_folder, "media")), FileName = "clip.mp4", Duration = 2000, HasAudio = true, HasVideo = true });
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

			// Exported as CreateDafAsync does: the recording becomes an mp4 in the DAF that keeps its sound.
			Assert.Null(ManagerTests.Export(reopened, work, ProjectStore.CreateFolder(work), null, Path.Combine(_folder, "lecture.daf")).Error);
			string movie = Path.Combine(_folder, "screen.mp4");
			using (var daf = new DafStream(Path.Combine(_folder, "lecture.daf"), true))
			using (Stream copy = File.Create(movie))
			{
				daf.Read(daf.GetEntries().Single(e => e.EntryType == "web" && e.EntryName.EndsWith("_.mp4"))).CopyTo(copy);
			}
			Assert.Equal(440, (int)Math.Round(TestMedia.ToneAt(movie, 1) / 20.0) * 20);
		}
	}
}
