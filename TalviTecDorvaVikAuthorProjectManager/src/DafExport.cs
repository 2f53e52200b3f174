using System.ComponentModel;
using System.IO;
using System.Xml.Linq;
using TalviTec.DorvaVik.Author.DafConvert;
using TalviTec.DorvaVik.Author.ProjectConvert;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.SettingsManager;

namespace TalviTec.DorvaVik.Author.ProjectManager
{
	/// <summary>
	/// プロジェクトの DaF 書き出し：プロジェクトフォルダに保存してまとめ、変換プロセス（ProxyConvert）で DaF にする
	/// </summary>
	public class DafExport
	{
		/// <summary>スライダー画像の幅（アプレットの幅とマンガの行・列は変換設定ファイルから）</summary>
		private const int SLIDER_IMAGE_WIDTH = 160;

		private readonly string _workFolder;
		private readonly ProjectArchive _archive;
		private readonly ProxyConvert _convert = new ProxyConvert();

		public DafExport(string workFolder)
		{
			_workFolder = workFolder;
			_archive = new ProjectArchive(workFolder);
		}

		/// <summary>
		/// 設定（プロファイル、音声インデックスの言語）からの変換パラメータ
		/// </summary>
		public static ConvertParameter GetConvertParameter(IDepoSettings settings)
		{
			return new ConvertParameter
			{
				ProfileNo = (int)settings.ProfileNo,
				VoiceIndexType = settings.VoiceIndexType,
				SliderImageWidth = SLIDER_IMAGE_WIDTH
			};
		}

		/// <summary>
		/// DaF を書き出し終えたとき（中止・失敗を含む）に発生する
		/// </summary>
		public event AsyncCompletedEventHandler CreateCompleted;

		/// <summary>
		/// DaF を作業スレッドで書き出す（終わると CreateCompleted）
		/// </summary>
		public void CreateAsync(IProject project, string projectFolder, int outputType, NarrationData soundlessWave, IDepoSettings settings, string dafFile)
		{
			AsyncWork.Run(() => Create(project, projectFolder, outputType, soundlessWave, settings, dafFile), e => CreateCompleted?.Invoke(this, e));
		}

		/// <summary>
		/// DaF を書き出す（変換に失敗すると変換プロセスの MdException、中止すると DafConvertAbortException か AbortException）
		/// </summary>
		/// <param name="outputType">0: 動画、1: 音声のみ</param>
		/// <param name="soundlessWave">先頭に置く無音の音声（無ければ null）</param>
		private void Create(IProject project, string projectFolder, int outputType, NarrationData soundlessWave, IDepoSettings settings, string dafFile)
		{
			VideoProject videoProject = project as VideoProject;
			if (videoProject != null)
			{
				videoProject.OutputType = outputType;
				videoProject.Mp4Conversion = settings.MP4Conversion;
			}
			ProjectStore.SaveFolder(project, projectFolder);
			if (soundlessWave != null)
			{
				AddSoundlessWave(projectFolder, soundlessWave);
			}
			string projectFile = Path.Combine(_workFolder, Path.GetRandomFileName());
			try
			{
				_archive.Pack(projectFolder, projectFile);
				_convert.CreateDafFromProject(dafFile, _workFolder, GetConvertParameter(settings), projectFile);
			}
			finally
			{
				File.Delete(projectFile);
				_convert.Dispose();
			}
		}

		/// <summary>
		/// 書き出しを中止する
		/// </summary>
		public void Abort()
		{
			_archive.Abort();
			_convert.Abort();
		}

		/// <summary>
		/// 無音の音声をナレーションとして音声ソースの先頭に加える
		/// </summary>
		private static void AddSoundlessWave(string projectFolder, NarrationData soundlessWave)
		{
			string audioSrcFile = Path.Combine(projectFolder, "project", "AudioSrc.xml");
			if (!File.Exists(audioSrcFile))
			{
				return;
			}
			string fileName = Path.GetFileName(soundlessWave.Path);
			string narrationFolder = Directory.CreateDirectory(Path.Combine(projectFolder, "web", "narration")).FullName;
			File.Copy(soundlessWave.Path, Path.Combine(narrationFolder, fileName), true);
			XDocument audioSrc = XDocument.Load(audioSrcFile);
			audioSrc.Root.AddFirst(new XElement("AudioSrc",
				new XElement("FilePath", fileName),
				new XElement("StartTime", 0),
				new XElement("EndTime", soundlessWave.Duration),
				new XElement("SourceStartTime", 0),
				new XElement("IsNarration", true)));
			audioSrc.Save(audioSrcFile);
		}
	}
}
