using TalviTec.DorvaVik.Server;

namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// コンテンツのメタデータ
    /// </summary>
    public class MetaData : IMetaData
    {
        private MetaDataItem _metaDataItem = new MetaDataItem();

        public event MetaDataItemUpdatedEventHandler MetaDataItemUpdated;

        public MetaDataItem MetaDataItem
        {
            get { return _metaDataItem; }
        }

        public void UpdateMetaDataItem(MetaDataItem item)
        {
            _metaDataItem = item;
            if (MetaDataItemUpdated != null)
            {
                MetaDataItemUpdated(this, new MetaDataItemUpdatedEventArgs());
            }
        }
    }
}
