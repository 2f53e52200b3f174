using System;
using System.Collections.Generic;
using System.Linq;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// プロジェクトのソースレイヤー一覧
    /// <para>並び順はタイムラインの順（先頭が最上位）。映像は最上位の出力レイヤーが優先される</para>
    /// <para>取得メソッドとイベントが渡すレイヤーは複製で、変更は更新メソッドで戻す</para>
    /// </summary>
    public class SourceLayers
    {
        /// <summary>
        /// レイヤー数の上限
        /// </summary>
        private const int MAX_LAYER_COUNT = 50;

        /// <summary>
        /// プロジェクトの長さの上限（400時間）
        /// </summary>
        private const long MAX_ALL_DURATION = 400L * 60 * 60 * 1000;

        private List<SourceLayerData> _layers = new List<SourceLayerData>();
        private readonly Action _stateUpdated;

        public event SourceLayerUpdatedEventHandler SourceLayerAdded;
        public event SourceLayerUpdatedEventHandler SourceLayerRemoved;
        public event SourceLayerUpdatedEventHandler SourceLayerReplaced;
        public event SourceLayerUpdatedEventHandler SourceChanged;
        public event SourceLayerUpdatedEventHandler OutputAudioChanged;
        public event SourceLayerUpdatedEventHandler OutputVideoChanged;
        public event SourceLayerUpdatedEventHandler ValidateTimeInfoDivided;
        public event SourceLayerUpdatedEventHandler ValidateTimeInfoUpdated;
        public event SourceLayerUpdatedEventHandler ValidateTimeInfoRemoved;
        public event EventHandler ValidateTimeInfoCleared;

        /// <param name="stateUpdated">レイヤーが変わるたびに呼ぶ（プロジェクトの状態更新通知）</param>
        internal SourceLayers(Action stateUpdated)
        {
            _stateUpdated = stateUpdated;
        }

        #region レイヤー

        public int Count
        {
            get { return _layers.Count; }
        }

        /// <summary>
        /// これまでに使った最大のレイヤーID
        /// </summary>
        public int MaxLayerId { get; set; }

        /// <summary>
        /// 選択中のレイヤーID
        /// </summary>
        public int SelectedId { get; set; }

        public void SetSelectedId(int layerId)
        {
            SelectedId = layerId;
        }

        /// <summary>
        /// 選択中のレイヤーが最上位か
        /// </summary>
        public bool IsHighestLayer
        {
            get { return IndexOf(SelectedId) == 0; }
        }

        /// <summary>
        /// 選択中のレイヤーが最下位か
        /// </summary>
        public bool IsLowestLayer
        {
            get { return IndexOf(SelectedId) == _layers.Count - 1; }
        }

        /// <summary>
        /// いずれかのレイヤーがソースを持つか
        /// </summary>
        public bool HasSource
        {
            get { return _layers.Any(layer => layer.HasSource); }
        }

        /// <summary>
        /// プロジェクトの長さが上限を超えているか
        /// </summary>
        public bool IsOverDuration
        {
            get { return GetAllDuration() > MAX_ALL_DURATION; }
        }

        public List<SourceLayerData> SourceLayerList
        {
            get { return GetSourceLayers().ToList(); }
        }

        public SourceLayerData[] GetSourceLayers()
        {
            return _layers.Select(layer => layer.Clone()).ToArray();
        }

        public SourceLayerData GetSourceLayer(int layerId)
        {
            SourceLayerData layer = Find(layerId);
            return layer == null ? null : layer.Clone();
        }

        /// <summary>
        /// レイヤー一覧を置き換える（並べ替え、タイムライン追加、Undo）
        /// </summary>
        public void UpdateSourceLayers(SourceLayerData[] layers)
        {
            List<SourceLayerData> oldLayers = _layers;
            _layers = layers.Select(layer => layer.Clone()).ToList();
            if (_layers.Count > 0)
            {
                MaxLayerId = Math.Max(MaxLayerId, _layers.Max(layer => layer.LayerId));
            }
            _stateUpdated();
            // 前からあるレイヤーごとに、レーンとプレーヤーが描き直すイベントを出す：ソースがあれば SourceChanged、
            // なくなれば元の期間ごとの ValidateTimeInfoRemoved、空のままなら出力設定の変更（新しいレイヤーのレーンはそのデータで作られる）
            foreach (SourceLayerData layer in _layers)
            {
                SourceLayerData oldLayer = oldLayers.FirstOrDefault(l => l.LayerId == layer.LayerId);
                if (oldLayer == null)
                {
                    continue;
                }
                if (layer.HasSource)
                {
                    Raise(SourceChanged, layer, null);
                }
                else if (oldLayer.HasSource)
                {
                    RaiseRemoved(layer, oldLayer.SourceInfo.ValidateTimeInfoList);
                }
                else
                {
                    Raise(OutputAudioChanged, layer, null);
                    Raise(OutputVideoChanged, layer, null);
                }
            }
        }

        /// <summary>
        /// レイヤーの並びが変わったことを通知する
        /// </summary>
        public void ReplaceSourceLayer()
        {
            Raise(SourceLayerReplaced, Find(SelectedId), null);
        }

        /// <summary>
        /// 空のレイヤーを末尾に追加する
        /// </summary>
        /// <param name="isRaiseEvent">SourceLayerAdded を発生させるか</param>
        /// <returns>追加したレイヤーのID</returns>
        public int AddSourceLayer(bool isRaiseEvent)
        {
            if (_layers.Count >= MAX_LAYER_COUNT)
            {
                throw new MdApplicationException(string.Format("レイヤーは{0}個までしか追加できません。", MAX_LAYER_COUNT));
            }
            SourceLayerData layer = new SourceLayerData();
            layer.LayerId = ++MaxLayerId;
            _layers.Add(layer);
            _stateUpdated();
            if (isRaiseEvent)
            {
                Raise(SourceLayerAdded, layer, null);
            }
            return layer.LayerId;
        }

        public void RemoveSourceLayer(int layerId)
        {
            SourceLayerData layer = Find(layerId);
            if (layer == null)
            {
                return;
            }
            _layers.Remove(layer);
            if (SelectedId == layerId && _layers.Count > 0)
            {
                SelectedId = _layers[0].LayerId;
            }
            _stateUpdated();
            Raise(SourceLayerRemoved, layer, null);
        }

        public void SetOutputAudioFlag(int layerId, bool isOutputAudio)
        {
            SourceLayerData layer = GetLayer(layerId);
            layer.IsOutputAudio = isOutputAudio;
            _stateUpdated();
            Raise(OutputAudioChanged, layer, null);
        }

        public void SetOutputVideoFlag(int layerId, bool isOutputVideo)
        {
            SourceLayerData layer = GetLayer(layerId);
            layer.IsOutputVideo = isOutputVideo;
            _stateUpdated();
            Raise(OutputVideoChanged, layer, null);
        }

        #endregion

        #region ソース

        /// <summary>
        /// ソースを取り込めるか（1レイヤーに置けるソースは1つ）
        /// </summary>
        public bool IsExecuteSourceImport(int layerId)
        {
            SourceLayerData layer = Find(layerId);
            return layer != null && !layer.HasSource;
        }

        /// <summary>
        /// レイヤーにソースを置く。ソース全体が position から1つの再生対象期間になる
        /// </summary>
        public void SetSource(int layerId, long position, SourceData sourceData)
        {
            SourceLayerData layer = GetLayer(layerId);
            layer.ClearSource();
            layer.SourceType = SourceType.Media;
            layer.HasAudio = sourceData.HasAudio;
            layer.HasVideo = sourceData.HasVideo;
            layer.IsOutputAudio = sourceData.HasAudio;
            layer.IsOutputVideo = sourceData.HasVideo;
            layer.SourceInfo.SourceData = sourceData.Clone();
            layer.SourceInfo.ValidateTimeInfoList.Add(new ValidateTimeInfo { InfoId = 1, StartTime = position, EndTime = position + sourceData.Duration });
            _stateUpdated();
            Raise(SourceChanged, layer, null);
        }

        /// <summary>
        /// 各ナレーションをそのレイヤーのソースにする
        /// </summary>
        public void SetSources(List<NarrationData> narrationDatas)
        {
            foreach (NarrationData narrationData in narrationDatas)
            {
                SourceLayerData layer = GetLayer(narrationData.NarrationId);
                SetNarrationSource(layer, narrationData);
                Raise(SourceChanged, layer, null);
            }
            _stateUpdated();
        }

        /// <summary>
        /// ナレーションをレイヤーに置く（ソースにはしない）
        /// </summary>
        internal SourceLayerData SetNarration(NarrationData narrationData)
        {
            SourceLayerData layer = GetLayer(narrationData.NarrationId);
            layer.ClearSource();
            layer.SourceType = SourceType.Narration;
            layer.SourceInfo.NarrationData = narrationData.Clone();
            return layer;
        }

        /// <summary>
        /// ナレーションをレイヤーのソースにする：開始時間から長さ分が1つの再生対象期間になる
        /// <para>すでにナレーションのソースなら音声出力の設定はそのまま</para>
        /// </summary>
        internal void SetNarrationSource(SourceLayerData layer, NarrationData narrationData)
        {
            bool isOutputAudio = layer.SourceType != SourceType.Narration || !layer.HasSource || layer.IsOutputAudio;
            layer.ClearSource();
            layer.SourceType = SourceType.Narration;
            layer.HasAudio = true;
            layer.IsOutputAudio = isOutputAudio;
            layer.SourceInfo.NarrationData = narrationData.Clone();
            layer.SourceInfo.ValidateTimeInfoList.Add(new ValidateTimeInfo { InfoId = 1, StartTime = narrationData.StartTime, EndTime = narrationData.StartTime + narrationData.Duration });
        }

        internal IEnumerable<SourceLayerData> NarrationLayers
        {
            get { return _layers.Where(layer => layer.SourceInfo.NarrationData != null); }
        }

        /// <summary>
        /// ナレーションを外してレイヤーを空に戻し、外した期間の削除を通知する
        /// </summary>
        internal void RemoveNarrationSource(SourceLayerData layer)
        {
            List<ValidateTimeInfo> infos = layer.SourceInfo.ValidateTimeInfoList;
            layer.ClearSource();
            _stateUpdated();
            RaiseRemoved(layer, infos);
        }

        /// <summary>
        /// ナレーションの変更でレイヤーのソースが変わったことを通知する
        /// </summary>
        internal void NotifySourceChanged(SourceLayerData layer)
        {
            _stateUpdated();
            Raise(SourceChanged, layer, null);
        }

        #endregion

        #region 時間

        /// <summary>
        /// プロジェクトの長さ（全レイヤーの再生対象期間の最後の終了時間）
        /// </summary>
        public long GetAllDuration()
        {
            return _layers.SelectMany(layer => layer.SourceInfo.ValidateTimeInfoList)
                          .Select(info => info.EndTime).DefaultIfEmpty(0).Max();
        }

        /// <summary>
        /// プロジェクト時間を含む再生対象期間（なければ null）
        /// </summary>
        public ValidateTimeInfo GetValidateTimeInfo(int layerId, long currentTime)
        {
            ValidateTimeInfo info = FindInfo(Find(layerId), currentTime);
            return info == null ? null : info.Clone();
        }

        /// <summary>
        /// プロジェクト時間に再生するソース上の時間
        /// <para>期間の外では次の期間の開始位置、後に期間がなければ最後の期間の終了位置</para>
        /// </summary>
        public long GetSourceStartTimeForCurrentTime(int layerId, long currentTime)
        {
            SourceLayerData layer = Find(layerId);
            if (layer == null || !layer.HasSource)
            {
                return 0;
            }
            ValidateTimeInfo info = FindInfo(layer, currentTime);
            if (info != null)
            {
                return (long)(info.SourceStartTime + (currentTime - info.StartTime));
            }
            List<ValidateTimeInfo> infos = layer.SourceInfo.ValidateTimeInfoList.OrderBy(i => i.StartTime).ToList();
            ValidateTimeInfo next = infos.FirstOrDefault(i => i.StartTime > currentTime);
            return next != null ? (long)next.SourceStartTime : (long)infos.Last().SourceEndTime;
        }

        /// <summary>
        /// ソース上の時間を、それを含む最初の期間（再生順）でプロジェクト時間にする
        /// <para>どの期間にも入らなければ、それより前で終わる最後の期間の終了時間、なければ最初の期間の開始時間</para>
        /// </summary>
        public long GetCurrentTimeForSourceTime(List<ValidateTimeInfo> validateTimeInfoList, long sourceTime)
        {
            if (validateTimeInfoList.Count == 0)
            {
                return 0;
            }
            ValidateTimeInfo info = validateTimeInfoList.FirstOrDefault(i => i.SourceStartTime <= sourceTime && sourceTime < i.SourceEndTime);
            if (info != null)
            {
                return info.StartTime + (long)(sourceTime - info.SourceStartTime);
            }
            ValidateTimeInfo before = validateTimeInfoList.LastOrDefault(i => i.SourceEndTime <= sourceTime);
            return before != null ? before.EndTime : validateTimeInfoList[0].StartTime;
        }

        /// <summary>
        /// プロジェクト時間に映像を出力するレイヤーのID（なければ -1）
        /// </summary>
        public int GetVideoOutputLayerId(long currentTime)
        {
            SourceLayerData layer = _layers.FirstOrDefault(l => l.HasVideo && l.IsOutputVideo && FindInfo(l, currentTime) != null);
            return layer == null ? -1 : layer.LayerId;
        }

        /// <summary>
        /// プロジェクト時間にレイヤーの音声を出力するか
        /// </summary>
        public bool CanAudioOutput(int layerId, long currentTime)
        {
            SourceLayerData layer = Find(layerId);
            return layer != null && layer.HasAudio && layer.IsOutputAudio && FindInfo(layer, currentTime) != null;
        }

        public bool HasAudioOutputLayer()
        {
            return _layers.Any(layer => layer.HasSource && layer.HasAudio && layer.IsOutputAudio);
        }

        public bool HasVideoOutputLayer()
        {
            return _layers.Any(layer => layer.HasSource && layer.HasVideo && layer.IsOutputVideo);
        }

        /// <summary>
        /// 先頭（0ミリ秒）で音声を出力するレイヤーがあるか
        /// </summary>
        public bool HasAudioOutputToStartPosition()
        {
            return _layers.Any(layer => CanAudioOutput(layer.LayerId, 0));
        }

        #endregion

        #region 再生対象期間

        /// <summary>
        /// 選択中のレイヤーを position で分割できるか（期間の内側であること）
        /// </summary>
        public bool CanSourceDivide(long position)
        {
            ValidateTimeInfo info = FindInfo(Find(SelectedId), position);
            return info != null && info.StartTime < position;
        }

        /// <summary>
        /// 選択中のレイヤーの期間を position で2つに分ける。後半は新しい最大IDになる
        /// </summary>
        public void DivideValidateTimeInfo(long position)
        {
            SourceLayerData layer = Find(SelectedId);
            if (!CanSourceDivide(position))
            {
                return;
            }
            ValidateTimeInfo info = FindInfo(layer, position);
            ValidateTimeInfo after = new ValidateTimeInfo();
            after.InfoId = layer.SourceInfo.GetMaxInfoId() + 1;
            after.StartTime = position;
            after.EndTime = info.EndTime;
            after.SourceStartTime = info.SourceStartTime + (position - info.StartTime);
            info.EndTime = position;
            layer.SourceInfo.ValidateTimeInfoList.Insert(layer.SourceInfo.ValidateTimeInfoList.IndexOf(info) + 1, after);
            _stateUpdated();
            Raise(ValidateTimeInfoDivided, layer, info);
        }

        /// <summary>
        /// 選択中のレイヤーの同じIDの期間を置き換える
        /// </summary>
        public void UpdateValidateTimeInfo(ValidateTimeInfo validateTimeInfo)
        {
            SourceLayerData layer = GetLayer(SelectedId);
            List<ValidateTimeInfo> infos = layer.SourceInfo.ValidateTimeInfoList;
            int index = infos.FindIndex(info => info.InfoId == validateTimeInfo.InfoId);
            if (index < 0)
            {
                return;
            }
            infos[index] = validateTimeInfo.Clone();
            _stateUpdated();
            Raise(ValidateTimeInfoUpdated, layer, infos[index]);
        }

        /// <summary>
        /// 期間を削除する。最後の期間ならレイヤーは空に戻る
        /// </summary>
        /// <returns>削除した期間の [開始時間, 終了時間]、削除しなければ null</returns>
        public long[] RemoveValidateTimeInfo(int layerId, int infoId)
        {
            SourceLayerData layer = Find(layerId);
            ValidateTimeInfo info = layer == null ? null : layer.SourceInfo.GetValidateTimeInfo(infoId);
            if (info == null)
            {
                return null;
            }
            layer.SourceInfo.ValidateTimeInfoList.Remove(info);
            if (!layer.HasSource)
            {
                layer.ClearSource();
            }
            _stateUpdated();
            Raise(ValidateTimeInfoRemoved, layer, info);
            return new long[] { info.StartTime, info.EndTime };
        }

        /// <summary>
        /// 全レイヤーのソースと期間を削除する
        /// </summary>
        public void ClearValidateTimeInfo()
        {
            foreach (SourceLayerData layer in _layers)
            {
                List<ValidateTimeInfo> infos = layer.SourceInfo.ValidateTimeInfoList;
                layer.ClearSource();
                RaiseRemoved(layer, infos);
            }
            _stateUpdated();
            if (ValidateTimeInfoCleared != null)
            {
                ValidateTimeInfoCleared(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 削除した区間 [fromTime, toTime] を詰める：toTime 以降に始まる期間（とナレーション）を前へずらす
        /// </summary>
        public void CutSpacePadding(IVideoProject project, long fromTime, long toTime)
        {
            long length = toTime - fromTime;
            foreach (SourceLayerData layer in _layers)
            {
                NarrationData narration = layer.SourceInfo.NarrationData;
                if (narration != null && narration.StartTime >= toTime)
                {
                    narration.StartTime -= length;
                }
                foreach (ValidateTimeInfo info in layer.SourceInfo.ValidateTimeInfoList.Where(i => i.StartTime >= toTime))
                {
                    info.StartTime -= length;
                    info.EndTime -= length;
                    Raise(ValidateTimeInfoUpdated, layer, info);
                }
            }
            _stateUpdated();
        }

        #endregion

        private SourceLayerData Find(int layerId)
        {
            return _layers.FirstOrDefault(layer => layer.LayerId == layerId);
        }

        private SourceLayerData GetLayer(int layerId)
        {
            SourceLayerData layer = Find(layerId);
            if (layer == null)
            {
                throw new MdParameterException(string.Format("レイヤー(ID:{0})がありません。", layerId));
            }
            return layer;
        }

        private int IndexOf(int layerId)
        {
            return _layers.FindIndex(layer => layer.LayerId == layerId);
        }

        private static ValidateTimeInfo FindInfo(SourceLayerData layer, long time)
        {
            return layer == null ? null : layer.SourceInfo.ValidateTimeInfoList.FirstOrDefault(info => info.Contains(time));
        }

        /// <summary>
        /// 外した期間ごとに ValidateTimeInfoRemoved を通知する（プレーヤーはソースのなくなったレイヤーをこれで外す）
        /// </summary>
        private void RaiseRemoved(SourceLayerData layer, List<ValidateTimeInfo> infos)
        {
            foreach (ValidateTimeInfo info in infos)
            {
                Raise(ValidateTimeInfoRemoved, layer, info);
            }
        }

        private void Raise(SourceLayerUpdatedEventHandler handler, SourceLayerData layer, ValidateTimeInfo info)
        {
            if (handler != null)
            {
                handler(this, new SourceLayerUpdatedEventArgs(layer == null ? null : layer.Clone(), info == null ? null : info.Clone()));
            }
        }
    }
}
