using System;
using System.Collections.Generic;

namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// スライド取り込みの進捗イベント（スライド1つごと）
    /// </summary>
    public delegate void ImportSlideProgressChangedEventHandler(object sender, ImportSlideProgressChangedEventArgs e);

    /// <summary>
    /// スライド取り込みの進捗イベント引数
    /// </summary>
    public class ImportSlideProgressChangedEventArgs : EventArgs
    {
        public ImportSlideProgressChangedEventArgs(ISyncSlide slide, Exception exception)
        {
            Slide = slide;
            Exception = exception;
        }

        /// <summary>
        /// 取り込んだスライド（指定されたもの）
        /// </summary>
        public ISyncSlide Slide { get; private set; }

        /// <summary>
        /// 取り込みに失敗したときの例外（成功は null）
        /// </summary>
        public Exception Exception { get; private set; }
    }

    /// <summary>
    /// 同期コマンドの状態更新イベント
    /// </summary>
    public delegate void SyncCommandsUpdatedEventHandler(object sender, SyncCommandsUpdatedEventArgs e);

    /// <summary>
    /// 同期コマンドの状態更新イベント引数
    /// </summary>
    public class SyncCommandsUpdatedEventArgs : EventArgs
    {
        public SyncCommandsUpdatedEventArgs(IEnumerable<ISyncCommand> syncCommands)
        {
            SyncCommands = syncCommands;
        }

        /// <summary>
        /// 追加・更新された同期コマンド
        /// </summary>
        public IEnumerable<ISyncCommand> SyncCommands { get; private set; }
    }

    /// <summary>
    /// 同期コマンド削除イベント
    /// </summary>
    public delegate void SyncCommandUpdatedEventHandler(object sender, SyncCommandUpdatedEventArgs e);

    /// <summary>
    /// 同期コマンド削除イベント引数
    /// </summary>
    public class SyncCommandUpdatedEventArgs : EventArgs
    {
        public SyncCommandUpdatedEventArgs(ISyncCommand syncCommand)
        {
            SyncCommand = syncCommand;
        }

        /// <summary>
        /// 削除された同期コマンド
        /// </summary>
        public ISyncCommand SyncCommand { get; private set; }
    }

    /// <summary>
    /// 同期コマンドスクリプト読み込みイベント
    /// </summary>
    public delegate void ScriptImportedEventHandler(object sender, ScriptImportedEventArgs e);

    /// <summary>
    /// 同期コマンドスクリプト読み込みイベント引数（行の件数）
    /// </summary>
    public class ScriptImportedEventArgs : EventArgs
    {
        public ScriptImportedEventArgs(int casesOfValid, int casesOfInvalidPageId, int casesOfInvalidScriptFormat)
        {
            CasesOfValid = casesOfValid;
            CasesOfInvalidPageId = casesOfInvalidPageId;
            CasesOfInvalidScriptFormat = casesOfInvalidScriptFormat;
        }

        /// <summary>
        /// 読み込んだコマンドの件数
        /// </summary>
        public int CasesOfValid { get; private set; }

        /// <summary>
        /// ページIDがないため読み込めなかった行の件数
        /// </summary>
        public int CasesOfInvalidPageId { get; private set; }

        /// <summary>
        /// 書式が正しくないため読み込めなかった行の件数
        /// </summary>
        public int CasesOfInvalidScriptFormat { get; private set; }
    }

    /// <summary>
    /// 同期ページ更新イベント
    /// </summary>
    public delegate void SyncPageUpdatedEventHandler(object sender, SyncPageUpdatedEventArgs e);

    /// <summary>
    /// 同期ページ更新イベント引数
    /// </summary>
    public class SyncPageUpdatedEventArgs : EventArgs
    {
        public SyncPageUpdatedEventArgs(ISyncPage syncPage)
        {
            SyncPage = syncPage;
        }

        /// <summary>
        /// 更新されたページ
        /// </summary>
        public ISyncPage SyncPage { get; private set; }
    }

    /// <summary>
    /// ページ順更新イベント
    /// </summary>
    public delegate void SyncPagesUpdatedEventHandler(object sender, SyncPagesUpdatedEventArgs e);

    /// <summary>
    /// ページ順更新イベント引数
    /// </summary>
    public class SyncPagesUpdatedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// 同期スライド更新イベント
    /// </summary>
    public delegate void SyncSlideUpdatedEventHandler(object sender, SyncSlideUpdatedEventArgs e);

    /// <summary>
    /// 同期スライド更新イベント引数
    /// </summary>
    public class SyncSlideUpdatedEventArgs : EventArgs
    {
        public SyncSlideUpdatedEventArgs(ISyncSlide syncSlide)
        {
            SyncSlide = syncSlide;
        }

        /// <summary>
        /// 更新されたスライド
        /// </summary>
        public ISyncSlide SyncSlide { get; private set; }
    }
}
