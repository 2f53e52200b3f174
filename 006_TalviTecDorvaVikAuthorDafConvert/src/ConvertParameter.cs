/*
 * Holds the numeric conversion settings (manga grid size, profile number, slider widths and voice
 * index) and round-trips them through a small XML document. ToXml writes each field as a child
 * element of a root element, with all element names taken from DafConvertResource. Parse reads the
 * fields back by the XPath /root/child. Property setters reject out-of-range values with
 * MdParameterException, but Parse assigns the fields directly, so values read from XML skip those
 * range checks.
 */
using System.IO;
using System.Xml;
using TalviTec.DorvaVik.Author.DafConvert.Properties;
using TalviTec.DorvaVik.Framework;
using TalviTec.DorvaVik.Server;

namespace TalviTec.DorvaVik.Author.DafConvert
{
    public class ConvertParameter
        : IXmlString
    {
        private int _mangaColumn;
        private int _mangaRow;
        private int _profileNo;
        private int _sliderAppletWidth;
        private int _sliderImageWidth;
        private VoiceIndexType _voice;

        public ConvertParameter()
        {
            _mangaColumn = 0;
            _mangaRow = 0;
            _profileNo = 0;
            _sliderAppletWidth = 0;
            _sliderImageWidth = 0;
            // The numeric fields start at 0, which is below the minimum of 1 that the two slider
            // width setters accept.
            _voice = VoiceIndexType.Japanese;
        }

        public int ProfileNo
        {
            get { return _profileNo; }
            set
            {
                // Bounds are inclusive: 0 through 10 are stored, and 11 or -1 throws before the
                // field changes.
                CheckIntValue(value, 0, 10);
                _profileNo = value;
            }
        }

        public VoiceIndexType VoiceIndexType
        {
            get { return _voice; }
            set { _voice = value; }
        }

        public int SliderImageWidth
        {
            get { return _sliderImageWidth; }
            set
            {
                CheckIntValue(value, 1, 800);
                _sliderImageWidth = value;
            }
        }

        public int SliderAppletWidth
        {
            get { return _sliderAppletWidth; }
            set
            {
                CheckIntValue(value, 1, 640);
                _sliderAppletWidth = value;
            }
        }

        /// <summary>
        /// マンガの列数を取得、設定します
        /// </summary>
        public int MangaColumn
        {
            get { return _mangaColumn; }
            set
            {
                CheckIntValue(value, 0, 8);
                _mangaColumn = value;
            }
        }

        /// <summary>
        /// マンガの行数を取得、設定します
        /// </summary>
        public int MangaRow
        {
            get { return _mangaRow; }
            set
            {
                CheckIntValue(value, 0, 12);
                _mangaRow = value;
            }
        }

        public string ToXml()
        {
            string ret;

            using (var sw = new StringWriter())
            {
                //document作成する
                var doc = new XmlDocument();
                var root = doc.CreateElement(DafConvertResource.XML_PARAM_NAME_ROOT);
                doc.AppendChild(root);

                //FORMAT
                AddChild(doc, root, DafConvertResource.XML_PARAM_NAME_MANGA_COLUMN, _mangaColumn);
                AddChild(doc, root, DafConvertResource.XML_PARAM_NAME_MANGA_ROW, _mangaRow);
                AddChild(doc, root, DafConvertResource.XML_PARAM_NAME_PROFILE, _profileNo);
                AddChild(doc, root, DafConvertResource.XML_PARAM_NAME_SLIDER_APPLET_WIDTH, _sliderAppletWidth);
                AddChild(doc, root, DafConvertResource.XML_PARAM_NAME_SLIDER_IMAGE_WIDTH, _sliderImageWidth);
                // The enum is written as its integer value so Parse can cast the parsed integer
                // straight back.
                AddChild(doc, root, DafConvertResource.XML_PARAM_NAME_VOICE, (int)_voice);
                doc.Save(sw);
                ret = sw.ToString();
            }
            return ret;
        }

        public void Parse(string xml)
        {
            var doc = new XmlDocument();
            // A null resolver stops LoadXml from fetching external DTDs or entities.
            doc.XmlResolver = null;
            doc.LoadXml(xml);

            // If an element is missing, GetInnerText returns null and int.Parse throws
            // ArgumentNullException. Non-numeric text throws FormatException, and fields assigned
            // before the failure keep their new values.
            _mangaColumn = int.Parse(GetInnerText(doc, DafConvertResource.XML_PARAM_NAME_MANGA_COLUMN));
            _mangaRow = int.Parse(GetInnerText(doc, DafConvertResource.XML_PARAM_NAME_MANGA_ROW));
            _profileNo = int.Parse(GetInnerText(doc, DafConvertResource.XML_PARAM_NAME_PROFILE));
            _sliderAppletWidth = int.Parse(GetInnerText(doc, DafConvertResource.XML_PARAM_NAME_SLIDER_APPLET_WIDTH));
            _sliderImageWidth = int.Parse(GetInnerText(doc, DafConvertResource.XML_PARAM_NAME_SLIDER_IMAGE_WIDTH));
            _voice = (VoiceIndexType)int.Parse(GetInnerText(doc, DafConvertResource.XML_PARAM_NAME_VOICE));
        }

        private void CheckIntValue(int val, int min, int max)
        {
            // Example: MangaRow with max 12 accepts 12 and rejects 13. The exception message is
            // formatted with the min and max bounds.
            if (val < min || val > max)
            {
                throw new MdParameterException(string.Format(DafConvertResource.EX_INVALID_PARAM_NUM_RANGE, min, max));
            }
        }

        private XmlElement AddChild(XmlDocument doc, XmlNode parent, string nodeName, object innerText)
        {
            XmlElement ret = null;
            // A null value adds no element and returns null. ToXml passes only boxed ints, so
            // every field gets an element.
            if (innerText != null)
            {
                ret = doc.CreateElement(nodeName);
                ret.InnerText = innerText.ToString();
                parent.AppendChild(ret);
            }
            return ret;
        }

        private string GetInnerText(XmlDocument doc, string nodeName)
        {
            // With root name R and node name N the path is /R/N, so only direct children of the
            // root element match.
            var xPath = string.Format("/{0}/{1}", DafConvertResource.XML_PARAM_NAME_ROOT, nodeName);
            var node = doc.SelectSingleNode(xPath);
            if (node != null)
            {
                return node.InnerText;
            }
            return null;
        }
    }
}
