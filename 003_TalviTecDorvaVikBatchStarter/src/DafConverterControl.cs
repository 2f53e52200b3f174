/*
 * Runs an array of CSV parameter entries through one DAF converter, one entry at a time. Each next
 * job is started from the converter's completion callback rather than from a loop.
 * BeginBatchConvert claims the busy flag and starts the first entry. Each completion counts and
 * reports the result, then starts the next entry, finishes the batch, or ends it early if an abort
 * was requested. The counters, current index and parameter array are shared state that
 * InitBatchVariables resets after each batch ends, so a new batch is accepted only after that
 * reset.
 */
using System;
using System.ComponentModel;
using System.Threading;
using TalviTec.DorvaVik.Author.DafConvert;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.BatchStarter.Model;

namespace TalviTec.DorvaVik.BatchStarter
{
    /// <summary>ファイルの一括コンバートを行うクラスです。</summary>
    public class DafConverterControl : IDafConverterControl
    {
        /// <summary>Dafファイル to Xmfファイル コンバート処理を行うオブジェクトを保持します。</summary>
        private readonly IDafConverter _dafConverter;

        /// <summary>現在コンバート中の csv パラメータ情報を保持する変数です。</summary>
        private CsvParameter[] _currentCsvParams;

        /// <summary>現在処理中の csv パラメータのインデックスを保持する変数です。</summary>
        private int _currentIndex;

        /// <summary>DepoMgr オブジェクトを保持します。</summary>
        private IDepoMgr _depoMgr;

        /// <summary>中断リクエスト有りの場合に非ゼロを保持する変数です。</summary>
        private int _isAbortedFlag;

        /// <summary>処理中なら非ゼロを保持する変数です。</summary>
        private int _isBusyFlag;

        /// <summary>処理済み数を保持する変数です。</summary>
        private int _processed;

        /// <summary>成功数を保持する変数です。</summary>
        private int _succeeded;

        /// <summary>DafConverterControl クラスの新しいインスタンスを初期化します。</summary>
        public DafConverterControl(IDepoMgr depoMgr)
        {
            _depoMgr = depoMgr;
            _dafConverter = new DafConverter(_depoMgr);
            // Subscribing once here routes every job of every batch back through
            // DafConverter_ConvertCompleted, which drives the rest of the batch.
            _dafConverter.ConvertCompleted += DafConverter_ConvertCompleted;
            InitBatchVariables();
        }

        /// <summary>ファイル一括コンバートを開始します。</summary>
        public void BeginBatchConvert(CsvParameter[] csvParams)
        {
            // The exchange sets the flag to 1 and returns the old value in one atomic step, so
            // only one caller can start a batch; a call made while busy reaches the throw below.
            if (0 == Interlocked.Exchange(ref _isBusyFlag, 1))
            {
                // An empty array still raises Begun, followed at once by Completed.
                OnBatchConvertBegun();
                _currentCsvParams = csvParams;
                // An empty array completes the batch at once, because there is no first job to start.
                if (0 == _currentCsvParams.Length)
                {
                    OnBatchConvertCompleted();
                    InitBatchVariables();
                    return;
                }
                // Only the first entry is started here; later entries are started from the
                // completion handler.
                PreConvert();
            }
            else
                throw new InvalidOperationException("invalid operation.");
        }

        /// <summary>バッチコンバートを中断します。</summary>
        public void AbortBatchConvert()
        {
            // The call does nothing unless a batch is running, and the exchange lets only the
            // first request reach the converter's Abort. The flag itself is read when the current
            // job completes.
            if (IsBusy && (0 == Interlocked.Exchange(ref _isAbortedFlag, 1)))
                _dafConverter.Abort();
        }

        /// <summary>バッチコンバート処理中かどうかを取得します。</summary>
        public bool IsBusy
        {
            get { return Convert.ToBoolean(_isBusyFlag); }
        }

        /// <summary>個々のファイルコンバートが成功した時に発生します。</summary>
        public event ConvertProgressChangedEventHandler ConvertSucceeded = delegate { };

        /// <summary>個々のファイルコンバートで失敗した時に発生します。</summary>
        public event ConvertProgressChangedEventHandler ConvertFailed = delegate { };

        /// <summary>個々のファイルコンバートで中断された時に発生します。</summary>
        public event ConvertProgressChangedEventHandler ConvertAborted = delegate { };

        /// <summary>個々のファイルコンバートが開始された時に発生します。</summary>
        public event ConvertProgressChangedEventHandler ConvertStarted = delegate { };

        /// <summary>ファイル一括コンバートを開始する時に発生します。</summary>
        public event EventHandler BatchConvertBegun = delegate { };

        /// <summary>ファイル一括コンバートが完了した時に発生します。</summary>
        public event BatchConvertCompletedEventHandler BatchConvertCompleted = delegate { };

        /// <summary>ファイル一括コンバートが中断された時に発生します。</summary>
        public event BatchConvertCompletedEventHandler BatchConvertAborted = delegate { };

        /// <summary>バッチコンバートに関わる変数を初期化します。</summary>
        private void InitBatchVariables()
        {
            // Resetting to an empty array keeps the Length reads elsewhere valid between batches.
            _currentCsvParams = new CsvParameter[0];
            _currentIndex = 0;
            _processed = 0;
            _succeeded = 0;
            Interlocked.Exchange(ref _isAbortedFlag, 0);
            // Clearing the busy flag lets BeginBatchConvert accept the next batch.
            Interlocked.Exchange(ref _isBusyFlag, 0);
        }

        /// <summary>コンバートが完了された時に呼び出されます。</summary>
        private void DafConverter_ConvertCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The finished job is counted and reported before the abort check, so the job that was
            // running when abort was requested still raises its own per-file event.
            PostConvert(e);
            // With 3 entries and an abort during the second, the first succeeds and the second
            // ends with DafConvertAbortException, giving BatchConvertAborted with Succeeded 1,
            // Processed 1, Count 3. The third entry never starts. A job that finished normally
            // despite the request still ends the batch as aborted.
            if (1 == _isAbortedFlag)
            {
                OnBatchConvertAborted();
                InitBatchVariables();
                return;
            }
            // The index advances only here. With 3 entries, the increment after the third job
            // yields 3, which equals Length, so the batch completes; any smaller value starts the
            // next entry.
            if (Interlocked.Increment(ref _currentIndex) == _currentCsvParams.Length)
            {
                // The event is raised before InitBatchVariables because the reset clears the
                // counters and the array whose Length becomes Count.
                OnBatchConvertCompleted();
                InitBatchVariables();
            }
            else
                PreConvert();
        }

        /// <summary>コンバート後の処理を行います。</summary>
        private void PostConvert(AsyncCompletedEventArgs args)
        {
            // A success counts toward both processed and succeeded, an abort exception counts
            // toward neither, and any other error counts as processed only. For example, 3 entries
            // with the second failing yield Succeeded 2, Processed 3, Count 3.
            if (null == args.Error)
            {
                Interlocked.Increment(ref _processed);
                Interlocked.Increment(ref _succeeded);
                OnConvertSucceeded();
            }
            else if (args.Error is DafConvertAbortException)
                OnConvertAborted(args.Error);
            else
            {
                Interlocked.Increment(ref _processed);
                OnConvertFailed(args.Error);
            }
        }

        /// <summary>コンバート前の処理を行います。</summary>
        private void PreConvert()
        {
            OnConvertStarted();

            // The index does not change until the completion handler runs, so the started event
            // and the result event for this job report the same position.
            _dafConverter.ConvertAsync(_currentCsvParams[_currentIndex]);
        }

        /// <summary>ConvertSucceeded イベントを発生させます。</summary>
        private void OnConvertSucceeded()
        {
            // Current is 1-based: index 1 in a batch of 3 reports Current 2 of Count 3.
            ConvertSucceeded(this, new ConvertProgressChangedEventArgs(_currentIndex + 1,
                                                                       _currentCsvParams.Length, null));
        }

        /// <summary>ConvertFailed イベントを発生させます。</summary>
        private void OnConvertFailed(Exception ex)
        {
            ConvertFailed(this, new ConvertProgressChangedEventArgs(_currentIndex + 1,
                                                                    _currentCsvParams.Length, ex));
        }

        /// <summary>ConvertAborted イベントを発生させます。</summary>
        private void OnConvertAborted(Exception ex)
        {
            ConvertAborted(this, new ConvertProgressChangedEventArgs(_currentIndex + 1,
                                                                     _currentCsvParams.Length, ex));
        }

        /// <summary>ConvertStarted イベントを発生させます。</summary>
        private void OnConvertStarted()
        {
            ConvertStarted(this, new ConvertProgressChangedEventArgs(_currentIndex + 1,
                                                                     _currentCsvParams.Length, null));
        }

        /// <summary>BatchConvertBegun イベントを発生させます。</summary>
        private void OnBatchConvertBegun()
        {
            BatchConvertBegun(this, new EventArgs());
        }

        /// <summary>BatchConvertCompleted イベントを発生させます。</summary>
        private void OnBatchConvertCompleted()
        {
            var e = new BatchConvertCompletedEventArgs(_succeeded, _processed,
                                                       _currentCsvParams.Length);
            BatchConvertCompleted(this, e);
        }

        /// <summary>BatchConvertAborted イベントを発生させます。</summary>
        private void OnBatchConvertAborted()
        {
            var e = new BatchConvertCompletedEventArgs(_succeeded, _processed,
                                                       _currentCsvParams.Length);
            BatchConvertAborted(this, e);
        }
    }
}
