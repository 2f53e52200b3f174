using System.Collections.Generic;
using System.Xml;

namespace TalviTec.DorvaVik.Server
{
    /// <summary>
    /// 同期情報（スライド、ページ、コマンド）
    /// </summary>
    public class SyncOption : IXmlString
    {
        public SyncSlideOption[] Slides { get; set; }
        public SyncPageOption[] Pages { get; set; }
        public SyncCommandOption[] Commands { get; set; }

        public string ToXml()
        {
            var doc = new XmlDocument();
            XmlElement root = XmlSection.AddElement(doc, "sync");
            if (Slides != null)
            {
                XmlElement slides = XmlSection.AddElement(root, "slides");
                foreach (SyncSlideOption slide in Slides)
                {
                    XmlElement element = XmlSection.AddElement(slides, "slide");
                    XmlSection.Add(element, "slideId", slide.SlideId);
                    XmlSection.Add(element, "typeId", slide.SlideTypeId);
                    XmlSection.Add(element, "pageCount", slide.PageCount);
                    XmlSection.Add(element, "download", slide.CanDownload);
                    XmlSection.Add(element, "title", slide.Title);
                    XmlSection.Add(element, "url", slide.URL);
                }
            }
            if (Pages != null)
            {
                XmlElement pages = XmlSection.AddElement(root, "pages");
                foreach (SyncPageOption page in Pages)
                {
                    XmlElement element = XmlSection.AddElement(pages, "page");
                    XmlSection.Add(element, "pageId", page.PageId);
                    XmlSection.Add(element, "typeId", page.PageTypeId);
                    XmlSection.Add(element, "pageNumber", page.PageNumber);
                    XmlSection.Add(element, "referSlide", page.RefernceSlideId);
                    XmlSection.Add(element, "width", page.Width);
                    XmlSection.Add(element, "height", page.Height);
                    XmlSection.Add(element, "display", page.CanDisplay);
                    XmlSection.Add(element, "title", page.Title);
                    XmlSection.Add(element, "text", page.Text);
                    XmlSection.Add(element, "note", page.Note);
                    XmlSection.Add(element, "largeThumbnailURL", page.LargeThumbnailURL);
                    XmlSection.Add(element, "smallThumbnailURL", page.SmallThumbnailURL);
                    XmlSection.Add(element, "url", page.URL);
                }
            }
            if (Commands != null)
            {
                XmlElement commands = XmlSection.AddElement(root, "commands");
                foreach (SyncCommandOption command in Commands)
                {
                    XmlElement element = XmlSection.AddElement(commands, "command");
                    XmlSection.Add(element, "commandId", command.CommandId);
                    XmlSection.Add(element, "referPage", command.ReferencePageId);
                    XmlSection.Add(element, "position", command.Position);
                    XmlSection.Add(element, "name", command.Name);
                    XmlSection.Add(element, "argument", command.Argument);
                }
            }
            return XmlSection.ToString(doc);
        }

        /// <summary>
        /// Each array stays null when the XML has no element of its kind.
        /// </summary>
        public virtual void Parse(string xml)
        {
            XmlDocument doc = XmlSection.Load(xml);
            Slides = null;
            Pages = null;
            Commands = null;

            XmlNodeList nodes = doc.SelectNodes("/sync/slides/slide");
            if (nodes.Count > 0)
            {
                var slides = new List<SyncSlideOption>();
                foreach (XmlNode node in nodes)
                {
                    var slide = new SyncSlideOption();
                    slide.SlideId = XmlSection.Int(node, "slideId");
                    slide.SlideTypeId = XmlSection.Int(node, "typeId");
                    slide.PageCount = XmlSection.Int(node, "pageCount");
                    slide.CanDownload = XmlSection.Bool(node, "download");
                    slide.Title = XmlSection.Text(node, "title");
                    slide.URL = XmlSection.Text(node, "url");
                    slides.Add(slide);
                }
                Slides = slides.ToArray();
            }

            nodes = doc.SelectNodes("/sync/pages/page");
            if (nodes.Count > 0)
            {
                var pages = new List<SyncPageOption>();
                foreach (XmlNode node in nodes)
                {
                    var page = new SyncPageOption();
                    page.PageId = XmlSection.Int(node, "pageId");
                    page.PageTypeId = XmlSection.Int(node, "typeId");
                    page.PageNumber = XmlSection.Int(node, "pageNumber");
                    page.RefernceSlideId = XmlSection.Int(node, "referSlide");
                    page.Width = XmlSection.Int(node, "width");
                    page.Height = XmlSection.Int(node, "height");
                    page.CanDisplay = XmlSection.Bool(node, "display");
                    page.Title = XmlSection.Text(node, "title");
                    page.Text = XmlSection.Text(node, "text");
                    page.Note = XmlSection.Text(node, "note");
                    page.LargeThumbnailURL = XmlSection.Text(node, "largeThumbnailURL");
                    page.SmallThumbnailURL = XmlSection.Text(node, "smallThumbnailURL");
                    page.URL = XmlSection.Text(node, "url");
                    pages.Add(page);
                }
                Pages = pages.ToArray();
            }

            nodes = doc.SelectNodes("/sync/commands/command");
            if (nodes.Count > 0)
            {
                var commands = new List<SyncCommandOption>();
                foreach (XmlNode node in nodes)
                {
                    var command = new SyncCommandOption();
                    command.CommandId = XmlSection.Int(node, "commandId");
                    command.ReferencePageId = XmlSection.Int(node, "referPage");
                    command.Position = XmlSection.Long(node, "position");
                    command.Name = XmlSection.Text(node, "name");
                    command.Argument = XmlSection.Text(node, "argument");
                    commands.Add(command);
                }
                Commands = commands.ToArray();
            }
        }
    }

    /// <summary>
    /// 同期スライド
    /// </summary>
    public class SyncSlideOption
    {
        public int SlideId { get; set; }

        /// <summary>スライドの種別（1:JPEG、2:PNG、3:SWF、4:動画）</summary>
        public int SlideTypeId { get; set; }

        public int PageCount { get; set; }
        public bool CanDownload { get; set; }
        public string Title { get; set; }
        public string URL { get; set; }
    }

    /// <summary>
    /// 同期ページ
    /// </summary>
    public class SyncPageOption
    {
        public int PageId { get; set; }
        public int PageTypeId { get; set; }
        public int PageNumber { get; set; }

        /// <summary>ページが属するスライドの ID</summary>
        public int RefernceSlideId { get; set; }

        public int Width { get; set; }
        public int Height { get; set; }
        public bool CanDisplay { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public string Note { get; set; }
        public string LargeThumbnailURL { get; set; }
        public string SmallThumbnailURL { get; set; }
        public string URL { get; set; }
    }

    /// <summary>
    /// 同期コマンド
    /// </summary>
    public class SyncCommandOption
    {
        public int CommandId { get; set; }

        /// <summary>コマンドが指すページの ID</summary>
        public int ReferencePageId { get; set; }

        public long Position { get; set; }
        public string Name { get; set; }
        public string Argument { get; set; }
    }
}
