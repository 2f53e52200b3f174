/*
 * Carries the final tallies of a batch conversion as read-only values: how many files succeeded,
 * how many were processed, and how many entries the batch held. Processed can be lower than Count
 * when a batch is aborted.
 */
using System;

namespace TalviTec.DorvaVik.BatchStarter
{
    /// <summary>ファイル一括コンバート処理完了の通知データを格納するクラスです。</summary>
    public class BatchConvertCompletedEventArgs : EventArgs
    {
        /// <summary>総件数を保持する変数です。</summary>
        private readonly int _count;

        /// <summary>処理済み数を保持する変数です。</summary>
        private readonly int _processed;

        /// <summary>成功数を保持する変数です。</summary>
        private readonly int _succeeded;

        /// <summary>BatchConvertCompletedEventArgs クラスのインスタンスを初期化します。</summary>
        public BatchConvertCompletedEventArgs(int succeeded, int processed, int count)
        {
            // The parameters arrive as succeeded, processed, count, the reverse of the field
            // order, so callers must pass them in that sequence.
            _succeeded = succeeded;
            _processed = processed;
            _count = count;
        }

        /// <summary>成功数を取得します。</summary>
        public int Succeeded
        {
            get { return _succeeded; }
        }

        /// <summary>処理済み数を取得します。</summary>
        public int Processed
        {
            get { return _processed; }
        }

        /// <summary>総件数を取得します。</summary>
        public int Count
        {
            get { return _count; }
        }
    }
}
