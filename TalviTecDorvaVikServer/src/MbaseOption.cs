using System.Xml;

namespace TalviTec.DorvaVik.Server
{
    /// <summary>
    /// Mbase データ（スライダーとマンガ）
    /// </summary>
    public class MbaseOption : IXmlString
    {
        public SliderOption Slider { get; set; }
        public MangaOption Manga { get; set; }

        public string ToXml()
        {
            var doc = new XmlDocument();
            XmlElement root = XmlSection.AddElement(doc, "mbase");
            if (Slider != null)
            {
                Slider.Write(XmlSection.AddElement(root, "slider"));
            }
            if (Manga != null)
            {
                Manga.Write(XmlSection.AddElement(root, "manga"));
            }
            return XmlSection.ToString(doc);
        }

        public void Parse(string xml)
        {
            XmlNode root = XmlSection.Load(xml).SelectSingleNode("/mbase");
            XmlNode slider = root.SelectSingleNode("slider");
            XmlNode manga = root.SelectSingleNode("manga");
            Slider = slider == null ? null : SliderOption.Read(slider);
            Manga = manga == null ? null : MangaOption.Read(manga);
        }
    }

    /// <summary>
    /// サムネイルスライダーのデータ
    /// </summary>
    public class SliderOption
    {
        /// <summary>アプレットの幅</summary>
        public int Width { get; set; }

        /// <summary>サムネイルの時間（ミリ秒）のカンマ区切り</summary>
        public string Thumbnails { get; set; }

        /// <summary>キーフレームの時間（ミリ秒）</summary>
        public long Keyframe { get; set; }

        /// <summary>1ピクセルあたりの秒数</summary>
        public float SecondsPerPixel { get; set; }

        /// <summary>バーコードのグレースケール値</summary>
        public string GrayScale { get; set; }

        internal void Write(XmlElement element)
        {
            XmlSection.Add(element, "width", Width);
            XmlSection.Add(element, "thumbnails", Thumbnails);
            XmlSection.Add(element, "keyframe", Keyframe);
            XmlSection.Add(element, "secondsPerPixel", SecondsPerPixel);
            XmlSection.Add(element, "grayScale", GrayScale);
        }

        internal static SliderOption Read(XmlNode node)
        {
            var option = new SliderOption();
            option.Width = XmlSection.Int(node, "width");
            option.Thumbnails = XmlSection.Text(node, "thumbnails");
            option.Keyframe = XmlSection.Long(node, "keyframe");
            option.SecondsPerPixel = XmlSection.Float(node, "secondsPerPixel");
            option.GrayScale = XmlSection.Text(node, "grayScale");
            return option;
        }
    }

    /// <summary>
    /// マンガ（コマ割り目次）のデータ
    /// </summary>
    public class MangaOption
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public int FrameNumber { get; set; }
        public string MainThumbnails { get; set; }
        public string MainSizes { get; set; }
        public string MainLayout { get; set; }
        public string MainStartPositions { get; set; }
        public string MainEndPositions { get; set; }
        public string PopupThumbnails { get; set; }
        public string PopupStartPositions { get; set; }
        public string PopupEndPositions { get; set; }

        internal void Write(XmlElement element)
        {
            XmlSection.Add(element, "width", Width);
            XmlSection.Add(element, "height", Height);
            XmlSection.Add(element, "frameNumber", FrameNumber);
            XmlSection.Add(element, "mainThumbnails", MainThumbnails);
            XmlSection.Add(element, "mainSizes", MainSizes);
            XmlSection.Add(element, "mainLayout", MainLayout);
            XmlSection.Add(element, "mainStartPositions", MainStartPositions);
            XmlSection.Add(element, "mainEndPositions", MainEndPositions);
            XmlSection.Add(element, "popupThumbnails", PopupThumbnails);
            XmlSection.Add(element, "popupStartPositions", PopupStartPositions);
            XmlSection.Add(element, "popupEndPositions", PopupEndPositions);
        }

        internal static MangaOption Read(XmlNode node)
        {
            var option = new MangaOption();
            option.Width = XmlSection.Int(node, "width");
            option.Height = XmlSection.Int(node, "height");
            option.FrameNumber = XmlSection.Int(node, "frameNumber");
            option.MainThumbnails = XmlSection.Text(node, "mainThumbnails");
            option.MainSizes = XmlSection.Text(node, "mainSizes");
            option.MainLayout = XmlSection.Text(node, "mainLayout");
            option.MainStartPositions = XmlSection.Text(node, "mainStartPositions");
            option.MainEndPositions = XmlSection.Text(node, "mainEndPositions");
            option.PopupThumbnails = XmlSection.Text(node, "popupThumbnails");
            option.PopupStartPositions = XmlSection.Text(node, "popupStartPositions");
            option.PopupEndPositions = XmlSection.Text(node, "popupEndPositions");
            return option;
        }
    }
}
