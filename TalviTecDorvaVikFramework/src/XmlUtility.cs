using System.Xml;

namespace TalviTec.DorvaVik.Framework
{
    /// <summary>
    /// XML 文字列に対する XPath 読み取り
    /// </summary>
    public class XmlUtility
    {
        private readonly XmlDocument _document = new XmlDocument();

        /// <param name="xml">XML 文字列</param>
        public XmlUtility(string xml)
        {
            _document.LoadXml(xml);
        }

        /// <summary>
        /// XPath に一致する最初のノードのテキストを返す。一致しなければ null
        /// </summary>
        public string GetInnerText(string xpath)
        {
            XmlNode node = _document.SelectSingleNode(xpath);
            return node == null ? null : node.InnerText;
        }

        /// <summary>
        /// XPath に一致する各ノードの XML を返す。一致しなければ null
        /// </summary>
        public string[] GetOuterXmlArray(string xpath)
        {
            XmlNodeList nodes = _document.SelectNodes(xpath);
            if (nodes.Count == 0)
            {
                return null;
            }
            string[] result = new string[nodes.Count];
            for (int i = 0; i < nodes.Count; i++)
            {
                result[i] = nodes[i].OuterXml;
            }
            return result;
        }
    }
}
