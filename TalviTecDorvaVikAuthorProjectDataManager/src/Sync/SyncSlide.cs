namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// 同期スライド（取り込むファイル・URL とそのページ）
    /// </summary>
    public interface ISyncSlide
    {
        /// <summary>
        /// スライドID（取り込み前は 0）
        /// </summary>
        int SlideId { get; }

        /// <summary>
        /// スライドの種類
        /// </summary>
        SlidePageType SlideType { get; }

        /// <summary>
        /// タイトル
        /// </summary>
        string Title { get; }

        /// <summary>
        /// 取り込むファイルのパス、または Webページの URL（取り込み後はファイル名）
        /// </summary>
        string Url { get; }

        /// <summary>
        /// スライドのファイルを置くフォルダ
        /// </summary>
        string FolderPath { get; }

        /// <summary>
        /// ダウンロードを許可するか
        /// </summary>
        bool CanDownload { get; }

        /// <summary>
        /// ページ数
        /// </summary>
        int PageCount { get; }

        /// <summary>
        /// ページ
        /// </summary>
        ISyncPage[] Pages { get; }
    }

    /// <summary>
    /// 同期スライド
    /// </summary>
    public class SyncSlide : ISyncSlide
    {
        public SyncSlide(SlidePageType slideType, string title, string url)
        {
            SlideType = slideType;
            Title = title;
            Url = url;
            Pages = new ISyncPage[0];
        }

        public int SlideId { get; internal set; }

        public SlidePageType SlideType { get; private set; }

        public string Title { get; private set; }

        public string Url { get; internal set; }

        public string FolderPath { get; internal set; }

        public bool CanDownload { get; internal set; }

        public int PageCount
        {
            get { return Pages.Length; }
        }

        public ISyncPage[] Pages { get; internal set; }
    }
}
