using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using TalviTec.DorvaVik.Author.DafConvert;
using TalviTec.DorvaVik.Author.ProjectConvert;
using TalviTec.DorvaVik.BatchStarter;
using TalviTec.DorvaVik.BatchStarter.Model;
using TalviTec.DorvaVik.BatchStarter.Properties;
using TalviTec.DorvaVik.Framework;
using Xunit;

namespace TalviTec.DorvaVik.Tests.BatchStarter
{
	/// <summary>
	/// The batch as the main window runs it: the list file parsed by CSV, then DafConverterControl
	/// driving the real DafConverter, which starts the console converter through ProxyConvert.
	/// </summary>
	public class BatchConvertTests : IDisposable
	{
		private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly List<string> _log = new List<string>();
		private readonly ManualResetEvent _ended = new ManualResetEvent(false);

		public BatchConvertTests()
		{
			Directory.CreateDirectory(_folder);
		}

		public void Dispose()
		{
			Directory.Delete(_folder, true);
		}

		[Fact]
		public void ListOfTwoConvertibleProjectsAndOneNotWritesTwoDafsReportsOneFailureThenCompletes()
		{
			string list = WriteList(Line("a", "1"), Line("b", "0"), Line("c", "1"));
			DafConverterControl control = Control();
			Exception failure = null;
			control.ConvertFailed += (sender, e) => failure = e.Error;

			control.BeginBatchConvert(new CSV().Parse(list));

			Assert.True(_ended.WaitOne(TimeSpan.FromMinutes(3)));
			Assert.Equal(new[] { "begun", "started 1/3", "succeeded 1/3", "started 2/3", "failed 2/3", "started 3/3", "succeeded 3/3", "batch completed 2/3/3" }, _log);
			Assert.Contains("このプロジェクトからはDAFファイルを作成できません。", Assert.IsType<DafConvertException>(failure).Message);
			Assert.True(File.Exists(Path.Combine(_folder, "a.daf")));
			Assert.False(File.Exists(Path.Combine(_folder, "b.daf")));
			Assert.True(File.Exists(Path.Combine(_folder, "c.daf")));
			// The batch resets its flags right after raising its last event, on the converter's thread.
			Assert.True(SpinWait.SpinUntil(() => !control.IsBusy, TimeSpan.FromSeconds(10)));
		}

		[Fact]
		public void ListLineWithAMissingFieldIsRefusedWithItsMessage()
		{
			string list = WriteList(Line("a", "1"), Path.Combine(_folder, "b.project") + "," + Path.Combine(_folder, "b.daf") + ",0,,160");

			MdParameterException error = Assert.Throws<MdParameterException>(() => new CSV().Parse(list));
			Assert.Equal(string.Format(Resources.MSG_EX_NOTHING_MUST_DATA, 2), error.Message);
		}

		[Fact]
		public void AbortDuringTheBatchStopsBeforeTheNextProject()
		{
			string list = WriteList(Line("a", "1"), Line("c", "1"));
			DafConverterControl control = Control();
			control.ConvertStarted += (sender, e) => control.AbortBatchConvert();

			control.BeginBatchConvert(new CSV().Parse(list));

			Assert.True(_ended.WaitOne(TimeSpan.FromMinutes(2)));
			Assert.Equal(new[] { "begun", "started 1/2", "succeeded 1/2", "batch aborted 1/1/2" }, _log);
			Assert.False(File.Exists(Path.Combine(_folder, "c.daf")));
			// The batch resets its flags right after raising its last event, on the converter's thread.
			Assert.True(SpinWait.SpinUntil(() => !control.IsBusy, TimeSpan.FromSeconds(10)));
		}

		[Fact]
		public void ProjectSavedWithoutOutputTypeAndMp4ConversionConvertsWithTheirDefaults()
		{
			string list = WriteList(Line("a", "1", ""));
			DafConverterControl control = Control();

			control.BeginBatchConvert(new CSV().Parse(list));

			Assert.True(_ended.WaitOne(TimeSpan.FromMinutes(2)));
			Assert.Equal(new[] { "begun", "started 1/1", "succeeded 1/1", "batch completed 1/1/1" }, _log);
			Assert.True(File.Exists(Path.Combine(_folder, "a.daf")));
		}

		/// <summary>The control with every event written to the log; the batch's end sets _ended.</summary>
		private DafConverterControl Control()
		{
			// DafConverter does not use the manager, which the licence stand-in never lets be made.
			DafConverterControl control = new DafConverterControl(null);
			control.BatchConvertBegun += (sender, e) => _log.Add("begun");
			control.ConvertStarted += (sender, e) => _log.Add("started " + e.Current + "/" + e.Count);
			control.ConvertSucceeded += (sender, e) => _log.Add("succeeded " + e.Current + "/" + e.Count);
			control.ConvertFailed += (sender, e) => _log.Add("failed " + e.Current + "/" + e.Count);
			control.ConvertAborted += (sender, e) => _log.Add("aborted " + e.Current + "/" + e.Count);
			control.BatchConvertCompleted += (sender, e) => End("batch completed", e);
			control.BatchConvertAborted += (sender, e) => End("batch aborted", e);
			return control;
		}

		private void End(string name, BatchConvertCompletedEventArgs e)
		{
			_log.Add(name + " " + e.Succeeded + "/" + e.Processed + "/" + e.Count);
			_ended.Set();
		}

		private string WriteList(params string[] lines)
		{
			string list = Path.Combine(_folder, "list.csv");
			File.WriteAllLines(list, lines);
			return list;
		}

		/// <summary>A list line for a packed project named <paramref name="name"/>, convertible when dafCreatable is 1;
		/// <paramref name="outputSettings"/> are the settings' outputType and mp4Conversion elements.</summary>
		private string Line(string name, string dafCreatable, string outputSettings = "<outputType>0</outputType><mp4Conversion />")
		{
			string folder = Path.Combine(_folder, name);
			Directory.CreateDirectory(Path.Combine(folder, "project"));
			Directory.CreateDirectory(Path.Combine(folder, "sync"));
			Directory.CreateDirectory(Path.Combine(folder, "timeindex"));
			File.WriteAllText(Path.Combine(folder, "project", "project.xml"),
				"<projectSettings><dafCreatable>" + dafCreatable + "</dafCreatable><sourceVideoPath />" + outputSettings + "</projectSettings>");
			File.WriteAllText(Path.Combine(folder, "sync", "sync.xml"), "<sync><slides /><pages /><commands /></sync>", Encoding.Unicode);
			File.WriteAllText(Path.Combine(folder, "timeindex", "timeindex.xml"), "<timeindex />", Encoding.Unicode);
			string projectFile = Path.Combine(_folder, name + ".project");
			new ProjectArchive(_folder).Pack(folder, projectFile);
			return projectFile + "," + Path.Combine(_folder, name + ".daf") + ",0,1,160";
		}
	}
}
