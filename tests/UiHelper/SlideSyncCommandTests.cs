using System;
using System.IO;
using System.Linq;
using System.Threading;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.Ui.Logics;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.Framework;
using TalviTec.DorvaVik.Tests.ProjectData;
using Xunit;

namespace TalviTec.DorvaVik.Tests.UiHelper
{
	public class SlideSyncCommandTests : IDisposable
	{
		private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly VideoProject _project = new VideoProject { Mode = VideoProjectMode.SlideVideo };
		private readonly UiCommandProcessor _processor = new UiCommandProcessor();

		public void Dispose()
		{
			Directory.Delete(_folder, true);
		}

		/// <summary>
		/// Imports the slides as MaterialSyncImportDialog does, waiting for the import state to complete.
		/// </summary>
		private ProgressState ImportSlides(params ISyncSlide[] slides)
		{
			var state = new SlideImportState(_project, slides);
			using (var completed = new ManualResetEventSlim())
			{
				state.StateCanged += (sender, e) => { if (e.GetState().IsCompleted) completed.Set(); };
				_processor.Do(new AddSyncSlideUiCommand(_project, slides), true);
				Assert.True(completed.Wait(TimeSpan.FromSeconds(30)));
			}
			return state.GetState();
		}

		[Fact]
		public void SlidesAreImportedToTheCompletedStateThenReorderedFlaggedAndDeleted()
		{
			ProgressState state = ImportSlides(
				new SyncSlide(SlidePageType.JpegImage, "a", SlideFiles.MakeJpeg(_folder, "a.jpg")),
				new SyncSlide(SlidePageType.Document, "b", SlideFiles.MakePdf(_folder, "b.pdf")));
			Assert.Null(state.Error);
			Assert.Equal(100, state.Progress);
			Assert.Equal(new[] { "a", "b" }, _project.SyncData.GetPagesSortedByOrder().Select(p => p.Title));

			// As 008's PageViewControl moves a page down.
			_processor.Do(new UpdatePageOrderUiCommand(_project, 1, 2), true);
			Assert.Equal(new[] { "b", "a" }, _project.SyncData.GetPagesSortedByOrder().Select(p => p.Title));

			// As MaterialPageSettingDialog does.
			ISyncPage page = _project.SyncData.GetPagesSortedByOrder()[1];
			_processor.Do(new UpdateSyncPageUiCommand(_project, new ImgPage(page.PageId, "renamed", "key", "note")), true);
			Assert.Equal("renamed", _project.SyncData.GetSyncPage(page.PageId).Title);
			_processor.Undo();
			Assert.Equal("a", _project.SyncData.GetSyncPage(page.PageId).Title);
			_processor.Redo();
			Assert.Equal("renamed", _project.SyncData.GetSyncPage(page.PageId).Title);

			ISyncSlide first = _project.SyncData.Slides[0];
			_processor.Do(new UpdateAllSyncSlideDownloadPropertyUiCommand(_project, true), true);
			_processor.Do(new UpdateSyncSlideDownloadPropertyUiCommand(_project, first.SlideId, false), true);
			Assert.Equal(new[] { false, true }, _project.SyncData.Slides.Select(slide => slide.CanDownload));
			_processor.Do(new UpdateSyncSlideDisplayPropertyUiCommand(_project, true), true);
			Assert.True(_project.LimitsImageDeliveryType);

			CommandRun.DoWithoutUndo(_processor, _project, new DeleteSyncSlideUiCommand(_project, first.SlideId),
				() => Assert.Equal(new[] { "b" }, _project.SyncData.GetPagesSortedByOrder().Select(p => p.Title)));
		}

		[Fact]
		public void SyncCommandsAreAddedUpdatedOffsetSavedLoadedAndDeleted()
		{
			ImportSlides(new SyncSlide(SlidePageType.JpegImage, "a", SlideFiles.MakeJpeg(_folder, "a.jpg")),
				new SyncSlide(SlidePageType.JpegImage, "b", SlideFiles.MakeJpeg(_folder, "b.jpg")));
			ISyncPage[] pages = _project.SyncData.GetPagesSortedByOrder();

			CommandRun.DoUndoRedo(_processor, _project, new AddSyncCommandUiCommand(_project, new PageCommand(0, pages[0].PageId, 1000)),
				() => Assert.Equal(1, _project.SyncData.CommandCount));
			CommandRun.DoUndoRedo(_processor, _project, new AddSyncCommandUiCommand(_project, new PageCommand(0, pages[1].PageId, 3000)),
				() => Assert.Equal(2, _project.SyncData.CommandCount));
			ISyncCommand second = _project.SyncData.Commands[1];
			CommandRun.DoUndoRedo(_processor, _project, new UpdateSyncCommandUiCommand(_project, new PageCommand(second.CommandId, pages[1].PageId, 2500)),
				() => Assert.Equal(2500, _project.SyncData.GetSyncCommand(second.CommandId).Position));
			// As MaterialSyncPageDisplay does: a pointer on a page that is not shown at its position is refused.
			Assert.Throws<MdOperationForbiddenException>(() => _processor.Do(new AddSyncCommandUiCommand(_project,
				new PointerCommand(0, pages[0].PageId, 3000, 0.5f, 0.5f, PointerColor.Red, 0)), true));

			CommandRun.DoWithoutUndo(_processor, _project, new OffsetSyncCommandUiCommand(_project, 500, 2000),
				() => Assert.Equal(new long[] { 1000, 3000 }, _project.SyncData.Commands.Select(c => c.Position)));

			string script = Path.Combine(_folder, "script.txt");
			_processor.Do(new SaveSyncCommandScriptFileUiCommand(_project, script), true);
			File.AppendAllText(script, "4000,page,99\nnot a command\n");
			CommandRun.DoUndoRedo(_processor, _project, new DeleteSyncCommandUiCommand(_project, second.CommandId),
				() => Assert.Equal(1, _project.SyncData.CommandCount));
			CommandRun.DoWithoutUndo(_processor, _project, new DeleteAllSyncCommandUiCommand(_project),
				() => Assert.Equal(0, _project.SyncData.CommandCount));

			ScriptImportedEventArgs imported = null;
			_project.SyncData.SyncCommandScriptImported += (sender, e) => imported = e;
			CommandRun.DoWithoutUndo(_processor, _project, new LoadSyncCommandScriptFileUiCommand(_project, script),
				() => Assert.Equal(new long[] { 1000, 3000 }, _project.SyncData.Commands.Select(c => c.Position)));
			// MainWindow reports the lines it could not take.
			Assert.Equal(new[] { 2, 1, 1 }, new[] { imported.CasesOfValid, imported.CasesOfInvalidPageId, imported.CasesOfInvalidScriptFormat });
		}
	}
}
