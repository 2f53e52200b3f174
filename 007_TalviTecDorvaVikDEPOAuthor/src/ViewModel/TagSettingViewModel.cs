/*
 * Backs a tag-editing dialog: it holds the tag text, a font size and color choice, and start and
 * end times split into hour, minute, second and tenth-of-second strings. The constructors fill
 * those strings from millisecond positions, either raw or taken from an existing TagCommand, and
 * then build the fixed font-size and color option lists. AllValidation must return true before
 * GetStartTime or GetEndTime is called, because those parse each field with int.Parse and rebuild
 * a millisecond value. TagFontSize and TagColor each wrap one enum value and map it to a localized
 * display string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using TalviTec.DorvaVik.Author;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.DEPOAuthor.Properties;

namespace TalviTec.DorvaVik.DEPOAuthor.ViewModel
{
    public class TagSettingViewModel : ViewModelBase
    {
        private List<TagFontSize> _fontSizeList;
        private int _selectedColorType;
        /// <summary>
        /// Raw int copied from TagCommand.FontSize, or the default set in Initialize.
        /// </summary>
        private int _selectedFontSizeType;
        private List<TagColor> _tagColorList;
        /// <summary>
        /// The eight time fields hold decimal text, either as typed or as written by SetTimeSpan.
        /// They stay empty after the parameterless constructor, so validation fails until every one
        /// is filled.
        /// </summary>
        private string _endDeciSecond = string.Empty;
        private string _endHour = string.Empty;
        private string _endMinute = string.Empty;
        private string _endSecond = string.Empty;
        private string _startDeciSecond = string.Empty;
        private string _startHour = string.Empty;
        private string _startMinute = string.Empty;
        private string _startSecond = string.Empty;
        private string _tagText = string.Empty;

        public TagSettingViewModel()
        {
            Initialize();
        }

        /// <summary>
        /// Converts the millisecond positions into the eight time fields before the option lists
        /// are built, so the font size and color keep Initialize's defaults.
        /// </summary>
        public TagSettingViewModel(long start, long end)
        {
            SetTimeSpan(start, end);
            Initialize();
        }

        public TagSettingViewModel(TagCommand tagCommand)
        {
            // The end position is start plus duration. For example, a command at 5000 ms lasting
            // 1500 ms shows an end of 0, 0, 6 and 5.
            SetTimeSpan(tagCommand.StartPosition, tagCommand.StartPosition + tagCommand.Duration);
            Initialize();
            // These assignments must follow Initialize, because Initialize resets the font size
            // and color to its defaults.
            _tagText = tagCommand.Text;
            _selectedFontSizeType = tagCommand.FontSize;
            _selectedColorType = (int) tagCommand.ColorType;
        }

        /// <summary>
        /// The checks are chained with &amp;&amp; in a fixed order: emptiness first, then
        /// int.TryParse, then range. The range checks call int.Parse, so short-circuiting is what
        /// stops them from throwing on blank or non-numeric text. Moving them earlier would make
        /// this throw instead of returning false. Allowed ranges are 0–9 for hours and tenths and
        /// 0–59 for minutes and seconds.
        /// </summary>
        public bool AllValidation()
        {
            if (IsNotTagTextEmpty() &&
                IsNotStartHourEmpty() && IsNotStartMinuteEmpty() && IsNotStartSecondEmpty() && IsNotStartDeciSecondEmpty() &&
                IsNotEndHourEmpty() && IsNotEndMinuteEmpty() && IsNotEndSecondEmpty() && IsNotEndDeciSecondEmpty() &&
                IsStartHourNumeric() && IsStartMinuteNumeric() && IsStartSecondNumeric() && IsStartDeciSecondNumeric() &&
                IsEndHourNumeric() && IsEndMinuteNumeric() && IsEndSecondNumeric() && IsEndDeciSecondNumeric() &&
                CheckStartHourNumeric() && CheckStartMinuteNumeric() && CheckStartSecondNumeric() && CheckStartDeciSecondNumeric() &&
                CheckEndHourNumeric() && CheckEndMinuteNumeric() && CheckEndSecondNumeric() && CheckEndDeciSecondNumeric())
            {
                return true;
            }
            return false;
        }

        public bool IsNotTagTextEmpty()
        {
            return IsNotEmpty(_tagText);
        }

        public bool IsNotStartHourEmpty()
        {
            return IsNotEmpty(_startHour);
        }

        public bool IsNotStartMinuteEmpty()
        {
            return IsNotEmpty(_startMinute);
        }

        public bool IsNotStartSecondEmpty()
        {
            return IsNotEmpty(_startSecond);
        }

        public bool IsNotStartDeciSecondEmpty()
        {
            return IsNotEmpty(_startDeciSecond);
        }

        public bool IsNotEndHourEmpty()
        {
            return IsNotEmpty(_endHour);
        }

        public bool IsNotEndMinuteEmpty()
        {
            return IsNotEmpty(_endMinute);
        }

        public bool IsNotEndSecondEmpty()
        {
            return IsNotEmpty(_endSecond);
        }

        public bool IsNotEndDeciSecondEmpty()
        {
            return IsNotEmpty(_endDeciSecond);
        }

        public bool IsStartHourNumeric()
        {
            return IsNumeric(_startHour);
        }

        public bool IsStartMinuteNumeric()
        {
            return IsNumeric(_startMinute);
        }

        public bool IsStartSecondNumeric()
        {
            return IsNumeric(_startSecond);
        }

        public bool IsStartDeciSecondNumeric()
        {
            return IsNumeric(_startDeciSecond);
        }

        public bool IsEndHourNumeric()
        {
            return IsNumeric(_endHour);
        }

        public bool IsEndMinuteNumeric()
        {
            return IsNumeric(_endMinute);
        }

        public bool IsEndSecondNumeric()
        {
            return IsNumeric(_endSecond);
        }

        public bool IsEndDeciSecondNumeric()
        {
            return IsNumeric(_endDeciSecond);
        }

        public bool CheckStartHourNumeric()
        {
            return CheckHourNumeric(_startHour);
        }

        public bool CheckStartMinuteNumeric()
        {
            return CheckMinuteAndSecondNumeric(_startMinute);
        }

        public bool CheckStartSecondNumeric()
        {
            return CheckMinuteAndSecondNumeric(_startSecond);
        }

        /// <summary>
        /// Tenths of a second share the 0–9 range used for hours, so the hour check is reused.
        /// </summary>
        public bool CheckStartDeciSecondNumeric()
        {
            return CheckHourNumeric(_startDeciSecond);
        }

        public bool CheckEndHourNumeric()
        {
            return CheckHourNumeric(_endHour);
        }

        public bool CheckEndMinuteNumeric()
        {
            return CheckMinuteAndSecondNumeric(_endMinute);
        }

        public bool CheckEndSecondNumeric()
        {
            return CheckMinuteAndSecondNumeric(_endSecond);
        }

        public bool CheckEndDeciSecondNumeric()
        {
            return CheckHourNumeric(_endDeciSecond);
        }

        /// <summary>
        /// Every start field must parse as an int, which AllValidation ensures; otherwise int.Parse
        /// throws. Example: the fields 1, 2, 3 and 4 give TimeSpan(0, 1, 2, 3, 400), and the method
        /// returns 3723400.
        /// </summary>
        public long GetStartTime()
        {
            var startHour = int.Parse(_startHour);
            var startMinute = int.Parse(_startMinute);
            var startSecond = int.Parse(_startSecond);
            // 0.1秒単位のためミリ秒に変換する
            var startMillisecond = int.Parse(_startDeciSecond) * 100;
            var startSpan = new TimeSpan(0, startHour, startMinute, startSecond, startMillisecond);
            return (long)startSpan.TotalMilliseconds;
        }

        /// <summary>
        /// Same conversion as GetStartTime, applied to the end fields. Nothing here compares the
        /// end with the start.
        /// </summary>
        public long GetEndTime()
        {
            var endHour = int.Parse(_endHour);
            var endMinute = int.Parse(_endMinute);
            var endSecond = int.Parse(_endSecond);
            // 0.1秒単位のためミリ秒に変換する
            var endMillisecond = int.Parse(_endDeciSecond) * 100;
            var endSpan = new TimeSpan(0, endHour, endMinute, endSecond, endMillisecond);
            return (long)endSpan.TotalMilliseconds;
        }

        /// <summary>
        /// Builds three font-size options and three color options, then sets both selections to
        /// defaults. Any selection assigned before this call is replaced.
        /// </summary>
        private void Initialize()
        {
            _fontSizeList = new List<TagFontSize>();
            _fontSizeList.Add(new TagFontSize(FontSizeType.large));
            _fontSizeList.Add(new TagFontSize(FontSizeType.medium));
            _fontSizeList.Add(new TagFontSize(FontSizeType.small));
            _selectedFontSizeType = 14;

            _tagColorList = new List<TagColor>();
            _tagColorList.Add(new TagColor(TagColorType.Yellow));
            _tagColorList.Add(new TagColor(TagColorType.Blue));
            _tagColorList.Add(new TagColor(TagColorType.YellowGreen));
            _selectedColorType = (int)TagColorType.Yellow;
        }

        /// <summary>
        /// Splits each millisecond position using TimeSpan's component properties. Hours excludes
        /// whole days, and tenths come from integer division, so 3723450 ms becomes 1, 2, 3 and 4
        /// and the last 50 ms are dropped.
        /// </summary>
        private void SetTimeSpan(long start, long end)
        {
            var startSpan = new TimeSpan(0, 0, 0, 0, (int)start);
            var endSpan = new TimeSpan(0, 0, 0, 0, (int)end);

            _startHour = startSpan.Hours.ToString(CultureInfo.InvariantCulture);
            _startMinute = startSpan.Minutes.ToString(CultureInfo.InvariantCulture);
            _startSecond = startSpan.Seconds.ToString(CultureInfo.InvariantCulture);
            _startDeciSecond = (startSpan.Milliseconds / 100).ToString(CultureInfo.InvariantCulture);
            _endHour = endSpan.Hours.ToString(CultureInfo.InvariantCulture);
            _endMinute = endSpan.Minutes.ToString(CultureInfo.InvariantCulture);
            _endSecond = endSpan.Seconds.ToString(CultureInfo.InvariantCulture);
            _endDeciSecond = (endSpan.Milliseconds / 100).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Accepts 0 through 9 inclusive. It uses int.Parse, so it must only run after IsNumeric
        /// has accepted the same string.
        /// </summary>
        private bool CheckHourNumeric(string hour)
        {
            var time = int.Parse(hour);
            if (0 <= time && time <= 9)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Accepts 0 through 59 inclusive. Like the hour check, it throws on any text that
        /// int.Parse rejects.
        /// </summary>
        private bool CheckMinuteAndSecondNumeric(string time)
        {
            var clock = int.Parse(time);
            if (0 <= clock && clock <= 59)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Trims first, so text made only of whitespace counts as empty.
        /// </summary>
        private bool IsNotEmpty(string str)
        {
            if (!string.IsNullOrEmpty(str.Trim()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// int.TryParse with the current culture accepts a leading sign and surrounding whitespace.
        /// So "-3" passes here and is rejected later by the range checks.
        /// </summary>
        private bool IsNumeric(string num)
        {
            int parsed;
            return int.TryParse(num, out parsed);
        }

        #region properties
        /// <summary>
        /// This setter raises no change notification, and neither do the eight time properties
        /// below. Only the list and selection properties notify.
        /// </summary>
        public string TagText
        {
            get { return _tagText; }
            set { _tagText = value; }
        }

        public List<TagFontSize> FontSizeList
        {
            get { return _fontSizeList; }
            set
            {
                _fontSizeList = value;
                OnPropertyChanged("FontSizeList");
            }
        }

        public int SelectedFontSizeType
        {
            get { return _selectedFontSizeType; }
            set
            {
                _selectedFontSizeType = value;
                OnPropertyChanged("SelectedFontSizeType");
            }
        }

        public List<TagColor> TagColorList
        {
            get { return _tagColorList; }
            set
            {
                _tagColorList = value;
                OnPropertyChanged("TagColorList");
            }
        }

        public int SelectedColorType
        {
            get { return _selectedColorType; }
            set
            {
                _selectedColorType = value;
                OnPropertyChanged("SelectedColorType");
            }
        }

        public string StartHour
        {
            get { return _startHour; }
            set { _startHour = value; }
        }

        public string StartMinute
        {
            get { return _startMinute; }
            set { _startMinute = value; }
        }

        public string StartSecond
        {
            get { return _startSecond; }
            set { _startSecond = value; }
        }

        public string StartDeciSecond
        {
            get { return _startDeciSecond; }
            set { _startDeciSecond = value; }
        }

        public string EndHour
        {
            get { return _endHour; }
            set { _endHour = value; }
        }

        public string EndMinute
        {
            get { return _endMinute; }
            set { _endMinute = value; }
        }

        public string EndSecond
        {
            get { return _endSecond; }
            set { _endSecond = value; }
        }

        public string EndDeciSecond
        {
            get { return _endDeciSecond; }
            set { _endDeciSecond = value; }
        }
        #endregion
    }

    /// <summary>
    /// Pairs one FontSizeType with its display label. SizeType exposes the enum's underlying int.
    /// </summary>
    public class TagFontSize
    {
        private FontSizeType _fontSizeType;

        public TagFontSize(FontSizeType fontSizeType)
        {
            _fontSizeType = fontSizeType;
        }

        public int SizeType
        {
            get { return (int) _fontSizeType; }
        }

        public string Text
        {
            get
            {
                // Starts from the small label, so small and any value not matched below both show
                // the small text.
                var text = Resources.CONTENT_SIZE_SMALL;
                switch (_fontSizeType)
                {
                    case FontSizeType.medium:
                        text = Resources.CONTENT_SIZE_MIDDLE;
                        break;
                    case FontSizeType.large:
                        text = Resources.CONTENT_SIZE_LARGE;
                        break;
                    case FontSizeType.small:
                        break;
                }
                return text;
            }
        }
    }

    /// <summary>
    /// Pairs one TagColorType with its display label. ColorType is the enum's int, the same form
    /// stored in SelectedColorType.
    /// </summary>
    public class TagColor
    {
        private TagColorType _colorType;

        public TagColor(TagColorType colorType)
        {
            _colorType = colorType;
        }

        public int ColorType
        {
            get { return (int) _colorType; }
        }

        public string Text
        {
            get
            {
                // Yellow is the label for Yellow and the fallback for any value not listed.
                var text = Resources.CONTENT_COLOR_YELLOW;
                switch (_colorType)
                {
                    case TagColorType.Blue:
                        text = Resources.CONTENT_COLOR_BLUE;
                        break;
                    case TagColorType.YellowGreen:
                        text = Resources.CONTENT_COLOR_YELLOWGREEN;
                        break;
                    case TagColorType.Yellow:
                        break;
                }
                return text;
            }
        }
    }
}
