/*
 * Wraps a single sync command in event arguments so a handler can learn which sync command became
 * current; the instance only stores and exposes the reference it was built with.
 */
using System;

using TalviTec.DorvaVik.Author.ProjectDataManager;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// 同期コマンドが変更された場合に発生するイベントで使用するアーギュメントクラス
    /// </summary>
    public class CurrentSyncCommandEventArgs : EventArgs
    {
        #region Private fields
        /// <summary>
        /// 同期コマンド
        /// </summary>
        private ISyncCommand _syncCommand;
        #endregion Private fields

        #region Constructors
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="syncCommand">同期コマンド</param>
        public CurrentSyncCommandEventArgs(ISyncCommand syncCommand)
        {
            // No null check, so a handler may receive null through CurrentSyncCommand.
            _syncCommand = syncCommand;
        }
        #endregion Constructors

        #region "Public properties"
        /// <summary>
        /// 同期コマンドを取得する
        /// </summary>
        public ISyncCommand CurrentSyncCommand
        {
            get { return _syncCommand; }
        }
        #endregion "Public properties"
    }
}
