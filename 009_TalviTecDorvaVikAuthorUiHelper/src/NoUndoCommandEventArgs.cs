/*
 * Event arguments the command processor raises when a NoUndo command is submitted without forcing;
 * they hand the command back so the receiver can decide whether to run it, for example by passing
 * it to Do with isForced set to true.
 */
using System;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// ユーザーインターフェースコマンドプロセッサが
    /// 修復不能な変更を加えた際に
    /// 発生するイベントで使用するアーギュメントクラス
    /// </summary>
    public class NoUndoCommandEventArgs : EventArgs
    {
        #region Private fields
        /// <summary>
        /// ユーザーインターフェースコマンド
        /// </summary>
        private IUiCommand _uiCommand;
        #endregion

        #region Constructors
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="command">ユーザーインターフェースコマンド</param>
        public NoUndoCommandEventArgs(IUiCommand command)
        {
            _uiCommand = command;
        }
        #endregion "Constructors"

        #region "Public properties"
        /// <summary>
        /// ユーザーインターフェースコマンドを取得する
        /// </summary>
        public IUiCommand UiCommand
        {
            // This is the same reference that was passed to the processor's Do.
            get { return _uiCommand; }
        }
        #endregion "Public properties"
    }
}
