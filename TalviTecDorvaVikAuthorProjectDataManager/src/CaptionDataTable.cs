using System;
using System.Collections.Generic;
using System.Linq;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// プロジェクトのキャプション（開始時間順）
    /// <para>キャプションは [StartTime, EndTime) の区間で、取得メソッドが返すのは複製</para>
    /// </summary>
    public class CaptionDataTable
    {
        /// <summary>
        /// キャプション数の上限
        /// </summary>
        private const int MAX_CAPTION_COUNT = 100;

        private List<CaptionData> _captions = new List<CaptionData>();
        private int _nextCaptionId = 1;
        private readonly Action _stateUpdated;

        public event CaptionDataDeletedEventHandler CaptionRemoved;
        public event EventHandler CaptionCleared;

        internal CaptionDataTable(Action stateUpdated)
        {
            _stateUpdated = stateUpdated;
        }

        public int Count
        {
            get { return _captions.Count; }
        }

        public bool IsMaxCaptionCount()
        {
            return _captions.Count >= MAX_CAPTION_COUNT;
        }

        /// <summary>
        /// 追加用の新しいIDのキャプション
        /// </summary>
        public CaptionData GetNewCaptionData()
        {
            return new CaptionData(_nextCaptionId++);
        }

        public List<CaptionData> GetCaptionDataList()
        {
            return _captions.Select(caption => caption.Clone()).ToList();
        }

        /// <summary>
        /// position にキャプションを追加できるか（上限に達しておらず、既存のキャプションの中でない）
        /// </summary>
        public bool IsAddCaptionData(long position)
        {
            return !IsMaxCaptionCount() && !_captions.Any(caption => caption.StartTime <= position && position < caption.EndTime);
        }

        /// <summary>
        /// position に追加するキャプションの終了時間：次のキャプションの開始時間、なければ long.MaxValue（呼び出し側が動画の長さに丸める）
        /// </summary>
        public long GetAddCaptionEndTime(long position)
        {
            CaptionData next = _captions.FirstOrDefault(caption => caption.StartTime > position);
            return next == null ? long.MaxValue : next.StartTime;
        }

        public void AddCaptionData(CaptionData captionData)
        {
            if (IsMaxCaptionCount())
            {
                throw new MdApplicationException(string.Format("キャプションは{0}個までしか追加できません。", MAX_CAPTION_COUNT));
            }
            _captions.Add(captionData.Clone());
            Updated();
        }

        public void UpdateCaptionData(bool isRaiseEvent, CaptionData captionData)
        {
            int index = _captions.FindIndex(caption => caption.CaptionId == captionData.CaptionId);
            if (index < 0)
            {
                return;
            }
            _captions[index] = captionData.Clone();
            Updated(isRaiseEvent);
        }

        public void RemoveCaptionData(bool isRaiseEvent, int captionId)
        {
            if (_captions.RemoveAll(caption => caption.CaptionId == captionId) == 0)
            {
                return;
            }
            Updated(isRaiseEvent);
            if (isRaiseEvent)
            {
                CaptionRemoved?.Invoke(this, new CaptionDataDeletedEventArgs());
            }
        }

        public void ClearCaptionData()
        {
            _captions.Clear();
            Updated();
            CaptionCleared?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 退避したキャプション一覧に戻す
        /// </summary>
        public void UndoCaptionDataList(List<CaptionData> captionDataList)
        {
            _captions = captionDataList.Select(caption => caption.Clone()).ToList();
            Updated();
        }

        /// <summary>
        /// oldNextStart 以降に始まるキャプションを diff だけ後ろへずらす。動画の長さ allDuration を超える分は切り詰め、はみ出したものは削除する
        /// </summary>
        public void AddSpacePadding(long diff, long oldNextStart, long allDuration)
        {
            foreach (CaptionData caption in _captions.Where(c => c.StartTime >= oldNextStart))
            {
                caption.StartTime += diff;
                caption.EndTime = Math.Min(caption.EndTime + diff, allDuration);
            }
            _captions.RemoveAll(caption => caption.StartTime >= caption.EndTime);
            Updated();
        }

        /// <summary>
        /// 区間 [fromTime, toTime] を詰める：後ろの時間は前へずらし、区間内の時間は fromTime にする。長さがなくなったキャプションは削除する
        /// </summary>
        public void CutSpacePadding(long fromTime, long toTime)
        {
            foreach (CaptionData caption in _captions)
            {
                caption.StartTime = CutTime(caption.StartTime, fromTime, toTime);
                caption.EndTime = CutTime(caption.EndTime, fromTime, toTime);
            }
            _captions.RemoveAll(caption => caption.StartTime >= caption.EndTime);
            Updated();
        }

        /// <summary>
        /// 区間 [fromTime, toTime] を詰めた後の時間
        /// </summary>
        internal static long CutTime(long time, long fromTime, long toTime)
        {
            if (time >= toTime)
            {
                return time - (toTime - fromTime);
            }
            return Math.Min(time, fromTime);
        }

        /// <summary>
        /// 保存したキャプションを読み込む
        /// </summary>
        internal void Load(List<CaptionData> captions)
        {
            _captions = captions;
            Updated(false);
        }

        private void Updated(bool isRaiseEvent = true)
        {
            _captions.Sort((a, b) => a.StartTime.CompareTo(b.StartTime));
            if (_captions.Count > 0)
            {
                _nextCaptionId = Math.Max(_nextCaptionId, _captions.Max(caption => caption.CaptionId) + 1);
            }
            if (isRaiseEvent)
            {
                _stateUpdated();
            }
        }
    }
}
