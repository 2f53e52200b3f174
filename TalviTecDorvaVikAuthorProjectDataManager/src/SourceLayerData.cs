using System.Collections.Generic;
using System.Linq;

namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// ソースレイヤー（タイムラインの1段）
    /// </summary>
    public class SourceLayerData
    {
        private SourceInfo _sourceInfo = new SourceInfo();

        public int LayerId { get; set; }

        /// <summary>
        /// ソースの種類
        /// </summary>
        public SourceType SourceType { get; internal set; }

        /// <summary>
        /// 再生対象期間とソース
        /// </summary>
        public SourceInfo SourceInfo
        {
            get { return _sourceInfo; }
        }

        /// <summary>
        /// 再生対象期間を1つ以上持つか
        /// </summary>
        public bool HasSource
        {
            get { return _sourceInfo.ValidateTimeInfoList.Count > 0; }
        }

        public bool HasAudio { get; internal set; }

        public bool HasVideo { get; internal set; }

        /// <summary>
        /// 音声を出力するか
        /// </summary>
        public bool IsOutputAudio { get; internal set; }

        /// <summary>
        /// 映像を出力するか
        /// </summary>
        public bool IsOutputVideo { get; internal set; }

        /// <summary>
        /// 持っているソースを外し、空のレイヤーに戻す
        /// </summary>
        internal void ClearSource()
        {
            SourceType = SourceType.None;
            HasAudio = false;
            HasVideo = false;
            IsOutputAudio = false;
            IsOutputVideo = false;
            _sourceInfo = new SourceInfo();
        }

        internal SourceLayerData Clone()
        {
            SourceLayerData layer = (SourceLayerData)MemberwiseClone();
            layer._sourceInfo = _sourceInfo.Clone();
            return layer;
        }
    }

    /// <summary>
    /// レイヤーのソースと再生対象期間
    /// </summary>
    public class SourceInfo
    {
        private List<ValidateTimeInfo> _validateTimeInfoList = new List<ValidateTimeInfo>();

        /// <summary>
        /// 再生対象期間（再生順）
        /// </summary>
        public List<ValidateTimeInfo> ValidateTimeInfoList
        {
            get { return _validateTimeInfoList; }
        }

        /// <summary>
        /// 動画・音声ソース（ソースのないレイヤーとナレーションのレイヤーは空の SourceData）
        /// </summary>
        public SourceData SourceData { get; internal set; } = new SourceData();

        /// <summary>
        /// ナレーション（ナレーション以外のレイヤーは null）
        /// </summary>
        public NarrationData NarrationData { get; internal set; }

        public ValidateTimeInfo GetValidateTimeInfo(int infoId)
        {
            return _validateTimeInfoList.FirstOrDefault(info => info.InfoId == infoId);
        }

        /// <summary>
        /// 最大の期間ID（期間がなければ 0）
        /// </summary>
        public int GetMaxInfoId()
        {
            return _validateTimeInfoList.Count == 0 ? 0 : _validateTimeInfoList.Max(info => info.InfoId);
        }

        internal SourceInfo Clone()
        {
            SourceInfo info = (SourceInfo)MemberwiseClone();
            info._validateTimeInfoList = _validateTimeInfoList.Select(i => i.Clone()).ToList();
            info.SourceData = SourceData.Clone();
            info.NarrationData = NarrationData == null ? null : NarrationData.Clone();
            return info;
        }
    }
}
