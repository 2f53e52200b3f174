/*
 * Drives one recording session: the record status, the accumulated recording time and an optional
 * capture encoder. Start, Pause and Stop move the status and keep the elapsed time as a sum of
 * closed segments plus the open one. A one-second System.Timers.Timer raises RecordTimeChanged
 * with the current total. FileMarge runs the encoder's merge on a worker through an asynchronous
 * delegate call and raises FileMargeCompleted with any exception, unless Abort has set the abort
 * flag. Encoder errors are wrapped and re-raised through Error.
 */
using System;
using System.ComponentModel;
using System.IO;
using TalviTec.DorvaVik.Author.Encode;
using System.Threading;
using TalviTec.DorvaVik.Framework;
using TalviTec.DorvaVik.LiveRecorder.Properties;

using System.Timers;
using TalviTec.DorvaVik.LiveRecorder.ViewModel;

namespace TalviTec.DorvaVik.LiveRecorder.Model
{

    /// <summary>
    /// Recording surface used by callers that only need start, stop, pause, status, time and change
    /// notifications.
    /// </summary>
    public interface IRecordControl
    {
        DateTime StartDate {get;}
        DateTime EndDate {get; }
        void Start();
        void Stop();
        void Pause();
        LiveRecorderUtility.RecordStatus GetStatus();
        long GetRecordTime();
        event EventHandler RecordStatusChanged;
        event RecordTimeChangedEventHandler RecordTimeChanged;
    }

    /// <summary>
    /// Signature of the per-second elapsed-time notification; RecordTimeEventArgs carries the total
    /// in milliseconds.
    /// </summary>
    public delegate void RecordTimeChangedEventHandler(
           object sender,
           RecordTimeEventArgs e);

    public class RecordControl : IRecordControl
    {
        #region Constant Variables

        /// <summary>
        /// 1秒
        /// </summary>
        private const double TIMER_INTERVAL = 1000.0;

        /// <summary>
        /// Matches the encoder's parameterless FileMarge so it can be run with BeginInvoke and
        /// EndInvoke.
        /// </summary>
        private delegate void EncodeStopCaller();

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the encoder from saved settings when running in capture-encode mode.
        /// </summary>
        public RecordControl(String videoFile, bool isCaptureEncodeMode)
            : this(videoFile, isCaptureEncodeMode, null)
        {
        }

        /// <summary>
        /// 編集エンジンをインスタンス化
        /// </summary>
        public RecordControl(String videoFile, bool isCaptureEncodeMode, ICaptureEncoder encode)
        {
            // The timer must exist before any Start, so it is created first.
            Initialize();

            // An existing output file is removed before recording begins.
            DeleteFile(videoFile);

            if (isCaptureEncodeMode)
            {
                if (encode == null)
                {
                    try
                    {
                        // A new view model loads the saved device and profile names from the
                        // application settings.
                        CaptureSettingsViewModel captureSettingsViewModel
                            = new CaptureSettingsViewModel();
                        this._encode = new CaptureEncoder(
                            captureSettingsViewModel.VideoDevice,
                            captureSettingsViewModel.AudioDevice,
                            captureSettingsViewModel.EncodeProfile,
                            videoFile);
                    }
                    catch (MdApplicationException cex)
                    {
                        // Encoder construction failures surface as CaptureEncodeException with the
                        // prepare message.
                        throw new CaptureEncodeException(
                            String.Format(Resources.EX_RECORD_CONTROL_PREPARE, cex.Message), cex);
                    }
                }
                else
                {
                    _encode = encode;
                }
                // In capture-encode mode, the encoder's errors are forwarded through this
                // control's Error event.
                _encode.Error += encode_Error;
            }
        }
        #endregion

        #region Methods

        public void Dispose()
        {
            // Handlers are detached before disposal so no event reaches a disposed object; the
            // encoder must also be IDisposable for the cast.
            if (_encode != null)
            {
                _encode.Error -= encode_Error;
                ((IDisposable)_encode).Dispose();
                _encode = null;
            }

            if (_timer != null)
            {
                _timer.Elapsed -= timer_Elapsed;
                _timer.Dispose();
                _timer = null;
            }
        }

        public void Start()
        {
            // Without an encoder (not in capture-encode mode) only the timing and the status
            // change.
            if (_encode != null)
            {
                try
                {
                    this._encode.Start();
                }
                catch (MdApplicationException cex)
                {
                    // If the encoder fails to start, this exception is thrown before the start
                    // time is recorded, so the elapsed time is unchanged.
                    throw new CaptureEncodeException(
                        String.Format(Resources.EX_RECORD_CONTROL_START, cex.Message), cex);
                }
            }

            // Opens a new timing segment; GetRecordTime adds the time since this moment to
            // SumDuration.
            this.CurrentStartTime = DateTime.Now;
            _timer.Start();

            if (this._recordStatus == LiveRecorderUtility.RecordStatus.Init)
            {
                // StartDate is fixed only by the first Start from Init, so resuming after a pause
                // keeps it.
                this._startDate = CurrentStartTime.Value;
            }
               
            SetRecordStatus(LiveRecorderUtility.RecordStatus.Record);
        }

        public void Stop()
        {
            // Closes the open segment; if recording was already paused, SumDuration stays the same
            // because CurrentStartTime is null.
            StopAndPause();

            if (_encode != null)
            {
                // The encoder's Stop is not wrapped, so its exceptions reach the caller unchanged.
                _encode.Stop();
            }

            SetRecordStatus(LiveRecorderUtility.RecordStatus.Stop);
            _endDate = DateTime.Now;

        }

        public void Pause()
        {
            // Time is frozen before the encoder pauses, so a failing pause still leaves the
            // elapsed time closed.
            StopAndPause();

            if (_encode != null)
            {
                try
                {
                    this._encode.Pause();
                }
                catch (MdApplicationException cex)
                {
                    throw new CaptureEncodeException(
                        String.Format(Resources.EX_RECORD_CONTROL_PAUSE, cex.Message), cex);
                }
            }

            SetRecordStatus(LiveRecorderUtility.RecordStatus.Pause);

        }

        public LiveRecorderUtility.RecordStatus GetStatus()
        {
            return this._recordStatus;
        }

        public long GetRecordTime()
        {
            
            if (CurrentStartTime != null)
            {
                // Closed segments plus the open one; after 5000 ms recorded, a pause and 2000 ms
                // more, this returns 7000.
                return (long)(DateTime.Now - CurrentStartTime.Value).TotalMilliseconds + this.SumDuration;
            }
            else
            {
                return this.SumDuration;
            }
        }

        public void Abort()
        {
            if (_encode != null)
            {
                // The flag is set only when an encoder exists; EncodeStopCallback checks it and
                // then skips EndInvoke and the completion event.
                _isAbortFlg = true;
            }
        }

        /// <summary>
        /// 録画した区間をエンコーダで動画ファイルにまとめる。別スレッドで実行し、終わると
        /// FileMargeCompleted を発行する。実行中に呼ばれた場合は何もしない。
        /// </summary>
        public void FileMarge()
        {
            // Atomically claims the merge slot; a call made while a merge is running returns
            // without starting another.
            if (Interlocked.CompareExchange(ref _usingAsync, 1, 0) != 0)
            {
                return;
            }

            EncodeStopCaller caller = new EncodeStopCaller(_encode.FileMarge);
            caller.BeginInvoke(new AsyncCallback(EncodeStopCallback), caller);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs on the worker thread when the merge finishes, so FileMargeCompleted is raised on
        /// that thread.
        /// </summary>
        private void EncodeStopCallback(IAsyncResult ar)
        {
            if (_isAbortFlg.Equals(false))
            {
                EncodeStopCaller caller = (EncodeStopCaller)ar.AsyncState;
                // Elapsed-time ticks no longer raise RecordTimeChanged once the merge has ended.
                _timer.Elapsed -= timer_Elapsed;

                Exception exception = null;

                try
                {
                    // EndInvoke rethrows any exception from the merge, and it is passed on in the
                    // event arguments.
                    caller.EndInvoke(ar);
                }
                catch (Exception e)
                {
                    exception = e;
                }
                finally
                {
                    // Releases the slot even if EndInvoke throws, so FileMarge can run again.
                    Interlocked.Exchange(ref _usingAsync, 0);
                }

                if (FileMargeCompleted != null)
                {
                    FileMargeCompleted(
                        this,
                        new AsyncCompletedEventArgs(
                            exception,
                            false,
                            null));
                }
            }

        }

        public Boolean GetAbortFlg()
        {
            if (_isAbortFlg.Equals(true))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public long GetMediaCount()
        {
            // Needs the encoder; the progress estimate in CaptureEncodeState multiplies this count
            // by a per-media time.
            return this._encode.GetMediaCount;
        }
        #endregion

        #region event

        public event EventHandler RecordStatusChanged;
        public event RecordTimeChangedEventHandler RecordTimeChanged;

        /// <summary>
        /// マージ完成イベント
        /// </summary>
        public event AsyncCompletedEventHandler FileMargeCompleted;

        public event ErrorEventHandler Error;
        #endregion

        #region プロパティ

        /// <summary>
        /// Locked because the timer thread reads the elapsed time through GetRecordTime while the
        /// UI thread changes it.
        /// </summary>
        private long SumDuration
        {
            get
            {
                lock (this)
                {
                    return this._sumDuration;
                }
            }
            set
            {
                lock (this)
                {
                    this._sumDuration = value;
                }
            }
        }

        private DateTime? CurrentStartTime
        {
            get
            {
                lock (this)
                {
                    return this._currentStartTime;
                }
            }
            set
            {
                lock (this)
                {
                    this._currentStartTime = value;
                }
            }
        }

        public DateTime StartDate
        {
            get
            {
                return _startDate;
            }
        }

        public DateTime EndDate
        {
            get
            {
                return _endDate;
            }
        }

        #endregion

        #region Private Methods

        private void Initialize()
        {
            this.CurrentStartTime = null;
            this.SumDuration = 0;
            
            this._timer = new System.Timers.Timer(TIMER_INTERVAL);
            this._timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);

        }

        private void DeleteFile(String file)
        {
            // The file is renamed to the same path plus "~" and then deleted; File.Move throws if
            // that "~" file already exists.
            String beforeFile = file + "~";
            if (File.Exists(file))
            {
                File.Move(file, beforeFile);//最終ファイルを退避
                File.Delete(beforeFile);//マージ前ファイルを削除
            }
        }

        private void StopAndPause()
        {
            _timer.Stop();
            // Reads the total before clearing the start time, so the open segment is folded into
            // the sum.
            SumDuration = GetRecordTime();
            CurrentStartTime = null;
        }

        private void SetRecordStatus(LiveRecorderUtility.RecordStatus destStatus)
        {
            this._recordStatus = destStatus;
            OnRecordStatusChanged();
        }

        #endregion

        #region member

        private DateTime _startDate;
        private DateTime _endDate;

        private ICaptureEncoder _encode;
        private LiveRecorderUtility.RecordStatus _recordStatus;
        private Boolean _isAbortFlg;
        private int _usingAsync;
        private long _sumDuration;
        private DateTime? _currentStartTime;
        private System.Timers.Timer _timer;

        #endregion

        #region Handler

        /// <summary>
        /// Runs on a thread-pool thread every 1000 ms while the timer is started.
        /// </summary>
        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            OnRecordTimeChanged();
        }

        private void encode_Error(object sender, System.IO.ErrorEventArgs e)
        {
            Exception ex = e.GetException();
            // Wraps the encoder's exception with the error-event message before re-raising it.
            CaptureEncodeException cex = new CaptureEncodeException(
                String.Format(Resources.EX_RECORD_CONTROL_ERROR_EVENT, ex.Message), ex);            
            OnError(new System.IO.ErrorEventArgs(cex));
        }

        #endregion

        #region 既存イベント発行

        /// <summary>
        /// 撮影状況変更イベント（既存イベント発行）
        /// </summary>
        protected virtual void OnRecordStatusChanged()
        {
            if (RecordStatusChanged != null)
            {
                RecordStatusChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// 経過時間変更イベント（既存イベント発行）
        /// </summary>
        protected virtual void OnRecordTimeChanged()
        {
            if (RecordTimeChanged != null)
            {
                RecordTimeChanged(this, new RecordTimeEventArgs(this.GetRecordTime()));
            }
        }

        /// <summary>
        /// エラーが発生したタイミングです。
        /// </summary>
        protected virtual void OnError(System.IO.ErrorEventArgs e)
        {
            if (Error != null)
            {
                Error(this, e);
            }
        }

        #endregion
    }
}
