using System.Collections.Generic;
using System.Linq;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using Xunit;

namespace TalviTec.DorvaVik.Tests.UiHelper
{
	public class NarrationCaptionTimeIndexCommandTests
	{
		private readonly VideoProject _project = new VideoProject { Mode = VideoProjectMode.VideoOnly };
		private readonly UiCommandProcessor _processor = new UiCommandProcessor();

		[Fact]
		public void NarrationIsAddedUpdatedAndDeleted()
		{
			// As NarrationSettingDialog does on the selected empty layer.
			int layerId = _project.SourceLayers.AddSourceLayer(true);
			_project.SourceLayers.SetSelectedId(layerId);
			var narration = new NarrationData(layerId) { StartTime = 1000, Duration = 2000, NarrationText = "はじめに" };
			CommandRun.DoUndoRedo(_processor, _project, new AddNarrationUiCommand(_project, narration), () =>
			{
				Assert.Equal(SourceType.Narration, _project.SourceLayers.GetSourceLayer(layerId).SourceType);
				Assert.Equal(3000, _project.SourceLayers.GetAllDuration());
			});

			var changed = new NarrationData(layerId) { StartTime = 1000, Duration = 4000, NarrationText = "つぎに" };
			CommandRun.DoUndoRedo(_processor, _project, new UpdateNarrationUiCommand(_project, changed, true), () =>
			{
				Assert.Equal("つぎに", _project.NarrationDatas.GetNarrationData(layerId).NarrationText);
				Assert.Equal(5000, _project.SourceLayers.GetAllDuration());
			});

			// VideoPlayer opens the source of a layer whose source changed, and drops the player of a layer whose last range was removed.
			var removed = new List<string>();
			_project.SourceLayers.SourceChanged += (s, e) => Assert.True(e.SourceLayer.HasSource);
			_project.SourceLayers.ValidateTimeInfoRemoved += (s, e) => removed.Add(e.SourceLayer.LayerId + ":" + e.SourceLayer.HasSource + ":" + e.InfoId);
			CommandRun.DoUndoRedo(_processor, _project, new DeleteNarrationUiCommand(_project, layerId), () =>
			{
				Assert.Empty(_project.NarrationDatas.GetNarrationDataList());
				Assert.Equal(new[] { layerId + ":False:1" }, removed);
			});
			Assert.Equal(new[] { layerId + ":False:1", layerId + ":False:1" }, removed);
		}

		[Fact]
		public void NarrationsAreAddedAsABatchAndAllDeleted()
		{
			// As MainWindow does for the notes of imported slides.
			var list = new List<NarrationData>
			{
				new NarrationData(0) { StartTime = 0, Duration = 1500, NarrationText = "one" },
				new NarrationData(0) { StartTime = 1500, Duration = 2500, NarrationText = "two" }
			};
			CommandRun.DoWithoutUndo(_processor, _project, new AddNarrationBatchUiCommand(_project, list, new List<ISyncCommand>()), () =>
			{
				Assert.Equal(new[] { "one", "two" }, _project.NarrationDatas.GetNarrationDataList().Select(n => n.NarrationText));
				Assert.Equal(4000, _project.SourceLayers.GetAllDuration());
			});

			CommandRun.DoWithoutUndo(_processor, _project, new DeleteAllNarrationUiCommand(_project),
				() => Assert.Empty(_project.NarrationDatas.GetNarrationDataList()));
		}

		[Fact]
		public void CaptionIsAddedUpdatedDeletedAndAllDeleted()
		{
			CaptionData caption = _project.CaptionDataTable.GetNewCaptionData();
			caption.StartTime = 1000;
			caption.EndTime = 2000;
			caption.Caption = "first";
			CommandRun.DoUndoRedo(_processor, _project, new AddCaptionUiCommand(_project, caption),
				() => Assert.Equal("first", _project.CaptionDataTable.GetCaptionDataList().Single().Caption));

			// As CaptionSettingDialog does with a copy of the caption.
			CaptionData changed = _project.CaptionDataTable.GetCaptionDataList().Single();
			changed.Caption = "changed";
			changed.EndTime = 3000;
			CommandRun.DoUndoRedo(_processor, _project, new UpdateCaptionUiCommand(_project, changed),
				() => Assert.Equal(3000, _project.CaptionDataTable.GetCaptionDataList().Single().EndTime));

			CommandRun.DoUndoRedo(_processor, _project, new DeleteCaptionUiCommand(_project, caption.CaptionId),
				() => Assert.Equal(0, _project.CaptionDataTable.Count));

			CommandRun.DoWithoutUndo(_processor, _project, new DeleteAllCaptionUiCommand(_project),
				() => Assert.Equal(0, _project.CaptionDataTable.Count));
		}

		[Fact]
		public void TimeIndexIsAddedUpdatedDeletedAndAllDeleted()
		{
			CommandRun.DoUndoRedo(_processor, _project, new AddTimeIndexUiCommand(_project, new TimeIndexItem { Position = 1000, Title = "intro" }),
				() => Assert.Equal("intro", _project.TimeIndexTable.GetTimeIndexes().Single().Title));
			TimeIndexItem added = _project.TimeIndexTable.GetTimeIndexes().Single();

			// As TimeIndexSettingDialog does.
			var changed = new TimeIndexItem { IndexId = added.IndexId, Position = 2500, Title = "main" };
			CommandRun.DoUndoRedo(_processor, _project, new UpdateTimeIndexUiCommand(_project, changed),
				() => Assert.Equal(2500, _project.TimeIndexTable.GetTimeIndexes().Single().Position));

			CommandRun.DoUndoRedo(_processor, _project, new DeleteTimeIndexUiCommand(_project, added.IndexId),
				() => Assert.Equal(0, _project.TimeIndexTable.Count));

			_project.TimeIndexTable.AddTimeIndex(new TimeIndexItem { Position = 500, Title = "x" });
			CommandRun.DoWithoutUndo(_processor, _project, new DeleteAllTimeIndexUiCommand(_project),
				() => Assert.Equal(0, _project.TimeIndexTable.Count));
		}
	}
}
