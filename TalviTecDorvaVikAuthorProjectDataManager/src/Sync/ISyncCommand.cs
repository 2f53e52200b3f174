namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// 同期コマンド（再生位置でページ・ポインタを切り替える）
    /// </summary>
    public interface ISyncCommand
    {
        /// <summary>
        /// コマンドID
        /// </summary>
        int CommandId { get; }

        /// <summary>
        /// コマンドの種類
        /// </summary>
        SyncCommandType Type { get; }

        /// <summary>
        /// 再生位置（ミリ秒）
        /// </summary>
        long Position { get; }

        /// <summary>
        /// 表示するページのID
        /// </summary>
        int ReferencePageId { get; }

        /// <summary>
        /// 表示するページがあるか（スライドを削除するとページのないコマンドは無効になる）
        /// </summary>
        bool IsValid { get; }
    }

    /// <summary>
    /// ページ表示コマンド
    /// </summary>
    public interface IPageCommand : ISyncCommand
    {
    }

    /// <summary>
    /// ポインタ表示コマンド
    /// </summary>
    public interface IPointerCommand : ISyncCommand
    {
        /// <summary>
        /// 横位置（ページ幅に対する比率）
        /// </summary>
        float X { get; }

        /// <summary>
        /// 縦位置（ページ高さに対する比率）
        /// </summary>
        float Y { get; }

        /// <summary>
        /// ポインタの色
        /// </summary>
        PointerColor Color { get; }

        /// <summary>
        /// ポインタを表示するページのページ表示コマンドID
        /// </summary>
        int ReferenceCommandId { get; }
    }
}
