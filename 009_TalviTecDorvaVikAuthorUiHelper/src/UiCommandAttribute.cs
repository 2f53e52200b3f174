/*
 * Attribute that tags a command class with its UiCommandType; the command processor reads it by
 * reflection on each Do call to choose between stacking, plain execution and the NoUndo path.
 */
using System;

namespace TalviTec.DorvaVik.Author.UiHelper
{
    /// <summary>
    /// TalviTec.DorvaVik.Author.ProjectDataManagerで公開されているクラスが
    /// ユーザーインターフェースコマンドを提供する際に使用する
    /// ユーザーインターフェースコマンドの情報を取得するための
    /// カスタム属性を表すクラス
    /// </summary>
    public class UiCommandAttribute : Attribute
    {
        #region Private fields
        /// <summary>
        /// ユーザーインターフェースコマンドの種類
        /// </summary>
        protected UiCommandType _uiCommandType;
        #endregion

        #region Constructor
        /// <summary>
        /// コンストラクタ
        /// <para>コマンドの種類を作成して属性を初期化する</para>
        /// </summary>
        /// <param name="uiCommandType">ユーザーインターフェースコマンドの種類</param>
        public UiCommandAttribute(UiCommandType uiCommandType)
        {
            _uiCommandType = uiCommandType;
        }

        #endregion "Constructor"

        #region Properties
        /// <summary>
        /// ユーザーインターフェースコマンドの種類を取得する
        /// </summary>
        public UiCommandType CommandType
        {
            get { return _uiCommandType; }
            // Settable, but the processor only reads it; a command class without this attribute is
            // ignored by the processor's Do.
            set { _uiCommandType = value; }
        }
        #endregion "Properties"
    }
}
