using System;

namespace TalviTec.DorvaVik.DEPOAuthor.Model
{
    using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
     
    #region インターフェースIAuthorWindow定義
    /// <summary>
    /// 制作ツールのUIコントロールインターフェース
    /// </summary>
    public interface IAuthorWindow : IDisposable
    {
        /// <summary>
        /// 選択項目を指定する
        /// </summary>
        /// <param name="selectedItem">対象項目</param>
        void SetSelectedItem(Object selectedItem);

        /// <summary>
        /// アプリケーションモードをセット
        /// </summary>
        /// <param name="mode">アプリケーションモード</param>
        void SetApplicationMode(ApplicationMode mode);

        /// <summary>
        /// このアプリのステータス表示をする
        /// </summary>
        /// <param name="status">ステータス文字</param>
        void SetStatus(string status);
    }
    #endregion
}
