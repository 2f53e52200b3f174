using System;
using System.IO;
using System.Threading;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.Ui.Logics;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.Server;
using Xunit;

namespace TalviTec.DorvaVik.Tests.UiHelper
{
	public class MetaDataDocumentCommandTests
	{
		private readonly UiCommandProcessor _processor = new UiCommandProcessor();

		[Fact]
		public void MetaDataIsUpdatedOnVideoAndDocumentProjects()
		{
			// As ContentsMetaSettingsDialog does.
			var video = new VideoProject();
			_processor.Do(new UpdateMetaDataUiCommand(video, new MetaDataItem { Title = "lecture", User1 = 3 }), true);
			Assert.Equal("lecture", video.MetaData.MetaDataItem.Title);
			Assert.Equal(3, video.MetaData.MetaDataItem.User1);

			var document = new DocumentProject();
			_processor.Do(new UpdateMetaDataUiCommand(document, new MetaDataItem { Title = "notes" }), true);
			Assert.Equal("notes", document.MetaData.MetaDataItem.Title);
			Assert.Null(_processor.Undo());
		}

		[Fact]
		public void DocumentIsImportedWithItsFolderToTheCompletedState()
		{
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			try
			{
				Directory.CreateDirectory(Path.Combine(folder, "img"));
				File.WriteAllText(Path.Combine(folder, "index.html"), "<html></html>");
				File.WriteAllText(Path.Combine(folder, "img", "a.txt"), "a");
				var project = new DocumentProject();

				// As DocumentImportDialog does.
				string file = Path.Combine(folder, "index.html");
				var state = new DocumentImportState(project, file);
				using (var completed = new ManualResetEventSlim())
				{
					state.StateCanged += (sender, e) => completed.Set();
					_processor.Do(new SetDocumentUiCommand(project, new SourceFile { Id = -1, Url = file, Title = "index.html", Description = "index.html" }, true), true);
					Assert.True(completed.Wait(TimeSpan.FromSeconds(30)));
				}

				Assert.True(state.GetState().IsCompleted);
				Assert.Null(state.GetState().Error);
				Assert.Equal(2, project.DocumentData.SourceFileCount);
				Assert.Equal("index.html", project.DocumentData.GetMainSourceFile().Title);
				Assert.True(project.IsDafCreatable);
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}
	}
}
