using System;

namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// 同期ページ（スライドの1ページ）
    /// </summary>
    public interface ISyncPage : ICloneable
    {
        /// <summary>
        /// ページID
        /// </summary>
        int PageId { get; }

        /// <summary>
        /// ページの種類
        /// </summary>
        SlidePageType PageType { get; }

        /// <summary>
        /// ページが属するスライドのID
        /// </summary>
        int ParentSlideId { get; }

        /// <summary>
        /// 全ページ中の表示順（1から）
        /// </summary>
        int PageOrder { get; }

        /// <summary>
        /// タイトル
        /// </summary>
        string Title { get; }

        /// <summary>
        /// キーワード
        /// </summary>
        string Text { get; }

        /// <summary>
        /// ノート（PowerPoint のノート、コメント）
        /// </summary>
        string Note { get; }

        /// <summary>
        /// Webページの URL（Webページ以外は null）
        /// </summary>
        string Url { get; }

        /// <summary>
        /// アニメーションの子ページなら 1、スライドの最初のページは 0
        /// </summary>
        int AnimationCount { get; }
    }

    /// <summary>
    /// 画像を表示するページ
    /// </summary>
    public interface IImgPage : ISyncPage
    {
        /// <summary>
        /// 表示用の画像ファイルの絶対パス
        /// </summary>
        string LargeThumbnailPath { get; }

        /// <summary>
        /// サムネイル画像ファイルの絶対パス
        /// </summary>
        string SmallThumbnailPath { get; }
    }
}
