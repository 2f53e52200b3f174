/*
 * Holds one video or one audio clip placed on a sequence timeline. FilePath names the media,
 * StartTime and EndTime give its span on the sequence, and SourceStartTime gives where playback
 * begins inside the media. Duration is derived from the sequence span. The two interval tests
 * check whether a time can serve as a start or an end within that span. The classes are plain
 * serializable data, read back from XML and mapped into native source structs.
 */
using System;

namespace TalviTec.DorvaVik.Author.DafConvert
{
    // 動画ソース母体クラス //
    [Serializable]
    public class VideoSrc
    {
        #region フィールド定義
        private long _endTime;
        private string _filePath;
        private long _sourceStartTime;
        private long _startTime;
        private long _originalDuration;
        #endregion

        #region プロパティ定義
        public string FilePath
        {
            get { return _filePath; }
            set { this._filePath = value; }
        }

        // シーケンス上の開始時間 単位:ミリ秒
        public long StartTime
        {
            get { return this._startTime; }
            set { this._startTime = value; }
        }

        // シーケンス上の終了時間 単位:ミリ秒
        public long EndTime
        {
            get { return this._endTime; }
            set { this._endTime = value; }
        }

        // メディア上の開始時間 単位:ミリ秒
        public long SourceStartTime
        {
            get { return this._sourceStartTime; }
            set { this._sourceStartTime = value; }
        }

        /// <summary>
        /// Kept separately from Duration, which uses only the sequence span and never reads this
        /// value.
        /// </summary>
        public long OriginalDuration
        {
            get { return this._originalDuration; }
            set { this._originalDuration = value; }
        }

        // 持続時間
        public long Duration
        {
            // Derived on each read from the sequence span. For example, StartTime 1000 and EndTime
            // 4500 give 3500. If EndTime is less than StartTime, the result is negative.
            get { return _endTime - _startTime; }
        }

        #endregion

        public bool IsTermStartTime(long startTime)
        {
            // This is a half-open interval. With StartTime 1000 and EndTime 4500, the value 1000
            // is true and 4500 is false.
            return StartTime <= startTime && startTime < EndTime;
        }

        public bool IsTermEndTime(long endTime)
        {
            // The negated comparison means endTime <= EndTime, so the interval is open at the
            // start and closed at the end. With 1000 to 4500, the value 1000 is false and 4500 is
            // true.
            return StartTime < endTime && !(endTime > EndTime);
        }
    }


    // 音声ソース母体クラス //
    [Serializable]
    public class AudioSrc
    {
        #region フィールド定義
        private long _endTime;
        private string _filePath;
        private long _sourceStartTime;
        private long _startTime;
        private bool _isNarration;
        #endregion

        #region プロパティ定義
        public string FilePath
        {
            get { return _filePath; }
            set { this._filePath = value; }
        }

        // シーケンス上の開始時間 単位:ミリ秒
        public long StartTime
        {
            get { return this._startTime; }
            set { this._startTime = value; }
        }

        // シーケンス上の終了時間 単位:ミリ秒
        public long EndTime
        {
            get { return this._endTime; }
            set { this._endTime = value; }
        }

        // メディア上の開始時間 単位:ミリ秒
        public long SourceStartTime
        {
            get { return this._sourceStartTime; }
            set { this._sourceStartTime = value; }
        }

        // 持続時間
        public long Duration
        {
            // Computed the same way as the video Duration, for example 0 to 2500 gives 2500.
            get { return _endTime - _startTime; }
        }

        public bool IsNarration
        {
            get
            {
                return this._isNarration;
            }
            set
            {
                this._isNarration = value;
            }
        }
        #endregion

        public bool IsTermStartTime(long startTime)
        {
            // This is a half-open interval, the same as the video version.
            return StartTime <= startTime && startTime < EndTime;
        }

        public bool IsTermEndTime(long endTime)
        {
            // The interval is open at the start and closed at the end, the same as the video
            // version.
            return StartTime < endTime && !(endTime > EndTime);
        }
    }
}
