/*
 * Tracks whether a conversion has been aborted by storing the moment Abort was called, with
 * DateTime.MaxValue meaning no abort yet. Subclasses poll CheckAborted to throw
 * DafConvertAbortException at once, or CheckAbortedIn and ChecAbortedIn to throw only after a
 * grace period has passed since the abort. The timestamp is read and written under a lock on the
 * instance, so Abort can come from another thread while a filter runs.
 */
using System;
using TalviTec.DorvaVik.Author.DafConvert.Properties;

namespace TalviTec.DorvaVik.Author.DafConvert
{
    public class AbstractConvertFilter
    {
        /// <summary>
        /// Sentinel for "not aborted"; any other stored time is the moment the abort was requested.
        /// </summary>
        private readonly DateTime UNSET_TIME = DateTime.MaxValue;
        private DateTime _abortionStartTime;

        public AbstractConvertFilter()
        {
            _abortionStartTime = UNSET_TIME;
        }

        protected bool IsAborted
        {
            get { return AbortionStartTime != UNSET_TIME; }
            // Setting the property stamps the current time as the abort moment.
            set { AbortionStartTime = DateTime.Now; }
        }


        private DateTime AbortionStartTime
        {
            get
            {
                lock (this)
                {
                    return _abortionStartTime;
                }
            }
            set
            {
                lock (this)
                {
                    _abortionStartTime = value;
                }
            }
        }

        public virtual void Abort()
        {
            IsAborted = true;
        }

        public virtual void Dispose()
        {
        }

        /// <summary>
        /// 変換が中止された場合、DafConvertAbortExceptionをスローします
        /// </summary>
        protected void CheckAborted()
        {
            if (IsAborted)
            {
                throw new DafConvertAbortException(DafConvertResource.EX_ABORT);
            }
        }

        /// <summary>
        /// 変換が中止された場合、DafConvertAbortExceptionをスローします
        /// </summary>
        protected void CheckAbortedIn()
        {
            ChecAbortedIn(5000);
        }

        /// <summary>
        /// 変換が中止された場合、DafConvertAbortExceptionをスローします
        /// </summary>
        /// <param name="msec">何ミリ秒以内にこのメソッドがコールされるか</param>
        protected void ChecAbortedIn(int msec)
        {
            // While unset, Now minus MaxValue is negative, so nothing throws. After Abort at time
            // T with msec 5000, a call at T+6000 ms throws and a call at T+3000 ms does not.
            if ((DateTime.Now - AbortionStartTime).TotalMilliseconds > msec)
            {
                CheckAborted();
            }
        }
    }
}
