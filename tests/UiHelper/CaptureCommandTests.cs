using System;
using System.IO;
using System.Linq;
using System.Threading;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.Ui.Logics;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.Tests.ProjectData;
using Xunit;

namespace TalviTec.DorvaVik.Tests.UiHelper
{
	public class CaptureCommandTests : IDisposable
	{
		private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly VideoProject _project = new VideoProject { Mode = VideoProjectMode.EasyCapture };
		private readonly UiCommandProcessor _processor = new UiCommandProcessor();

		public void Dispose()
		{
			Directory.Delete(_folder, true);
		}

		/// <summary>
		/// Imports images as CaptureImageImportDialog does, waiting for the import state to complete.
		/// </summary>
		private ProgressState ImportImages(params string[] titles)
		{
			CaptureInfo[] infos = titles.Select(title => new CaptureInfo { Url = SlideFiles.MakeJpeg(_folder, title + ".jpg"), Title = title }).ToArray();
			var state = new CaptureImageImportState(_project, infos);
			using (var completed = new ManualResetEventSlim())
			{
				state.StateCanged += (sender, e) => { if (e.GetState().IsCompleted) completed.Set(); };
				_processor.Do(new AddCaptureImageUiCommand(_project, infos), true);
				Assert.True(completed.Wait(TimeSpan.FromSeconds(30)));
			}
			return state.GetState();
		}

		[Fact]
		public void CaptureImagesAreImportedRetitledAndDeleted()
		{
			ProgressState state = ImportImages("one", "two");
			Assert.Null(state.Error);
			Assert.Equal(new[] { "one", "two" }, _project.VoiceImageData.GetCaptureInfoList().Select(info => info.Title));

			CaptureInfo first = _project.VoiceImageData.GetCaptureInfoList()[0];
			first.Title = "renamed";
			_processor.Do(new UpdateCaptureUiCommand(_project, first), true);
			Assert.Equal("renamed", _project.VoiceImageData.GetCaptureInfo(first.CaptureId).Title);
			_processor.Undo();
			Assert.Equal("one", _project.VoiceImageData.GetCaptureInfo(first.CaptureId).Title);
			_processor.Redo();
			Assert.Equal("renamed", _project.VoiceImageData.GetCaptureInfo(first.CaptureId).Title);

			_processor.Do(new DeleteCaptureImageUiCommand(_project, first.CaptureId), true);
			Assert.Equal(new[] { "two" }, _project.VoiceImageData.GetCaptureInfoList().Select(info => info.Title));
			Assert.Null(_processor.Undo());
		}
	
		[Fact]
		public void CaptureAndTagCommandsAreAddedUpdatedAndDeleted()
		{
			ImportImages("one");
			int captureId = _project.VoiceImageData.GetCaptureInfoList()[0].CaptureId;
			// As PlayControl does for a 10 s narration.
			_project.VoiceImageData.ResetCaptureCommandDuration(10000);

			// As TimeLineCaptureHeader does at the player position.
			CommandRun.DoUndoRedo(_processor, _project, new AddCaptureCommandUiCommand(_project, new CaptureCommand(_project.VoiceImageData.NextCommandId, captureId) { StartPosition = 1000 }),
				() => Assert.Equal(1, _project.VoiceImageData.CaptureCommandCount));
			ICaptureCommand capture = _project.VoiceImageData.GetCaptureCommandList()[0];

			// As TagSettingDialog does.
			var tag = new TagCommand(0, capture.ReferenceCaptureId, capture.CommandId) { StartPosition = 2000, EndPosition = 3000, Text = "tag" };
			CommandRun.DoUndoRedo(_processor, _project, new AddCaptureCommandUiCommand(_project, tag),
				() => Assert.Equal(1, _project.VoiceImageData.TagCommandCount));
			var added = (TagCommand)_project.VoiceImageData.GetCaptureCommandList(CaptureCommandType.Tag).Single();
			var moved = new TagCommand(added.CommandId, added.ReferenceCaptureId, added.ReferenceCommandId) { StartPosition = 4000, EndPosition = 5000, Text = "moved" };
			CommandRun.DoUndoRedo(_processor, _project, new UpdateCaptureCommandUiCommand(_project, moved),
				() => Assert.Equal(4000, _project.VoiceImageData.GetCaptureCommand(added.CommandId).StartPosition));

			CommandRun.DoUndoRedo(_processor, _project, new DeleteCaptureCommandUiCommand(_project, added.CommandId),
				() => Assert.Equal(0, _project.VoiceImageData.TagCommandCount));
			CommandRun.DoWithoutUndo(_processor, _project, new DeleteAllCaptureCommandUiCommand(_project),
				() => Assert.Empty(_project.VoiceImageData.GetCaptureCommandList()));
		}
	}
}
