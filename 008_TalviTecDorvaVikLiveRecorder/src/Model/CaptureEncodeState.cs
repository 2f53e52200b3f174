/*
 * Reports encoding progress for a record control's file merge as a series of ProgressState
 * snapshots. The constructor estimates the total merge time, subscribes to the control's
 * FileMargeCompleted event and starts a thread-pool timer. Each tick adds one interval to a
 * simulated elapsed time, turns it into a capped percentage and raises StateCanged. The completion
 * handler stops the timer and publishes either an error state or a finished state. Abort stops the
 * timer, sets the control's abort flag and raises ProcessAbort instead.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using TalviTec.DorvaVik.Author.Encode;
using TalviTec.DorvaVik.Author.Ui;
using TalviTec.DorvaVik.Author.Ui.Logics;
using TalviTec.DorvaVik.Framework;
using TalviTec.DorvaVik.LiveRecorder.Properties;

namespace TalviTec.DorvaVik.LiveRecorder.Model
{
    /// <summary>
    /// エンコードの進捗状況へ処理の状態を通知するクラス
    /// 
    /// </summary>
    /// <remarks>
    /// エンコード前の状態で記録時間がよめないと
    /// エンコード後のファイルを拡張子の判定(パワポを映像に変換しているか)するため
    /// おそらく厳密には判定できない
    /// </remarks>
    public class CaptureEncodeState : IProcessState
    {
        #region Constant
        /// <summary>
        /// Default milliseconds between progress ticks, used when the PROGRESS_INTERVAL app setting
        /// is absent or cannot be parsed.
        /// </summary>
        private const long PROGRESS_INTERVAL = 3000;
        /// <summary>
        /// Progress is never reported above 90 by the timer; only the completion event replaces the
        /// state with a finished one.
        /// </summary>
        private const int PROGRESS_LIMIT = 90;
        private const double SPECIFIC_ENCODE_TIME = 0.08;//Mp4エンコード(時間比)
        private const long GET_MEDIA_TIME = 18000;       //台数毎エンコード
        #endregion

        #region Member Variables
        /// <summary>
        /// Estimated merge duration in ms from GetCompleteTime: media count × 18000 plus record
        /// time × 0.08; for 2 media and 600000 ms recorded, 36000 + 48000 = 84000.
        /// </summary>
        private readonly long _completeTime;
        private readonly long _progressInterval;
        private readonly RecordControl _recordControl;
        private readonly Timer _timer;

        /// <summary>
        /// Elapsed time is simulated by adding one interval per tick rather than read from a clock,
        /// so it follows the timer's cadence.
        /// </summary>
        private long _currentTime;
        private string _fileName;
        private ProgressState _progressState;
        #endregion

        #region Constructors
        public CaptureEncodeState(RecordControl recordControl, string file)
        {
            _recordControl = recordControl;
            if (file !=null && file != string.Empty)
            {
                _fileName = new FileInfo(file).Name;
            }

            _currentTime = 0;
            try
            {
                // A COMException from the record control leaves _completeTime at 0, and Update
                // then reports the 90 cap from the first tick.
                _completeTime = GetCompleteTime();
            }
            catch (COMException)
            {
            }
            _progressInterval = GetProgressInterval();
            // Initial state shows 0 percent with the detail text formatted with the character '0'.
            _progressState = new ProgressState(
                Resources.MSG_ENCODE_STATE,
                String.Format(Resources.MSG_ENCODE_STATE_DETAIL, '0'),
                Resources.MSG_ENCODE_STATE_IS_ABORT,
                0);

            // Subscribing before the timer starts means a completion that arrives early is still
            // seen.
            _recordControl.FileMargeCompleted += LiveData_EncodeCompleted;
            TimerCallback fmProgress = new TimerCallback(Update);
            // A due time of 0 runs Update at once, so the first reported time is already one full
            // interval.
            _timer = new Timer(fmProgress, null, 0, _progressInterval);

        }
        #endregion

        #region Private Method

        private void LiveData_EncodeCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Unsubscribe and stop the timer first so no further ticks follow the final state
            // built below.
            _recordControl.FileMargeCompleted -= LiveData_EncodeCompleted;
            _timer.Dispose();

            if (e.Error != null)
            {
                // The failure becomes an error state, and Update returns early for any state whose
                // Error is set.
                _progressState = new ProgressState(
                    new MdApplicationException(
                        String.Format(Resources.EX_ENCODE_STATE, e.Error.Message), e.Error));
            }
            else
            {
                // Success state: the exit message, no detail text and the completed flag set to
                // true.
                _progressState = new ProgressState(
                    Resources.MSG_ENCODE_EXIT,
                    null,
                    true);
            }

            if (StateCanged != null)
            {
                StateCanged(this, new ProgressStateEventArgs(_progressState));
            }
        }

        /// <summary>
        /// 完了に必要な時間を取得
        /// </summary>
        /// <returns>ミリ秒数</returns>
        private long GetCompleteTime()
        {
            // (エンコード対象となる映像作成時間 * 台数) + (最終Mp4変換時間)
            return (_recordControl.GetMediaCount() * GET_MEDIA_TIME) + (long)(_recordControl.GetRecordTime() * SPECIFIC_ENCODE_TIME);
        }

        /// <summary>
        /// 進捗状況更新間隔時間を取得
        /// </summary>
        /// <returns></returns>
        private long GetProgressInterval()
        {
            long interval = PROGRESS_INTERVAL;
            try
            {
                if (ConfigurationManager.AppSettings["PROGRESS_INTERVAL"] != null)
                {
                    // A value that long.Parse rejects throws, and the catch keeps the default of
                    // 3000 ms.
                    interval = long.Parse(ConfigurationManager.AppSettings["PROGRESS_INTERVAL"]);
                }
            }
            catch (Exception)
            {
                // 既定の値をそのまま利用する
            }
            return interval;
        }

        private void Update(object state)
        {
            // Stop updating once an error state has been published.
            if (_progressState == null
             || _progressState.Error != null)
            {
                return;
            }

            _currentTime += _progressInterval;

            int progress = PROGRESS_LIMIT;
            if (_completeTime > 0)
            {
                // Integer percentage of the estimate; with a 3000 ms interval and an 84000 ms
                // estimate, the first tick gives 300000 / 84000 = 3.
                progress = (int)((100 * _currentTime) / _completeTime);
            }

            if (progress > PROGRESS_LIMIT)
            {
                progress = PROGRESS_LIMIT;
            }
            _progressState = new ProgressState(
                Resources.MSG_ENCODE_STATE,
                String.Format(Resources.MSG_ENCODE_STATE_DETAIL, _currentTime / 1000),
                Resources.MSG_ENCODE_STATE_IS_ABORT,
                progress);

            if (StateCanged != null)
            {
                StateCanged(this, new ProgressStateEventArgs(_progressState));
            }
        }
        #endregion

        #region IProcessState メンバ

        public event ProgressStateChangedEventHandler StateCanged;
        /// <summary>
        /// 状態取得
        /// </summary>
        /// <returns>状態</returns>
        public ProgressState GetState()
        {
            return _progressState;
        }

        public event AbortEventHandler ProcessAbort;

        /// <summary>
        /// 中止
        /// </summary>
        public void Abort()
        {
            // Stop ticking before asking the control to abort, so no progress update appears after
            // the abort.
            _timer.Dispose();
            _recordControl.Abort();

            // ProcessAbort is raised after RecordControl.Abort has set its abort flag, which stops
            // the merge callback from raising FileMargeCompleted.
            if (ProcessAbort != null)
            {
                ProcessAbort(this, new AbortEventArgs(1));
            }
        }

        #endregion
    }
}
