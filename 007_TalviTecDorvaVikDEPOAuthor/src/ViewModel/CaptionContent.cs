using System;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.DEPOAuthor.Properties;

namespace TalviTec.DorvaVik.DEPOAuthor.ViewModel
{
  /// <summary>
  /// Read-only view of one caption: it copies the id, text and times when built and keeps the
  /// source data.
  /// </summary>
  public class CaptionContent
  {
    private readonly string _caption;
    private readonly CaptionData _captionData;
    private readonly int _captionId;
    private readonly long _endTime;
    private readonly long _startTime;

    public CaptionContent(CaptionData captionData)
    {
      _captionId = captionData.CaptionId;
      _caption = captionData.Caption;
      _startTime = captionData.StartTime;
      _endTime = captionData.EndTime;
      _captionData = captionData;
    }

    public int CaptionId
    {
      get { return _captionId; }
    }

    public string Caption
    {
      get { return _caption; }
    }

    public long StartPosition
    {
      get { return _startTime; }
    }

    public long EndPosition
    {
      get { return _endTime; }
    }

    public string StartTime
    {
      get { return ConvertTimeFormatSeconds(_startTime); }
    }

    public string EndTime
    {
      get { return ConvertTimeFormatSeconds(_endTime); }
    }

    public CaptionData CaptionData
    {
      get { return _captionData; }
    }

    /// <summary>
    /// Time is read as milliseconds and formatted as a time of day; 61500 ms becomes 00:01:01.5 if
    /// the format shows tenths.
    /// </summary>
    private string ConvertTimeFormatSeconds(long time)
    {
      DateTime startOfDay = new DateTime(2000, 1, 1);
      // The cast to int limits time to about 24.8 days, and the time of day wraps after 24 hours.
      TimeSpan ts = new TimeSpan(0, 0, 0, 0, (int)time);
      return startOfDay.Add(ts).ToString(Resources.TIME_CODE_FORMAT_DECI_SEC);
    }
  }
}
