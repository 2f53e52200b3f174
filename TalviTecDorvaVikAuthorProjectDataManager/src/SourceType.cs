namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// ソースレイヤーが持つソースの種類
    /// </summary>
    public enum SourceType
    {
        /// <summary>
        /// ソースなし
        /// </summary>
        None,

        /// <summary>
        /// 動画・音声ファイル
        /// </summary>
        Media,

        /// <summary>
        /// ナレーション
        /// </summary>
        Narration,

        /// <summary>
        /// 静止画素材
        /// </summary>
        Image
    }
}
