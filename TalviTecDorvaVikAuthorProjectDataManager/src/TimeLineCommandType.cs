namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// タイムラインイベントを起こしたコマンドの操作
    /// <para>ITimeLine.Create(int, int, int) には数値で渡されるため、値は固定</para>
    /// </summary>
    public enum TimeLineCommandType
    {
        /// <summary>
        /// コマンド以外
        /// </summary>
        Other = 0,

        /// <summary>
        /// 実行
        /// </summary>
        Do = 1,

        /// <summary>
        /// やり直し
        /// </summary>
        Redo = 2,

        /// <summary>
        /// 元に戻す
        /// </summary>
        Undo = 4
    }
}
