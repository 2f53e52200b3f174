/*
 * Maps timeline time to pixels at a zoom level chosen from ten fixed magnifications, each giving
 * the seconds that one 150-pixel large tick spans. SetMagnification accepts a level only if the
 * whole Duration fits in a canvas narrower than Int16.MaxValue pixels. The parameterless overload
 * searches from the finest level toward the coarsest and takes the first one that fits. Position,
 * Duration and Magnification raise events for subscribers, and every pixel and time conversion
 * reads the current Magnification.
 */
using System;

using TalviTec.DorvaVik.Framework;
using TalviTec.DorvaVik.Author.ProjectManager;

namespace TalviTec.DorvaVik.DEPOAuthor.ViewModel
{
    public class TimeLineScale
    {
        #region CONST

        /// <summary>
        /// Matches the -1 that SetMagnification(int) returns when a level does not fit.
        /// </summary>
        public const int ERROR_MAGNIFICATION_INDEX = -1;
        public const int SCALE_UNIT = 15; // 大目盛の長さ

        private const double MSEC_NUM = 1000.0D;

        /// <summary>
        /// 大目盛りに対する小目盛りの長さの比率を10に設定
        /// </summary>
        public const int SCALE_UNIT_SET_NUM = 10; 
        #endregion

        #region フィールド
        private string _tooltipLable;
        private int _magnification;
        private long _position;
        private long _duration;

        // 倍率の設定
        private int[] _magnificationList;

        private string[] _toolTipList;

        #endregion

        #region Event

        public event EventHandler PositionChanged;
        public event EventHandler DurationChanged;
        public event EventHandler MagnificationChanged;

        #endregion

        #region Constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TimeLineScale(int index)
        {
            // Seconds per large tick for each index, coarsest first, with index 9 the finest zoom;
            // this array and _toolTipList must stay parallel and the same length.
            _magnificationList = new int[] {
                1800,	//ユーザーは操作不可／最大30分／Window一枚上限
                600,	//ユーザーが選択可能／最大10分
                240,	//ユーザーが選択可能／最大4分
                120,	//ユーザーが選択可能／最大2分
                60,		//ユーザーが選択可能／最大1分
                20,		//ユーザーが選択可能／最大20秒
                SCALE_UNIT_SET_NUM,    	//ユーザーが選択可能／最大10秒
                4,		//ユーザーが選択可能／最大4秒
                2,		//ユーザーが選択可能／最大2秒
                1   	//ユーザーが選択可能／最大1秒
            };

            _toolTipList = new String[] 
            {
                Properties.Resources.CONTENT_TXT_SCALE_THIRTY_MINUTES
              , Properties.Resources.CONTENT_TXT_SCALE_TEN_MINUTES
              , Properties.Resources.CONTENT_TXT_SCALE_FOUR_MINUTES
              , Properties.Resources.CONTENT_TXT_SCALE_TWO_MINUTES
              , Properties.Resources.CONTENT_TXT_SCALE_ONE_MINUTES
              , Properties.Resources.CONTENT_TXT_SCALE_TWENTY_SECONDS
              , Properties.Resources.CONTENT_TXT_SCALE_TEN_SECONDS
              , Properties.Resources.CONTENT_TXT_SCALE_FOUR_SECONDS
              , Properties.Resources.CONTENT_TXT_SCALE_TWO_SECONDS
              , Properties.Resources.CONTENT_TXT_SCALE_ONE_SECONDS
            };
            
            // Duration is still 0 here, so CalculateSize returns 0 and the given index is always
            // accepted; an index outside 0 to 9 throws IndexOutOfRangeException.
            SetMagnification(index);
        }
        #endregion

        #region Public Method

        #region Property
        /// <summary>
        /// ツールチップ
        /// </summary>
        public string TooltipLabel
        {
            get { return _tooltipLable; }
            set { _tooltipLable = value; }
        }

        /// <summary>
        /// 倍率
        /// </summary>
        public int Magnification
        {
            get { return _magnification; }
            set
            {
                // There is no equality check here: every assignment fires MagnificationChanged,
                // whereas Position and Duration fire only on a real change.
                _magnification = value;

                if (MagnificationChanged != null)
                {
                    MagnificationChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// 位置
        /// </summary>
        public long Position
        {
            get { return _position; }
            set
            {
                if (_position != value)
                {
                    _position = value;
                    if (PositionChanged != null)
                    {
                        PositionChanged(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// 時間
        /// </summary>
        public long Duration
        {
            get { return _duration; }
            set
            {
                if (_duration != value)
                {
                    _duration = value;
                    if (DurationChanged != null)
                    {
                        DurationChanged(this, new EventArgs());
                    }
                }
            }
        }
        #endregion

        #region Method

        /// <summary>
        /// 現在の倍率でpixelに相当する時間を求める
        /// </summary>
        /// <param name="pixel"></param>
        /// <returns></returns>
        public long CalculateTime(double pixel)
        {
            // Inverse of CalculatePixel, truncated toward zero: at magnification 60, 300 px gives
            // 300 / 0.0025 = 120000 ms.
            return (long)(pixel / GetPixelPerMsec());
        }

        /// <summary>
        /// 現在の倍率の1ミリ秒に相当するpixelを求める
        /// </summary>
        /// <returns></returns>
        public double GetPixelPerMsec()
        {
            return GetPixelPerMsec(Magnification);
        }

        private double GetPixelPerMsec(int magnification)
        {
            // Gives 150 px per magnification-seconds: at 60 this is 150 / 60000 = 0.0025 px per
            // ms, so one minute spans one large tick.
            return (GetScaleLargeUnitPixel() / (magnification * MSEC_NUM));
        }

        /// <summary>
        /// 現在の倍率の小目盛長さを求める
        /// </summary>
        /// <returns></returns>
        public double GetUnitPixelSize()
        {
            // Evaluates to the milliseconds in one small tick, a tenth of a large tick: 6000 at
            // magnification 60.
            return ( Magnification * MSEC_NUM ) / SCALE_UNIT_SET_NUM;
        }

        /// <summary>
        /// 大目盛り長さ[px]
        /// </summary>
        /// <returns></returns>
        public int GetScaleLargeUnitPixel()
        {
            return 150;
        }

        /// <summary>
        /// 現在の倍率で時間に相当するpixelを求める
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public double CalculatePixel(long time)
        {
            // At magnification 20, a time of 8000 ms gives 0.0075 * 8000 = 60 px.
            return (GetPixelPerMsec() * time);
        }

        /// <summary>
        /// 指定の倍率にした時のキャンバスサイズを求める。pixelの上限値を超える場合は-1を返却する
        /// </summary>
        /// <param name="magnification"></param>
        /// <returns></returns>
        public int CalculateSize(int magnification)
        {
            // Uses the magnification passed in rather than the current one, so a level can be
            // tested before switching to it.
            double size = GetPixelPerMsec(magnification) * Duration;
            // Sizes of 32767 px or more are rejected: a 600000 ms duration gives 90000 px at
            // magnification 1 and returns -1, but gives 4500 px at magnification 20.
            if (size < Int16.MaxValue)
            {
                return (int)size;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// 設定可能な倍率になるまで倍率を小さくする
        /// </summary>
        /// <returns>設定した倍率のインデックス</returns>
        public int SetMagnification()
        {
            // Walks from index 9, the finest zoom, toward index 0 and keeps the first level that
            // fits. For 600000 ms, indexes 9 and 8 give 90000 and 45000 px and fail, while index 7
            // gives 22500 px and is returned.
            for (int i = _magnificationList.Length - 1; i >= 0; i--)
            {
                if (SetMagnification(i) >= 0)
                {
                    return i;
                }
            }
            // Reached only when even the 1800-second level exceeds the width limit, which takes a
            // duration of about 393,204,000 ms (roughly 109 hours) or more.
            throw new MdSystemException(Properties.Resources.EX_TIMELINE_MAGNIFICATION);
        }

        /// <summary>
        /// 倍率を指定する
        /// </summary>
        /// <param name="index">倍率のインデックス</param>
        /// <returns>-1：失敗</returns>
        public int SetMagnification(int index)
        {
            // 倍率設定
            int magnification = _magnificationList[index];
            // ツールチップ設定
            TooltipLabel = _toolTipList[index];

            // TooltipLabel is assigned before this check, so it changes even when the level is
            // rejected, while Magnification keeps its old value.
            if (CalculateSize(magnification) >= 0)
            {
                Magnification = magnification;
                return index;
            }
            return -1;
        }

        #endregion
        #endregion
    }
}
