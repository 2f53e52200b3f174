using System;

namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// DAF作成可否の変更イベント
    /// </summary>
    public delegate void IsDafCreatablePropertyChangedEventHandler(object sender, IsDafCreatablePropertyChangedEventArgs e);

    /// <summary>
    /// DAF作成可否の変更イベント引数
    /// </summary>
    public class IsDafCreatablePropertyChangedEventArgs : EventArgs
    {
        public IsDafCreatablePropertyChangedEventArgs(bool isDafCreatable)
        {
            IsDafCreatable = isDafCreatable;
        }

        /// <summary>
        /// 変更後のDAF作成可否
        /// </summary>
        public bool IsDafCreatable { get; private set; }
    }

    /// <summary>
    /// 画像配信制限の変更イベント
    /// </summary>
    public delegate void LimitsImageDeliveryTypeChangedEventHandler(object sender, LimitsImageDeliveryTypeChangedEventArgs e);

    /// <summary>
    /// 画像配信制限の変更イベント引数
    /// </summary>
    public class LimitsImageDeliveryTypeChangedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// メタデータ更新イベント
    /// </summary>
    public delegate void MetaDataItemUpdatedEventHandler(object sender, MetaDataItemUpdatedEventArgs e);

    /// <summary>
    /// メタデータ更新イベント引数
    /// </summary>
    public class MetaDataItemUpdatedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// ソースレイヤー単位の更新イベント
    /// </summary>
    public delegate void SourceLayerUpdatedEventHandler(object sender, SourceLayerUpdatedEventArgs e);

    /// <summary>
    /// ソースレイヤー単位の更新イベント引数
    /// </summary>
    public class SourceLayerUpdatedEventArgs : EventArgs
    {
        public SourceLayerUpdatedEventArgs(SourceLayerData sourceLayer, ValidateTimeInfo info)
        {
            SourceLayer = sourceLayer;
            Info = info;
            InfoId = info == null ? 0 : info.InfoId;
        }

        /// <summary>
        /// 更新されたレイヤー（複製）
        /// </summary>
        public SourceLayerData SourceLayer { get; private set; }

        /// <summary>
        /// 対象の再生対象期間（分割では分割元、削除では削除したもの）
        /// </summary>
        public ValidateTimeInfo Info { get; private set; }

        /// <summary>
        /// 対象の再生対象期間ID
        /// </summary>
        public int InfoId { get; private set; }
    }

    /// <summary>
    /// ソースレイヤー全体の状態更新イベント
    /// </summary>
    public delegate void SourceLayersUpdatedEventHandler(object sender, SourceLayersUpdatedEventArgs e);

    /// <summary>
    /// ソースレイヤー全体の状態更新イベント引数
    /// </summary>
    public class SourceLayersUpdatedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// ナレーション追加イベント
    /// </summary>
    public delegate void NarrationDataUpdatedEventHandler(object sender, NarrationUpdatedEventArgs e);

    /// <summary>
    /// ナレーション追加イベント引数
    /// </summary>
    public class NarrationUpdatedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// ナレーション削除イベント
    /// </summary>
    public delegate void NarrationDataDeletedEventHandler(object sender, NarrationDeletedEventArgs e);

    /// <summary>
    /// ナレーション削除イベント引数
    /// </summary>
    public class NarrationDeletedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// キャプション全体の状態更新イベント
    /// </summary>
    public delegate void CaptionDataStateUpdatedEventHandler(object sender, CaptionDatasUpdatedEventArgs e);

    /// <summary>
    /// キャプション全体の状態更新イベント引数
    /// </summary>
    public class CaptionDatasUpdatedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// キャプション削除イベント
    /// </summary>
    public delegate void CaptionDataDeletedEventHandler(object sender, CaptionDataDeletedEventArgs e);

    /// <summary>
    /// キャプション削除イベント引数
    /// </summary>
    public class CaptionDataDeletedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// タイムインデックス削除イベント
    /// </summary>
    public delegate void TimeIndexUpdatedEventHandler(object sender, TimeIndexUpdatedEventArgs e);

    /// <summary>
    /// タイムインデックス削除イベント引数
    /// </summary>
    public class TimeIndexUpdatedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// タイムインデックス全体の状態更新イベント
    /// </summary>
    public delegate void TimeIndexesUpdatedEventHandler(object sender, TimeIndexesUpdatedEventArgs e);

    /// <summary>
    /// タイムインデックス全体の状態更新イベント引数
    /// </summary>
    public class TimeIndexesUpdatedEventArgs : EventArgs
    {
    }
}
