using System;
using System.IO;
using System.Linq;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;
using TalviTec.DorvaVik.Tests.ProjectData;
using Xunit;

namespace TalviTec.DorvaVik.Tests.UiHelper
{
	public class ScriptViewDeleteTests : IDisposable
	{
		private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		public void Dispose()
		{
			Directory.Delete(_folder, true);
		}

		[Fact]
		public void ARecordedPageCommandListedInTheScriptViewIsDeletedAsTheMainWindowDeletesTheSelection()
		{
			var project = new VideoProject { Mode = VideoProjectMode.SlideVideo };
			var processor = new UiCommandProcessor();
			ISyncSlide[] slides = { new SyncSlide(SlidePageType.JpegImage, "a", SlideFiles.MakeJpeg(_folder, "a.jpg")) };
			SlideFiles.Wait(handler => project.SyncData.ImportSlideCompleted += handler, () => processor.Do(new AddSyncSlideUiCommand(project, slides), true));
			// As MaterialSyncPageDisplay records a page turn.
			processor.Do(new AddSyncCommandUiCommand(project, new PageCommand(0, project.SyncData.Pages[0].PageId, 61500)), true);

			// MaterialTab's script list; the selected row's command is what MainWindow.DeleteSelectedItem gets.
			SyncCommandContent row = SyncCommandContent.CreateList(project.SyncData).Single();
			Assert.Equal(new[] { "00:01:01.5", "ページ", "a" }, new[] { row.StartTime, row.CommandType, row.PageTitle });
			processor.Do(new DeleteSyncCommandUiCommand(project, row.SyncCommand.CommandId), true);
			Assert.Empty(SyncCommandContent.CreateList(project.SyncData));

			processor.Undo();
			Assert.Equal(61500, SyncCommandContent.CreateList(project.SyncData).Single().Position);
		}
	}
}
