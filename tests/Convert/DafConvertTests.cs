using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using TalviTec.DorvaVik.Author.DafConvert;
using TalviTec.DorvaVik.Author.DafConvert.Ex;
using TalviTec.DorvaVik.Author.ProjectConvert;
using TalviTec.DorvaVik.Server;
using TalviTec.DorvaVik.Tests.ProjectData;
using Xunit;

namespace TalviTec.DorvaVik.Tests.Convert
{
	/// <summary>
	/// The console converter as the author and batch programs run it: ProxyConvert starts
	/// ConvertProcess.exe (beside the test assembly) and reads its error record.
	/// </summary>
	public class DafConvertTests : IDisposable
	{
		private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		public DafConvertTests()
		{
			Directory.CreateDirectory(Path.Combine(_folder, "work"));
		}

		public void Dispose()
		{
			Directory.Delete(_folder, true);
		}

		[Fact]
		public void VideoModeWritesMetadataMaterialAndEncodedVideo()
		{
			string video = Path.Combine(_folder, "sample.avi");
			Run("ffmpeg", "-v error -f lavfi -i testsrc=duration=1:size=160x120:rate=10 -f lavfi -i sine=duration=1 -c:v mjpeg -c:a pcm_s16le \"" + video + "\"");
			string daf = Path.Combine(_folder, "sample.daf");

			using (ProxyConvert convert = new ProxyConvert())
			{
				convert.CreateDafFromVideo(daf, Path.Combine(_folder, "work"), Parameter(), video, new MetaDataItem { Title = "Sample lecture" });
			}

			using (DafStream stream = new DafStream(daf, true))
			{
				DafFileEntry[] entries = stream.GetEntries();
				Assert.Contains("Sample lecture", stream.ReadByString(new DafEntry { EntryType = "metadata", EntryName = "metadata.xml" }));
				Assert.Contains("video.mp4", stream.ReadByString(new DafEntry { EntryType = "material", EntryName = "material.xml" }));
				Assert.True(entries.Single(e => e.EntryType == "wmv" && e.EntryName == "video.mp4").FileSize > 0);
				Assert.True(entries.Single(e => e.EntryType == "wmv" && e.EntryName == "sound.mp4").FileSize > 0);
			}
		}

		[Fact]
		public void VideoInARejectedCodecFailsWithTheChildsErrorAndNoDaf()
		{
			// MPEG-4 Part 2 video ("mp4v") is one of the codecs the converter refuses to take in.
			string video = Path.Combine(_folder, "sample.avi");
			Run("ffmpeg", "-v error -f lavfi -i testsrc=duration=1:size=160x120:rate=10 -c:v mpeg4 \"" + video + "\"");
			string daf = Path.Combine(_folder, "sample.daf");

			using (ProxyConvert convert = new ProxyConvert())
			{
				DafConvertException error = Assert.Throws<DafConvertException>(() =>
					convert.CreateDafFromVideo(daf, Path.Combine(_folder, "work"), Parameter(), video, new MetaDataItem()));
				Assert.Contains("この映像ソースは取り込みができません", error.Message);
			}
			Assert.False(File.Exists(daf));
		}

		[Fact]
		public void ProjectModeGivesEachMovieSlideItsOwnClipAndPointsItsUrlAtIt()
		{
			// Two wmv slides share a folder, and a third stands at the top of web/sync.
			string folder = Path.Combine(_folder, "project");
			Directory.CreateDirectory(Path.Combine(folder, "project"));
			File.WriteAllText(Path.Combine(folder, "project", "project.xml"), "<projectSettings><dafCreatable>1</dafCreatable><sourceVideoPath>"
				+ TestMedia.MakeVideo(_folder) + "</sourceVideoPath><outputType>0</outputType><mp4Conversion /></projectSettings>");
			string[] urls = { "1/a.wmv", "1/b.wmv", "c.wmv" };
			string slides = string.Empty;
			for (int i = 0; i < urls.Length; i++)
			{
				TestMedia.MakeVideo(Path.GetDirectoryName(Path.Combine(folder, "web", "sync", urls[i])), Path.GetFileName(urls[i]));
				slides += "<slide><slideId>" + (i + 1) + "</slideId><typeId>4</typeId><url>" + urls[i] + "</url></slide>";
			}
			Directory.CreateDirectory(Path.Combine(folder, "sync"));
			File.WriteAllText(Path.Combine(folder, "sync", "sync.xml"), "<sync><slides>" + slides + "</slides><pages /><commands /></sync>", Encoding.Unicode);
			string projectFile = Path.Combine(_folder, "sample.project");
			new ProjectArchive(_folder).Pack(folder, projectFile);
			string daf = Path.Combine(_folder, "sample.daf");

			using (ProxyConvert convert = new ProxyConvert())
			{
				convert.CreateDafFromProject(daf, Path.Combine(_folder, "work"), Parameter(), projectFile);
			}

			using (DafStream stream = new DafStream(daf, true))
			{
				SyncOption sync = new SyncOption();
				sync.Parse(stream.ReadByString(new DafEntry { EntryType = "sync", EntryName = "sync.xml" }));
				string[] clips = sync.Slides.Select(slide => slide.URL).ToArray();
				Assert.Equal(new[] { "1/a.wmv_.mp4", "1/b.wmv_.mp4", "c.wmv_.mp4" }, clips);
				Assert.All(clips, clip => Assert.Single(stream.GetEntries(), e => e.EntryType == "web" && e.EntryName.Replace('\\', '/') == clip));
			}
		}

		private ConvertParameter Parameter()
		{
			return new ConvertParameter { SliderImageWidth = 160, SliderAppletWidth = 320 };
		}

		private static void Run(string file, string arguments)
		{
			using (Process process = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false }))
			{
				process.WaitForExit();
			}
		}
	}
}
