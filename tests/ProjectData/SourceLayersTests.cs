using System.IO;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using Xunit;

namespace TalviTec.DorvaVik.Tests.ProjectData
{
	public class SourceLayersTests
	{
		[Fact]
		public void SourceSetIntoALayerGivesItsDurationsAndTimeConversions()
		{
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			try
			{
				string video = TestMedia.MakeVideo(folder);
				var project = new VideoProject();
				bool creatable = false;
				project.IsDafCreatablePropertyChanged += (s, e) => creatable = e.IsDafCreatable;
				int layerId = project.SourceLayers.AddSourceLayer(true);
				Assert.True(project.SourceLayers.IsExecuteSourceImport(layerId));

				// As SetSourceUiCommand does: the whole source goes in at the player position.
				var source = new SourceData { Path = video, FileName = "clip.mp4", Duration = 2000, HasAudio = true, HasVideo = true };
				project.SourceLayers.SetSource(layerId, 500, source);

				Assert.True(creatable);
				Assert.False(project.SourceLayers.IsExecuteSourceImport(layerId));
				Assert.Equal(2500, project.SourceLayers.GetAllDuration());
				ValidateTimeInfo info = project.SourceLayers.GetValidateTimeInfo(layerId, 1000);
				Assert.Equal(2000, info.Duration);
				Assert.Equal(2000, info.SourceEndTime);
				Assert.Null(project.SourceLayers.GetValidateTimeInfo(layerId, 2500));
				Assert.Equal(700, project.SourceLayers.GetSourceStartTimeForCurrentTime(layerId, 1200));
				Assert.Equal(0, project.SourceLayers.GetSourceStartTimeForCurrentTime(layerId, 100));
				var list = project.SourceLayers.GetSourceLayer(layerId).SourceInfo.ValidateTimeInfoList;
				Assert.Equal(1200, project.SourceLayers.GetCurrentTimeForSourceTime(list, 700));
				Assert.Equal(layerId, project.SourceLayers.GetVideoOutputLayerId(1000));
				Assert.Equal(-1, project.SourceLayers.GetVideoOutputLayerId(100));
				Assert.True(project.SourceLayers.CanAudioOutput(layerId, 1000));
				Assert.False(project.SourceLayers.HasAudioOutputToStartPosition());

				project.SourceLayers.SetOutputAudioFlag(layerId, false);
				Assert.False(project.SourceLayers.CanAudioOutput(layerId, 1000));
				Assert.False(project.SourceLayers.HasAudioOutputLayer());
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void UpperLayerWinsTheVideoOutput()
		{
			var project = new VideoProject();
			int upper = project.SourceLayers.AddSourceLayer(false);
			int lower = project.SourceLayers.AddSourceLayer(false);
			project.SourceLayers.SetSource(lower, 0, new SourceData { FileName = "a.mp4", Duration = 5000, HasVideo = true });
			project.SourceLayers.SetSource(upper, 2000, new SourceData { FileName = "b.mp4", Duration = 1000, HasVideo = true });

			Assert.Equal(lower, project.SourceLayers.GetVideoOutputLayerId(1000));
			Assert.Equal(upper, project.SourceLayers.GetVideoOutputLayerId(2500));
			Assert.Equal(lower, project.SourceLayers.GetVideoOutputLayerId(3000));
			project.SourceLayers.SetOutputVideoFlag(upper, false);
			Assert.Equal(lower, project.SourceLayers.GetVideoOutputLayerId(2500));
		}

		[Fact]
		public void DividingAndRemovingAPartMovesLaterCaptionsAndTimeIndexes()
		{
			var project = new VideoProject();
			int layerId = project.SourceLayers.AddSourceLayer(true);
			project.SourceLayers.SetSelectedId(layerId);
			project.SourceLayers.SetSource(layerId, 0, new SourceData { FileName = "a.mp4", Duration = 10000, HasAudio = true, HasVideo = true });
			CaptionData caption = project.CaptionDataTable.GetNewCaptionData();
			caption.StartTime = 7000;
			caption.EndTime = 8000;
			project.CaptionDataTable.AddCaptionData(caption);
			project.TimeIndexTable.AddTimeIndex(new TimeIndexItem { Position = 1000 });
			project.TimeIndexTable.AddTimeIndex(new TimeIndexItem { Position = 9000 });

			// As DivideValidateTimeInfoUiCommand does, twice: [0,4000) [4000,6000) [6000,10000).
			Assert.False(project.SourceLayers.CanSourceDivide(0));
			project.SourceLayers.DivideValidateTimeInfo(4000);
			project.SourceLayers.DivideValidateTimeInfo(6000);
			SourceInfo divided = project.SourceLayers.GetSourceLayer(layerId).SourceInfo;
			Assert.Equal(3, divided.ValidateTimeInfoList.Count);
			ValidateTimeInfo middle = divided.GetValidateTimeInfo(2);
			Assert.Equal(4000, middle.StartTime);
			Assert.Equal(4000, middle.SourceStartTime);
			Assert.Equal(3, divided.GetMaxInfoId());

			// As DeleteValidateTimeInfoUiCommand does with cutSpace.
			long[] removed = project.SourceLayers.RemoveValidateTimeInfo(layerId, middle.InfoId);
			Assert.Equal(new long[] { 4000, 6000 }, removed);
			project.TimeIndexTable.CutSpacePadding(removed[0], removed[1]);
			project.CaptionDataTable.CutSpacePadding(removed[0], removed[1]);
			project.SourceLayers.CutSpacePadding(project, removed[0], removed[1]);

			ValidateTimeInfo last = project.SourceLayers.GetSourceLayer(layerId).SourceInfo.GetValidateTimeInfo(3);
			Assert.Equal(4000, last.StartTime);
			Assert.Equal(8000, last.EndTime);
			Assert.Equal(6000, last.SourceStartTime);
			Assert.Equal(8000, project.SourceLayers.GetAllDuration());
			Assert.Equal(6500, project.SourceLayers.GetSourceStartTimeForCurrentTime(layerId, 4500));
			CaptionData moved = project.CaptionDataTable.GetCaptionDataList()[0];
			Assert.Equal(5000, moved.StartTime);
			Assert.Equal(6000, moved.EndTime);
			TimeIndexItem[] indexes = project.TimeIndexTable.GetTimeIndexes();
			Assert.Equal(1000, indexes[0].Position);
			Assert.Equal(7000, indexes[1].Position);
			Assert.Null(project.SourceLayers.RemoveValidateTimeInfo(layerId, middle.InfoId));
		}

		[Fact]
		public void LayersTakenBeforeAnEditRestoreIt()
		{
			// Undo in the commands hands back what GetSourceLayers returned before the edit.
			var project = new VideoProject();
			int layerId = project.SourceLayers.AddSourceLayer(true);
			project.SourceLayers.SetSelectedId(layerId);
			project.SourceLayers.SetSource(layerId, 0, new SourceData { FileName = "a.mp4", Duration = 10000, HasVideo = true });
			SourceLayerData[] before = project.SourceLayers.GetSourceLayers();

			project.SourceLayers.DivideValidateTimeInfo(4000);
			Assert.Single(before[0].SourceInfo.ValidateTimeInfoList);
			project.SourceLayers.UpdateSourceLayers(before);

			Assert.Single(project.SourceLayers.GetSourceLayer(layerId).SourceInfo.ValidateTimeInfoList);
			Assert.True(project.SourceLayers.CanSourceDivide(4000));
		}
	}
}
