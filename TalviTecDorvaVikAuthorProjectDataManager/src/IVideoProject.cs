namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// ビデオプロジェクト（ソースレイヤー、ナレーション、キャプション、タイムインデックス）
    /// <para>同期データ・静止画キャプチャデータは別ファイルで追加する</para>
    /// </summary>
    public partial interface IVideoProject : IMetaDataProject
    {
        /// <summary>
        /// プロジェクトの種類
        /// </summary>
        VideoProjectMode Mode { get; set; }

        /// <summary>
        /// ソースビデオ（未設定は null）
        /// </summary>
        VideoInfo SourceVideo { get; }

        /// <summary>
        /// ソースビデオを設定する
        /// </summary>
        void SetSourceVideo(VideoInfo videoInfo);

        /// <summary>
        /// 画像配信を制限するか
        /// </summary>
        bool LimitsImageDeliveryType { get; set; }

        event LimitsImageDeliveryTypeChangedEventHandler LimitsImageDeliveryTypeChanged;

        /// <summary>
        /// ソースレイヤー
        /// </summary>
        SourceLayers SourceLayers { get; }

        /// <summary>
        /// ナレーション
        /// </summary>
        NarrationDatas NarrationDatas { get; }

        /// <summary>
        /// キャプション
        /// </summary>
        CaptionDataTable CaptionDataTable { get; }

        /// <summary>
        /// タイムインデックス
        /// </summary>
        TimeIndexTable TimeIndexTable { get; }

        /// <summary>
        /// ソースレイヤーが変わったときに発生する
        /// </summary>
        event SourceLayersUpdatedEventHandler SourceLayerStateUpdated;

        /// <summary>
        /// キャプションが変わったときに発生する
        /// </summary>
        event CaptionDataStateUpdatedEventHandler CaptionStateUpdated;

        /// <summary>
        /// タイムインデックスが変わったときに発生する
        /// </summary>
        event TimeIndexesUpdatedEventHandler TimeIndexStateUpdated;
    }
}
