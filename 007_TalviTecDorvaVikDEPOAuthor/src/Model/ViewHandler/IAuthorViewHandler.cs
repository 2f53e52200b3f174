using System;
using System.Collections.Generic;
using System.Windows.Controls;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.ProjectManager;
namespace TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler
{
    /// <summary>
    /// アプリケーションビュー状態enum値リスト
    /// </summary>
    public enum ApplicationMode
    {
        /// <summary>
        /// 収録モードを外部に知らせるためのトークン
        /// </summary>
        Record,

        /// <summary>
        ///　編集モードを外部に知らせるためのトークン
        /// </summary>
        Edit,

        /// <summary>
        /// プレビュー画面モードを外部に知らせるためのトークン
        /// </summary>
        Preview
    }

    /// <summary>
    /// ビューハンドラのインターフェース
    /// </summary>
    public interface IAuthorViewHandler : IDisposable
    {
        /// <summary>
        /// アプリケーションの現在のビュータイプ
        /// </summary>
        ApplicationMode AppMode { get; set; }

        /// <summary>
        /// アプリケーションの現在のページ
        /// </summary>
        ISyncPage CurrentPage { get; set; }

        /// <summary>
        /// The capture currently targeted by the application, alongside CurrentPage.
        /// </summary>
        CaptureInfo CurrentCapture { get; set; }

        /// <summary>
        /// メインビューを返す
        /// </summary>
        /// <returns>メインアプリケーションビュー</returns>
        IAuthorWindow GetMainView();

        /// <summary>
        /// メインビューのリストを返す
        /// </summary>
        /// <returns>メインビューのリスト</returns>
        List<IAuthorWindow> GetMainViewList();

        /// <summary>
        /// プレーヤーを返す
        /// </summary>
        /// <returns>プレーヤー</returns>
        IAuthorWindow GetPlayer();

        /// <summary>
        /// タイムラインパネル
        /// </summary>
        /// <returns>タイムラインパネル</returns>
        IAuthorWindow GetTimeLinePanel();
        /// <summary>
        /// 指定のビューモードに移行できるか返す
        /// </summary>
        /// <param name="mode">変更先のビューモード</param>
        /// <returns>true:変更可能、false:変更不可能</returns>
        bool CanSet(ApplicationMode mode);

        /// <summary>
        /// 影響を受けている部分の表示を選択された状態にする
        /// </summary>
        void SetSelectedItem(Object selectedItem);

        /// <summary>
        /// ステータスをセットする
        /// </summary>
        /// <param name="status">ステータスに登録するオブジェクト</param>
        void SetStatus(string status);

        /// <summary>
        /// 現在の選択されているオブジェクトを返す
        /// </summary>
        /// <returns>選択されているオブジェクト</returns>
        Object GetSelectedItem();

        /// <summary>
        /// 現在のステータスを返す
        /// </summary>
        /// <returns>現在のステータスに登録されているオブジェクト</returns>
        Object GetStatus();

        /// <summary>
        /// ウインドウサイズが変更された時に呼ばれるメソッド
        /// </summary>
        void Resize();
    }
}
