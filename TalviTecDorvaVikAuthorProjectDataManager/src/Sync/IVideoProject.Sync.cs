namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    public partial interface IVideoProject
    {
        /// <summary>
        /// 同期データ（スライド、ページ、同期コマンド）
        /// </summary>
        ISyncData SyncData { get; }

        /// <summary>
        /// 同期コマンドを追加・更新したときに発生する
        /// </summary>
        event SyncCommandsUpdatedEventHandler SyncCommandStateUpdated;
    }
}
