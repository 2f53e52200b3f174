namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// スライド・ページの種類（スライドは取り込んだファイルの種類、ページは表示する内容の種類）
    /// <para>値の順は LiveRecorder の SlideItem が読むアイコンの順（保存は名前）</para>
    /// </summary>
    public enum SlidePageType
    {
        /// <summary>
        /// PowerPoint（.ppt, .pptx）。ページはスライドごとの画像
        /// </summary>
        PowerPoint,

        /// <summary>
        /// 画像（JPEG, PNG）
        /// </summary>
        JpegImage,

        /// <summary>
        /// 文書（PDF, DocuWorks）。ページは文書のページごとの画像
        /// </summary>
        Document,

        /// <summary>
        /// Webページ
        /// </summary>
        Url,

        /// <summary>
        /// 動画（画面キャプチャの録画も）
        /// </summary>
        Movie
    }

    /// <summary>
    /// 同期コマンドの種類
    /// </summary>
    public enum SyncCommandType
    {
        /// <summary>
        /// 開始
        /// </summary>
        Start,

        /// <summary>
        /// ページ表示
        /// </summary>
        Page,

        /// <summary>
        /// ポインタ表示
        /// </summary>
        Pointer,

        /// <summary>
        /// 終了
        /// </summary>
        End
    }

    /// <summary>
    /// ポインタの色（None はポインタを消す）
    /// </summary>
    public enum PointerColor
    {
        None,
        Blue,
        Red,
        Green
    }
}
