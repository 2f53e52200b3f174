/*
 * Holds one time index entry, a millisecond position and a title, and renders the position as
 * display text through ConvertTime.
 */
using System;

using TalviTec.DorvaVik.Author;

namespace TalviTec.DorvaVik.DEPOAuthor.ViewModel
{
    public class TimeIndexContent : ViewModelBase
    {
        private long _position;
        private string _title;

        #region Constructor

        public TimeIndexContent(long time, string title)
        {
            _position = time;
            _title = title;
        }

        #endregion

        #region Property

        public string ConvertTime
        {
            get { return ConvertTimeFormatSeconds(_position); }
        }

        public long Position
        {
            get { return _position; }
            set
            {
                // Raises a notification for ConvertTime rather than Position, so a view bound to
                // the formatted text refreshes; it fires even when the value is unchanged.
                _position = value;
                OnPropertyChanged("ConvertTime");
            }
        }


        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                OnPropertyChanged("Title");
            }
        }

        #endregion

        #region Private Function

            // 時間表現　ミリ秒の10進数表記に対応
        // DEPOAuthor(IE)に合わせる
        private string ConvertTimeFormatSeconds(long time)
        {
            // The fixed date anchors the span so the format string shows time-of-day parts; the
            // position is cast to int milliseconds first.
            var date = new DateTime(2000, 1, 1);
            var span = new TimeSpan(0, 0, 0, 0, (int)time);

            if (date.Hour > 9)
            {
                throw new ArgumentException();
            }
            return date.Add(span).ToString(Properties.Resources.TIME_CODE_FORMAT_DECI_SEC);
        }

        #endregion
    }
}
