using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DepoDshow;
using TalviTec.DorvaVik.Author.DafConvert.Ex;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Server;

namespace TalviTec.DorvaVik.Author.ProjectManager
{
	/// <summary>
	/// DaF を動画プロジェクトとして読み込む：映像（wmv/video.mp4）と音声（wmv/sound.mp4）をそれぞれレイヤーのソースに、
	/// メタデータ・目次・スライド・同期コマンドをそのテーブルから。同期コマンドがあればスライド動画、無ければ動画のみのプロジェクト
	/// </summary>
	public static class DafProjectReader
	{
		private const string MEDIA_TYPE = "wmv";
		private const string VIDEO_FILE_NAME = "video.mp4";
		private const string SOUND_FILE_NAME = "sound.mp4";
		private const string COMMAND_NAME_POINTER = "pointer";
		private const string SYNC_TYPE = "sync";

		/// <summary>
		/// DaF をプロジェクトフォルダに保存したプロジェクトとして読み込む
		/// </summary>
		public static VideoProject Read(string dafFile, string projectFolder)
		{
			VideoProject project = new VideoProject();
			using (DafStream stream = new DafStream(dafFile, true))
			{
				DafFileEntry[] entries = stream.GetEntries();
				foreach (string fileName in new[] { VIDEO_FILE_NAME, SOUND_FILE_NAME })
				{
					DafFileEntry entry = entries.FirstOrDefault(e => e.EntryType == MEDIA_TYPE && e.SubType == null && e.EntryName == fileName);
					if (entry == null)
					{
						continue;
					}
					string path = Path.Combine(Directory.CreateDirectory(Path.Combine(projectFolder, MEDIA_TYPE)).FullName, fileName);
					using (Stream source = stream.Read(entry))
					using (FileStream file = File.Create(path))
					{
						source.CopyTo(file);
					}
					IMediaInfo mediaInfo = new MediaInfoClass();
					mediaInfo.GetMediaInfo(path);
					bool isVideo = fileName == VIDEO_FILE_NAME;
					project.SourceLayers.SetSource(project.SourceLayers.AddSourceLayer(false), 0,
						new SourceData { Path = path, FileName = fileName, Duration = mediaInfo.Duration, HasAudio = !isVideo, HasVideo = isVideo });
				}

				string metaData = ReadTable(stream, entries, "metadata");
				if (metaData != null)
				{
					MetaDataItem item = new MetaDataItem();
					item.Parse(metaData);
					project.MetaData.UpdateMetaDataItem(item);
				}

				string timeIndex = ReadTable(stream, entries, "timeindex");
				if (timeIndex != null)
				{
					TimeIndexTableOption table = new TimeIndexTableOption();
					table.Parse(timeIndex);
					project.TimeIndexTable.UpdateTimeIndexes(false, (table.Indexes ?? new TimeIndexOption[0]).Select(index => new TimeIndexItem
					{
						IndexId = index.IndexId,
						Position = index.Position,
						Title = index.Title,
						Description = index.Description
					}).ToArray());
				}

				string sync = ReadTable(stream, entries, "sync");
				SyncOption syncOption = new SyncOption();
				if (sync != null)
				{
					syncOption.Parse(sync);
				}
				SyncCommandOption[] commands = syncOption.Commands ?? new SyncCommandOption[0];
				project.Mode = commands.Length > 0 ? VideoProjectMode.SlideVideo : VideoProjectMode.VideoOnly;
				project.Save(projectFolder);

				// スライド・ページはプロジェクトの同期データとして書き、スライドのファイル（web/sync/スライドID/）を取り出す
				foreach (DafFileEntry entry in entries.Where(e => e.EntryType == "web" && e.SubType == SYNC_TYPE))
				{
					string path = Path.Combine(projectFolder, "web", SYNC_TYPE, entry.EntryName.Replace('\\', '/'));
					Directory.CreateDirectory(Path.GetDirectoryName(path));
					using (Stream source = stream.Read(entry))
					using (FileStream file = File.Create(path))
					{
						source.CopyTo(file);
					}
				}
				SyncPageOption[] pages = syncOption.Pages ?? new SyncPageOption[0];
				new XElement("syncData", (syncOption.Slides ?? new SyncSlideOption[0]).Select(slide => new XElement("slide",
					new XAttribute("id", slide.SlideId),
					new XAttribute("type", GetPageType(slide.SlideTypeId)),
					new XAttribute("title", slide.Title ?? ""),
					new XAttribute("url", GetFileName(slide.URL, slide.SlideTypeId)),
					new XAttribute("canDownload", slide.CanDownload),
					pages.Where(page => page.RefernceSlideId == slide.SlideId).Select(page => new XElement("page",
						new XAttribute("id", page.PageId),
						new XAttribute("order", Array.IndexOf(pages, page) + 1),
						new XAttribute("type", GetPageType(page.PageTypeId)),
						new XAttribute("title", page.Title ?? ""),
						new XAttribute("text", page.Text ?? ""),
						new XAttribute("note", page.Note ?? ""),
						new XAttribute("url", page.URL ?? ""),
						new XAttribute("animationCount", 0),
						new XAttribute("large", GetFileName(page.LargeThumbnailURL, page.PageTypeId)),
						new XAttribute("small", GetFileName(page.SmallThumbnailURL, page.PageTypeId))))))).Save(Path.Combine(projectFolder, "project", "syncdata.xml"));

				project = new VideoProject();
				project.Load(projectFolder);
				project.SyncData.UpdateSyncCommands(false, GetSyncCommands(commands));
			}
			return project;
		}

		/// <summary>スライド・ページの種別（0: Web ページ、4: 動画、ほかは画像）</summary>
		private static SlidePageType GetPageType(int typeId)
		{
			return typeId == 0 ? SlidePageType.Url : typeId == 4 ? SlidePageType.Movie : SlidePageType.JpegImage;
		}

		/// <summary>"スライドID/ファイル名" のファイル名（Web ページならそのまま）</summary>
		private static string GetFileName(string url, int typeId)
		{
			return typeId == 0 || url == null ? url ?? "" : url.Substring(url.IndexOf('/') + 1);
		}

		/// <summary>テーブル（種別/種別.xml）の内容。無ければ null</summary>
		private static string ReadTable(DafStream stream, DafFileEntry[] entries, string type)
		{
			DafEntry entry = new DafEntry { EntryType = type, EntryName = type + ".xml" };
			return entries.Any(e => e.EntryType == type && e.EntryName == entry.EntryName) ? stream.ReadByString(entry) : null;
		}

		/// <summary>
		/// 同期コマンド（ポインタの引数は "x,y,色"）。ポインタはその位置で表示しているページのコマンドに付ける
		/// </summary>
		private static ISyncCommand[] GetSyncCommands(SyncCommandOption[] options)
		{
			int pageCommandId = 0;
			return options.OrderBy(option => option.Position).Select(option =>
			{
				if (option.Name != COMMAND_NAME_POINTER)
				{
					pageCommandId = option.CommandId;
					return (ISyncCommand)new PageCommand(option.CommandId, option.ReferencePageId, option.Position);
				}
				string[] arguments = option.Argument.Split(',');
				return new PointerCommand(option.CommandId, option.ReferencePageId, option.Position,
					float.Parse(arguments[0], CultureInfo.InvariantCulture), float.Parse(arguments[1], CultureInfo.InvariantCulture),
					(PointerColor)Enum.Parse(typeof(PointerColor), arguments[2], true), pageCommandId);
			}).ToArray();
		}
	}
}
