using System.Collections.Generic;
using System.Xml;

namespace TalviTec.DorvaVik.Server
{
    /// <summary>
    /// 目次（タイムインデックス）の一覧
    /// </summary>
    public class TimeIndexTableOption : IXmlString
    {
        public TimeIndexOption[] Indexes { get; set; }

        public string ToXml()
        {
            var doc = new XmlDocument();
            XmlElement root = XmlSection.AddElement(doc, "timeindex");
            if (Indexes != null)
            {
                XmlElement indexes = XmlSection.AddElement(root, "indexes");
                foreach (TimeIndexOption index in Indexes)
                {
                    XmlElement element = XmlSection.AddElement(indexes, "index");
                    XmlSection.Add(element, "indexId", index.IndexId);
                    XmlSection.Add(element, "position", index.Position);
                    XmlSection.Add(element, "title", index.Title);
                    XmlSection.Add(element, "description", index.Description);
                }
            }
            return XmlSection.ToString(doc);
        }

        /// <summary>
        /// Indexes stays null when the XML has no indexes element.
        /// </summary>
        public void Parse(string xml)
        {
            XmlNode root = XmlSection.Load(xml).SelectSingleNode("/timeindex");
            Indexes = null;
            if (root.SelectSingleNode("indexes") != null)
            {
                var indexes = new List<TimeIndexOption>();
                foreach (XmlNode node in root.SelectNodes("indexes/index"))
                {
                    var index = new TimeIndexOption();
                    index.IndexId = XmlSection.Int(node, "indexId");
                    index.Position = XmlSection.Long(node, "position");
                    index.Title = XmlSection.Text(node, "title");
                    index.Description = XmlSection.Text(node, "description");
                    indexes.Add(index);
                }
                Indexes = indexes.ToArray();
            }
        }
    }

    /// <summary>
    /// 目次（タイムインデックス）
    /// </summary>
    public class TimeIndexOption
    {
        public int IndexId { get; set; }

        /// <summary>位置</summary>
        public long Position { get; set; }

        public string Title { get; set; }
        public string Description { get; set; }
    }
}
