using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using TalviTec.DorvaVik.Author.DafConvert;
using TalviTec.DorvaVik.Author.DafConvert.Ex;
using TalviTec.DorvaVik.Author.ProjectConvert;
using TalviTec.DorvaVik.Server;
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
		public void ProjectModeWritesTheProjectsSyncAndTimeIndexTables()
		{
			string sync = "<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<sync><slides /><pages /><commands /></sync>";
			string timeIndex = "<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<timeindex><index><position>1000</position><title>Intro</title></index></timeindex>";
			string projectFile = CreateProject("1", sync, timeIndex);
			string daf = Path.Combine(_folder, "project.daf");

			using (ProxyConvert convert = new ProxyConvert())
			{
				convert.CreateDafFromProject(daf, Path.Combine(_folder, "work"), Parameter(), projectFile);
			}

			using (DafStream stream = new DafStream(daf, true))
			{
				Assert.Equal(sync, stream.ReadByString(new DafEntry { EntryType = "sync", EntryName = "sync.xml" }));
				Assert.Equal(timeIndex, stream.ReadByString(new DafEntry { EntryType = "timeindex", EntryName = "timeindex.xml" }));
			}
		}

		[Fact]
		public void ProjectNotDafCreatableWritesTheErrorRecordAndNoDaf()
		{
			string projectFile = CreateProject("0", "<sync />", "<timeindex />");
			string work = Path.Combine(_folder, "work");
			string param = Path.Combine(work, "param.xml");
			File.WriteAllText(param, Parameter().ToXml(), Encoding.Unicode);
			string daf = Path.Combine(_folder, "project.daf");

			// The same command line as ProxyConvert builds for a project.
			Run(Path.Combine(Path.GetDirectoryName(new Uri(typeof(ProxyConvert).Assembly.CodeBase).LocalPath), "ConvertProcess.exe"),
				string.Format("1 \"{0}\" \"{1}\" \"{2}\" \"{3}\"", daf, work, param, projectFile));

			using (FileStream record = File.OpenRead(Path.Combine(work, "error")))
			{
				Assert.IsType<DafConvertException>(new BinaryFormatter().Deserialize(record));
			}
			Assert.False(File.Exists(daf));
		}

		private ConvertParameter Parameter()
		{
			return new ConvertParameter { SliderImageWidth = 160, SliderAppletWidth = 320 };
		}

		/// <summary>A project folder with project.xml and its sync and time-index tables, packed to a project file.</summary>
		private string CreateProject(string dafCreatable, string sync, string timeIndex)
		{
			string folder = Path.Combine(_folder, "project");
			Directory.CreateDirectory(Path.Combine(folder, "project"));
			Directory.CreateDirectory(Path.Combine(folder, "sync"));
			Directory.CreateDirectory(Path.Combine(folder, "timeindex"));
			File.WriteAllText(Path.Combine(folder, "project", "project.xml"),
				"<projectSettings><dafCreatable>" + dafCreatable + "</dafCreatable><sourceVideoPath /><outputType>0</outputType><mp4Conversion /></projectSettings>");
			File.WriteAllText(Path.Combine(folder, "sync", "sync.xml"), sync, Encoding.Unicode);
			File.WriteAllText(Path.Combine(folder, "timeindex", "timeindex.xml"), timeIndex, Encoding.Unicode);
			string projectFile = Path.Combine(_folder, "lecture.project");
			new ProjectArchive(_folder).Pack(folder, projectFile);
			return projectFile;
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
