using System.Collections.Generic;
using System.Xml.Serialization;

namespace TalviTec.DorvaVik.DEPOAuthor.ViewModel
{
  /// <summary>
  /// Root of the saved lane layout, with one list per project mode.
  /// </summary>
  [XmlRoot("timeLineConfiguration")]
  public class TimeLineRoot
  {
    /// <summary>
    /// The lists start empty so a new root can be saved and filled per mode without null checks.
    /// </summary>
    public TimeLineRoot()
    {
      VideoOnly = new List<TimeLineElement>();
      WithSlide = new List<TimeLineElement>();
      EasyCapture = new List<TimeLineElement>();
    }

    [XmlArray("videoOnly")]
    [XmlArrayItem("timeLine")]
    public List<TimeLineElement> VideoOnly { get; set; }

    [XmlArray("withSlide")]
    [XmlArrayItem("timeLine")]
    public List<TimeLineElement> WithSlide { get; set; }

    [XmlArray("easyCapture")]
    [XmlArrayItem("timeLine")]
    public List<TimeLineElement> EasyCapture { get; set; }
  }
}
