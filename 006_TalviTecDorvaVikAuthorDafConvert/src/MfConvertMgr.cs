/*
 * Starts a Media Foundation encode of a source URI into an output file and relays the worker's
 * progress, completion and error notifications to the caller through public delegate fields.
 * MfEncode and Encode each start Media Foundation and create a new SimpleFastEncode worker. They
 * hook this class's private handlers to it, pick audio and video formats from the output file's
 * extension and hand everything to the worker's Encode. Cancel and IsBusy act on the worker
 * created last. Dispose detaches the handlers from that worker and clears the public delegates, so
 * no further notifications reach the caller.
 */
using System;
using TalviTec.DorvaVik.Author.DafConvert.MediaFoundation.Classes;
using TalviTec.DorvaVik.Author.DafConvert.MediaFoundation.Common;
using TalviTec.DorvaVik.Author.DafConvert.MediaFoundation.Interfaces;
using System.IO;
using System.Reflection;
using System.Windows;

namespace TalviTec.DorvaVik.Author.DafConvert
{
    /// <summary>
    /// エンコード制御クラス
    /// </summary>
    public class MfConvertMgr : IDisposable
    {

        #region strage

        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 変換に成功した場合に通知される
        /// <remarks>処理は変換スレッドから行われる</remarks>
        /// </summary>
        public EventHandler<EventArgs> EncodeCompletedEvent;

        /// <summary>
        /// 変換処理にエラーが起きた時に発生する
        /// </summary>
        public delegate void EncodeErrorHandler(Exception e);
        /// <summary>
        /// These are public delegate fields rather than events, so callers can assign or invoke
        /// them directly; Dispose sets all three to null.
        /// </summary>
        public EncodeErrorHandler EncodeErrorEvent;

        public MfEncodeProgressHandler EncodeProgressEvent;

        /// <summary>
        /// Worker created by the most recent MfEncode or Encode call; it is null before the first
        /// call and after Dispose, which is why Cancel and IsBusy test it first.
        /// </summary>
        private ISimpleEncode _encodeWorker;
        #endregion

        #region Dispose

        /// <summary>
        /// クラスリソースの解放
        /// </summary>
        public void Dispose()
        {
            Logger.Debug("MfConvertMgr.Dispose()");

            Dispose(true);

            // GarbageCollectorからファイナライザへの呼び出しをキャンセル
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~MfConvertMgr()
        {
            Logger.Debug("~MfConvertMgr()");
            Dispose(false);
        }

        /// <summary>
        /// リソースの解放
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the explicit Dispose path detaches handlers; from the finalizer nothing is
            // done, because the worker and delegates are managed objects that may already have
            // been finalized.
            if (disposing)
            {
                if (_encodeWorker != null)
                {
                    Logger.Debug("_encodeWorker後処理");
                    // Unsubscribing removes the worker's references to this instance, so a later
                    // notification from the worker no longer reaches this manager.
                    _encodeWorker.EncodeProgress -= EncodeProgress;
                    _encodeWorker.EncodeCompleted -= EncodeCompleted;
                    _encodeWorker.EncodeError -= encodeWorker_EncodeError;
                    _encodeWorker = null;
                }

                // Clearing the public delegates also drops this object's references to the
                // subscribers.
                EncodeCompletedEvent = null;
                EncodeErrorEvent = null;
                EncodeProgressEvent = null;
            }
        }
        #endregion

        /// <summary>
        /// Encodes from the start of the source: the start position passed to the worker is 0 and
        /// the length is aTotaldulation scaled by 10,000. Unlike Encode, it also sets an audio-only
        /// format for .m4a output.
        /// </summary>
        public void MfEncode(double aTotaldulation, Size? aFrameSize, string aSourceUri, string aOutputPath)
        {
            Logger.Debug("[MfConvertMgr]MfEncode Start");

            MFHelper.MFStartup();

            _encodeWorker = new SimpleFastEncode();
            _encodeWorker.EncodeProgress += EncodeProgress;
            _encodeWorker.EncodeCompleted += EncodeCompleted;
            //エラーハンドリング
            _encodeWorker.EncodeError += encodeWorker_EncodeError;

            // Both formats stay null for any extension other than .m4a and .wmv, and null is
            // passed to the worker as is.
            AudioFormat audioFormat = null;
            VideoFormat videoFormat = null;

            //拡張子取得
            string strExt = Path.GetExtension(aOutputPath).ToLower();

            // For .m4a only an audio format built from a fixed subtype GUID is set; the video
            // format stays null, so the frame size below is not applied.
            if (strExt == ".m4a")
            {
                //m4a のAudioフォーマット
                audioFormat = new AudioFormat("00001610-0000-0010-8000-00aa00389b71");
            }

            if (strExt == ".wmv")
            {
                //wmv のVideoフォーマット
                videoFormat = new VideoFormat("31435657-0000-0010-8000-00aa00389b71");
                // The average bit rate is 256 * 1000 = 256,000, and the frame rate is packed as
                // the ratio 15/1.
                videoFormat.AvgBitRate = 256 * 1000;
                videoFormat.FrameRate = new PackedINT32(15, 1);

                //wmv のAudioフォーマット
                audioFormat = new AudioFormat("00000162-0000-0010-8000-00aa00389b71");
            }
            double dTotalTime = aTotaldulation;

            // The frame size is applied only when a video format exists and a size was given;
            // otherwise FrameSize is not set here.
            if (videoFormat != null && aFrameSize != null)
            {
                Size size = (Size)aFrameSize;
                // Casting to uint drops any fractional part, e.g. a width of 640.7 becomes 640.
                videoFormat.FrameSize = new PackedSize((uint)size.Width, (uint)size.Height);
            }

            // Convert.ToUInt64 rounds to the nearest whole number before the factor of 10,000 is
            // applied, e.g. 1500.6 becomes 1501 and then 15,010,000. A value below -0.5 throws
            // OverflowException.
            this._encodeWorker.Encode(aSourceUri, aOutputPath, audioFormat, videoFormat, 0, Convert.ToUInt64(dTotalTime) * (10 * 1000));
        }

        /// <summary>
        /// Follows the same flow as MfEncode but takes a caller-given start position, converted
        /// with the same rounding and factor. Only .wmv output gets formats here, so an .m4a path
        /// passes null audio and video formats.
        /// </summary>
        public void Encode(double startTime, double aTotaldulation, Size? aFrameSize, string aSourceUri, string aOutputPath)
        {
            Logger.Debug("[MfConvertMgr]MfEncode Start");

            MFHelper.MFStartup();

            _encodeWorker = new SimpleFastEncode();
            _encodeWorker.EncodeProgress += EncodeProgress;
            _encodeWorker.EncodeCompleted += EncodeCompleted;
            //エラーハンドリング
            _encodeWorker.EncodeError += encodeWorker_EncodeError;

            AudioFormat audioFormat = null;
            VideoFormat videoFormat = null;

            //wmvの場合
            string strExt = Path.GetExtension(aOutputPath).ToLower();
            if (strExt == ".wmv")
            {
                //wmv のVideoフォーマット
                videoFormat = new VideoFormat("31435657-0000-0010-8000-00aa00389b71");
                videoFormat.AvgBitRate = 256*1000;
                videoFormat.FrameRate = new PackedINT32(15, 1);

                //wmv のAudioフォーマット
                audioFormat = new AudioFormat("00000162-0000-0010-8000-00aa00389b71");
            }

            double dTotalTime = aTotaldulation;

            if (videoFormat != null && aFrameSize != null)
            {
                Size size = (Size) aFrameSize;
                videoFormat.FrameSize = new PackedSize((uint)size.Width, (uint)size.Height);
            }

            // Start and length are both scaled by 10,000, e.g. startTime 2000 and aTotaldulation
            // 5000 become 20,000,000 and 50,000,000.
            this._encodeWorker.Encode(aSourceUri, aOutputPath, audioFormat, videoFormat, Convert.ToUInt64(startTime) * (10 * 1000), Convert.ToUInt64(dTotalTime) * (10 * 1000));
        }

        public void Cancel()
        {
            if (_encodeWorker != null)
            {
                // Only the latest worker receives the request; with no worker yet, the call does
                // nothing.
                this._encodeWorker.CancelAsync();
            }
        }

        /// <summary>
        /// 処理中かどうかの判定
        /// </summary>
        /// <returns>true:処理中</returns>
        public bool IsBusy()
        {
            // Returns false when no encode has been started or after Dispose; otherwise it reports
            // the worker's own state.
            return _encodeWorker != null && _encodeWorker.IsBusy();
        }

        #region delegateMethod

        /// <summary>
        /// EncodeError通知ハンドラ
        /// </summary>
        /// <param name="e"></param>
        private void encodeWorker_EncodeError(Exception e)
        {
            // The error is logged even when no caller has subscribed, and the exception object is
            // passed on unchanged.
            Logger.Error("[MfConvertMgr]MfEncode Error", e);

            if (this.EncodeErrorEvent != null)
            {
                this.EncodeErrorEvent(e);
            }
        }

        /// <summary>
        /// EncodeCompleted通知ハンドラ
        /// </summary>
        /// <param name="sender">イベント送信者</param>
        /// <param name="e">イベントパラメータ</param>
        private void EncodeCompleted(object sender, EventArgs e)
        {
            Logger.Debug("[MfConvertMgr]MfEncode Completed");

            if (this.EncodeCompletedEvent != null)
            {
                // The sender passed on is this manager, not the worker, while the original event
                // arguments are kept.
                this.EncodeCompletedEvent(this, e);
            }
        }

        /// <summary>
        /// EncodeProgress通知ハンドラ
        /// </summary>
        /// <param name="progress">進捗率</param>
        private void EncodeProgress(double progress)
        {
            if (this.EncodeProgressEvent != null)
            {
                this.EncodeProgressEvent(progress);
            }
        }
        #endregion
    }
}
