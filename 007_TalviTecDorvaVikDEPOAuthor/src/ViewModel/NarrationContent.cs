/*
 * Wraps one stored narration record for display. It copies the record's start time, text and id
 * and keeps a reference to the record, and StartTime renders the position as a time string.
 */
using System;

using TalviTec.DorvaVik.Author;
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.DEPOAuthor.ViewModel
{
    public class NarrationContent
    {
        #region Field

        /// <summary>
        /// Copied once from the record, so changing Position later leaves NarrationData.StartTime
        /// as it was.
        /// </summary>
        private long _position;

        #endregion

        #region Constructor

        public NarrationContent(NarrationData narrationData)
        {
            _position = narrationData.StartTime;
            NarrationText = narrationData.NarrationText;
            NarrationData = narrationData;
            NarrationId = narrationData.NarrationId;
        }
        #endregion

        #region Property
        public int NarrationId { get; set; }

        public string StartTime
        {
            get { return ConvertTimeFormatSeconds(_position); }
        }

        public long Position
        {
            get { return _position; }
            set { _position = value; }
        }

        public string NarrationText { get; set; }
        public NarrationData NarrationData { get; set; }
        
        // DEPOAuth(IE)に合わせる
        private string ConvertTimeFormatSeconds(long time)
        {
            // The fixed date only anchors the span so that the format string shows time-of-day
            // parts; the millisecond position is cast to int before the span is built.
            var date = new DateTime(2000, 1, 1);
            var span = new TimeSpan(0, 0, 0, 0, (int)time);

            return date.Add(span).ToString(Properties.Resources.TIME_CODE_FORMAT_DECI_SEC);
        }

        #endregion
    }
}
