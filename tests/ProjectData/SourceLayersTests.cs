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
