using System;

namespace TalviTec.DorvaVik.Author.Ui
{
    /// <summary>
    /// 中止時カスタムイベントの引数
    /// </summary>
    public partial class AbortEventArgs : EventArgs
    {
        /// <summary>
        /// 中止フラグ
        /// </summary>
        private readonly int _abortFlg;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="abortFlg">中止フラグ</param>
        public AbortEventArgs(int abortFlg)
        {
            // The value passed here is returned unchanged as KeyCode, so callers read the abort
            // flag through that property.
            this._abortFlg = abortFlg;
        }

        /// <summary>
        /// キーコード
        /// ※キーコードの代わりに中止フラグを流用して使用
        /// </summary>
        public int KeyCode
        {
            get { return this._abortFlg; }
        }
    }
}
