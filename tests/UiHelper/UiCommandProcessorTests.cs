using System.Resources;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using Xunit;

namespace TalviTec.DorvaVik.Tests.UiHelper
{
	public class UiCommandProcessorTests
	{
		private readonly VideoProject _project = new VideoProject { Mode = VideoProjectMode.VideoOnly };
		private readonly UiCommandProcessor _processor = new UiCommandProcessor();

		[Fact]
		public void UndoStackKeepsTheLastCommandStackCountCommands()
		{
			int first = _project.SourceLayers.AddSourceLayer(true);
			int second = _project.SourceLayers.AddSourceLayer(true);
			int undoCount = -1;
			_processor.UndoCommandStackChanged += (sender, e) => undoCount = e.StackCount;
			int limit = int.Parse(new ResourceManager("TalviTec.DorvaVik.Author.UiHelper.UiHelperRsc", typeof(UiCommandProcessor).Assembly).GetString("COMMAND_STACK_COUNT"));
			for (int i = 0; i <= limit; i++)
			{
				_processor.Do(new SelectSourceLayerUiCommand(_project, i % 2 == 0 ? first : second), true);
			}
			Assert.Equal(limit, undoCount);

			for (int i = 0; i < limit; i++)
			{
				Assert.NotNull(_processor.Undo());
			}
			// The oldest command was dropped: its selection stays.
			Assert.Null(_processor.Undo());
			Assert.Equal(first, _project.SourceLayers.SelectedId);
		}

		[Fact]
		public void NoUndoCommandIsOnlyRequestedUnlessForcedAndThenClearsBothStacks()
		{
			_processor.Do(new AddTimeIndexUiCommand(_project, new TimeIndexItem { Position = 1000, Title = "a" }));
			_processor.Do(new AddTimeIndexUiCommand(_project, new TimeIndexItem { Position = 2000, Title = "b" }));
			_processor.Undo();
			IUiCommand requested = null;
			_processor.NoUndoCommandRequested += (sender, e) => requested = e.UiCommand;

			var deleteAll = new DeleteAllTimeIndexUiCommand(_project);
			_processor.Do(deleteAll);
			Assert.Same(deleteAll, requested);
			Assert.Equal(1, _project.TimeIndexTable.Count);

			_processor.Do(deleteAll, true);
			Assert.Equal(0, _project.TimeIndexTable.Count);
			Assert.Null(_processor.Undo());
			Assert.Null(_processor.Redo());
			Assert.Equal(0, _project.TimeIndexTable.Count);
		}

		[Fact]
		public void NewCommandClearsTheRedoStack()
		{
			_processor.Do(new AddTimeIndexUiCommand(_project, new TimeIndexItem { Position = 1000, Title = "a" }));
			_processor.Undo();
			_processor.Do(new AddTimeIndexUiCommand(_project, new TimeIndexItem { Position = 2000, Title = "b" }));

			Assert.Null(_processor.Redo());
			Assert.Equal(new long[] { 2000 }, System.Array.ConvertAll(_project.TimeIndexTable.GetTimeIndexes(), t => t.Position));
		}
	}
}
