using System.Collections.Generic;
using System.ComponentModel;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.SettingsManager;

namespace TalviTec.DorvaVik.Author.ProjectManager
{
	/// <summary>
	/// オーサーのマネージャ（構築時にライセンスを確認する）
	/// </summary>
	public class AuthorMgr : ToolMgr, IAuthorMgr
	{
		private readonly NarrationVoice _narrationVoice = new NarrationVoice();
		private CreateSoundWaveResult _createWaveResult;

		public event AsyncCompletedEventHandler OpenDafCompleted;
		public event AsyncCompletedEventHandler CreateWaveCompleted;
		public event AsyncCompletedEventHandler CreateWavesCompleted;
		public event AsyncCompletedEventHandler ReCreateWavesCompleted;

		IVideoProject IAuthorMgr.Project
		{
			get { return Project as IVideoProject; }
		}

		public bool IsDapx { get; set; }

		/// <summary>
		/// 新しい動画プロジェクトを作る（ソースを取り込む空のレイヤーを1つ選択しておく）
		/// </summary>
		public void CreateNewVideoProject()
		{
			VideoProject project = new VideoProject();
			project.SourceLayers.SetSelectedId(project.SourceLayers.AddSourceLayer(false));
			SetProject(project, null, null);
		}

		public void CreateNewDocumentProject()
		{
			SetProject(new DocumentProject(), null, null);
		}

		public void OpenProjectAsync(string projectFile)
		{
			OpenProjectAsync(projectFile, () => new VideoProject());
		}

		public void OpenDafAsync(string dafFile)
		{
			string projectFolder = ProjectStore.CreateFolder(WorkFolder);
			VideoProject project = null;
			AsyncWork.Run(() => project = DafProjectReader.Read(dafFile, projectFolder), e =>
			{
				if (e.Error == null)
				{
					SetProject(project, projectFolder, null);
				}
				OpenDafCompleted?.Invoke(this, e);
			});
		}

		public void CreateWaveAsync(NarrationData narrationData)
		{
			string folder = ((IVideoProject)Project).NarrationDatas.GetNarrationTempFolderPath();
			AsyncWork.Run(() => _narrationVoice.CreateWave(narrationData, folder), e =>
			{
				SetCreateWaveResult(e);
				CreateWaveCompleted?.Invoke(this, e);
			});
		}

		public void CreateWavesAsync(List<string> texts, string talkerName)
		{
			NarrationDatas narrationDatas = ((IVideoProject)Project).NarrationDatas;
			string folder = narrationDatas.GetNarrationTempFolderPath();
			List<NarrationData> created = null;
			AsyncWork.Run(() => created = _narrationVoice.CreateWaves(texts, talkerName, new DepoSettings(), folder), e =>
			{
				SetCreateWaveResult(e);
				narrationDatas.PPTNarrationDataList.Clear();
				if (e.Error == null)
				{
					narrationDatas.PPTNarrationDataList.AddRange(created);
				}
				CreateWavesCompleted?.Invoke(this, e);
			});
		}

		public void ReCreateWavesAsync(List<NarrationData> narrationDatas)
		{
			NarrationDatas projectNarrationDatas = ((IVideoProject)Project).NarrationDatas;
			string folder = projectNarrationDatas.GetNarrationTempFolderPath();
			AsyncWork.Run(() => narrationDatas.ForEach(narrationData => _narrationVoice.CreateWave(narrationData, folder)), e =>
			{
				SetCreateWaveResult(e);
				if (e.Error == null)
				{
					// 音声ファイルを替えるだけなので変更ありにはしない
					bool isDirty = IsDirty;
					projectNarrationDatas.UndoNarrationDataList(narrationDatas);
					if (!isDirty)
					{
						ClearDirty();
					}
				}
				ReCreateWavesCompleted?.Invoke(this, e);
			});
		}

		public CreateSoundWaveResult GetCreateWaveResult()
		{
			return _createWaveResult;
		}

		public void ReadWaveHeader(NarrationData narrationData)
		{
			NarrationVoice.ReadWaveHeader(narrationData);
		}

		public void CreateSoundlessWave()
		{
			SoundlessWave = NarrationVoice.CreateSoundlessWave((IVideoProject)Project);
		}

		public string GetKana(string text, string talkerName)
		{
			return _narrationVoice.GetKana(text, talkerName);
		}

		public void SetTalker(string talkerName)
		{
			_narrationVoice.Initialize(talkerName);
		}

		public bool UseSystemSpeechAPI(string talkerName)
		{
			return NarrationVoice.UseSystemSpeechAPI(talkerName);
		}

		public bool CheckInstalledVoices(string language, string gender)
		{
			return NarrationVoice.CheckInstalledVoices(language, gender);
		}

		public bool CheckOSVersion()
		{
			return NarrationVoice.CheckOSVersion();
		}

		public bool CheckSoundlessString(string text)
		{
			return NarrationVoice.CheckSoundlessString(text);
		}

		public void AITalkInitialize(string talkerName)
		{
			_narrationVoice.Initialize(talkerName);
		}

		public void AITalkUnload()
		{
			_narrationVoice.Unload();
		}

		public override void Dispose()
		{
			base.Dispose();
			_narrationVoice.Unload();
		}

		private void SetCreateWaveResult(AsyncCompletedEventArgs e)
		{
			_createWaveResult = e.Error == null ? CreateSoundWaveResult.OK : CreateSoundWaveResult.Error;
		}
	}
}
