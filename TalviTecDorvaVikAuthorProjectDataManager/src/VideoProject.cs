namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// ビデオプロジェクト
    /// <para>保存と読み込みは VideoProject.Save.cs</para>
    /// </summary>
    public partial class VideoProject : IVideoProject
    {
        private readonly MetaData _metaData = new MetaData();
        private readonly SourceLayers _sourceLayers;
        private readonly NarrationDatas _narrationDatas;
        private readonly CaptionDataTable _captionDataTable;
        private readonly TimeIndexTable _timeIndexTable;
        private VideoInfo _sourceVideo;
        private bool _limitsImageDeliveryType;
        private bool _isDafCreatable;

        public event IsDafCreatablePropertyChangedEventHandler IsDafCreatablePropertyChanged;
        public event LimitsImageDeliveryTypeChangedEventHandler LimitsImageDeliveryTypeChanged;
        public event SourceLayersUpdatedEventHandler SourceLayerStateUpdated;
        public event CaptionDataStateUpdatedEventHandler CaptionStateUpdated;
        public event TimeIndexesUpdatedEventHandler TimeIndexStateUpdated;

        public VideoProject()
        {
            _sourceLayers = new SourceLayers(OnSourceLayerStateUpdated);
            _narrationDatas = new NarrationDatas(_sourceLayers);
            _captionDataTable = new CaptionDataTable(() => CaptionStateUpdated?.Invoke(this, new CaptionDatasUpdatedEventArgs()));
            _timeIndexTable = new TimeIndexTable(() => TimeIndexStateUpdated?.Invoke(this, new TimeIndexesUpdatedEventArgs()));
        }

        public VideoProjectMode Mode { get; set; }

        public IMetaData MetaData
        {
            get { return _metaData; }
        }

        public SourceLayers SourceLayers
        {
            get { return _sourceLayers; }
        }

        public NarrationDatas NarrationDatas
        {
            get { return _narrationDatas; }
        }

        public CaptionDataTable CaptionDataTable
        {
            get { return _captionDataTable; }
        }

        public TimeIndexTable TimeIndexTable
        {
            get { return _timeIndexTable; }
        }

        public VideoInfo SourceVideo
        {
            get { return _sourceVideo; }
        }

        public void SetSourceVideo(VideoInfo videoInfo)
        {
            _sourceVideo = videoInfo;
            UpdateIsDafCreatable();
        }

        /// <summary>
        /// ソースビデオかソースを持つレイヤーがあれば、DAFを作成できる
        /// </summary>
        public bool IsDafCreatable
        {
            get { return _isDafCreatable; }
        }

        public bool LimitsImageDeliveryType
        {
            get { return _limitsImageDeliveryType; }
            set
            {
                _limitsImageDeliveryType = value;
                LimitsImageDeliveryTypeChanged?.Invoke(this, new LimitsImageDeliveryTypeChangedEventArgs());
            }
        }

        private void OnSourceLayerStateUpdated()
        {
            SourceLayerStateUpdated?.Invoke(this, new SourceLayersUpdatedEventArgs());
            UpdateIsDafCreatable();
        }

        private void UpdateIsDafCreatable()
        {
            bool isDafCreatable = _sourceVideo != null || _sourceLayers.HasSource;
            if (isDafCreatable != _isDafCreatable)
            {
                _isDafCreatable = isDafCreatable;
                IsDafCreatablePropertyChanged?.Invoke(this, new IsDafCreatablePropertyChangedEventArgs(isDafCreatable));
            }
        }
    }
}
