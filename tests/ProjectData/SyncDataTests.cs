using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Framework;
using Xunit;

namespace TalviTec.DorvaVik.Tests.ProjectData
{
	public class SyncDataTests : IDisposable
	{
		private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		public void Dispose()
		{
			Directory.Delete(_folder, true);
		}

		internal static VideoProject ImportSlides(string folder)
		{
			var project = new VideoProject { Mode = VideoProjectMode.SlideVideo };
			ISyncSlide[] slides =
			{
				new SyncSlide(SlidePageType.JpegImage, "a", SlideFiles.MakeJpeg(folder, "a.jpg")),
				new SyncSlide(SlidePageType.JpegImage, "b", SlideFiles.MakeJpeg(folder, "b.jpg")),
				new SyncSlide(SlidePageType.Document, "c", SlideFiles.MakePdf(folder, "c.pdf"))
			};
			var failures = new List<Exception>();
			project.SyncData.ImportSlideProgressChanged += (sender, e) => failures.Add(e.Exception);
			SlideFiles.Wait(handler => project.SyncData.ImportSlideCompleted += handler, () => project.SyncData.ImportSlideAsync(slides));
			Assert.Equal(new Exception[3], failures);
			return project;
		}

		[Fact]
		public void JpegPdfAndMovieSlidesBecomePagesWithThumbnails()
		{
			VideoProject project = ImportSlides(_folder);
			SlideFiles.Wait(handler => project.SyncData.ImportSlideCompleted += handler, () => project.SyncData.ImportSlideAsync(
				new ISyncSlide[] { new SyncSlide(SlidePageType.Movie, "screen", TestMedia.MakeVideo(_folder)) }, "d"));

			ISyncPage[] pages = project.SyncData.GetPagesSortedByOrder();
			Assert.Equal(new[] { "a", "b", "c", "d" }, pages.Select(page => page.Title));
			Assert.Equal(new[] { SlidePageType.JpegImage, SlidePageType.JpegImage, SlidePageType.Document, SlidePageType.Movie }, pages.Select(page => page.PageType).ToArray());
			Assert.All(pages.Cast<IImgPage>(), page => Assert.True(File.Exists(page.LargeThumbnailPath) && File.Exists(page.SmallThumbnailPath)));
			Assert.Equal(pages[2].PageId, project.SyncData.GetSyncSlide(pages[2].ParentSlideId).Pages.Single().PageId);
		}

		[Fact]
		public void DeletedSlideInvalidatesItsCommandsAndARemovedPageCommandTakesItsPointers()
		{
			VideoProject project = ImportSlides(_folder);
			ISyncPage[] pages = project.SyncData.GetPagesSortedByOrder();
			ISyncData sync = project.SyncData;
			sync.AddSyncCommand(new PageCommand(0, pages[0].PageId, 0));
			sync.AddSyncCommand(new PointerCommand(0, pages[0].PageId, 100, 0, 0, PointerColor.Blue, 0));
			sync.AddSyncCommand(new PageCommand(0, pages[1].PageId, 5000));
			sync.CutCommandPositionAdjust(1000, 3000);
			Assert.Equal(new long[] { 0, 100, 3000 }, sync.Commands.Select(command => command.Position).ToArray());

			sync.DeleteSlide(pages[1].ParentSlideId);
			Assert.Equal(new[] { true, true, false }, sync.Commands.Select(command => command.IsValid).ToArray());
			Assert.Equal(new[] { 1, 2 }, sync.GetPagesSortedByOrder().Select(page => page.PageOrder).ToArray());

			sync.RemoveSyncCommand(true, sync.Commands[0].CommandId);
			Assert.Equal(SyncCommandType.Page, sync.Commands.Single().Type);
		}

		[Fact]
		public void AFailedSlideIsReportedWhileTheOthersAreImported()
		{
			var project = new VideoProject();
			ISyncSlide missing = new SyncSlide(SlidePageType.JpegImage, "x", Path.Combine(Directory.CreateDirectory(_folder).FullName, "missing.jpg"));
			var reported = new List<ISyncSlide>();
			project.SyncData.ImportSlideProgressChanged += (sender, e) => { if (e.Exception is MdApplicationException) reported.Add(e.Slide); };
			SlideFiles.Wait(handler => project.SyncData.ImportSlideCompleted += handler, () => project.SyncData.ImportSlideAsync(
				new[] { missing, new SyncSlide(SlidePageType.Url, "web", "http://localhost/") }, "page"));

			Assert.Equal(new[] { missing }, reported);
			Assert.Equal("http://localhost/", project.SyncData.Pages.Single().Url);
			Assert.Equal("page", project.SyncData.Pages.Single().Title);
		}
	}
}
