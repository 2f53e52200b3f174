/*
 * Carries the size of an undo or redo stack to listeners; the command processor builds one after
 * each push, pop or clear, with the count taken after the change, and 0 for a clear.
 */
using System;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// ユーザーインターフェースコマンドプロセッサが
    /// コマンドスタックに変更を加えた際に
    /// 発生するイベントで使用するアーギュメントクラス
    /// </summary>
    public class CommandStackEventArgs : EventArgs
    {
        #region Private fields
        /// <summary>
        /// スタック数
        /// </summary>
        private int _stackCount;
        #endregion

        #region Constructors
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="stackCount">スタック数</param>
        public CommandStackEventArgs(int stackCount)
        {
            // Stored as given with no range check; the processor only ever passes a list count or
            // 0.
            _stackCount = stackCount;
        }
        #endregion "Constructors"

        #region "Public properties"
        /// <summary>
        /// スタック数を取得する
        /// </summary>
        public int StackCount
        {
            get { return _stackCount; }
        }
        #endregion "Public properties"
    }
}
