using System;
using System.Collections.Generic;
using System.Linq;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// プロジェクトのタイムインデックス（位置順）
    /// <para>取得メソッドが返すのは複製</para>
    /// </summary>
    public class TimeIndexTable
    {
        /// <summary>
        /// タイムインデックス数の上限
        /// </summary>
        private const int MAX_TIMEINDEX_COUNT = 100;

        private List<TimeIndexItem> _indexes = new List<TimeIndexItem>();
        private readonly Action _stateUpdated;

        public event TimeIndexUpdatedEventHandler TimeIndexRemoved;
        public event EventHandler TimeIndexCleared;

        internal TimeIndexTable(Action stateUpdated)
        {
            _stateUpdated = stateUpdated;
        }

        public int Count
        {
            get { return _indexes.Count; }
        }

        public bool IsMaxTimeIndexCount()
        {
            return _indexes.Count >= MAX_TIMEINDEX_COUNT;
        }

        public TimeIndexItem[] GetTimeIndexes()
        {
            return _indexes.Select(index => index.Clone()).ToArray();
        }

        /// <summary>
        /// タイムインデックスを新しいIDで追加する
        /// </summary>
        public void AddTimeIndex(TimeIndexItem timeIndex)
        {
            if (IsMaxTimeIndexCount())
            {
                throw new MdApplicationException(string.Format("タイムインデックスは{0}個までしか追加できません。", MAX_TIMEINDEX_COUNT));
            }
            TimeIndexItem item = timeIndex.Clone();
            item.IndexId = _indexes.Count == 0 ? 1 : _indexes.Max(index => index.IndexId) + 1;
            _indexes.Add(item);
            Updated(true);
        }

        public void UpdateTimeIndex(TimeIndexItem timeIndex)
        {
            int position = _indexes.FindIndex(index => index.IndexId == timeIndex.IndexId);
            if (position < 0)
            {
                return;
            }
            _indexes[position] = timeIndex.Clone();
            Updated(true);
        }

        /// <summary>
        /// 一覧を置き換える（Undo）
        /// </summary>
        public void UpdateTimeIndexes(bool isRaiseEvent, TimeIndexItem[] timeIndexes)
        {
            _indexes = timeIndexes.Select(index => index.Clone()).ToList();
            Updated(isRaiseEvent);
        }

        public void RemoveTimeIndex(bool isRaiseEvent, int indexId)
        {
            if (_indexes.RemoveAll(index => index.IndexId == indexId) == 0)
            {
                return;
            }
            Updated(isRaiseEvent);
            if (isRaiseEvent)
            {
                TimeIndexRemoved?.Invoke(this, new TimeIndexUpdatedEventArgs());
            }
        }

        public void ClearTimeIndex()
        {
            _indexes.Clear();
            Updated(true);
            TimeIndexCleared?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// oldNextStart 以降のタイムインデックスを diff だけ後ろへずらす
        /// </summary>
        public void AddSpacePadding(long diff, long oldNextStart)
        {
            foreach (TimeIndexItem index in _indexes.Where(i => i.Position >= oldNextStart))
            {
                index.Position += diff;
            }
            Updated(true);
        }

        /// <summary>
        /// 区間 [fromTime, toTime] を詰める：後ろの位置は前へずらし、区間内の位置は fromTime にする
        /// </summary>
        public void CutSpacePadding(long fromTime, long toTime)
        {
            foreach (TimeIndexItem index in _indexes)
            {
                index.Position = CaptionDataTable.CutTime(index.Position, fromTime, toTime);
            }
            Updated(true);
        }

        private void Updated(bool isRaiseEvent)
        {
            _indexes.Sort((a, b) => a.Position.CompareTo(b.Position));
            if (isRaiseEvent)
            {
                _stateUpdated();
            }
        }
    }
}
