/*
 * Produces a DAF file in process by running a sequence of conversion filters over one shared
 * ConvertContext. The two public entry points only fill the context from their arguments and call
 * ExecutePipe. ExecutePipe takes each filter from the factory in turn, subscribes to its progress
 * and completion events, runs it, then detaches and disposes it before moving on. Abort may be
 * called from another thread: it sets a flag checked before each filter and aborts the running
 * filter under the same lock that guards _currentFilter. A named system event created in the
 * constructor makes construction fail while another holder of that event exists, and Dispose
 * closes it.
 */
using System;
using System.Linq;
using TalviTec.DorvaVik.Author.DafConvert.Filters;
using TalviTec.DorvaVik.Author.DafConvert.Properties;
using TalviTec.DorvaVik.Framework;
using TalviTec.DorvaVik.Server;
using System.Reflection;
using System.Threading;

namespace TalviTec.DorvaVik.Author.DafConvert
{
    /// <summary>
    /// Dafファイル作成（実処理）クラス
    /// </summary>
    public class RealConvert : IDafConvert
    {
        #region 定数、変数

        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        //フィルタファクトリ
        private readonly IFilterFactory _filterFactory;

        //現在処理中のフィルタ
        private IConvertFilter _currentFilter;

        //現在実行中のフィルタNo
        private int _FilterNo;

        //中断したかどうか
        private bool _isAborted;

        //２重起動防止用
        private readonly EventWaitHandle _eventWaitHandle;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// RealConvert コンストラクタ
        /// </summary>
        public RealConvert()
        {
            Logger.Debug("RealConvert()");

            _currentFilter = null;
            _FilterNo = 0;

            //フィルタファクトリ作成
            _filterFactory = new FilterFactory();

            //２重起動防止
            bool firstFlag;
            // firstFlag comes back false when an event with this name already exists, i.e. another
            // instance in this or another process still holds it.
            _eventWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset, DafConvertResource.EVENT_NAME, out firstFlag);

            if (firstFlag == false)
            {
                // The handle is closed before throwing, because a constructor that throws leaves
                // no object whose Dispose could close it.
                _eventWaitHandle.Close();

                throw new DafConvertExcludeException(DafConvertResource.EX_EXCLUDE);
            }
        }
        #endregion

        #region IDafConvert メンバ

        /// <summary>
        /// 変換完了
        /// </summary>
        public event EventHandler<EventArgs> CompletedEvent;

        /// <summary>
        /// 変換進捗
        /// </summary>
        public event EventHandler<EventArgs> ProgressEvent;

        /// <summary>
        /// Daf生成
        /// </summary>
        /// <param name="dafFile">Dafファイル名</param>
        /// <param name="workFolder">workフォルダ</param>
        /// <param name="videoFile">ビデオファイル</param>
        /// <param name="convertParameter">コンバートパラメータ</param>
        /// <param name="metaData">コンテンツメタデータ</param>
        public void CreateDafFromVideo(string dafFile, string workFolder, ConvertParameter convertParameter, string videoFile, MetaDataItem metaData)
        {
            //ConvertContext
            var context = new ConvertContext
            {
                DafFile = dafFile,
                WorkFolder = workFolder,
                SourceVideoFile = videoFile,
                ConvertParameter = convertParameter,
                MdData = { MetaDataItem = metaData }
            };

            //フィルターパイプライン作成、実行
            ExecutePipe(context);
        }

        /// <summary>
        /// Daf生成（映像素材が存在しない場合）
        /// </summary>
        /// <param name="dafFile">Dafファイル名</param>
        /// <param name="workFolder">WorkFolder</param>
        /// <param name="convertParameter">ConvertParameter</param>
        /// <param name="projectFile">Project</param>
        public void CreateDafFromProject(string dafFile, string workFolder, ConvertParameter convertParameter, string projectFile)
        {
            //ConvertContext
            var context = new ConvertContext
            {
                DafFile = dafFile,
                WorkFolder = workFolder,
                ProjectFile = projectFile,
                ConvertParameter = convertParameter
            };

            //フィルターパイプライン作成、実行
            ExecutePipe(context);
        }

        /// <summary>
        /// コンバート処理の中断
        /// </summary>
        public void Abort()
        {
            // The flag is set first so that, even if no filter is running right now, the next
            // filter is refused before it starts.
            this.IsAborted = true;

            // The lock keeps ExecutePipe from disposing and clearing the current filter between
            // the null check and the Abort call.
            lock (this)
            {
                if (_currentFilter != null)
                {
                    _currentFilter.Abort();
                }
            }
        }

        /// <summary>
        /// リソース解放
        /// </summary>
        public void Dispose()
        {
            Logger.Debug("RealConvert.Dispose()");

            if (_eventWaitHandle != null)
            {
                // Closing the handle releases this instance's hold on the name, so a new
                // RealConvert can be constructed once no other handle remains.
                _eventWaitHandle.Close();
            }

            //この２つ以外はDispose不要
            this.CompletedEvent = null;
            this.ProgressEvent = null;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 中断したかどうか
        /// </summary>
        private bool IsAborted
        {
            get
            {
                // Both accessors lock, so a value written by Abort on another thread is seen by
                // the pipeline thread.
                lock (this)
                {
                    return _isAborted;
                }
            }

            set
            {
                lock (this)
                {
                    _isAborted = value;
                }
            }
        }
        #endregion

        /// <summary>
        /// フィルターパイプライン実行
        /// </summary>
        /// <param name="context">変換パラメータ</param>
        private void ExecutePipe(ConvertContext context)
        {
            // The flag is cleared at the start of each run, so an Abort made before this call does
            // not affect it.
            IsAborted = false;

            //フィルタ作成
            foreach (IConvertFilter filter in _filterFactory)
            {
                //GC
                DoGarbageCollect();

                //フィルタイベント紐づけ
                lock (this)
                {
                    _currentFilter = filter;
                    // Subscribing inside the same lock as the assignment means Abort sees either
                    // no filter or one that is fully wired.
                    _currentFilter.FilterProgressEvent += new EventHandler<EventArgs>(_currentFilter_FilterProgressEvent);
                    _currentFilter.FilterCompletedEvent += new EventHandler<EventArgs>(_currentFilter_FilterCompletedEvent);
                    
                    _FilterNo++;
                }

                //フィルタ処理実行
                try
                {
                    //フィルタ処理前に中断判定
                    if (IsAborted)
                    {
                        //ユーザキャンセル
                        throw new DafConvertAbortException(DafConvertResource.EX_ABORT);
                    }

                    //フィルタ処理
                    _currentFilter.Execute(context);
                }
                //変換中断
                catch (DafConvertAbortException ex)
                {
                    // Aborts raised by the filter itself or by the check before Execute are logged
                    // with the filter's name. They are rethrown as a new DafConvertAbortException
                    // wrapping the original, which ends the loop.
                    Logger.Error("FilterName:" + _currentFilter.ToString(), ex);

                    //ユーザキャンセル
                    throw new DafConvertAbortException(DafConvertResource.EX_ABORT, ex);
                }

                //アプリケーションエラー
                catch (MdApplicationException ex)
                {
                    // MdApplicationException becomes DafConvertException with the same message.
                    // Any other exception type leaves the loop unwrapped, after the finally block
                    // has run.
                    Logger.Error("FilterName:" + _currentFilter.ToString(), ex);

                    //アプリケーションエラー
                    throw new DafConvertException(ex.Message, ex);
                }

                //フィルタイベントの解除
                finally
                {
                    lock (this)
                    {
                        // Removing a newly created delegate works because delegates compare equal
                        // by target and method, so these lines detach the handlers added above.
                        _currentFilter.FilterProgressEvent -= new EventHandler<EventArgs>(_currentFilter_FilterProgressEvent);
                        _currentFilter.FilterCompletedEvent -= new EventHandler<EventArgs>(_currentFilter_FilterCompletedEvent);

                        //リソース解放
                        _currentFilter.Dispose();
                        // Cleared under the lock, so a later Abort finds no filter and only sets
                        // the flag.
                        _currentFilter = null;
                    }
                }
            }

            //完了通知
            if (CompletedEvent != null)
            {
                // Raised only after every filter has finished without an exception, with a null
                // sender and empty arguments.
                CompletedEvent(null, new EventArgs());
            }
        }

        /// <summary>
        /// Filter処理進捗通知メソッド
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">パラメータ</param>
        private void _currentFilter_FilterProgressEvent(object sender, EventArgs e)
        {
            if (ProgressEvent != null)
            {
                // The whole report, including the subscriber's handler, runs under lock(this), so
                // an Abort from another thread waits until it returns.
                lock (this)
                {
                    //フィルタ数を取得
                    int filterCount = _filterFactory.Count();
                    //上位へ通知
                    var fpa = (FilterProgressArgs) e;
                    var fpaForPower = new FilterProgressArgs();
                    // With message "Encoding", _FilterNo 3 and five filters, the forwarded message
                    // is "Encoding:3/5", and the progress value passes through unchanged.
                    fpaForPower.Message = fpa.Message + ":" + _FilterNo + "/" + filterCount;
                    fpaForPower.Progress = fpa.Progress;
                    ProgressEvent(null, fpaForPower);
                }
            }
        }

        /// <summary>
        /// Filter処理完了通知メソッド
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">パラメータ</param>
        private void _currentFilter_FilterCompletedEvent(object sender, EventArgs e)
        {
            // A filter's completion is forwarded as a progress report, not as CompletedEvent. The
            // message is kept without the filter-count suffix, and Progress is forced to 100.
            if (ProgressEvent != null)
            {
                //上位へ通知
                var fpa = (FilterProgressArgs)e;
                var fpaForPower = new FilterProgressArgs();
                fpaForPower.Message = fpa.Message;
                fpaForPower.Progress = 100;
                ProgressEvent(null, fpaForPower);
            }
        }

        /// <summary>
        /// Garbage Collectorの実行
        /// </summary>
        private void DoGarbageCollect()
        {
            Logger.Debug("Garbage Collect Start");
            // GetTotalMemory(false) reads the current estimate without forcing a collection, so
            // the before and after values show what the collections freed.
            Logger.Debug("GC TotalMemory(before):" + GC.GetTotalMemory(false));

            //GC
            GC.Collect();

            // Waiting for finalizers and collecting again also reclaims objects that became
            // unreachable only once their finalizers had run.
            GC.WaitForPendingFinalizers();

            //GC
            GC.Collect();

            Logger.Debug("GC TotalMemory(after) :" + GC.GetTotalMemory(false));
            Logger.Debug("Garbage Collect End");
        }
    }
}
