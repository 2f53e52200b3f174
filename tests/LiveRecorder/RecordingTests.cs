using System;
using System.IO;
using System.Linq;
using System.Threading;
using TalviTec.DorvaVik.Author.Encode;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.Ui;
using TalviTec.DorvaVik.Author.Ui.Logics;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.LiveRecorder.Model;
using TalviTec.DorvaVik.LiveRecorder.ViewModel;
using TalviTec.DorvaVik.Tests.ProjectData;
using Xunit;

namespace TalviTec.DorvaVik.Tests.LiveRecorder
{
	/// <summary>
	/// The live recorder's recording path, run as RecordingLecture and MainWindow run it, without their windows.
	/// </summary>
	public class RecordingTests : IDisposable
	{
		private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
		private readonly LiveProject _project = new LiveProject();
		private readonly UiCommandProcessor _processor = new UiCommandProcessor();

		public void Dispose()
		{
			Directory.Delete(_folder, true);
		}

		/// <summary>
		/// Saves the capture settings as the capture-setting dialog's OK does (the "do not record" box is the negated mode).
		/// </summary>
		private static void SaveCaptureSettings(bool doNotRecord, string videoDevice)
		{
			var settings = new CaptureSettingsViewModel();
			settings.EncodeProfile = new LiveRecorderProfileViewer().GetProfileList()[0].FilePath;
			settings.VideoDevice = videoDevice;
			settings.AudioDevice = "sine";
			settings.IsNotCaptureEncodeMode = doNotRecord;
			settings.Save();
		}

		private static void RestoreCaptureSettings()
		{
			SaveCaptureSettings(false, "");
			SaveCaptureSettings(true, "");
		}

		/// <summary>
		/// Records a page shown on the slide control, as RecordingLecture.pageCtl_SyncCommandExecuting does.
		/// </summary>
		private void ShowPage(RecordControl recordControl, ISyncPage page)
		{
			ISyncCommand command = new PageCommand(-1, page.PageId, recordControl.GetRecordTime());
			_processor.Do(new AddSyncCommandUiCommand(_project, command), true);
		}

		/// <summary>
		/// Merges as RecordingLecture.RecordStop does and returns the final state that the progress dialog is given.
		/// </summary>
		private ProgressState Merge(RecordControl recordControl, string videoFile)
		{
			var state = new CaptureEncodeState(recordControl, videoFile);
			ProgressState final = null;
			// Not disposed: a progress tick already under way may still report.
			var ended = new ManualResetEventSlim();
			state.StateCanged += (sender, e) =>
			{
				if (e.GetState().IsCompleted || e.GetState().Error != null)
				{
					final = e.GetState();
					ended.Set();
				}
			};
			_processor.Do(new LiveEncodeCommand(recordControl), true);
			Assert.True(ended.Wait(TimeSpan.FromSeconds(60)));
			return final;
		}

		[Fact]
		public void TwoPiecesWithAPauseBecomeOneVideoInTheProjectWithTheirPageCommandsAtTheirRecordTimes()
		{
			var slides = new[]
			{
				new SyncSlide(SlidePageType.JpegImage, "a", SlideFiles.MakeJpeg(_folder, "a.jpg")),
				new SyncSlide(SlidePageType.JpegImage, "b", SlideFiles.MakeJpeg(_folder, "b.jpg"))
			};
			var import = new SlideImportState(_project, slides);
			using (var imported = new ManualResetEventSlim())
			{
				import.StateCanged += (sender, e) => { if (e.GetState().IsCompleted) imported.Set(); };
				_processor.Do(new AddSyncSlideUiCommand(_project, slides), true);
				Assert.True(imported.Wait(TimeSpan.FromSeconds(30)));
			}
			ISyncPage[] pages = _project.SyncData.GetPagesSortedByOrder();
			SaveCaptureSettings(false, "testsrc");
			string videoFile = Path.Combine(_folder, "recorded.wmv");

			try
			{
				var settings = new CaptureSettingsViewModel();
				Assert.True(settings.IsCaptureEncodeMode);
				var recordControl = new RecordControl(videoFile, settings.IsCaptureEncodeMode);
				Assert.Equal(LiveRecorderUtility.RecordStatus.Init, recordControl.GetStatus());
				ShowPage(recordControl, pages[0]);
				recordControl.Start();
				Thread.Sleep(300);
				ShowPage(recordControl, pages[1]);
				Thread.Sleep(700);
				recordControl.Pause();
				Thread.Sleep(1000);
				recordControl.Start();
				Thread.Sleep(200);
				ShowPage(recordControl, pages[0]);
				Thread.Sleep(800);
				recordControl.Stop();
				Assert.Equal(2, recordControl.GetMediaCount());

				ProgressState merged = Merge(recordControl, videoFile);
				Assert.Null(merged.Error);
				Assert.True(merged.IsCompleted);
				_project.RecordingDateTime = new RecordingDateTime(recordControl.StartDate, recordControl.EndDate);
				_project.RecordingDateTime.Duration = recordControl.GetRecordTime();
				recordControl.Dispose();

				// MainWindow.SetSourceVideo
				IMediaFileInfo mediaFileInfo = new MediaFileInfo();
				mediaFileInfo.GetMediaInfo(videoFile);
				_processor.Do(new SetSourceVideoUiCommand(_project, new VideoInfo(videoFile, mediaFileInfo.Duration)), true);

				Assert.Equal(videoFile, _project.SourceVideo.Path);
				Assert.InRange(_project.SourceVideo.Duration, 1800, 2900);
				Assert.InRange(_project.RecordingDateTime.Duration, 1900, 2900);
				Assert.True(_project.RecordingDateTime.End - _project.RecordingDateTime.Start >= TimeSpan.FromMilliseconds(2900));
				ISyncCommand[] commands = _project.SyncData.Commands;
				Assert.Equal(new[] { pages[0].PageId, pages[1].PageId, pages[0].PageId }, commands.Select(c => c.ReferencePageId));
				Assert.True(commands.All(c => c.IsValid));
				Assert.Equal(0, commands[0].Position);
				Assert.InRange(commands[1].Position, 250, 950);
				// The pause is left out: the page shown 1.9 s after the first is 0.9 s after it in the video.
				Assert.InRange(commands[2].Position - commands[1].Position, 850, 1800);
			}
			finally
			{
				RestoreCaptureSettings();
			}
		}

		[Fact]
		public void AUrlSlideGetsTheDefaultThumbnailAndIsRecordedSavedAndReopenedAsAUrlPage()
		{
			var slides = new[]
			{
				new SyncSlide(SlidePageType.JpegImage, "a", SlideFiles.MakeJpeg(_folder, "a.jpg")),
				new SyncSlide(SlidePageType.Url, "http://example.com/", "http://example.com/")
			};
			SlideFiles.Wait(handler => _project.SyncData.ImportSlideCompleted += handler,
				() => _processor.Do(new AddSyncSlideUiCommand(_project, slides), true));
			ISyncPage[] pages = _project.SyncData.GetPagesSortedByOrder();
			// ThumbnailControl, for SetupPresentationDialog and cmbSlide: a Url page gets the URL icon, any other is an IImgPage.
			Assert.Equal(new[] { SlidePageType.JpegImage, SlidePageType.Url }, pages.Select(page => page.PageType).ToArray());
			Assert.True(File.Exists(new Uri(((IImgPage)pages[0]).SmallThumbnailPath).LocalPath));
			Assert.False(pages[1] is IImgPage);
			// SlideViewControl's slide list: each slide's icon from its kind.
			Assert.Equal(new[] { "/AuthorCommon;component/Contents/Slide_jpeg.png", "/AuthorCommon;component/Contents/slide_url.png" },
				_project.SyncData.Slides.Select(slide => new SlideItem(0, (int)slide.SlideType, slide.Title, slide.CanDownload, slide).ImagePath));

			var recordControl = new RecordControl(Path.Combine(_folder, "recorded.wmv"), false);
			ShowPage(recordControl, pages[0]);
			recordControl.Start();
			Thread.Sleep(300);
			ShowPage(recordControl, pages[1]);
			recordControl.Stop();
			recordControl.Dispose();
			// Saved and opened as LiveMgr does.
			string work = Directory.CreateDirectory(Path.Combine(_folder, "work")).FullName;
			string projectFile = Path.Combine(_folder, "live.lrpx");
			ProjectStore.Save(_project, ProjectStore.CreateFolder(work), projectFile, work);
			string projectFolder;
			var opened = (ILiveProject)ProjectStore.Open(projectFile, work, () => new LiveProject(), out projectFolder);

			ISyncCommand recorded = opened.SyncData.Commands[1];
			Assert.InRange(recorded.Position, 250, 1000);
			ISyncPage urlPage = opened.SyncData.GetSyncPage(recorded.ReferencePageId);
			Assert.Equal(new object[] { SlidePageType.Url, "http://example.com/" }, new object[] { urlPage.PageType, urlPage.Url });
		}

		[Fact]
		public void MergeThatFailsEndsTheEncodeStateWithAnError()
		{
			string videoFile = Path.Combine(_folder, "missing", "recorded.wmv");
			var recordControl = new RecordControl(videoFile, true,
				new CaptureEncoder("testsrc", "sine", new LiveRecorderProfileViewer().GetProfileList()[0].FilePath, videoFile));
			recordControl.Start();
			Thread.Sleep(200);
			recordControl.Stop();

			ProgressState merged = Merge(recordControl, videoFile);
			Assert.NotNull(merged.Error);
			Assert.False(File.Exists(videoFile));
		}

		[Fact]
		public void RecordingWithoutCaptureCountsTimeWithoutThePauseAndKeepsTheFirstStart()
		{
			string videoFile = Path.Combine(_folder, "old.wmv");
			File.WriteAllText(videoFile, "old recording");
			var recordControl = new RecordControl(videoFile, false);
			Assert.False(File.Exists(videoFile));
			int statusChanges = 0;
			recordControl.RecordStatusChanged += (sender, e) => statusChanges++;

			recordControl.Start();
			DateTime start = recordControl.StartDate;
			Thread.Sleep(300);
			recordControl.Pause();
			Assert.Equal(LiveRecorderUtility.RecordStatus.Pause, recordControl.GetStatus());
			long paused = recordControl.GetRecordTime();
			Thread.Sleep(1000);
			Assert.Equal(paused, recordControl.GetRecordTime());
			recordControl.Start();
			Assert.Equal(start, recordControl.StartDate);
			Thread.Sleep(300);
			recordControl.Stop();

			Assert.Equal(LiveRecorderUtility.RecordStatus.Stop, recordControl.GetStatus());
			Assert.Equal(4, statusChanges);
			Assert.InRange(recordControl.GetRecordTime(), 550, 1500);
			Assert.True(recordControl.EndDate - recordControl.StartDate >= TimeSpan.FromMilliseconds(1580));
			// Without capture there is no encoder, so an abort is not flagged.
			recordControl.Abort();
			Assert.False(recordControl.GetAbortFlg());
			recordControl.Dispose();
		}

		[Fact]
		public void TimesAreShownAsClockTimesAndTitlesCutToShiftJisBytes()
		{
			Assert.Equal("01:02:03", LiveRecorderUtility.ConvertTimeViewWA(3723000));
			Assert.Equal("1:02:03", LiveRecorderUtility.ConvertTimeView(3723000));
			Assert.Equal("あい…", LiveRecorderUtility.LeftB("あいう", 4, "…"));
			// Four bytes end inside "あ", which is left out.
			Assert.Equal("abc…", LiveRecorderUtility.LeftB("abcあい", 4, "…"));
			Assert.Equal("abc", LiveRecorderUtility.LeftB("abc", 5, "…"));
		}
	}
}
