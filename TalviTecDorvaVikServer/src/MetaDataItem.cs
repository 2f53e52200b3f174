using System.Xml;

namespace TalviTec.DorvaVik.Server
{
    /// <summary>
    /// コンテンツメタデータ
    /// </summary>
    public class MetaDataItem : IXmlString
    {
        public string Title { get; set; }
        public string Author { get; set; }
        public string Copyright { get; set; }
        public string Description { get; set; }
        public string Keywords { get; set; }
        public int? User1 { get; set; }
        public int? User2 { get; set; }
        public string User3 { get; set; }
        public string User4 { get; set; }
        public string User5 { get; set; }
        public string User6 { get; set; }
        public string User7 { get; set; }
        public string User8 { get; set; }
        public string User9 { get; set; }
        public string User10 { get; set; }

        public string ToXml()
        {
            var doc = new XmlDocument();
            XmlElement root = XmlSection.AddElement(doc, "metadata");
            XmlSection.Add(root, "title", Title);
            XmlSection.Add(root, "author", Author);
            XmlSection.Add(root, "copyright", Copyright);
            XmlSection.Add(root, "description", Description);
            XmlSection.Add(root, "keywords", Keywords);
            XmlSection.Add(root, "user1", User1);
            XmlSection.Add(root, "user2", User2);
            XmlSection.Add(root, "user3", User3);
            XmlSection.Add(root, "user4", User4);
            XmlSection.Add(root, "user5", User5);
            XmlSection.Add(root, "user6", User6);
            XmlSection.Add(root, "user7", User7);
            XmlSection.Add(root, "user8", User8);
            XmlSection.Add(root, "user9", User9);
            XmlSection.Add(root, "user10", User10);
            return XmlSection.ToString(doc);
        }

        public void Parse(string xml)
        {
            XmlNode root = XmlSection.Load(xml).SelectSingleNode("/metadata");
            Title = XmlSection.Text(root, "title");
            Author = XmlSection.Text(root, "author");
            Copyright = XmlSection.Text(root, "copyright");
            Description = XmlSection.Text(root, "description");
            Keywords = XmlSection.Text(root, "keywords");
            User1 = XmlSection.NullableInt(root, "user1");
            User2 = XmlSection.NullableInt(root, "user2");
            User3 = XmlSection.Text(root, "user3");
            User4 = XmlSection.Text(root, "user4");
            User5 = XmlSection.Text(root, "user5");
            User6 = XmlSection.Text(root, "user6");
            User7 = XmlSection.Text(root, "user7");
            User8 = XmlSection.Text(root, "user8");
            User9 = XmlSection.Text(root, "user9");
            User10 = XmlSection.Text(root, "user10");
        }
    }
}
