using System.Collections.Generic;
using System.Linq;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using Xunit;

namespace TalviTec.DorvaVik.Tests.UiHelper
{
	public class TimeLineCommandTests
	{
		private readonly VideoProject _project = new VideoProject { Mode = VideoProjectMode.VideoOnly };
		private readonly UiCommandProcessor _processor = new UiCommandProcessor();
		private readonly Lane _lane = new Lane();

		[Fact]
		public void TimeLineIsCreatedReorderedAndDeletedWithItsLayerData()
		{
			_project.SourceLayers.AddSourceLayer(true);
			_processor.Do(new CreateTimeLineUiCommand(_lane, _project), true);
			_processor.Undo();
			_processor.Redo();
			Assert.Equal(new[] { "Create 2", "Delete", "Create 1 4 1" }, _lane.Calls);

			_lane.Calls.Clear();
			_processor.Do(new ReorderTimeLineUiCommand(_lane, ReorderTimeLineDirection.Up), true);
			_processor.Undo();
			_processor.Redo();
			Assert.Equal(new[] { "Up", "Down", "Up" }, _lane.Calls);

			// The lane's narration and layer go; undo asks the lane set to put the lane back at its index
			// and gives the layers back, narration included; redo deletes them again.
			int layerId = _project.SourceLayers.AddSourceLayer(true);
			_project.NarrationDatas.AddNarrationData(new NarrationData(layerId) { StartTime = 0, Duration = 1000 });
			_lane.Calls.Clear();
			_processor.Do(new DeleteTimeLineUiCommand(_lane, layerId, 1, _project), true);
			Assert.Null(_project.SourceLayers.GetSourceLayer(layerId));
			Assert.Empty(_project.NarrationDatas.GetNarrationDataList());
			_processor.Undo();
			Assert.Equal(new[] { "Delete", "Create 2 2 1" }, _lane.Calls);
			Assert.Equal(1000, _project.NarrationDatas.GetNarrationDataList().Single(n => n.NarrationId == layerId).Duration);
			_processor.Redo();
			Assert.Empty(_project.NarrationDatas.GetNarrationDataList());
		}

		/// <summary>
		/// Records the calls that 007's TimeLine turns into events for its lane set.
		/// </summary>
		private class Lane : ITimeLine
		{
			public readonly List<string> Calls = new List<string>();

			public void Create(SourceLayerData sourceLayerData, bool isRaiseEvent) { Calls.Add("Create " + sourceLayerData.LayerId); }
			public void Create(int eventType, int commandType, int insertIndex) { Calls.Add("Create " + eventType + " " + commandType + " " + insertIndex); }
			public void Up() { Calls.Add("Up"); }
			public void Down() { Calls.Add("Down"); }
			public void Delete() { Calls.Add("Delete"); }
		}
	}
}
