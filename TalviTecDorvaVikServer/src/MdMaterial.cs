using System.Collections.Generic;
using System.Xml;

namespace TalviTec.DorvaVik.Server
{
    /// <summary>
    /// 素材情報
    /// </summary>
    public class MdMaterial : IXmlString
    {
        /// <summary>素材の種別（MaterialType の値）</summary>
        public int MaterialType { get; set; }

        /// <summary>データサイズ（音声の長さ、ミリ秒）</summary>
        public long DataSize { get; set; }

        /// <summary>MP4 変換の状態（Mp4Status の値）</summary>
        public int Mp4Status { get; set; }

        /// <summary>存在するオプションデータのフラグ（Mbase 1|2、音声インデックス 4、目次 8、同期 16）</summary>
        public int OptionFlag { get; set; }

        /// <summary>ソース</summary>
        public MdSource[] Sources { get; set; }

        public string ToXml()
        {
            var doc = new XmlDocument();
            XmlElement root = XmlSection.AddElement(doc, "material");
            XmlSection.Add(root, "materialType", MaterialType);
            XmlSection.Add(root, "dataSize", DataSize);
            XmlSection.Add(root, "mp4Status", Mp4Status);
            XmlSection.Add(root, "optionFlag", OptionFlag);
            if (Sources != null)
            {
                XmlElement sources = XmlSection.AddElement(root, "sources");
                foreach (MdSource source in Sources)
                {
                    source.Write(XmlSection.AddElement(sources, "source"));
                }
            }
            return XmlSection.ToString(doc);
        }

        public void Parse(string xml)
        {
            XmlNode root = XmlSection.Load(xml).SelectSingleNode("/material");
            MaterialType = XmlSection.Int(root, "materialType");
            DataSize = XmlSection.Long(root, "dataSize");
            Mp4Status = XmlSection.Int(root, "mp4Status");
            OptionFlag = XmlSection.Int(root, "optionFlag");
            Sources = null;
            if (root.SelectSingleNode("sources") != null)
            {
                var sources = new List<MdSource>();
                foreach (XmlNode node in root.SelectNodes("sources/source"))
                {
                    sources.Add(MdSource.Read(node));
                }
                Sources = sources.ToArray();
            }
        }
    }

    /// <summary>
    /// 素材のソース（ストリームファイル）
    /// </summary>
    public class MdSource
    {
        private readonly Dictionary<string, int> _data = new Dictionary<string, int>();

        public int TypeId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string MimeType { get; set; }
        public string URL { get; set; }

        /// <summary>
        /// 付加データ（映像の幅・高さなど）を設定します
        /// </summary>
        public void SetData(string key, int value)
        {
            _data[key] = value;
        }

        internal void Write(XmlElement element)
        {
            XmlSection.Add(element, "typeId", TypeId);
            XmlSection.Add(element, "title", Title);
            XmlSection.Add(element, "description", Description);
            XmlSection.Add(element, "mimeType", MimeType);
            XmlSection.Add(element, "url", URL);
            foreach (KeyValuePair<string, int> pair in _data)
            {
                XmlElement data = XmlSection.AddElement(element, "data");
                data.SetAttribute("key", pair.Key);
                data.InnerText = pair.Value.ToString();
            }
        }

        internal static MdSource Read(XmlNode node)
        {
            var source = new MdSource();
            source.TypeId = XmlSection.Int(node, "typeId");
            source.Title = XmlSection.Text(node, "title");
            source.Description = XmlSection.Text(node, "description");
            source.MimeType = XmlSection.Text(node, "mimeType");
            source.URL = XmlSection.Text(node, "url");
            foreach (XmlElement data in node.SelectNodes("data"))
            {
                source.SetData(data.GetAttribute("key"), int.Parse(data.InnerText));
            }
            return source;
        }
    }
}
