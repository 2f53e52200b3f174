using System.ComponentModel;

namespace TalviTec.DorvaVik.BatchStarter.Model
{
    /// <summary>1 件の DAF ファイルコンバートを非同期に行うインターフェースです。</summary>
    public interface IDafConverter
    {
        /// <summary>コンバートを開始します。完了は ConvertCompleted で通知します。</summary>
        void ConvertAsync(CsvParameter csvParameter);

        /// <summary>実行中のコンバートを中断します。</summary>
        void Abort();

        /// <summary>コンバートが完了した時に発生します。失敗時は Error に例外 (中断時は DafConvertAbortException) が入ります。</summary>
        event AsyncCompletedEventHandler ConvertCompleted;
    }
}
