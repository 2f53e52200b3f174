using System.Collections.Generic;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Framework;
using Xunit;

namespace TalviTec.DorvaVik.Tests.ProjectData
{
	public class NarrationCaptionTimeIndexTests
	{
		[Fact]
		public void NarrationIsAddedUpdatedAndRemovedOnItsLayer()
		{
			var project = new VideoProject();
			// As AddSourceLayerAndNarrationUiCommand does.
			var narration = new NarrationData(project.SourceLayers.AddSourceLayer(true));
			narration.StartTime = 1000;
			narration.Duration = 3000;
			narration.NarrationText = "こんにちは";
			project.NarrationDatas.AddNarrationData(narration);

			SourceLayerData layer = project.SourceLayers.GetSourceLayer(narration.NarrationId);
			Assert.Equal(SourceType.Narration, layer.SourceType);
			Assert.True(layer.IsOutputAudio);
			Assert.Equal(4000, layer.SourceInfo.ValidateTimeInfoList[0].EndTime);
			Assert.Equal(4000, project.SourceLayers.GetAllDuration());

			// As UpdateNarrationUiCommand does: the old duration is read before the update.
			NarrationData changed = project.NarrationDatas.GetNarrationData(narration.NarrationId);
			changed.Duration = 5000;
			project.SourceLayers.SetOutputAudioFlag(narration.NarrationId, false);
			project.NarrationDatas.UpdateNarrationData(changed);
			Assert.False(project.SourceLayers.GetSourceLayer(narration.NarrationId).IsOutputAudio);
			Assert.Equal(3000, narration.Duration);
			Assert.Equal(6000, project.SourceLayers.GetAllDuration());
			Assert.Equal(5000, project.NarrationDatas.GetNarrationDataList()[0].Duration);

			// As DeleteTimeLineUiCommand does.
			project.NarrationDatas.RemoveNarrationData(narration.NarrationId);
			project.SourceLayers.RemoveSourceLayer(narration.NarrationId);
			Assert.Empty(project.NarrationDatas.GetNarrationDataList());
			Assert.Equal(0, project.SourceLayers.Count);
		}

		[Fact]
		public void NarrationsAddedAsABatchBecomeSourcesAndTheLayerLimitHolds()
		{
			var project = new VideoProject();
			// As AddNarrationBatchUiCommand does.
			var list = new List<NarrationData>();
			for (int i = 0; i < 49; i++)
			{
				var narration = new NarrationData(project.SourceLayers.AddSourceLayer(false));
				narration.StartTime = i * 1000;
				narration.Duration = 1000;
				list.Add(narration);
			}
			project.NarrationDatas.AddNarrationDataBatch(list);
			project.SourceLayers.SetSources(list);
			Assert.Equal(49, project.NarrationDatas.GetNarrationDataList().Count);
			Assert.Equal(49000, project.SourceLayers.GetAllDuration());

			project.SourceLayers.AddSourceLayer(true);
			Assert.Throws<MdApplicationException>(() => project.SourceLayers.AddSourceLayer(true));
			Assert.Equal(50, project.SourceLayers.Count);

			project.NarrationDatas.ClearNarrationData();
			Assert.Empty(project.NarrationDatas.GetNarrationDataList());
			Assert.False(project.SourceLayers.HasSource);
		}

		[Fact]
		public void CaptionsAreAddedUpdatedRemovedAndLimited()
		{
			var project = new VideoProject();
			var table = project.CaptionDataTable;
			CaptionData first = table.GetNewCaptionData();
			first.StartTime = 1000;
			first.EndTime = 2000;
			first.Caption = "one";
			table.AddCaptionData(first);
			CaptionData second = table.GetNewCaptionData();
			second.StartTime = 5000;
			second.EndTime = 6000;
			table.AddCaptionData(second);
			Assert.NotEqual(first.CaptionId, second.CaptionId);

			// The dialog's rules: no new caption inside one, and it ends where the next begins.
			Assert.False(table.IsAddCaptionData(1500));
			Assert.True(table.IsAddCaptionData(2000));
			Assert.Equal(5000, table.GetAddCaptionEndTime(2000));
			Assert.Equal(long.MaxValue, table.GetAddCaptionEndTime(6000));

			List<CaptionData> before = table.GetCaptionDataList();
			first.Caption = "changed";
			table.UpdateCaptionData(true, first);
			Assert.Equal("changed", table.GetCaptionDataList()[0].Caption);
			table.RemoveCaptionData(true, second.CaptionId);
			Assert.Equal(1, table.Count);
			table.UndoCaptionDataList(before);
			Assert.Equal("one", table.GetCaptionDataList()[0].Caption);
			Assert.Equal(2, table.Count);

			for (int i = 2; i < 100; i++)
			{
				CaptionData caption = table.GetNewCaptionData();
				caption.StartTime = i * 10000;
				caption.EndTime = i * 10000 + 1000;
				table.AddCaptionData(caption);
			}
			Assert.True(table.IsMaxCaptionCount());
			Assert.Throws<MdApplicationException>(() => table.AddCaptionData(table.GetNewCaptionData()));
			table.ClearCaptionData();
			Assert.Equal(0, table.Count);
		}

		[Fact]
		public void TimeIndexesAreAddedUpdatedRemovedAndLimited()
		{
			var project = new VideoProject();
			var table = project.TimeIndexTable;
			table.AddTimeIndex(new TimeIndexItem { Position = 3000, Title = "b" });
			table.AddTimeIndex(new TimeIndexItem { Position = 1000, Title = "a" });
			TimeIndexItem[] indexes = table.GetTimeIndexes();
			Assert.Equal("a", indexes[0].Title);
			Assert.Equal(2, indexes[0].IndexId);

			indexes[0].Position = 5000;
			table.UpdateTimeIndex(indexes[0]);
			Assert.Equal("b", table.GetTimeIndexes()[0].Title);
			table.RemoveTimeIndex(true, 1);
			Assert.Equal("a", table.GetTimeIndexes()[0].Title);
			Assert.Equal(1, table.Count);

			for (int i = 1; i < 100; i++)
			{
				table.AddTimeIndex(new TimeIndexItem { Position = i });
			}
			Assert.True(table.IsMaxTimeIndexCount());
			Assert.Throws<MdApplicationException>(() => table.AddTimeIndex(new TimeIndexItem()));
			table.ClearTimeIndex();
			Assert.Equal(0, table.Count);
		}
	}
}
