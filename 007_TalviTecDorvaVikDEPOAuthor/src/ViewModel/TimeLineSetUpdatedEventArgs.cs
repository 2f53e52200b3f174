using System;
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.DEPOAuthor.ViewModel
{
  /// <summary>
  /// イベントの引数を格納する
  /// </summary>
  public class TimeLineSetUpdatedEventArgs : System.EventArgs
  {
    /// <summary>
    /// TimeLineEventType
    /// </summary>
    public TimeLineEventType Type { get; private set; }

    /// <summary>
    /// 初期化する
    /// </summary>
    /// <param name="timeLineEventType">TimeLineEventType</param>
    public TimeLineSetUpdatedEventArgs(TimeLineEventType timeLineEventType)
    {
      // Stores which lane operation finished so listeners can tell select, reorder, create and
      // delete apart.
      this.Type = timeLineEventType;
    }
  }
}
