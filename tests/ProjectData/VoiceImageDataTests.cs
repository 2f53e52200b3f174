using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Framework;
using Xunit;

namespace TalviTec.DorvaVik.Tests.ProjectData
{
	public class VoiceImageDataTests : IDisposable
	{
		private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		public void Dispose()
		{
			Directory.Delete(_folder, true);
		}

		/// <summary>
		/// Imports two capture images, shows them at 0 and 4000 of a 10000 ms play list and puts a tag on the second.
		/// </summary>
		internal static VideoProject AddEasyCapture(VideoProject project, string folder)
		{
			VoiceImageData data = project.VoiceImageData;
			CaptureInfo[] infos =
			{
				new CaptureInfo { Title = "one", Url = SlideFiles.MakeJpeg(folder, "one.jpg") },
				new CaptureInfo { Title = "two", Url = SlideFiles.MakeJpeg(folder, "two.jpg") }
			};
			var failures = new List<Exception>();
			data.CaptureImageImportProgressChanged += (sender, e) => failures.Add(e.Exception);
			SlideFiles.Wait(handler => data.CaptureImageImportCompleted += handler, () => data.CaptureImageImportAsync(infos));
			Assert.Equal(new Exception[2], failures);

			data.ResetCaptureCommandDuration(10000);
			foreach (var start in new[] { 0L, 4000L })
			{
				CaptureInfo info = data.GetCaptureInfoList()[start == 0 ? 0 : 1];
				data.AddCaptureCommand(new CaptureCommand(data.NextCommandId, info.CaptureId) { StartPosition = start });
			}
			ICaptureCommand second = data.GetCaptureCommandList(CaptureCommandType.Capture)[1];
			long end = data.GetAddTagCommandEndTime(5000);
			data.AddCaptureCommand(new TagCommand(data.NextCommandId, second.ReferenceCaptureId, second.CommandId)
			{
				StartPosition = 5000, EndPosition = end, Text = "tag", ColorType = TagColorType.Blue, FontSize = 12, X = 50, Y = 50
			});
			return project;
		}

		[Fact]
		public void CaptureImagesShowInTurnAndTakeATagInsideTheirSpan()
		{
			VoiceImageData data = AddEasyCapture(new VideoProject { Mode = VideoProjectMode.EasyCapture }, _folder).VoiceImageData;

			Assert.True(data.GetCaptureInfoList().All(info => File.Exists(info.FullSizeFilePath) && File.Exists(info.SmallSizeFilePath)));
			Assert.Equal(new[] { 4000L, 10000L, 9999L }, data.GetCaptureCommandList().Select(command => command.EndPosition).ToArray());
			Assert.True(data.IsExistTagCommand(6000));
			// A tag running past the end of its capture image is refused.
			Assert.Throws<MdOperationForbiddenException>(() => data.AddCaptureCommand(new TagCommand(data.NextCommandId, 1, 1) { StartPosition = 1000, EndPosition = 4500 }));
			Assert.Equal("two", data.GetNextCaptureInfo(data.GetCaptureInfoList()[0].CaptureId).Title);
		}
	}
}
