using System;
using System.IO;
using System.Linq;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using Xunit;

namespace TalviTec.DorvaVik.Tests.ProjectData
{
	public class SyncSaveTests : IDisposable
	{
		private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		public void Dispose()
		{
			Directory.Delete(_folder, true);
		}

		private VideoProject MakeSlideProject()
		{
			VideoProject project = SyncDataTests.ImportSlides(_folder);
			ISyncPage[] pages = project.SyncData.GetPagesSortedByOrder();
			project.SyncData.AddSyncCommand(new PageCommand(0, pages[2].PageId, 0));
			project.SyncData.AddSyncCommand(new PointerCommand(0, pages[2].PageId, 500, 0.5f, 0.5f, PointerColor.Green, 0));
			return project;
		}

		[Fact]
		public void SavedProjectKeepsSlidesPagesCommandsAndCaptureData()
		{
			VideoProject project = VoiceImageDataTests.AddEasyCapture(MakeSlideProject(), _folder);
			project.SyncData.UpdatePageOrder(3, 1);
			string saved = Path.Combine(_folder, "saved");
			project.Save(saved);

			var loaded = new VideoProject();
			loaded.Load(saved);

			Assert.Equal(new[] { "c", "a", "b" }, loaded.SyncData.GetPagesSortedByOrder().Select(page => page.Title).ToArray());
			Assert.True(File.Exists(((IImgPage)loaded.SyncData.GetPagesSortedByOrder()[0]).LargeThumbnailPath));
			Assert.Equal(new[] { SyncCommandType.Page, SyncCommandType.Pointer }, loaded.SyncData.Commands.Select(command => command.Type).ToArray());
			Assert.Equal(PointerColor.Green, ((IPointerCommand)loaded.SyncData.Commands[1]).Color);
			VoiceImageData data = loaded.VoiceImageData;
			Assert.Equal(new[] { "one", "two" }, data.GetCaptureInfoList().Select(info => info.Title).ToArray());
			Assert.True(File.Exists(data.GetCaptureInfoList()[1].FullSizeFilePath));
			Assert.Equal("tag", ((TagCommand)data.GetCaptureCommandList(CaptureCommandType.Tag).Single()).Text);
			Assert.Equal(project.VoiceImageData.NextCommandId, data.NextCommandId);
		}

		[Fact]
		public void LiveProjectKeepsItsRecordingTimeAndTheCommandsRecorded()
		{
			var project = new LiveProject();
			SlideFiles.Wait(handler => project.SyncData.ImportSlideCompleted += handler, () => project.SyncData.ImportSlideAsync(
				new ISyncSlide[] { new SyncSlide(SlidePageType.JpegImage, "a", SlideFiles.MakeJpeg(_folder, "a.jpg")) }));
			int pageId = project.SyncData.Pages[0].PageId;
			project.SyncData.AddSyncCommand(new PageCommand(-1, pageId, 1200));
			project.SyncData.AddSyncCommand(new PointerCommand(-1, pageId, 2400, 0.1f, 0.2f, PointerColor.Blue, 0));
			var start = new DateTime(2024, 4, 1, 9, 0, 0);
			project.RecordingDateTime = new RecordingDateTime(start, start.AddMinutes(90)) { Duration = 5400000 };
			string saved = Path.Combine(_folder, "live");
			project.Save(saved);

			var loaded = new LiveProject();
			loaded.Load(saved);

			Assert.Equal(new object[] { start, start.AddMinutes(90), 5400000L },
				new object[] { loaded.RecordingDateTime.Start, loaded.RecordingDateTime.End, loaded.RecordingDateTime.Duration });
			Assert.Equal(new long[] { 1200, 2400 }, loaded.SyncData.Commands.Select(command => command.Position).ToArray());
		}
	}
}
