using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// プロジェクトのナレーション
    /// <para>ナレーションはそれぞれのレイヤー（NarrationId と同じID）が持つ。レイヤーを戻すとナレーションも戻る</para>
    /// </summary>
    public class NarrationDatas
    {
        /// <summary>
        /// 録音・合成した音声を置くテンポラリフォルダの親
        /// </summary>
        private const string NARRATION_TEMP_FOLDER_NAME = "NarrTemp";

        private readonly SourceLayers _sourceLayers;
        private readonly List<NarrationData> _pptNarrationDataList = new List<NarrationData>();
        private string _narrationTempFolderPath;

        public event NarrationDataUpdatedEventHandler NarrationAdded;
        public event NarrationDataDeletedEventHandler NarrationRemoved;
        public event EventHandler NarrationCleared;
        public event EventHandler NarrationStateUpdated;

        internal NarrationDatas(SourceLayers sourceLayers)
        {
            _sourceLayers = sourceLayers;
        }

        /// <summary>
        /// PowerPointのノートから作るナレーションの話者
        /// </summary>
        public string PPTTalkerName { get; set; }

        /// <summary>
        /// PowerPointのノートから作ったナレーション（ノートの順）
        /// </summary>
        public List<NarrationData> PPTNarrationDataList
        {
            get { return _pptNarrationDataList; }
        }

        /// <summary>
        /// NarrTemp の下にこのプロジェクト用のランダムなフォルダを作って返す
        /// </summary>
        public string GetNarrationTempFolderPath()
        {
            if (_narrationTempFolderPath == null)
            {
                _narrationTempFolderPath = Path.Combine(Path.GetTempPath(), NARRATION_TEMP_FOLDER_NAME, Path.GetFileNameWithoutExtension(Path.GetRandomFileName()));
            }
            Directory.CreateDirectory(_narrationTempFolderPath);
            return _narrationTempFolderPath;
        }

        /// <summary>
        /// ナレーション一覧（開始時間順の複製）
        /// </summary>
        public List<NarrationData> GetNarrationDataList()
        {
            return _sourceLayers.NarrationLayers.Select(layer => layer.SourceInfo.NarrationData.Clone())
                                .OrderBy(narration => narration.StartTime).ToList();
        }

        public NarrationData GetNarrationData(int narrationId)
        {
            SourceLayerData layer = FindLayer(narrationId);
            return layer == null ? null : layer.SourceInfo.NarrationData.Clone();
        }

        /// <summary>
        /// ナレーションをそのレイヤーのソースとして置く
        /// </summary>
        public void AddNarrationData(NarrationData narrationData)
        {
            SourceLayerData layer = _sourceLayers.SetNarration(narrationData);
            _sourceLayers.SetNarrationSource(layer, narrationData);
            _sourceLayers.NotifySourceChanged(layer);
            NarrationAdded?.Invoke(this, new NarrationUpdatedEventArgs());
            NarrationStateUpdated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// ナレーションをまとめてレイヤーに置く。ソースにするのは SourceLayers.SetSources
        /// </summary>
        public void AddNarrationDataBatch(List<NarrationData> narrationDataList)
        {
            foreach (NarrationData narrationData in narrationDataList)
            {
                _sourceLayers.NotifySourceChanged(_sourceLayers.SetNarration(narrationData));
                NarrationAdded?.Invoke(this, new NarrationUpdatedEventArgs());
            }
            NarrationStateUpdated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// ナレーションを更新する。レイヤーの期間も開始時間と長さに合わせる
        /// </summary>
        public void UpdateNarrationData(NarrationData narrationData)
        {
            SourceLayerData layer = FindLayer(narrationData.NarrationId);
            if (layer == null)
            {
                return;
            }
            _sourceLayers.SetNarrationSource(layer, narrationData);
            _sourceLayers.NotifySourceChanged(layer);
            NarrationStateUpdated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// ナレーションを外す。レイヤーは空で残る
        /// </summary>
        public void RemoveNarrationData(int narrationId)
        {
            SourceLayerData layer = FindLayer(narrationId);
            if (layer == null)
            {
                return;
            }
            _sourceLayers.RemoveNarrationSource(layer);
            NarrationRemoved?.Invoke(this, new NarrationDeletedEventArgs());
            NarrationStateUpdated?.Invoke(this, EventArgs.Empty);
        }

        public void ClearNarrationData()
        {
            foreach (SourceLayerData layer in _sourceLayers.NarrationLayers.ToList())
            {
                _sourceLayers.RemoveNarrationSource(layer);
            }
            NarrationCleared?.Invoke(this, EventArgs.Empty);
            NarrationStateUpdated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 退避したナレーションに戻す（レイヤーがあるもののみ）
        /// </summary>
        public void UndoNarrationDataList(List<NarrationData> narrationDataList)
        {
            foreach (NarrationData narrationData in narrationDataList)
            {
                SourceLayerData layer = FindLayer(narrationData.NarrationId);
                if (layer != null)
                {
                    _sourceLayers.SetNarrationSource(layer, narrationData);
                    _sourceLayers.NotifySourceChanged(layer);
                }
            }
            NarrationStateUpdated?.Invoke(this, EventArgs.Empty);
        }

        private SourceLayerData FindLayer(int narrationId)
        {
            return _sourceLayers.NarrationLayers.FirstOrDefault(layer => layer.LayerId == narrationId);
        }
    }
}
