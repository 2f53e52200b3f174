using TalviTec.DorvaVik.Server;

namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// コンテンツのメタデータ
    /// </summary>
    public interface IMetaData
    {
        /// <summary>
        /// メタデータ項目
        /// </summary>
        MetaDataItem MetaDataItem { get; }

        /// <summary>
        /// メタデータ項目を更新する
        /// </summary>
        void UpdateMetaDataItem(MetaDataItem item);

        /// <summary>
        /// メタデータ項目が更新されたときに発生する
        /// </summary>
        event MetaDataItemUpdatedEventHandler MetaDataItemUpdated;
    }
}
