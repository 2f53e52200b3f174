using System;

namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// 同期ページの共通部分
    /// </summary>
    public abstract class SyncPage : ISyncPage
    {
        protected SyncPage(int pageId, string title, string text, string note)
        {
            PageId = pageId;
            Title = title;
            Text = text;
            Note = note;
        }

        public int PageId { get; internal set; }

        public abstract SlidePageType PageType { get; }

        public int ParentSlideId { get; internal set; }

        public int PageOrder { get; internal set; }

        public string Title { get; internal set; }

        public string Text { get; internal set; }

        public string Note { get; internal set; }

        public string Url { get; internal set; }

        public int AnimationCount { get; internal set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// 画像ページ
    /// </summary>
    public class ImgPage : SyncPage, IImgPage
    {
        public ImgPage(int pageId, string title, string keyword, string comment)
            : base(pageId, title, keyword, comment)
        {
        }

        public override SlidePageType PageType
        {
            get { return SlidePageType.JpegImage; }
        }

        public string LargeThumbnailPath { get; internal set; }

        public string SmallThumbnailPath { get; internal set; }
    }

    /// <summary>
    /// PowerPoint のスライドのページ
    /// </summary>
    public class PptPage : ImgPage
    {
        public PptPage(int pageId, string title, string keyword, string comment)
            : base(pageId, title, keyword, comment)
        {
        }

        public override SlidePageType PageType
        {
            get { return SlidePageType.PowerPoint; }
        }
    }

    /// <summary>
    /// 文書（PDF, DocuWorks）のページ
    /// </summary>
    public class XdwPage : ImgPage
    {
        public XdwPage(int pageId, string title, string keyword, string comment)
            : base(pageId, title, keyword, comment)
        {
        }

        public override SlidePageType PageType
        {
            get { return SlidePageType.Document; }
        }
    }

    /// <summary>
    /// 動画のページ（動画ファイルはスライドのフォルダにある。画像は動画の最初のフレーム）
    /// </summary>
    public class WmvPage : ImgPage
    {
        public WmvPage(int pageId, string title, string keyword, string comment)
            : base(pageId, title, keyword, comment)
        {
        }

        public override SlidePageType PageType
        {
            get { return SlidePageType.Movie; }
        }
    }

    /// <summary>
    /// Webページのページ
    /// </summary>
    public class UrlPage : SyncPage
    {
        public UrlPage(int pageId, string title, string keyword, string comment, string url)
            : base(pageId, title, keyword, comment)
        {
            Url = url;
        }

        public override SlidePageType PageType
        {
            get { return SlidePageType.Url; }
        }
    }
}
