using System.Xml.Serialization;

namespace TalviTec.DorvaVik.DEPOAuthor.ViewModel
{
  /// <summary>
  /// One saved overlay lane: its type flag and id.
  /// </summary>
  public class TimeLineElement
  {
    [XmlElement("type")]
    public TimeLineType Type { get; set; }

    [XmlElement("id")]
    public int Id { get; set; }
  }
}
