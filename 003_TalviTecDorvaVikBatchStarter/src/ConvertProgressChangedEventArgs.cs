/*
 * Carries per-file progress for a batch conversion: the 1-based position of the file, the batch
 * size and, for failures or aborts, the exception. All three values are fixed at construction and
 * exposed read-only.
 */
using System;

namespace TalviTec.DorvaVik.BatchStarter
{
    /// <summary>ファイル一括コンバートの進行状況変更通知データを格納するクラスです。</summary>
    public class ConvertProgressChangedEventArgs : EventArgs
    {
        /// <summary>現在処理中の番号を保持する変数です。</summary>
        private readonly int _current;

        /// <summary>総件数を保持する変数です。</summary>
        private readonly int _count;

        /// <summary>エラーが発生していた場合の情報を保持する変数です。</summary>
        private readonly Exception _error;

        /// <summary>ConvertProgressChangedEventArgs クラスのインスタンスを初期化します。</summary>
        public ConvertProgressChangedEventArgs(int current, int count, Exception error)
        {
            _current = current;
            _count = count;
            // Error stays null for started and succeeded notifications, while a failed or aborted
            // file passes on the converter's exception.
            _error = error;
        }

        /// <summary>現在処理中の番号を取得します。</summary>
        public int Current
        {
            get { return _current; }
        }

        /// <summary>総件数を取得します。</summary>
        public int Count
        {
            get { return _count; }
        }

        /// <summary>エラーオブジェクトを取得します。エラーが発生していない場合は null を返します。</summary>
        public Exception Error
        {
            get { return _error; }
        }
    }
}
