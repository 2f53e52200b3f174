namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// タイムラインのイベント種別
    /// <para>ITimeLine.Create(int, int, int) には数値で渡されるため、値は固定</para>
    /// </summary>
    public enum TimeLineEventType
    {
        /// <summary>
        /// 選択
        /// </summary>
        Select = 0,

        /// <summary>
        /// 作成
        /// </summary>
        Create = 1,

        /// <summary>
        /// 削除
        /// </summary>
        Delete = 2,

        /// <summary>
        /// 並べ替え完了
        /// </summary>
        Reorder = 3,

        /// <summary>
        /// 上へ移動
        /// </summary>
        ReorderUp = 4,

        /// <summary>
        /// 下へ移動
        /// </summary>
        ReorderDown = 5
    }
}
