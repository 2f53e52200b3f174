using System;

namespace TalviTec.DorvaVik.BatchStarter.Model
{
    /// <summary>ファイルの一括コンバートを行うインターフェースです。</summary>
    public interface IDafConverterControl
    {
        /// <summary>ファイル一括コンバートを開始します。</summary>
        void BeginBatchConvert(CsvParameter[] csvParams);

        /// <summary>バッチコンバートを中断します。</summary>
        void AbortBatchConvert();

        /// <summary>個々のファイルコンバートが成功した時に発生します。</summary>
        event ConvertProgressChangedEventHandler ConvertSucceeded;

        /// <summary>個々のファイルコンバートで失敗した時に発生します。</summary>
        event ConvertProgressChangedEventHandler ConvertFailed;

        /// <summary>個々のファイルコンバートで中断された時に発生します。</summary>
        event ConvertProgressChangedEventHandler ConvertAborted;

        /// <summary>個々のファイルコンバートが開始された時に発生します。</summary>
        event ConvertProgressChangedEventHandler ConvertStarted;

        /// <summary>ファイル一括コンバートを開始する時に発生します。</summary>
        event EventHandler BatchConvertBegun;

        /// <summary>ファイル一括コンバートが完了した時に発生します。</summary>
        event BatchConvertCompletedEventHandler BatchConvertCompleted;

        /// <summary>ファイル一括コンバートが中断された時に発生します。</summary>
        event BatchConvertCompletedEventHandler BatchConvertAborted;
    }
}
