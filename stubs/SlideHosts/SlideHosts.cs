// Stand-in for the slide host programs: PowerPoint (.ppt/.pptx) and the DocuWorks viewer
// (.xdw/.xbd), which the slide import needs to turn a file into page images. Neither can be had
// here, so:
// - a .pptx file (an Office Open XML zip) is read directly: one page per slide, in slide file
//   order, with the slide's title and its notes text; the page image is a blank page with the
//   title written on it (no slide rendering, no animation steps);
// - a .ppt file (binary) can't be read without PowerPoint and is refused;
// - a DocuWorks file gives one blank page with the file name on it (the page count can't be
//   read without the viewer).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace TalviTec.DorvaVik.Author.SlideHosts
{
    /// <summary>
    /// Host が書き出したページ画像
    /// </summary>
    public class SlidePageImage
    {
        public string ImagePath { get; set; }
        public string Title { get; set; }
        public string Note { get; set; }

        /// <summary>
        /// アニメーションの子ページなら 1
        /// </summary>
        public int AnimationCount { get; set; }
    }

    /// <summary>
    /// PowerPoint の代わり
    /// </summary>
    public static class PowerPointHost
    {
        private static readonly XNamespace A = "http://schemas.openxmlformats.org/drawingml/2006/main";
        private static readonly XNamespace P = "http://schemas.openxmlformats.org/presentationml/2006/main";
        private static readonly XNamespace Rel = "http://schemas.openxmlformats.org/package/2006/relationships";

        /// <summary>
        /// スライドごとのページ画像を outputFolder に書き出す
        /// </summary>
        public static SlidePageImage[] ExportPages(string file, string outputFolder)
        {
            if (Path.GetExtension(file).ToLower() != ".pptx")
            {
                throw new NotSupportedException("PowerPoint がないため、.ppt ファイルは取り込めません。");
            }
            List<SlidePageImage> pages = new List<SlidePageImage>();
            using (ZipArchive zip = ZipFile.OpenRead(file))
            {
                var slides = zip.Entries.Select(entry => Regex.Match(entry.FullName, @"^ppt/slides/slide(\d+)\.xml$"))
                                        .Where(match => match.Success)
                                        .OrderBy(match => int.Parse(match.Groups[1].Value));
                foreach (Match slide in slides)
                {
                    XDocument slideXml = Load(zip, slide.Value);
                    string title = GetPlaceholderText(slideXml, "title", "ctrTitle");
                    string note = null;
                    XDocument rels = Load(zip, "ppt/slides/_rels/slide" + slide.Groups[1].Value + ".xml.rels");
                    XElement notesRel = rels == null ? null : rels.Descendants(Rel + "Relationship")
                        .FirstOrDefault(r => ((string)r.Attribute("Type")).EndsWith("/notesSlide"));
                    if (notesRel != null)
                    {
                        note = GetPlaceholderText(Load(zip, "ppt/notesSlides/" + Path.GetFileName((string)notesRel.Attribute("Target"))), "body");
                    }
                    string imagePath = Path.Combine(outputFolder, "slide" + slide.Groups[1].Value + ".jpg");
                    BlankPage.Write(imagePath, title);
                    pages.Add(new SlidePageImage { ImagePath = imagePath, Title = title, Note = note ?? "" });
                }
            }
            return pages.ToArray();
        }

        private static XDocument Load(ZipArchive zip, string name)
        {
            ZipArchiveEntry entry = zip.GetEntry(name);
            if (entry == null)
            {
                return null;
            }
            using (Stream stream = entry.Open())
            {
                return XDocument.Load(stream);
            }
        }

        /// <summary>
        /// 指定した種類のプレースホルダーの文字（段落ごとに改行）
        /// </summary>
        private static string GetPlaceholderText(XDocument xml, params string[] types)
        {
            XElement shape = xml == null ? null : xml.Descendants(P + "sp").FirstOrDefault(sp => sp.Descendants(P + "ph")
                .Any(ph => types.Contains((string)ph.Attribute("type"))));
            if (shape == null)
            {
                return null;
            }
            return string.Join(Environment.NewLine, shape.Descendants(A + "p")
                .Select(p => string.Concat(p.Descendants(A + "t").Select(t => t.Value))));
        }
    }

    /// <summary>
    /// DocuWorks Viewer の代わり
    /// </summary>
    public static class DocuWorksHost
    {
        /// <summary>
        /// 文書のページ画像を outputFolder に書き出す
        /// </summary>
        public static string[] ExportPages(string file, string outputFolder)
        {
            string imagePath = Path.Combine(outputFolder, "page1.jpg");
            BlankPage.Write(imagePath, Path.GetFileName(file));
            return new string[] { imagePath };
        }
    }

    internal static class BlankPage
    {
        internal static void Write(string imagePath, string text)
        {
            using (Bitmap bitmap = new Bitmap(960, 720))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericSansSerif, 28))
            {
                graphics.Clear(Color.White);
                graphics.DrawString(text ?? "", font, Brushes.Black, new RectangleF(40, 40, 880, 640));
                bitmap.Save(imagePath, ImageFormat.Jpeg);
            }
        }
    }
}
