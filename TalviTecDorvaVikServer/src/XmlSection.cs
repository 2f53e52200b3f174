using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace TalviTec.DorvaVik.Server
{
    /// <summary>
    /// 各データの XML 書き出し・読み込みの共通処理
    /// </summary>
    internal static class XmlSection
    {
        /// <summary>
        /// 子要素を追加して返します
        /// </summary>
        internal static XmlElement AddElement(XmlNode parent, string name)
        {
            XmlDocument doc = parent as XmlDocument ?? parent.OwnerDocument;
            XmlElement element = doc.CreateElement(name);
            parent.AppendChild(element);
            return element;
        }

        /// <summary>
        /// 値を持つ子要素を追加します。null の値は要素を書きません
        /// </summary>
        internal static void Add(XmlNode parent, string name, object value)
        {
            if (value == null)
            {
                return;
            }
            string text;
            if (value is bool)
            {
                text = XmlConvert.ToString((bool)value);
            }
            else if (value is float)
            {
                text = ((float)value).ToString("R", CultureInfo.InvariantCulture);
            }
            else if (value is byte[])
            {
                text = Convert.ToBase64String((byte[])value);
            }
            else
            {
                text = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            AddElement(parent, name).InnerText = text;
        }

        /// <summary>
        /// 文書を XML 文字列にします
        /// </summary>
        internal static string ToString(XmlDocument doc)
        {
            using (var sw = new StringWriter())
            {
                doc.Save(sw);
                return sw.ToString();
            }
        }

        /// <summary>
        /// XML 文字列を読み込みます
        /// </summary>
        internal static XmlDocument Load(string xml)
        {
            var doc = new XmlDocument();
            // A null resolver stops external entities and DTDs from being fetched while loading.
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            return doc;
        }

        /// <summary>
        /// 子要素のテキストを返します。要素がなければ null
        /// </summary>
        internal static string Text(XmlNode node, string name)
        {
            XmlNode child = node.SelectSingleNode(name);
            return child == null ? null : child.InnerText;
        }

        // A missing element leaves the default value.
        internal static int Int(XmlNode node, string name)
        {
            string text = Text(node, name);
            return text == null ? 0 : int.Parse(text, CultureInfo.InvariantCulture);
        }

        internal static int? NullableInt(XmlNode node, string name)
        {
            string text = Text(node, name);
            return text == null ? (int?)null : int.Parse(text, CultureInfo.InvariantCulture);
        }

        internal static long Long(XmlNode node, string name)
        {
            string text = Text(node, name);
            return text == null ? 0 : long.Parse(text, CultureInfo.InvariantCulture);
        }

        internal static float Float(XmlNode node, string name)
        {
            string text = Text(node, name);
            return text == null ? 0 : float.Parse(text, CultureInfo.InvariantCulture);
        }

        internal static bool Bool(XmlNode node, string name)
        {
            string text = Text(node, name);
            return text != null && bool.Parse(text);
        }

        internal static byte[] Bytes(XmlNode node, string name)
        {
            string text = Text(node, name);
            return text == null ? null : Convert.FromBase64String(text);
        }
    }
}
