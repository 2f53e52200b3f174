using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using TalviTec.DorvaVik.Author;
using TalviTec.DorvaVik.Author.DafConvert;
using TalviTec.DorvaVik.Author.DafConvert.Ex;
using TalviTec.DorvaVik.Author.ProjectConvert;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.SettingsManager;
using TalviTec.DorvaVik.Server;
using TalviTec.DorvaVik.Tests.ProjectData;
using Xunit;

namespace TalviTec.DorvaVik.Tests.Managers
{
	/// <summary>
	/// The managers' jobs, tested behind the licence check through the classes the managers use.
	/// </summary>
	public class ManagerTests : IDisposable
	{
		private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly string _work;

		public ManagerTests()
		{
			_work = Directory.CreateDirectory(Path.Combine(_folder, "work")).FullName;
		}

		public void Dispose()
		{
			Directory.Delete(_folder, true);
		}

		[Fact]
		public void EveryManagerIsRefusedByTheLicenceCheck()
		{
			Assert.Throws<LicenceNotFoundException>(() => new AuthorMgr());
			Assert.Throws<LicenceNotFoundException>(() => new LiveMgr());
			Assert.Throws<LicenceNotFoundException>(() => new DepoMgr());
		}

		[Fact]
		public void SavedProjectFileOpensAsTheProjectThatWasSaved()
		{
			string video = TestMedia.MakeVideo(Path.Combine(_folder, "media"));
			var live = new LiveProject();
			live.SetSourceVideo(new VideoInfo(video, 2000));
			live.RecordingDateTime = new RecordingDateTime(new DateTime(2026, 4, 1, 9, 0, 0), new DateTime(2026, 4, 1, 10, 0, 0)) { Duration = 2000 };
			live.TimeIndexTable.AddTimeIndex(new TimeIndexItem { Position = 500, Title = "第1章" });
			live.MetaData.UpdateMetaDataItem(new MetaDataItem { Title = "講義" });
			string liveFile = Path.Combine(_folder, "lecture.lrpx");
			ProjectStore.Save(live, ProjectStore.CreateFolder(_work), liveFile, _work);
			var document = new DocumentProject();
			document.MetaData.UpdateMetaDataItem(new MetaDataItem { Title = "資料" });
			string documentFile = Path.Combine(_folder, "document.dapx");
			ProjectStore.Save(document, ProjectStore.CreateFolder(_work), documentFile, _work);

			string folder;
			var opened = Assert.IsType<LiveProject>(ProjectStore.Open(liveFile, _work, () => new LiveProject(), out folder));
			Assert.Equal(video, opened.SourceVideo.Path);
			Assert.Equal(2000, opened.RecordingDateTime.Duration);
			Assert.Equal(new DateTime(2026, 4, 1, 9, 0, 0), opened.RecordingDateTime.Start);
			Assert.Equal("第1章", opened.TimeIndexTable.GetTimeIndexes().Single().Title);
			Assert.Equal("講義", opened.MetaData.MetaDataItem.Title);
			Assert.True(opened.IsDafCreatable);
			// The author opens a document project as one whatever video project it would make.
			var openedDocument = Assert.IsType<DocumentProject>(ProjectStore.Open(documentFile, _work, () => new VideoProject(), out folder));
			Assert.Equal("資料", openedDocument.MetaData.MetaDataItem.Title);
		}

		[Fact]
		public void LiveProjectExportedForTheAuthorOpensAsASlideVideoWithTheRecordingAsItsSource()
		{
			string video = TestMedia.MakeVideo(Path.Combine(_folder, "media"));
			var live = new LiveProject();
			live.SetSourceVideo(new VideoInfo(Path.Combine(_folder, "temp.wmv"), 2000));
			live.MetaData.UpdateMetaDataItem(new MetaDataItem { Title = "講義" });
			string projectFile = Path.Combine(_folder, "lecture.dapx");

			AuthorProjectExport.Export(live, new VideoInfo(video, 2000), projectFile, _work);

			string folder;
			var project = Assert.IsType<VideoProject>(ProjectStore.Open(projectFile, _work, () => new VideoProject(), out folder));
			Assert.Equal(VideoProjectMode.SlideVideo, project.Mode);
			Assert.Null(project.SourceVideo);
			SourceData source = project.SourceLayers.GetSourceLayers().Single().SourceInfo.SourceData;
			Assert.Equal(2000, source.Duration);
			Assert.Equal(Path.Combine(folder, "wmv", "clip.mp4"), source.Path);
			Assert.True(File.Exists(source.Path));
			Assert.Equal("講義", project.MetaData.MetaDataItem.Title);
		}

		[Fact]
		public void RecordingExportedToADafCarriesItsVideoAndThePagesShown()
		{
			// The project as the recorder leaves it: the recorded video as its source and the pages shown.
			var live = new LiveProject();
			SlideFiles.Wait(handler => live.SyncData.ImportSlideCompleted += handler, () => live.SyncData.ImportSlideAsync(
				new ISyncSlide[] { new SyncSlide(SlidePageType.JpegImage, "a", SlideFiles.MakeJpeg(_folder, "a.jpg")) }));
			live.SyncData.AddSyncCommand(new PageCommand(-1, live.SyncData.Pages[0].PageId, 1200));
			live.SetSourceVideo(new VideoInfo(TestMedia.MakeVideo(Path.Combine(_folder, "media")), 2000));
			string daf = Path.Combine(_folder, "lecture.daf");

			// LiveMgr's CreateDafAsync: no soundless lead-in.
			Assert.Null(Export(live, _work, ProjectStore.CreateFolder(_work), null, daf).Error);

			using (DafStream stream = new DafStream(daf, true))
			{
				DafFileEntry[] entries = stream.GetEntries();
				Assert.True(entries.Single(e => e.EntryType == "wmv" && e.EntryName == "video.mp4").FileSize > 0);
				Assert.Contains(entries, e => e.EntryType == "web" && e.EntryName.EndsWith("a.jpg"));
				var sync = new SyncOption();
				sync.Parse(stream.ReadByString(new DafEntry { EntryType = "sync", EntryName = "sync.xml" }));
				SyncCommandOption command = sync.Commands.Single();
				Assert.Equal(new object[] { "page", 1200L, sync.Pages.Single().PageId }, new object[] { command.Name, command.Position, command.ReferencePageId });
			}
		}

		[Fact]
		public void DafWrittenByTheConverterOpensWithItsSlidesSyncCommandsTimeIndexesAndMedia()
		{
			VideoProject project = MakeProject(0);
			project.TimeIndexTable.AddTimeIndex(new TimeIndexItem { Position = 1000, Title = "Intro" });
			project.MetaData.UpdateMetaDataItem(new MetaDataItem { Title = "Lecture" });
			string projectFolder = ProjectStore.CreateFolder(_work);
			ProjectStore.SaveFolder(project, projectFolder);
			var sync = new SyncOption
			{
				Slides = new[] { new SyncSlideOption { SlideId = 1, SlideTypeId = 0, PageCount = 1, Title = "Web", URL = "https://example.com/" } },
				Pages = new[] { new SyncPageOption { PageId = 1, PageTypeId = 0, PageNumber = 1, RefernceSlideId = 1, Title = "Web", URL = "https://example.com/" } },
				Commands = new[]
				{
					new SyncCommandOption { CommandId = 1, ReferencePageId = 1, Position = 0, Name = "page", Argument = "" },
					new SyncCommandOption { CommandId = 2, ReferencePageId = 1, Position = 500, Name = "pointer", Argument = "25.5,40,red" }
				}
			};
			Directory.CreateDirectory(Path.Combine(projectFolder, "sync"));
			File.WriteAllText(Path.Combine(projectFolder, "sync", "sync.xml"), sync.ToXml(), Encoding.Unicode);
			string projectFile = Path.Combine(_folder, "lecture.project");
			new ProjectArchive(_work).Pack(projectFolder, projectFile);
			string daf = Path.Combine(_folder, "lecture.daf");
			using (ProxyConvert convert = new ProxyConvert())
			{
				convert.CreateDafFromProject(daf, _work, DafExport.GetConvertParameter(new DepoSettings()), projectFile);
			}

			VideoProject opened = DafProjectReader.Read(daf, Path.Combine(_folder, "opened"));

			Assert.Equal(VideoProjectMode.SlideVideo, opened.Mode);
			ISyncSlide slide = opened.SyncData.Slides.Single();
			Assert.Equal(new object[] { 1, SlidePageType.Url, "Web", "https://example.com/" }, new object[] { slide.SlideId, slide.SlideType, slide.Title, slide.Url });
			Assert.Equal(1, opened.SyncData.GetSyncPage(1).ParentSlideId);
			ISyncCommand[] commands = opened.SyncData.GetSyncCommands();
			Assert.Equal(new[] { SyncCommandType.Page, SyncCommandType.Pointer }, commands.Select(c => c.Type).ToArray());
			var pointer = (IPointerCommand)commands[1];
			Assert.Equal(new object[] { 500L, 25.5f, 40f, PointerColor.Red, 1 }, new object[] { pointer.Position, pointer.X, pointer.Y, pointer.Color, pointer.ReferenceCommandId });
			Assert.Equal("Intro", opened.TimeIndexTable.GetTimeIndexes().Single().Title);
			Assert.Equal("Lecture", opened.MetaData.MetaDataItem.Title);
			SourceLayerData[] layers = opened.SourceLayers.GetSourceLayers();
			Assert.Equal(new[] { "video.mp4", "sound.mp4" }, layers.Select(l => l.SourceInfo.SourceData.FileName));
			Assert.Equal(new[] { true, false }, layers.Select(l => l.HasVideo));
			Assert.All(layers, l => Assert.InRange(l.SourceInfo.SourceData.Duration, 1500, 2500));
			Assert.True(File.Exists(layers[0].SourceInfo.SourceData.Path));
		}

		[Fact]
		public void ExportOfAConvertibleProjectCompletesWithASoundlessLeadIn()
		{
			// The audio starts at 1 s, so the author makes a soundless wave for the first second. The
			// clip (440 Hz) plays at 1-3 s over a narration (880 Hz) at 2-4 s on the layer below.
			VideoProject project = MakeProject(1000);
			project.NarrationDatas.AddNarrationData(new NarrationData(project.SourceLayers.AddSourceLayer(false))
				{ StartTime = 2000, Duration = 2000, Path = TestMedia.MakeTone(Path.Combine(_folder, "narration.wav"), 880, 2) });
			NarrationData soundless = NarrationVoice.CreateSoundlessWave(project);
			NarrationVoice.ReadWaveHeader(soundless);
			Assert.Equal(1000, soundless.Duration);
			string projectFolder = ProjectStore.CreateFolder(_work);
			string daf = Path.Combine(_folder, "lecture.daf");

			AsyncCompletedEventArgs completed = Export(project, _work, projectFolder, soundless, daf);

			Assert.Null(completed.Error);
			Assert.True(File.Exists(daf));
			XElement first = XElement.Load(Path.Combine(projectFolder, "project", "AudioSrc.xml")).Elements("AudioSrc").First();
			Assert.Equal(new[] { "soundless.wav", "0", "1000", "true" },
				new[] { "FilePath", "StartTime", "EndTime", "IsNarration" }.Select(name => (string)first.Element(name)));
			Assert.True(File.Exists(Path.Combine(projectFolder, "web", "narration", "soundless.wav")));
			// The DAF's video and sound both run to the project's end, each tone at its place.
			SourceData[] media = DafProjectReader.Read(daf, Path.Combine(_folder, "opened")).SourceLayers.GetSourceLayers().Select(l => l.SourceInfo.SourceData).ToArray();
			Assert.All(media, m => Assert.InRange(m.Duration, 3900, 4200));
			Assert.Equal(new[] { 0, 440, 880 }, new[] { 0.5, 2, 3.5 }.Select(t => (int)Math.Round(TestMedia.ToneAt(media[1].Path, t) / 20.0) * 20));
		}

		[Fact]
		public void ExportAfterAnExportAbortedWhileTheConverterRunsCompletes()
		{
			// The author keeps one DafExport, so the export after a cancelled one runs on the same converter.
			VideoProject project = MakeProject(0);
			string work = Directory.CreateDirectory(Path.Combine(_folder, "export")).FullName;
			string daf = Path.Combine(_folder, "lecture.daf");
			var export = new DafExport(work);
			AsyncCompletedEventArgs completed = null;
			var done = new AutoResetEvent(false);
			export.CreateCompleted += (sender, e) => { completed = e; done.Set(); };

			export.CreateAsync(project, ProjectStore.CreateFolder(_work), 0, null, new DepoSettings(), daf);
			// The converter runs once its temporary folder holds the extracted project.
			Assert.True(SpinWait.SpinUntil(() => Directory.GetDirectories(work).Any(temp => Directory.GetDirectories(temp).Length > 0), TimeSpan.FromMinutes(1)));
			export.Abort();
			Assert.True(done.WaitOne(TimeSpan.FromMinutes(2)));
			Assert.IsType<DafConvertAbortException>(completed.Error);

			export.CreateAsync(project, ProjectStore.CreateFolder(_work), 0, null, new DepoSettings(), daf);
			Assert.True(done.WaitOne(TimeSpan.FromMinutes(2)));
			Assert.Null(completed.Error);
			Assert.True(File.Exists(daf));
		}

		[Fact]
		public void NarrationTextBecomesAWaveWhoseHeaderGivesItsLength()
		{
			var voice = new NarrationVoice();
			var narration = new NarrationData(1) { NarrationText = "こんにちは", TalkerName = "akari_16", Volume = 1, Speed = 1, Pitch = 1, Range = 1 };
			narration.Kana = voice.GetKana(narration.NarrationText, narration.TalkerName);

			voice.CreateWave(narration, _folder);
			NarrationVoice.ReadWaveHeader(narration);

			// espeak-ng writes 16-bit mono PCM at 22050 Hz after a 44-byte header.
			Assert.Equal((new FileInfo(narration.Path).Length - 44) * 1000 / 44100, narration.Duration);
			Assert.True(narration.Duration > 300);
		}

		[Fact]
		public void OnlyWellFormedBreakTagsPassTheSoundlessCheck()
		{
			Assert.True(NarrationVoice.CheckSoundlessString("Hello <break time=\"500ms\"/> world <break time=\"2s\" />."));
			Assert.False(NarrationVoice.CheckSoundlessString("a < b"));
			Assert.False(NarrationVoice.CheckSoundlessString("wait <break time=\"long\"/>"));
			Assert.False(NarrationVoice.CheckSoundlessString("<emphasis>now</emphasis>"));
		}

		/// <summary>A project whose 2 s clip starts at position.</summary>
		private VideoProject MakeProject(long position)
		{
			string video = TestMedia.MakeVideo(Path.Combine(_folder, "media"));
			var project = new VideoProject();
			project.SourceLayers.SetSource(project.SourceLayers.AddSourceLayer(false), position,
				new SourceData { Path = video, FileName = "clip.mp4", Duration = 2000, HasAudio = true, HasVideo = true });
			return project;
		}

		/// <summary>Runs the export as CreateDafAsync does, in the given work folder, and waits for its completion report.</summary>
		internal static AsyncCompletedEventArgs Export(IProject project, string work, string projectFolder, NarrationData soundless, string daf)
		{
			AsyncCompletedEventArgs completed = null;
			using (var done = new ManualResetEventSlim())
			{
				var export = new DafExport(work);
				export.CreateCompleted += (sender, e) => { completed = e; done.Set(); };
				export.CreateAsync(project, projectFolder, 0, soundless, new DepoSettings(), daf);
				Assert.True(done.Wait(TimeSpan.FromMinutes(2)));
			}
			return completed;
		}
	}
}
