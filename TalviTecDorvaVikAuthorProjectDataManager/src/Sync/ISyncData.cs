using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// 同期データ（スライド、ページ、同期コマンド）
    /// </summary>
    public interface ISyncData
    {
        #region スライド・ページ

        /// <summary>
        /// スライド（取り込み順）
        /// </summary>
        ISyncSlide[] Slides { get; }

        /// <summary>
        /// ページ（取り込み順）
        /// </summary>
        ISyncPage[] Pages { get; }

        /// <summary>
        /// スライドを取得する（ないときは null）
        /// </summary>
        ISyncSlide GetSyncSlide(int slideId);

        /// <summary>
        /// ページを取得する（ないときは null）
        /// </summary>
        ISyncPage GetSyncPage(int pageId);

        /// <summary>
        /// 表示順に並べたページを取得する
        /// </summary>
        ISyncPage[] GetPagesSortedByOrder();

        /// <summary>
        /// スライドを非同期に取り込む。スライドごとに ImportSlideProgressChanged、最後に ImportSlideCompleted が発生する
        /// </summary>
        void ImportSlideAsync(ISyncSlide[] slides);

        /// <summary>
        /// スライドを非同期に取り込む（ページのタイトルを指定する）
        /// </summary>
        void ImportSlideAsync(ISyncSlide[] slides, string pageTitle);

        /// <summary>
        /// スライドとそのページを削除する。削除したページを表示するコマンドは無効になる
        /// </summary>
        void DeleteSlide(int slideId);

        /// <summary>
        /// スライドのダウンロード可否を設定する
        /// </summary>
        void SetSlideCanDownload(int slideId, bool canDownload);

        /// <summary>
        /// すべてのスライドのダウンロード可否を設定する
        /// </summary>
        void SetAllSlideCanDownload(bool canDownload);

        /// <summary>
        /// ページの表示順を変える（表示順 srcPageOrder のページを destPageOrder へ移す）
        /// </summary>
        void UpdatePageOrder(int srcPageOrder, int destPageOrder);

        /// <summary>
        /// ページのタイトル・キーワード・ノート（Webページは URL も）を更新する
        /// </summary>
        void UpdateSyncPage(ISyncPage page);

        event ImportSlideProgressChangedEventHandler ImportSlideProgressChanged;

        event AsyncCompletedEventHandler ImportSlideCompleted;

        event EventHandler SlideDeleted;

        event SyncSlideUpdatedEventHandler SyncSlideUpdated;

        event SyncPageUpdatedEventHandler SyncPageUpdated;

        event SyncPagesUpdatedEventHandler PageOrderUpdated;

        #endregion

        #region 同期コマンド

        /// <summary>
        /// 同期コマンド（再生位置順）
        /// </summary>
        ISyncCommand[] Commands { get; }

        /// <summary>
        /// 同期コマンドの数
        /// </summary>
        int CommandCount { get; }

        /// <summary>
        /// 同期コマンドの複製を取得する（元に戻す用）
        /// </summary>
        ISyncCommand[] GetSyncCommands();

        /// <summary>
        /// 同期コマンドを取得する（ないときは null）
        /// </summary>
        ISyncCommand GetSyncCommand(int commandId);

        /// <summary>
        /// 同期コマンドを追加する（新しいコマンドIDを付ける）
        /// </summary>
        /// <exception cref="TalviTec.DorvaVik.Framework.MdOperationForbiddenException">ポインタのページが、その位置で表示しているページでない</exception>
        void AddSyncCommand(ISyncCommand command);

        /// <summary>
        /// ナレーションに合わせた同期コマンドをまとめて追加する
        /// </summary>
        void AddSyncCommandForNarration(List<ISyncCommand> commands);

        /// <summary>
        /// 同じコマンドIDの同期コマンドを置き換える
        /// </summary>
        void UpdateSyncCommand(ISyncCommand command);

        /// <summary>
        /// すべての同期コマンドを置き換える
        /// </summary>
        void UpdateSyncCommands(bool isRaiseEvent, ISyncCommand[] commands);

        /// <summary>
        /// 同期コマンドを削除する（ページ表示コマンドはそのページのポインタも削除する）
        /// </summary>
        void RemoveSyncCommand(bool isRaiseEvent, int commandId);

        /// <summary>
        /// すべての同期コマンドを削除する
        /// </summary>
        void ClearSyncCommand();

        /// <summary>
        /// startMilliSecond 以降の同期コマンドの位置を milliSecond ずらす（0 より前にはしない）
        /// </summary>
        void OffsetSyncCommand(long milliSecond, long startMilliSecond);

        /// <summary>
        /// 区間 [fromTime, toTime] を詰めた後の位置に同期コマンドを移す
        /// </summary>
        void CutCommandPositionAdjust(long fromTime, long toTime);

        /// <summary>
        /// 色のあるポインタ表示コマンドなら、ポインタを消すコマンドを置ける
        /// </summary>
        bool CanSetNonePointerCommand(int commandId);

        /// <summary>
        /// 同期コマンドをスクリプトファイルに書き出す
        /// </summary>
        void ExportSyncCommandScript(string filePath);

        /// <summary>
        /// スクリプトファイルの同期コマンドで置き換える。SyncCommandScriptImported に行の件数が渡る
        /// </summary>
        void ImportSyncCommandScript(string filePath);

        event SyncCommandUpdatedEventHandler SyncCommandRemoved;

        event EventHandler SyncCommandCleared;

        event EventHandler SyncCommandOffset;

        event ScriptImportedEventHandler SyncCommandScriptImported;

        #endregion
    }
}
