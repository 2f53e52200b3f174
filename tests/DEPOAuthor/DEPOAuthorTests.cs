using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.DEPOAuthor.Model;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using TalviTec.DorvaVik.DEPOAuthor.ViewModel;
using TalviTec.DorvaVik.Framework;
using Xunit;

namespace TalviTec.DorvaVik.Tests.DEPOAuthor
{
	/// <summary>
	/// The logic under DEPOAuthor's views that runs without WPF. TimeLineSet is not among them: its
	/// constructor builds each lane's WPF header and contents controls (TimeLine.Create).
	/// </summary>
	public class DEPOAuthorTests
	{
		[Fact]
		public void EveryViewHandlerStartsInAModeItAllowsWhateverTheStoredStartupMode()
		{
			// The handlers' constructors build WPF views, so the rules are read from handlers made
			// without them; Initialize sets AppMode = GetStartupApplicationMode(), which must pass CanSet.
			ApplicationMode stored = ViewSettings.StartupApplicationMode;
			try
			{
				foreach (ApplicationMode setting in new[] { ApplicationMode.Record, ApplicationMode.Edit, ApplicationMode.Preview })
				{
					ViewSettings.StartupApplicationMode = setting;
					foreach (Type type in new[] { typeof(VideoProjectViewHandler), typeof(SlideProjectViewHandler), typeof(EasyCaptureProjectViewHandler), typeof(DocumentProjectViewHandler) })
					{
						Assert.True(Handler(type).CanSet(StartupMode(type)), type.Name + " " + setting);
					}
				}
				// Easy capture has no record mode and starts a stored Record in Edit; slides start as stored.
				ViewSettings.StartupApplicationMode = ApplicationMode.Record;
				Assert.False(Handler(typeof(EasyCaptureProjectViewHandler)).CanSet(ApplicationMode.Record));
				Assert.Equal(ApplicationMode.Edit, StartupMode(typeof(EasyCaptureProjectViewHandler)));
				Assert.Equal(ApplicationMode.Record, StartupMode(typeof(SlideProjectViewHandler)));
			}
			finally
			{
				ViewSettings.StartupApplicationMode = stored;
			}
		}

		[Fact]
		public void DeletingASegmentAsksForConfirmationOnlyWhenLaterEffectsWouldMove()
		{
			// MainWindow asks MSG_CUT_SOURCE_CONFIRMATION* when checkDeleteSourceEffect is true.
			var project = new VideoProject();
			int layerId = project.SourceLayers.AddSourceLayer(true);
			project.SourceLayers.SetSelectedId(layerId);
			project.SourceLayers.SetSource(layerId, 0, new SourceData { Path = "a.mp4", Duration = 20000, HasVideo = true });
			project.SourceLayers.DivideValidateTimeInfo(10000);
			List<ValidateTimeInfo> infos = project.SourceLayers.GetSourceLayer(layerId).SourceInfo.ValidateTimeInfoList;
			ValidateTimeInfo head = infos.Find(i => i.StartTime == 0);
			ValidateTimeInfo tail = infos.Find(i => i.StartTime == 10000);

			Assert.False(DEPOAuthorUtility.checkDeleteSourceEffect(project, head));

			CaptionData caption = project.CaptionDataTable.GetNewCaptionData();
			caption.Caption = "text";
			caption.StartTime = 12000;
			caption.EndTime = 15000;
			project.CaptionDataTable.AddCaptionData(caption);
			Assert.True(DEPOAuthorUtility.checkDeleteSourceEffect(project, head));
			// Cutting the last segment only shortens the video: nothing after it moves.
			Assert.False(DEPOAuthorUtility.checkDeleteSourceEffect(project, tail));
		}

		[Fact]
		public void LaneLayoutFileIsWrittenEncryptedAndReadBack()
		{
			// As TimeLineSet saves and loads %LOCALAPPDATA%\DEPOAuthor\TimeLineConfiguration.xml.
			var root = new TimeLineRoot();
			root.WithSlide.Add(new TimeLineElement { Type = TimeLineType.Page, Id = 1 });
			root.WithSlide.Add(new TimeLineElement { Type = TimeLineType.Caption, Id = 1 });
			root.EasyCapture.Add(new TimeLineElement { Type = TimeLineType.Tag, Id = 2 });
			var serializer = new XmlSerializer(typeof(TimeLineRoot));
			byte[] serialized;
			using (var stream = new MemoryStream())
			{
				serializer.Serialize(stream, root);
				serialized = stream.ToArray();
			}

			byte[] encrypted = new TimeLineConfigurationEncryptor().Encrypt(serialized);
			Assert.DoesNotContain("withSlide", Encoding.UTF8.GetString(encrypted));
			byte[] decrypted = new TimeLineConfigurationDecryptor().Decrypt(encrypted);

			var read = (TimeLineRoot)serializer.Deserialize(new MemoryStream(decrypted));
			Assert.Empty(read.VideoOnly);
			Assert.Equal(new[] { TimeLineType.Page, TimeLineType.Caption }, read.WithSlide.ConvertAll(e => e.Type).ToArray());
			Assert.Equal(2, read.EasyCapture[0].Id);
		}

		[Fact]
		public void TimelineZoomIsTheClosestThatFitsTheDurationAndRefusesWhatNoneFits()
		{
			var scale = new TimeLineScale(0);
			scale.Duration = 10 * 60 * 1000;
			// 150 px per large tick: 10 minutes fit under 32767 px from 4 seconds a tick.
			Assert.Equal(7, scale.SetMagnification());
			Assert.Equal(4, scale.Magnification);
			Assert.Equal(15000, scale.CalculateTime(scale.CalculatePixel(15000)));

			scale.Duration = 400L * 60 * 60 * 1000;
			Assert.Throws<MdSystemException>(() => scale.SetMagnification());
		}

		private static AbstractAuthorViewHandler Handler(Type type)
		{
			var handler = (AbstractAuthorViewHandler)FormatterServices.GetUninitializedObject(type);
			GC.SuppressFinalize(handler);
			return handler;
		}

		private static ApplicationMode StartupMode(Type type)
		{
			return (ApplicationMode)type.GetMethod("GetStartupApplicationMode", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Handler(type), null);
		}
	}
}
