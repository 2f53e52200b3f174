using System.Xml;

namespace TalviTec.DorvaVik.Server
{
    /// <summary>
    /// 音声インデックスのデータ
    /// </summary>
    public class VoiceIndexOption : IXmlString
    {
        /// <summary>音声インデックスファイルの内容</summary>
        public byte[] Data { get; set; }

        /// <summary>言語（VoiceIndexType の値）</summary>
        public int LanguageFlag { get; set; }

        public string ToXml()
        {
            var doc = new XmlDocument();
            XmlElement root = XmlSection.AddElement(doc, "voiceindex");
            XmlSection.Add(root, "languageFlag", LanguageFlag);
            // The binary index is written as Base64 text.
            XmlSection.Add(root, "data", Data);
            return XmlSection.ToString(doc);
        }

        public void Parse(string xml)
        {
            XmlNode root = XmlSection.Load(xml).SelectSingleNode("/voiceindex");
            LanguageFlag = XmlSection.Int(root, "languageFlag");
            Data = XmlSection.Bytes(root, "data");
        }
    }
}
