using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using TalviTec.DorvaVik.Server;

namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// ビデオプロジェクトの同期データと、その保存・読み込み
    /// <code>
    /// sync/sync.xml         DAF変換が読む同期情報（SyncOption、UTF-16。URL は web/sync からの相対パス）
    /// web/sync/スライドID/  スライドのファイル、ページ画像とサムネイル
    /// project/syncdata.xml  モデルの状態（スライド・ページの種類、表示順、ポインタの参照など）
    /// </code>
    /// </summary>
    public partial class VideoProject
    {
        private const string SYNC_FOLDER_NAME = "sync";
        private const string SYNC_FILES_FOLDER_NAME = "web/sync";
        private const string SYNC_DATA_FILE_NAME = "syncdata.xml";
        private const string COMMAND_NAME_PAGE = "page";
        private const string COMMAND_NAME_POINTER = "pointer";

        private SyncData _syncData;

        public event SyncCommandsUpdatedEventHandler SyncCommandStateUpdated;

        public ISyncData SyncData
        {
            get { return GetSyncData(); }
        }

        private SyncData GetSyncData()
        {
            if (_syncData == null)
            {
                _syncData = new SyncData(commands => SyncCommandStateUpdated?.Invoke(this, new SyncCommandsUpdatedEventArgs(commands)));
            }
            return _syncData;
        }

        /// <summary>
        /// 同期データを保存する
        /// </summary>
        private void SaveSync(string projectFolder)
        {
            SyncData syncData = GetSyncData();
            XElement root = new XElement("syncData");
            foreach (ISyncSlide slide in syncData.Slides)
            {
                string slideFolder = Path.Combine(projectFolder, SYNC_FILES_FOLDER_NAME, slide.SlideId.ToString());
                if (slide.FolderPath != null && Directory.Exists(slide.FolderPath))
                {
                    foreach (string file in Directory.GetFiles(slide.FolderPath))
                    {
                        CopyFile(file, Path.Combine(slideFolder, Path.GetFileName(file)));
                    }
                }
                root.Add(new XElement("slide",
                    new XAttribute("id", slide.SlideId),
                    new XAttribute("type", slide.SlideType),
                    new XAttribute("title", slide.Title ?? ""),
                    new XAttribute("url", slide.Url ?? ""),
                    new XAttribute("canDownload", slide.CanDownload),
                    slide.Pages.Select(page => new XElement("page",
                        new XAttribute("id", page.PageId),
                        new XAttribute("order", page.PageOrder),
                        new XAttribute("type", page.PageType),
                        new XAttribute("title", page.Title ?? ""),
                        new XAttribute("text", page.Text ?? ""),
                        new XAttribute("note", page.Note ?? ""),
                        new XAttribute("url", page.Url ?? ""),
                        new XAttribute("animationCount", page.AnimationCount),
                        new XAttribute("large", Path.GetFileName(GetLargePath(page)) ?? ""),
                        new XAttribute("small", page is IImgPage ? Path.GetFileName(((IImgPage)page).SmallThumbnailPath) : "")))));
            }
            foreach (ISyncCommand command in syncData.Commands)
            {
                IPointerCommand pointer = command as IPointerCommand;
                root.Add(new XElement("command",
                    new XAttribute("id", command.CommandId),
                    new XAttribute("type", command.Type),
                    new XAttribute("pageId", command.ReferencePageId),
                    new XAttribute("position", command.Position),
                    new XAttribute("valid", command.IsValid),
                    pointer == null ? null : new object[]
                    {
                        new XAttribute("x", pointer.X),
                        new XAttribute("y", pointer.Y),
                        new XAttribute("color", pointer.Color),
                        new XAttribute("referenceCommandId", pointer.ReferenceCommandId)
                    }));
            }
            root.Save(Path.Combine(projectFolder, PROJECT_FOLDER_NAME, SYNC_DATA_FILE_NAME));

            string syncFile = Path.Combine(projectFolder, SYNC_FOLDER_NAME, SYNC_FOLDER_NAME + ".xml");
            if (syncData.Slides.Length == 0 && syncData.CommandCount == 0)
            {
                if (File.Exists(syncFile))
                {
                    File.Delete(syncFile);
                }
                return;
            }
            WriteXml(syncFile, new SyncOption
            {
                Slides = syncData.Slides.Select(slide => new SyncSlideOption
                {
                    SlideId = slide.SlideId,
                    SlideTypeId = GetTypeId(slide.SlideType, slide.Url),
                    PageCount = slide.PageCount,
                    CanDownload = slide.CanDownload,
                    Title = slide.Title,
                    URL = slide.SlideType == SlidePageType.Url ? slide.Url : slide.SlideId + "/" + slide.Url
                }).ToArray(),
                Pages = syncData.GetPagesSortedByOrder().Select(page => GetPageOption(page, syncData.GetSyncSlide(page.ParentSlideId))).ToArray(),
                Commands = syncData.Commands.Where(command => command.IsValid).Select(command => new SyncCommandOption
                {
                    CommandId = command.CommandId,
                    ReferencePageId = command.ReferencePageId,
                    Position = command.Position,
                    Name = command.Type == SyncCommandType.Pointer ? COMMAND_NAME_POINTER : COMMAND_NAME_PAGE,
                    Argument = command.Type == SyncCommandType.Pointer
                        ? string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1},{2}",
                            ((IPointerCommand)command).X, ((IPointerCommand)command).Y, ((IPointerCommand)command).Color.ToString().ToLower())
                        : ""
                }).ToArray()
            });
        }

        /// <summary>
        /// 同期データを読み込む
        /// </summary>
        private void LoadSync(string projectFolder)
        {
            string file = Path.Combine(projectFolder, PROJECT_FOLDER_NAME, SYNC_DATA_FILE_NAME);
            if (!File.Exists(file))
            {
                return;
            }
            SyncData syncData = GetSyncData();
            XElement root = XElement.Load(file);
            foreach (XElement slideElement in root.Elements("slide"))
            {
                SyncSlide slide = new SyncSlide(ParseEnum<SlidePageType>(slideElement.Attribute("type")), (string)slideElement.Attribute("title"), (string)slideElement.Attribute("url"));
                slide.SlideId = (int)slideElement.Attribute("id");
                slide.CanDownload = (bool)slideElement.Attribute("canDownload");
                slide.FolderPath = Path.GetFullPath(Path.Combine(projectFolder, SYNC_FILES_FOLDER_NAME, slide.SlideId.ToString()));
                slide.Pages = slideElement.Elements("page").Select(pageElement => LoadPage(pageElement, slide)).ToArray();
                syncData.LoadSlide(slide);
            }
            syncData.UpdateSyncCommands(false, root.Elements("command").Select(element =>
            {
                SyncCommand command;
                if (ParseEnum<SyncCommandType>(element.Attribute("type")) == SyncCommandType.Pointer)
                {
                    command = new PointerCommand((int)element.Attribute("id"), (int)element.Attribute("pageId"), (long)element.Attribute("position"),
                        (float)element.Attribute("x"), (float)element.Attribute("y"), ParseEnum<PointerColor>(element.Attribute("color")), (int)element.Attribute("referenceCommandId"));
                }
                else
                {
                    command = new PageCommand((int)element.Attribute("id"), (int)element.Attribute("pageId"), (long)element.Attribute("position"));
                }
                command.IsValid = (bool)element.Attribute("valid");
                return (ISyncCommand)command;
            }).ToArray());
        }

        private static SyncPage LoadPage(XElement element, SyncSlide slide)
        {
            int id = (int)element.Attribute("id");
            string title = (string)element.Attribute("title");
            string text = (string)element.Attribute("text");
            string note = (string)element.Attribute("note");
            SyncPage page;
            switch (ParseEnum<SlidePageType>(element.Attribute("type")))
            {
                case SlidePageType.PowerPoint:
                    page = new PptPage(id, title, text, note);
                    break;
                case SlidePageType.Document:
                    page = new XdwPage(id, title, text, note);
                    break;
                case SlidePageType.JpegImage:
                    page = new ImgPage(id, title, text, note);
                    break;
                case SlidePageType.Movie:
                    page = new WmvPage(id, title, text, note);
                    break;
                default:
                    page = new UrlPage(id, title, text, note, (string)element.Attribute("url"));
                    break;
            }
            ImgPage imgPage = page as ImgPage;
            if (imgPage != null)
            {
                imgPage.LargeThumbnailPath = Path.Combine(slide.FolderPath, (string)element.Attribute("large"));
                imgPage.SmallThumbnailPath = Path.Combine(slide.FolderPath, (string)element.Attribute("small"));
            }
            page.ParentSlideId = slide.SlideId;
            page.PageOrder = (int)element.Attribute("order");
            page.AnimationCount = (int)element.Attribute("animationCount");
            return page;
        }

        /// <summary>
        /// DAF変換が読むページ情報（URL は web/sync からの相対パス）
        /// </summary>
        private SyncPageOption GetPageOption(ISyncPage page, ISyncSlide slide)
        {
            SyncPageOption option = new SyncPageOption
            {
                PageId = page.PageId,
                PageTypeId = GetTypeId(page.PageType, GetLargePath(page)),
                PageNumber = Array.IndexOf(slide.Pages, page) + 1,
                RefernceSlideId = slide.SlideId,
                CanDisplay = !LimitsImageDeliveryType,
                Title = page.Title,
                Text = page.Text,
                Note = page.Note,
                URL = page.PageType == SlidePageType.Url ? page.Url
                    : slide.SlideId + "/" + (page.PageType == SlidePageType.Movie ? slide.Url : Path.GetFileName(GetLargePath(page)))
            };
            IImgPage imgPage = page as IImgPage;
            if (imgPage != null)
            {
                option.LargeThumbnailURL = slide.SlideId + "/" + Path.GetFileName(imgPage.LargeThumbnailPath);
                option.SmallThumbnailURL = slide.SlideId + "/" + Path.GetFileName(imgPage.SmallThumbnailPath);
                using (Image image = Image.FromFile(imgPage.LargeThumbnailPath))
                {
                    option.Width = image.Width;
                    option.Height = image.Height;
                }
            }
            return option;
        }

        private static string GetLargePath(ISyncPage page)
        {
            return page is IImgPage ? ((IImgPage)page).LargeThumbnailPath : null;
        }

        /// <summary>
        /// DAF のスライド・ページの種別（1:JPEG、2:PNG、4:動画。Webページはファイルがないので 0）
        /// </summary>
        private static int GetTypeId(SlidePageType type, string file)
        {
            switch (type)
            {
                case SlidePageType.Url:
                    return 0;
                case SlidePageType.Movie:
                    return 4;
                default:
                    return Path.GetExtension(file).ToLower() == ".png" ? 2 : 1;
            }
        }

        private static T ParseEnum<T>(XAttribute attribute)
        {
            return (T)Enum.Parse(typeof(T), (string)attribute);
        }
    }
}
