using System.IO;
using System.Linq;
using System.Xml;
using TalviTec.DorvaVik.Author.DafConvert;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Server;
using Xunit;

namespace TalviTec.DorvaVik.Tests.ProjectData
{
	public class ProjectSaveTests
	{
		[Fact]
		public void SavedProjectLoadsWithItsLayersNarrationCaptionsTimeIndexesAndMetadata()
		{
			string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			try
			{
				string video = TestMedia.MakeVideo(Path.Combine(root, "media"));
				string wave = Path.Combine(root, "media", "narr.wav");
				File.WriteAllBytes(wave, new byte[] { 1, 2, 3 });

				var project = new VideoProject { Mode = VideoProjectMode.SlideVideo, LimitsImageDeliveryType = true };
				int videoLayer = project.SourceLayers.AddSourceLayer(true);
				project.SourceLayers.SetSource(videoLayer, 0, new SourceData { Path = video, FileName = "clip.mp4", Duration = 2000, HasAudio = true, HasVideo = true });
				project.SourceLayers.SetSelectedId(videoLayer);
				project.SourceLayers.DivideValidateTimeInfo(800);
				var narration = new NarrationData(project.SourceLayers.AddSourceLayer(true)) { StartTime = 2000, Duration = 1500, Path = wave, NarrationText = "説明", Speed = 1.5f };
				project.NarrationDatas.AddNarrationData(narration);
				CaptionData caption = project.CaptionDataTable.GetNewCaptionData();
				caption.StartTime = 100;
				caption.EndTime = 900;
				caption.Caption = "字幕";
				project.CaptionDataTable.AddCaptionData(caption);
				project.TimeIndexTable.AddTimeIndex(new TimeIndexItem { Position = 1200, Title = "第1章" });
				project.MetaData.UpdateMetaDataItem(new MetaDataItem { Title = "講義", User1 = 3 });

				string folder = Path.Combine(root, "project");
				project.Save(folder);
				var loaded = new VideoProject();
				loaded.Load(folder);

				Assert.Equal(VideoProjectMode.SlideVideo, loaded.Mode);
				Assert.True(loaded.LimitsImageDeliveryType);
				Assert.True(loaded.IsDafCreatable);
				SourceLayerData[] layers = loaded.SourceLayers.GetSourceLayers();
				Assert.Equal(new[] { videoLayer, narration.NarrationId }, layers.Select(l => l.LayerId));
				Assert.Equal(videoLayer, loaded.SourceLayers.SelectedId);
				Assert.Equal(2, layers[0].SourceInfo.ValidateTimeInfoList.Count);
				Assert.Equal(800, layers[0].SourceInfo.GetValidateTimeInfo(2).SourceStartTime);
				Assert.True(File.Exists(layers[0].SourceInfo.SourceData.Path));
				Assert.Equal(Path.Combine(folder, "wmv", "clip.mp4"), layers[0].SourceInfo.SourceData.Path);
				NarrationData loadedNarration = loaded.NarrationDatas.GetNarrationDataList().Single();
				Assert.Equal("説明", loadedNarration.NarrationText);
				Assert.Equal(1.5f, loadedNarration.Speed);
				Assert.True(File.Exists(loadedNarration.Path));
				Assert.Equal(3500, loaded.SourceLayers.GetAllDuration());
				Assert.Equal("字幕", loaded.CaptionDataTable.GetCaptionDataList().Single().Caption);
				Assert.NotEqual(caption.CaptionId, loaded.CaptionDataTable.GetNewCaptionData().CaptionId);
				Assert.Equal("第1章", loaded.TimeIndexTable.GetTimeIndexes().Single().Title);
				Assert.Equal("講義", loaded.MetaData.MetaDataItem.Title);
				Assert.Equal(3, loaded.MetaData.MetaDataItem.User1);

				// What the converter's ProjectFilter and EncodeFilter read.
				var settings = new XmlDocument();
				settings.Load(Path.Combine(folder, "project", "project.xml"));
				Assert.Equal("1", settings.SelectSingleNode("/projectSettings/dafCreatable").InnerText);
				Assert.Equal("", settings.SelectSingleNode("/projectSettings/sourceVideoPath").InnerText);
				Assert.Equal("0", settings.SelectSingleNode("/projectSettings/outputType").InnerText);
				var videoSrc = MediaSrcSerializer.VideoSourceDeeserialize(Path.Combine(folder, "project", "VideoSrc.xml"));
				Assert.Equal(new long[] { 0, 2000 }, new[] { videoSrc[0].StartTime, videoSrc[0].EndTime });
				Assert.Equal("clip.mp4", videoSrc[0].FilePath);
				var audioSrc = MediaSrcSerializer.AudioSourceDeeserialize(Path.Combine(folder, "project", "AudioSrc.xml"));
				Assert.Equal(new[] { false, true }, audioSrc.Select(a => a.IsNarration));
				Assert.Equal("narr.wav", audioSrc[1].FilePath);
			}
			finally
			{
				Directory.Delete(root, true);
			}
		}

		[Fact]
		public void SpansWithoutVideoOrAudioAreSavedAsEmptyClipsSoTheConverterKeepsTheTimeline()
		{
			string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			try
			{
				string video = TestMedia.MakeVideo(Path.Combine(root, "media"));
				var project = new VideoProject();
				int videoLayer = project.SourceLayers.AddSourceLayer(true);
				project.SourceLayers.SetSource(videoLayer, 1000, new SourceData { Path = video, FileName = "clip.mp4", Duration = 2000, HasAudio = true, HasVideo = true });
				var narration = new NarrationData(project.SourceLayers.AddSourceLayer(true)) { StartTime = 4000, Duration = 500, Path = video };
				project.NarrationDatas.AddNarrationData(narration);
				string folder = Path.Combine(root, "project");
				project.Save(folder);

				// The converter joins the clips one after another.
				var videoSrc = MediaSrcSerializer.VideoSourceDeeserialize(Path.Combine(folder, "project", "VideoSrc.xml"));
				Assert.Equal(new[] { ":0-1000", "clip.mp4:1000-3000", ":3000-4500" }, videoSrc.Select(v => v.FilePath + ":" + v.StartTime + "-" + v.EndTime));
				var audioSrc = MediaSrcSerializer.AudioSourceDeeserialize(Path.Combine(folder, "project", "AudioSrc.xml"));
				Assert.Equal(new[] { "clip.mp4:1000-3000", ":3000-4000", Path.GetFileName(video) + ":4000-4500" }, audioSrc.Select(a => a.FilePath + ":" + a.StartTime + "-" + a.EndTime));
			}
			finally
			{
				Directory.Delete(root, true);
			}
		}
	}
}
