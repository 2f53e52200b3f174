using System;
using System.IO;
using System.Xml.Linq;
using TalviTec.DorvaVik.Author.ProjectConvert;
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.ProjectManager
{
	/// <summary>
	/// プロジェクトファイル（プロジェクトフォルダをまとめたファイル）の読み書き。
	/// 編集中のプロジェクトは作業フォルダの下のプロジェクトフォルダに置き、保存するとそのフォルダをまとめる
	/// </summary>
	public static class ProjectStore
	{
		/// <summary>
		/// 作業フォルダの下に新しいプロジェクトフォルダを作る
		/// </summary>
		public static string CreateFolder(string workFolder)
		{
			return Directory.CreateDirectory(Path.Combine(workFolder, Path.GetRandomFileName())).FullName;
		}

		/// <summary>
		/// プロジェクトファイルを作業フォルダに展開して読み込む。動画プロジェクトは newVideoProject で作ったものに読み込む
		/// </summary>
		public static IProject Open(string projectFile, string workFolder, Func<VideoProject> newVideoProject, out string projectFolder)
		{
			projectFolder = new ProjectArchive(workFolder).Extract(projectFile);
			// ドキュメントプロジェクトの設定には資料ファイルの一覧がある
			if (XElement.Load(Path.Combine(projectFolder, "project", "project.xml")).Element("sourceFiles") != null)
			{
				return DocumentProject.Load(projectFolder);
			}
			VideoProject project = newVideoProject();
			project.Load(projectFolder);
			return project;
		}

		/// <summary>
		/// プロジェクトをプロジェクトフォルダに保存し、プロジェクトファイルにまとめる
		/// </summary>
		public static void Save(IProject project, string projectFolder, string projectFile, string workFolder)
		{
			SaveFolder(project, projectFolder);
			new ProjectArchive(workFolder).Pack(projectFolder, projectFile);
		}

		/// <summary>
		/// プロジェクトをプロジェクトフォルダに保存する
		/// </summary>
		public static void SaveFolder(IProject project, string projectFolder)
		{
			if (project is VideoProject)
			{
				((VideoProject)project).Save(projectFolder);
			}
			else
			{
				((DocumentProject)project).Save(projectFolder);
			}
		}

		/// <summary>
		/// プロジェクトが変更されたら changed を呼ぶ
		/// </summary>
		public static void WatchChanges(IProject project, Action changed)
		{
			((IMetaDataProject)project).MetaData.MetaDataItemUpdated += (s, e) => changed();
			IVideoProject video = project as IVideoProject;
			if (video == null)
			{
				((IDocumentProject)project).DocumentData.ImportSourceFileCompleted += (s, e) => changed();
				return;
			}
			video.SourceLayerStateUpdated += (s, e) => changed();
			video.CaptionStateUpdated += (s, e) => changed();
			video.CaptionDataTable.CaptionRemoved += (s, e) => changed();
			video.CaptionDataTable.CaptionCleared += (s, e) => changed();
			video.TimeIndexStateUpdated += (s, e) => changed();
			video.TimeIndexTable.TimeIndexRemoved += (s, e) => changed();
			video.TimeIndexTable.TimeIndexCleared += (s, e) => changed();
			video.NarrationDatas.NarrationStateUpdated += (s, e) => changed();
			video.LimitsImageDeliveryTypeChanged += (s, e) => changed();
			video.SyncCommandStateUpdated += (s, e) => changed();
			video.SyncData.SyncCommandRemoved += (s, e) => changed();
			video.SyncData.SyncCommandCleared += (s, e) => changed();
			video.SyncData.SyncCommandOffset += (s, e) => changed();
			video.SyncData.SyncCommandScriptImported += (s, e) => changed();
			video.SyncData.ImportSlideCompleted += (s, e) => changed();
			video.SyncData.SlideDeleted += (s, e) => changed();
			video.SyncData.SyncSlideUpdated += (s, e) => changed();
			video.SyncData.SyncPageUpdated += (s, e) => changed();
			video.SyncData.PageOrderUpdated += (s, e) => changed();
			video.CaptureCommandStateUpdated += (s, e) => changed();
			video.VoiceImageData.CaptureImageImportCompleted += (s, e) => changed();
			video.VoiceImageData.CaptureImageRemoved += (s, e) => changed();
			video.VoiceImageData.CaptureUpdated += (s, e) => changed();
			video.VoiceImageData.CaptureCommandRemoved += (s, e) => changed();
			video.VoiceImageData.CaptureCommandCleared += (s, e) => changed();
		}
	}
}
