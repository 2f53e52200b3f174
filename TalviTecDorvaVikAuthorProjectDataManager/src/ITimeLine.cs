namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// UIコマンドから操作されるタイムライン
    /// </summary>
    public interface ITimeLine
    {
        /// <summary>
        /// レイヤーデータからタイムラインを作成する
        /// </summary>
        void Create(SourceLayerData sourceLayerData, bool isRaiseEvent);

        /// <summary>
        /// 既存タイムラインを作成する（eventType: TimeLineEventType、commandType: TimeLineCommandType の値）
        /// </summary>
        void Create(int eventType, int commandType, int insertIndex);

        void Up();

        void Down();

        void Delete();
    }
}
