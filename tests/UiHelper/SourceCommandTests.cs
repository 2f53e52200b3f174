using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.Ui.Logics;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.Tests.ProjectData;
using Xunit;

namespace TalviTec.DorvaVik.Tests.UiHelper
{
	public class SourceCommandTests : IDisposable
	{
		private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly VideoProject _project = new VideoProject { Mode = VideoProjectMode.VideoOnly };
		private readonly UiCommandProcessor _processor = new UiCommandProcessor();
		private readonly int _layerId;

		public SourceCommandTests()
		{
			_layerId = _project.SourceLayers.AddSourceLayer(true);
			_project.SourceLayers.SetSelectedId(_layerId);
		}

		public void Dispose()
		{
			if (Directory.Exists(_folder)) Directory.Delete(_folder, true);
		}

		[Fact]
		public void SourceReadWithItsMediaInfoIsSetAtThePlayerPosition()
		{
			string video = TestMedia.MakeVideo(_folder);
			// As SourceImportDialog does.
			IMediaFileInfo mediaFileInfo = new MediaFileInfo();
			mediaFileInfo.GetMediaInfo(video);
			Assert.InRange(mediaFileInfo.Duration, 1900, 2100);
			Assert.Equal(new object[] { true, true, new Size(160, 120), 1, 44100, new FileInfo(video).Length },
				new object[] { mediaFileInfo.HasVideo, mediaFileInfo.HasAudio, mediaFileInfo.ImageSize, mediaFileInfo.Channels, mediaFileInfo.SamplesPerSec, mediaFileInfo.FileSize });
			var source = new SourceData { Path = video, FileName = Path.GetFileName(video), Duration = mediaFileInfo.Duration, HasVideo = mediaFileInfo.HasVideo, HasAudio = mediaFileInfo.HasAudio };

			CommandRun.DoUndoRedo(_processor, _project, new SetSourceUiCommand(_project, _layerId, 500, source), () =>
			{
				Assert.Equal(500 + mediaFileInfo.Duration, _project.SourceLayers.GetAllDuration());
				Assert.Equal(video, _project.SourceLayers.GetSourceLayer(_layerId).SourceInfo.SourceData.Path);
			});
		}

		[Fact]
		public void OutputAudioAndVideoFlagsAreSetOnTheLayer()
		{
			_project.SourceLayers.SetSource(_layerId, 0, new SourceData { FileName = "a.mp4", Duration = 5000, HasAudio = true, HasVideo = true });

			CommandRun.DoUndoRedo(_processor, _project, new SetOutputAudioFlagUiCommand(_project, _layerId, false),
				() => Assert.False(_project.SourceLayers.CanAudioOutput(_layerId, 1000)));
			CommandRun.DoUndoRedo(_processor, _project, new SetOutputVideoFlagUiCommand(_project, _layerId, false),
				() => Assert.Equal(-1, _project.SourceLayers.GetVideoOutputLayerId(1000)));
		}

		[Fact]
		public void RangeIsDividedMovedAndDeletedWithTheSpaceCut()
		{
			// The layer's blocks by InfoId, kept from the layer events as TimeLineSourceContents keeps them.
			var blocks = new Dictionary<int, string>();
			Func<ValidateTimeInfo, string> span = info => info.StartTime + "-" + info.EndTime;
			SourceLayers layers = _project.SourceLayers;
			layers.SourceChanged += (s, e) => { blocks.Clear(); e.SourceLayer.SourceInfo.ValidateTimeInfoList.ForEach(info => blocks.Add(info.InfoId, span(info))); };
			layers.ValidateTimeInfoDivided += (s, e) =>
			{
				SourceInfo divided = e.SourceLayer.SourceInfo;
				Assert.True(blocks.Remove(e.InfoId));
				blocks.Add(e.InfoId, span(divided.GetValidateTimeInfo(e.InfoId)));
				blocks.Add(divided.GetMaxInfoId(), span(divided.GetValidateTimeInfo(divided.GetMaxInfoId())));
			};
			layers.ValidateTimeInfoUpdated += (s, e) => { Assert.True(blocks.Remove(e.Info.InfoId)); blocks.Add(e.Info.InfoId, span(e.Info)); };
			layers.ValidateTimeInfoRemoved += (s, e) => Assert.True(blocks.Remove(e.InfoId));
			Action laneIsTheLayer = () => Assert.Equal(layers.GetSourceLayer(_layerId).SourceInfo.ValidateTimeInfoList.OrderBy(info => info.InfoId).Select(span),
				blocks.OrderBy(block => block.Key).Select(block => block.Value));
			layers.SetSource(_layerId, 0, new SourceData { FileName = "a.mp4", Duration = 10000, HasAudio = true, HasVideo = true });
			_project.TimeIndexTable.AddTimeIndex(new TimeIndexItem { Position = 8000, Title = "end" });

			// As MainWindow does at the player position.
			CommandRun.DoUndoRedo(_processor, _project, new DivideValidateTimeInfoUiCommand(_project, 4000),
				() => Assert.Equal(2, _project.SourceLayers.GetSourceLayer(_layerId).SourceInfo.ValidateTimeInfoList.Count));
			_processor.Undo();
			laneIsTheLayer();
			_processor.Redo();
			laneIsTheLayer();
			ValidateTimeInfo second = _project.SourceLayers.GetSourceLayer(_layerId).SourceInfo.ValidateTimeInfoList[1];

			// As TimeLineSourceContents does when a range is dragged.
			var moved = new ValidateTimeInfo { InfoId = second.InfoId, SourceStartTime = second.SourceStartTime, StartTime = 5000, EndTime = 5000 + second.Duration };
			CommandRun.DoUndoRedo(_processor, _project, new UpdateValidateTimeInfoUiCommand(_project, moved),
				() => Assert.Equal(11000, _project.SourceLayers.GetAllDuration()));

			CommandRun.DoUndoRedo(_processor, _project, new DeleteValidateTimeInfoUiCommand(_project, _layerId, second.InfoId, true), () =>
			{
				Assert.Equal(4000, _project.SourceLayers.GetAllDuration());
				Assert.Equal(5000, _project.TimeIndexTable.GetTimeIndexes()[0].Position);
			});
			laneIsTheLayer();
		}
	}
}
