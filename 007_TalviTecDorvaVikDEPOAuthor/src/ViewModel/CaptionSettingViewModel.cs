/*
 * Holds one caption's text and its start and end times as editable strings, with each time split
 * into hour, minute, second and tenth-of-a-second fields. The constructors fill the time fields
 * from milliseconds through SetTimeSpan. The bound properties let the view edit the fields and
 * raise change notifications. AllValidation checks the fields in a fixed order, and GetStartTime
 * and GetEndTime turn them back into milliseconds. Those getters parse the backing fields with
 * Int32.Parse, which throws on empty or non-integer text, so AllValidation has to return true
 * first.
 */
using System;

using TalviTec.DorvaVik.Author;
using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.DEPOAuthor.ViewModel
{
    /// <summary>
    /// Extends ViewModelBase, whose OnPropertyChanged each property setter calls with its own
    /// property name.
    /// </summary>
    public class CaptionSettingViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts empty, so a model built with the parameterless constructor fails the first check
        /// in AllValidation until a caption is entered.
        /// </summary>
        private string _caption = String.Empty;

        /// <summary>
        /// Time fields keep the text as typed rather than numbers. They start empty, so the
        /// parameterless constructor leaves all eight failing their empty checks.
        /// </summary>
        private string _startHour = String.Empty;
        private string _startMinute = String.Empty;
        private string _startSecond = String.Empty;
        private string _startMillSecond = String.Empty;
        /// <summary>
        /// The end fields mirror the start fields and go through the same checks and conversions.
        /// </summary>
        private string _endHour = String.Empty;
        private string _endMinute = String.Empty;
        private string _endSecond = String.Empty;
        private string _endMillSecond = String.Empty;

        #region Constructor

        /// <summary>
        /// 表示テキスト作成時
        /// </summary>
        public CaptionSettingViewModel()
        {
        }

        /// <summary>
        /// 表示テキスト変更時
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        public CaptionSettingViewModel(long start, long end)
        {
            // Fills all eight time fields from milliseconds and leaves the caption empty; for
            // example, a start of 3723400 gives the fields 1, 2, 3 and 4.
            SetTimeSpan(start, end);

        }

        /// <summary>
        /// プロジェクトデータ取得時
        /// </summary>
        /// <param name="captionData"></param>
        public CaptionSettingViewModel(CaptionData captionData)
        {
            // SetTimeSpan and this assignment write the backing fields directly, so no change
            // notification is raised while the model is built.
            SetTimeSpan(captionData.StartTime, captionData.EndTime);
            _caption = captionData.Caption;
        }

        #endregion

        #region Public Method


        /// <summary>
        /// 空文字・数値チェック
        /// </summary>
        /// <returns></returns>
        public bool AllValidation()
        {
            // 表示テキストの空文字チェック
            if (!IsNotCaptionEmpty())
            {
                // Each group below returns false at its first failure and skips every later group,
                // so the caller learns only that some field is invalid, not which one.
                return false;
            }
            // 開始時間の空文字チェック
            if (!IsNotStartHourEmpty() || !IsNotStartMinuteEmpty() ||
                !IsNotStartSecondEmpty() || !IsNotStartMillSecondEmpty())
            {
                // An empty field is rejected here before the numeric checks. Text of only spaces
                // counts as empty because IsNotEmpty trims before testing.
                return false;
            }
            // 終了時間の空文字チェック
            if (!IsNotEndHourEmpty() || !IsNotEndMinuteEmpty() ||
                !IsNotEndSecondEmpty() || !IsNotEndMillSecondEmpty())
            {
                return false;
            }
            // 開始時間が数値かどうかのチェック
            if (!IsStartHourNumeric() || !IsStartMinuteNumeric() || 
                !IsStartSecondNumeric() || !IsStartMillSecondNumeric())
            {
                // Every field must pass TryParse here before the range checks below run, because
                // those checks call Int32.Parse and would throw FormatException on non-integer
                // text.
                return false;
            }
            // 終了時間が数値かどうかのチェック
            if (!IsEndHourNumeric() || !IsEndMinuteNumeric() || 
                !IsEndSecondNumeric() || !IsEndMillSecondNumeric())
            {
                return false;
            }
            // 開始時間が、規定の範囲内かどうかのチェック
            if (!CheckStartHourNumeric() || !CheckStartMinuteNumeric() || 
                !CheckStartSecondNumeric() || !CheckStartMillSecondNumeric())
            {
                // Negative input is caught only here: TryParse accepts a leading sign and
                // surrounding whitespace, so " -1" passes the numeric check and fails the range
                // check.
                return false;
            }
            // 終了時間が、規定の範囲内かどうかのチェック
            if (!CheckEndHourNumeric() || !CheckEndMinuteNumeric() ||
                !CheckEndSecondNumeric() || !CheckEndMillSecondNumeric())
            {
                return false;
            }

            // True means every field is non-empty, an integer and in range: hour and tenths from 0
            // to 9, minute and second from 0 to 59.
            return true;
        }

        #region チェック（空文字）

        /// <summary>
        /// 表示テキストの空文字チェック
        /// </summary>
        /// <returns></returns>
        public bool IsNotCaptionEmpty()
        {
            return IsNotEmpty(Caption);
        }

        /// <summary>
        /// 開始時間（HH）の空文字チェック
        /// </summary>
        /// <returns></returns>
        public bool IsNotStartHourEmpty()
        {
            // Each of these eight wrappers tests the bound property, which returns the same string
            // as the backing field that GetStartTime and GetEndTime parse.
            return IsNotEmpty(StartHour);
        }

        /// <summary>
        /// 開始時間（MI）の空文字チェック
        /// </summary>
        /// <returns></returns>
        public bool IsNotStartMinuteEmpty()
        {
            return IsNotEmpty(StartMinute);
        }


        /// <summary>
        /// 開始時間（SS）の空文字チェック
        /// </summary>
        /// <returns></returns>
        public bool IsNotStartSecondEmpty()
        {
            return IsNotEmpty(StartSecond);
        }

        /// <summary>
        /// 開始時間（MM）の空文字チェック
        /// </summary>
        /// <returns></returns>
        public bool IsNotStartMillSecondEmpty()
        {
            return IsNotEmpty(StartMillSecond);
        }

        /// <summary>
        /// 終了時間（HH）の空文字チェック
        /// </summary>
        /// <returns></returns>
        public bool IsNotEndHourEmpty()
        {
            return IsNotEmpty(EndHour);
        }

        /// <summary>
        /// 終了時間（MI）の空文字チェック
        /// </summary>
        /// <returns></returns>
        public bool IsNotEndMinuteEmpty()
        {
            return IsNotEmpty(EndMinute);
        }

        /// <summary>
        /// 終了時間（SS）の空文字チェック
        /// </summary>
        /// <returns></returns>
        public bool IsNotEndSecondEmpty()
        {
            return IsNotEmpty(EndSecond);
        }

        /// <summary>
        /// 終了時間（MM）の空文字チェック
        /// </summary>
        /// <returns></returns>
        public bool IsNotEndMillSecondEmpty()
        {
            return IsNotEmpty(EndMillSecond);
        }

        #endregion

        #region チェック（数値か）

        /// <summary>
        /// 開始時間（HH）が数値かどうかのチェック
        /// </summary>
        /// <returns></returns>
        public bool IsStartHourNumeric()
        {
            return IsNumeric(StartHour);
        }

        /// <summary>
        /// 開始時間（MI）が数値かどうかのチェック
        /// </summary>
        /// <returns></returns>
        public bool IsStartMinuteNumeric()
        {
            return IsNumeric(StartMinute);
        }

        /// <summary>
        /// 開始時間（SS）が数値かどうかのチェック
        /// </summary>
        /// <returns></returns>
        public bool IsStartSecondNumeric()
        {
            return IsNumeric(StartSecond);
        }

        /// <summary>
        /// 開始時間（MM）が数値かどうかのチェック
        /// </summary>
        /// <returns></returns>
        public bool IsStartMillSecondNumeric()
        {
            return IsNumeric(StartMillSecond);
        }

        /// <summary>
        /// 終了時間（HH）が数値かどうかのチェック
        /// </summary>
        /// <returns></returns>
        public bool IsEndHourNumeric()
        {
            return IsNumeric(EndHour);
        }

        /// <summary>
        /// 終了時間（MI）が数値かどうかのチェック
        /// </summary>
        /// <returns></returns>
        public bool IsEndMinuteNumeric()
        {
            return IsNumeric(EndMinute);
        }

        /// <summary>
        /// 終了時間（SS）が数値かどうかのチェック
        /// </summary>
        /// <returns></returns>
        public bool IsEndSecondNumeric()
        {
            return IsNumeric(EndSecond);
        }

        /// <summary>
        /// 終了時間（MM）が数値かどうかのチェック
        /// </summary>
        /// <returns></returns>
        public bool IsEndMillSecondNumeric()
        {
            return IsNumeric(EndMillSecond);
        }

        #endregion

        #region 入力チェック

        /// <summary>
        /// 開始時間（HH）が、規定の範囲内かどうかのチェック
        /// </summary>
        /// <returns></returns>
        public bool CheckStartHourNumeric()
        {
            // Hours share the 0 to 9 limit with the tenths field, so a valid start time can reach
            // at most 9:59:59.9.
            return CheckHourAndMillSecondNumeric(StartHour);
        }

        /// <summary>
        /// 開始時間（MI）が、規定の範囲内かどうかのチェック
        /// </summary>
        /// <returns></returns>
        public bool CheckStartMinuteNumeric()
        {
            // Minutes and seconds are limited to 0 through 59.
            return CheckMinuteAndSecondNumeric(StartMinute);
        }

        /// <summary>
        /// 開始時間（SS）が、規定の範囲内かどうかのチェック
        /// </summary>
        /// <returns></returns>
        public bool CheckStartSecondNumeric()
        {
            return CheckMinuteAndSecondNumeric(StartSecond);
        }

        /// <summary>
        /// 開始時間（MM）が、規定の範囲内かどうかのチェック
        /// </summary>
        /// <returns></returns>
        public bool CheckStartMillSecondNumeric()
        {
            // The tenths field is limited to 0 through 9 because GetStartTime multiplies it by
            // 100; a value of 10 would stand for a whole second.
            return CheckHourAndMillSecondNumeric(StartMillSecond);
        }

        /// <summary>
        /// 終了時間（HH）が、規定の範囲内かどうかのチェック
        /// </summary>
        /// <returns></returns>
        public bool CheckEndHourNumeric()
        {
            return CheckHourAndMillSecondNumeric(EndHour);
        }

        /// <summary>
        /// 終了時間（MI）が、規定の範囲内かどうかのチェック
        /// </summary>
        /// <returns></returns>
        public bool CheckEndMinuteNumeric()
        {
            return CheckMinuteAndSecondNumeric(EndMinute);
        }

        /// <summary>
        /// 終了時間（SS）が、規定の範囲内かどうかのチェック
        /// </summary>
        /// <returns></returns>
        public bool CheckEndSecondNumeric()
        {
            return CheckMinuteAndSecondNumeric(EndSecond);
        }

        /// <summary>
        /// 終了時間（MM）が、規定の範囲内かどうかのチェック
        /// </summary>
        /// <returns></returns>
        public bool CheckEndMillSecondNumeric()
        {
            return CheckHourAndMillSecondNumeric(EndMillSecond);
        }

        #endregion

        /// <summary>
        /// 開始時間 取得
        /// </summary>
        /// <returns></returns>
        public long GetStartTime()
        {
            // Int32.Parse throws FormatException on empty or non-integer text and
            // OverflowException past the int range.
            var hour = Int32.Parse(_startHour);
            var min = Int32.Parse(_startMinute);
            var sec = Int32.Parse(_startSecond);
            var msec = Int32.Parse(_startMillSecond);
            // The fourth field is read as tenths of a second and multiplied by 100 into the
            // millisecond slot; for example, 1, 2, 3, 4 gives 1 h 2 min 3.4 s.
            var span = new TimeSpan(0, hour, min, sec, msec * 100);
            // For that example TotalMilliseconds is 3723400.0, which is returned as 3723400.
            return (long)span.TotalMilliseconds;
        }

        /// <summary>
        /// 終了時間 取得
        /// </summary>
        /// <returns></returns>
        public long GetEndTime()
        {
            var hour = Int32.Parse(_endHour);
            var min = Int32.Parse(_endMinute);
            var sec = Int32.Parse(_endSecond);
            var msec = Int32.Parse(_endMillSecond);
            // Uses the same conversion as GetStartTime, applied to the end fields.
            var span = new TimeSpan(0, hour, min, sec, msec * 100);
            return (long)span.TotalMilliseconds;
        }
        #endregion

        #region Private Method

        /// <summary>
        /// 時間設定
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        private void SetTimeSpan(long start, long end)
        {
            // The millisecond value is cast to int before the span is built, and the span's
            // components then split it; for example, 3723456 gives Hours 1, Minutes 2, Seconds 3
            // and Milliseconds 456.
            var startSpan = new TimeSpan(0, 0, 0, 0, (int)start);
            // Hours is the hour within a day (0 to 23), so whole days in the span are carried into
            // no field.
            _startHour = startSpan.Hours.ToString();
            _startMinute = startSpan.Minutes.ToString();
            _startSecond = startSpan.Seconds.ToString();
            // Integer division keeps only the tenths digit, so 456 ms becomes "4" and a round trip
            // through GetStartTime gives 3723400, dropping the last 56 ms.
            _startMillSecond = (startSpan.Milliseconds / 100).ToString();
            var endSpan = new TimeSpan(0, 0, 0, 0, (int)end);
            _endHour = endSpan.Hours.ToString();
            _endMinute = endSpan.Minutes.ToString();
            _endSecond = endSpan.Seconds.ToString();
            _endMillSecond = (endSpan.Milliseconds / 100).ToString();
        }

        /// <summary>
        /// HH、MMの入力チェック（0 ≦ HH・MM ≦ 9）
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        private bool CheckHourAndMillSecondNumeric(string time)
        {
            // Parses without TryParse, so the argument must already be an integer string;
            // AllValidation makes sure of that by running the numeric checks first.
            var result = Int32.Parse(time);
            // Both bounds are inclusive: 0 and 9 pass, while -1 and 10 fail.
            if( 0 <= result && result <= 9)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// MI、SSの入力チェック（0 ≦ MI・SS ≦ 59）
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        private bool CheckMinuteAndSecondNumeric(string time)
        {
            // Follows the same pattern as the check above, with inclusive bounds of 0 and 59: 59
            // passes and 60 fails.
            var result = Int32.Parse(time);
            if (0 <= result && result <= 59)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// nullで無いこと、空白で無いことの判定
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private bool IsNotEmpty(string str)
        {
            // Text of only whitespace, such as "  ", trims to an empty string and returns false;
            // the stored value itself is not changed.
            if (!String.IsNullOrEmpty(str.Trim()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 数値かどうかの判定
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        private bool IsNumeric(string num)
        {
            int result;
            // The parsed value is thrown away and only success is reported: "+5" passes, while
            // "99999999999" fails because it overflows int.
            bool isNumeric = Int32.TryParse(num, out result);
            return isNumeric;
        }


        #endregion

        #region Property
        /// <summary>
        /// Each setter assigns its backing field and raises OnPropertyChanged with its own name,
        /// even when the value is unchanged; nothing is validated on assignment.
        /// </summary>
        public string StartHour
        {
            get { return _startHour; }
            set
            {
                _startHour = value;
                OnPropertyChanged("StartHour");
            }
        }

        public string StartMinute
        {
            get { return _startMinute; }
            set
            {
                _startMinute = value;
                OnPropertyChanged("StartMinute");
            }
        }

        public string StartSecond
        {
            get { return _startSecond; }
            set
            {
                _startSecond = value;
                OnPropertyChanged("StartSecond");
            }
        }

        public string StartMillSecond
        {
            get { return _startMillSecond; }
            set
            {
                _startMillSecond = value;
                OnPropertyChanged("StartMillSecond");
            }
        }

        public string EndHour
        {
            get { return _endHour; }
            set
            {
                _endHour = value;
                OnPropertyChanged("EndHour");
            }
        }

        public string EndMinute
        {
            get { return _endMinute; }
            set
            {
                _endMinute = value;
                OnPropertyChanged("EndMinute");
            }
        }

        public string EndSecond
        {
            get { return _endSecond; }
            set
            {
                _endSecond = value;
                OnPropertyChanged("EndSecond");
            }
        }

        public string EndMillSecond
        {
            get { return _endMillSecond; }
            set
            {
                _endMillSecond = value;
                OnPropertyChanged("EndMillSecond");
            }
        }

        /// <summary>
        /// Caption follows the same pattern, and its value is the text that IsNotCaptionEmpty
        /// tests.
        /// </summary>
        public string Caption
        {
            get { return _caption; }
            set
            {
                _caption = value;
                OnPropertyChanged("Caption");
            }
        }

        #endregion
    }
}
