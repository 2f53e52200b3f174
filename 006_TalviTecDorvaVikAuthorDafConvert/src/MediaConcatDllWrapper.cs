/*
 * Joins video and audio sources into one output file by driving a native concatenation library
 * through P/Invoke. ConvertInit initializes COM on the calling thread and opens native session 0.
 * Every later native call addresses that session through its default iID. The setters then pass
 * codec, size, rate, source and output settings, and SetCallBack registers progress reporting.
 * Concatenate runs the join and closes the session. The session flag and the handle list are
 * static, so every instance shares them. Dispose closes a still-open session and frees the
 * handles, and the source, output and callback setters call it themselves before throwing on a
 * negative native result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Reflection;
using log4net;
using TalviTec.DorvaVik.Author.DafConvert.Properties;

namespace TalviTec.DorvaVik.Author.DafConvert
{
    [ExcludeFromCodeCoverage]
    internal class MediaConcatDllWrapper : IDisposable
    {
        private static readonly ILog Logger =
              LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        // MediaConcatDLLLib の特殊関数向けのラッパー
        [ExcludeFromCodeCoverage]
        internal class NativeMethods
        {
            /// <summary>
            /// Every import below except the two ole32 functions names this file, so the loader
            /// looks for it when the first such method is called.
            /// </summary>
            private const string DllPath = "MediaConcatDLLExport.dll";

            // COMの初期化
            [DllImport("ole32.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern int CoInitialize(IntPtr pvReserved);

            [DllImport("ole32.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern int CoUninitialize();

            // メディア関連のエラー情報をシステムメッセージボックスに表示する
            [DllImport(DllPath)]
            public static extern int ShowError();

            // セッションを生成する
            [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl)]
            public static extern int CreateSession(int iID = 0);

            // セッションを閉じる
            [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl)]
            public static extern int CloseSession(int iID = 0);

            // VideoSource の末尾に追加する
            [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl)]
            public static extern int AppendVideoSource(
                [MarshalAs(UnmanagedType.Struct)] ref VideoSource source, int iID = 0);

            // AudioSource の末尾に追加する
            [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl)]
            public static extern int AppendAudioSource(
                [MarshalAs(UnmanagedType.Struct)] ref AudioSource source, int iID = 0);

            // 出力ファイル名を指定する
            [DllImport(DllPath, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern int SetOutputFile(
                [MarshalAs(UnmanagedType.LPWStr)] string fileName, int iID = 0);

            // 外部定義からビデオエンコーダを設定する
            [DllImport(DllPath, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern int SetVideoCodecFromExternal(
                [MarshalAs(UnmanagedType.LPWStr)] string codecString, int iID = 0);

            // 外部定義からオーディオエンコーダを設定する
            [DllImport(DllPath, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern int SetAudioCodecFromExternal(
                [MarshalAs(UnmanagedType.LPWStr)] string codecString, int iID = 0);

            // 外部定義からフレームサイズを設定する
            [DllImport(DllPath, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern int SetFrameSizeFromExternal(
                [MarshalAs(UnmanagedType.LPWStr)] string frameSize, int iID = 0);

            // 外部定義からピクセルアスペクト比を設定する
            [DllImport(DllPath, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern int SetPARFromExternal(
                [MarshalAs(UnmanagedType.LPWStr)] string vpa, int iID = 0);

            // 外部定義からパラメータを設定する
            [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl)]
            public static extern int SetParamFromExternal(Properties a, long val, int iID = 0);

            // コールバック関数を指定する
            [DllImport(DllPath, CallingConvention = CallingConvention.StdCall)]
            public static extern int SetCallback(CallbackDelegate cbFunc, uint msec, int iID = 0);

            // ソースの結合を実行する
            [DllImport(DllPath, CallingConvention = CallingConvention.Cdecl)]
            public static extern int Concatenate(int iID = 0);

            // プロパティ定義
            public enum Properties
            {
                /// <summary>
                /// Only MIN_PROP has an explicit value, and the rest count up from it. For example,
                /// FRAME_RATE is 12, VIDEO_BIT_RATE 14, KEYFRAME_INTERVAL 15, AUDIO_BIT_RATE 20,
                /// AUDIO_SAMPLE_RATE 21 and AUDIO_CHANNEL 24. Inserting or reordering members
                /// changes the number that SetParamFromExternal sends to the native side.
                /// </summary>
                MIN_PROP = 0,
                MEDIA_CONTAINER,
                CHROMA_FORMAT,
                VIDEO_CODEC,
                FILE_SIZE,
                DISPLAY_DIMENSION,
                CREATE_DATE,
                START_TIME,
                STOP_TIME,
                DURATION,
                ASPECT_RATIO,
                PIXEL_ASPECT_RATIO,
                FRAME_RATE,
                TIME_PER_FRAME,
                VIDEO_BIT_RATE,
                KEYFRAME_INTERVAL,
                FLAG,
                MTS_VIDEO_PID,
                MTS_PCR_PID,
                START_FIRST_PES,
                PES_SIZE,
                AUDIO_CODEC,
                AUDIO_BIT_RATE,
                AUDIO_SAMPLE_RATE,
                AUDIO_BIT_PER_SAMPLE,
                AUDIO_CHANNEL,
                MAX_PROP
            }

            // VideoSource構造体
            [Serializable]
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
            public struct VideoSource
            {
                /// <summary>
                /// With Pack = 1 and Unicode, this is an inline buffer of 4059 UTF-16 characters,
                /// or 8118 bytes, at the start of the struct. A longer path is cut to fit the
                /// buffer when marshaled.
                /// </summary>
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4059)]
                public string filePath;

                /// <summary>
                /// Two 8-byte integers follow the path buffer directly with no padding, at byte
                /// offsets 8118 and 8126.
                /// </summary>
                public long startTime;
                public long duration;

                /// <summary>
                /// The colour buffer starts at offset 8134 and takes 510 bytes, so the whole native
                /// VideoSource is 8644 bytes.
                /// </summary>
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
                public string frameColor;
            }

            // AudioSource構造体
            [Serializable]
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
            public struct AudioSource
            {
                /// <summary>
                /// The layout is the same as VideoSource's first three fields without the colour
                /// buffer, so AudioSource marshals to 8134 bytes.
                /// </summary>
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4059)]
                public string filePath;

                public long startTime;
                public long duration;
            }
        }

        /// <summary>
        /// Holds the handles allocated by SetVideoSource, SetAudioSource and SetCallBack for every
        /// instance. Only Dispose frees them.
        /// </summary>
        private static List<GCHandle> _gch = new List<GCHandle>();
        /// <summary>
        /// Set by ConvertInit and cleared by Dispose or Concatenate, so that Dispose closes the
        /// native session at most once.
        /// </summary>
        private static bool _IsSessionOpen = false;

        /// <summary>
        /// A second call does nothing more, because the flag is already false and the list is
        /// already empty.
        /// </summary>
        public void Dispose()
        {
            Logger.Debug("MediaConcatDLLWrapper.Dispose()");
            // セッションのクローズ
            if (_IsSessionOpen)
            {
                // The flag is cleared before CloseSession is called. The result of that call is
                // ignored, so a failed close still counts as closed.
                _IsSessionOpen = false;
                NativeMethods.CloseSession();
            }

            // GCロックを解放
            foreach (var h in _gch)
            {
                // Skips handles that are no longer allocated, so Free is never called on them
                // again.
                if (h.IsAllocated)
                {
                    Logger.Debug("GCHander Free:" + h.Target);
                    h.Free();
                }
            }
            
            // 内部リストをクリア
            _gch.Clear();
        }

        /// <summary>
        /// The only place where COM is initialized and the session is created. The other methods
        /// assume both have already happened.
        /// </summary>
        public void ConvertInit()
        {
            // COMの初期化
            int ret = NativeMethods.CoInitialize(IntPtr.Zero);
            Logger.Debug("CoInitialize:" + ret);

            // Runs whatever the CoInitialize result was. Only its return value is logged.
            int test = NativeMethods.ShowError();
            Logger.Debug("CoInit:" + test);

            // A negative HRESULT means COM initialization failed. In that case the method returns
            // without a session and without an exception. A non-negative result, such as the one
            // for an already initialized thread, continues.
            if (ret < 0)
            {
                return;
            }
            // セッション生成
            ret = NativeMethods.CreateSession();
            // The flag is set before the result is checked. After a failed CreateSession it stays
            // true, so a later Dispose still calls CloseSession.
            _IsSessionOpen = true;
            if (ret < 0)
            {
                Logger.Error("ErrorCode:" + ret);
                throw new DafConvertException(
                      string.Format(DafConvertResource.EX_ENCODE,
                            DafConvertResource.MEDIAFOUNDATION_SESSION_FAILED));
            }
     }

        /// <summary>
        /// Appends the sources in list order and stops at the first negative result: it disposes,
        /// then throws. An empty list appends nothing.
        /// </summary>
        public void SetVideoSource(List<VideoSrc> videoSourceList)
        {
            foreach (var v in videoSourceList)
            {
                Logger.Debug("VideoSrc");
                Logger.Debug("  FilePath :" + v.FilePath);
                Logger.Debug("  startTime:" + v.SourceStartTime);
                Logger.Debug("  Duration :" + v.Duration);

                // The native struct gets the source's media offset and its sequence length with no
                // unit conversion. For example, StartTime 2000, EndTime 5000 and SourceStartTime
                // 500 give startTime 500 and duration 3000.
                var vs = new NativeMethods.VideoSource
                               {
                                     filePath = v.FilePath,
                                     startTime = v.SourceStartTime,
                                     duration = v.Duration,
                                     frameColor = ""
                               };
                // The handle is recorded in _gch before the native call, so Dispose frees it
                // whether or not the append succeeds.
                _gch.Add(GCHandle.Alloc(vs));
                // The struct is marshaled by reference into the fixed 8644-byte layout described
                // above.
                var ret = NativeMethods.AppendVideoSource(ref vs);
                if (ret < 0)
                {
                    Logger.Error("ErrorCode:" + ret);
                    Dispose();
                    throw new DafConvertException(
                          string.Format(DafConvertResource.EX_ENCODE,
                                DafConvertResource.VIDEO_ADD_FAILED));
                }

            }
        }

        /// <summary>
        /// Works like SetVideoSource, but builds the shorter AudioSource without a frame colour.
        /// </summary>
        public void SetAudioSource(List<AudioSrc> audioSourceList)
        {
            foreach (var a in audioSourceList)
            {
                Logger.Debug("AudioSrc");
                Logger.Debug("  FilePath :" + a.FilePath);
                Logger.Debug("  startTime:" + a.SourceStartTime);
                Logger.Debug("  Duration :" + a.Duration);

                var audioSource = new NativeMethods.AudioSource
                      {
                            filePath = a.FilePath,
                            startTime = a.SourceStartTime,
                            duration = a.Duration
                      };
                // Recorded before the native call for the same reason as in SetVideoSource.
                _gch.Add(GCHandle.Alloc(audioSource));
                var ret = NativeMethods.AppendAudioSource(ref audioSource);
                if (ret < 0)
                {
                    Logger.Error("ErrorCode:" + ret);
                    Dispose();
                    throw new DafConvertException(
                          string.Format(DafConvertResource.EX_ENCODE,
                                DafConvertResource.AUDIO_ADD_FAILED));
                }
            }
        }

        /// <summary>
        /// The path is passed as a UTF-16 string. A negative result disposes the session and
        /// handles, then throws.
        /// </summary>
        public void SetOutputFile(string outputFilePath)
        {
            var ret = NativeMethods.SetOutputFile(outputFilePath);
            if (ret < 0)
            {
                Logger.Error("ErrorCode:" + ret);
                Dispose();
                throw new DafConvertException(
                      string.Format(DafConvertResource.EX_ENCODE,
                            DafConvertResource.OUTPUT_MP4_SETTING_FAILED));
            }
        }

        /// <summary>
        /// A Normal GCHandle keeps the delegate reachable for as long as the native side may call
        /// it. The handle is freed only in Dispose.
        /// </summary>
        public void SetCallBack(CallbackDelegate callback)
        {
            // ガベージコレクタで関数の位置を移動させないように GCHandle でハンドルを保持する
            _gch.Add(GCHandle.Alloc(callback));
            // Passes 1000 as the msec argument to session 0. This import uses StdCall, unlike most
            // of the library imports.
            var ret = NativeMethods.SetCallback(callback, 1000);
            if (ret < 0)
            {
                Logger.Error("ErrorCode:" + ret);
                Dispose();
                throw new DafConvertException(
                      string.Format(DafConvertResource.EX_ENCODE,
                            DafConvertResource.CALLBACK_FUNCTION_SETTING_FAILED));
            }
        }

        // 進捗通知用コールバック関数のデリゲート
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int CallbackDelegate(int iMsecfloat, float fProgress, bool bDone, bool bAbort, IntPtr pUserData);

        /// <summary>
        /// Runs the join on session 0 and closes the session on every path. It does not free the GC
        /// handles, which still needs Dispose.
        /// </summary>
        public void Concatenate()
        {
            var ret = NativeMethods.Concatenate();
            if (ret < 0)
            {
                Logger.Error("ErrorCode:" + ret);
                // On failure the session is closed directly and the flag cleared, but the handles
                // stay allocated. The negative code is appended to the message text, for example a
                // result of -3 adds "-3".
                NativeMethods.CloseSession();
                _IsSessionOpen = false;
                throw new DafConvertException(
                        string.Format(DafConvertResource.EX_ENCODE,
                        DafConvertResource.MP4_CONVERT_FAILED + ret));
            }
            // On success a failing close is only logged at Info level and does not throw.
            ret = NativeMethods.CloseSession();
            _IsSessionOpen = false;
            if (ret < 0)
            {
                Logger.Info("MediaConcatDllWrapper.CloseSession Error:" + ret);
            }
        }

        /// <summary>
        /// Unlike the source, output and callback setters, this setter and the ones below throw
        /// without calling Dispose. The session and handles stay as they are.
        /// </summary>
        public void SetVideoCodec(string codecName)
        {
            int ret = NativeMethods.SetVideoCodecFromExternal(codecName);
            if (ret < 0)
            {
                Logger.Error("VideoCodecError:" + ret);
                throw new DafConvertException(
                        string.Format(DafConvertResource.EX_ENCODE,
                        DafConvertResource.MP4_CONVERT_SETTING_FAILED +
                        DafConvertResource.MP4_CONVERT_SETTING_VIDEOCODEC_FAILED));
            }
        }

        public void SetAudioCodec(string codecName)
        {
            int ret = NativeMethods.SetAudioCodecFromExternal(codecName);
            if (ret < 0)
            {
                Logger.Error("AudioCodecError:" + ret);
                throw new DafConvertException(
                        string.Format(DafConvertResource.EX_ENCODE,
                        DafConvertResource.MP4_CONVERT_SETTING_FAILED +
                        DafConvertResource.MP4_CONVERT_SETTING_AUDIOCODEC_FAILED));
            }
        }

        public void SetFrameRate(long framerate)
        {
            // The frame rate is sent unchanged as property 12.
            int ret = NativeMethods.SetParamFromExternal(NativeMethods.Properties.FRAME_RATE, framerate);
            if (ret < 0)
            {
                Logger.Error("FrameRateError:" + ret);
                throw new DafConvertException(
                        string.Format(DafConvertResource.EX_ENCODE,
                        DafConvertResource.MP4_CONVERT_SETTING_FAILED +
                        DafConvertResource.MP4_CONVERT_SETTING_FRAMERATE_FAILED));
            }
        }

        public void SetFrameSize(double width, double height)
        {
            // Each dimension is truncated toward zero before formatting. For example, 1920.7 by
            // 1080.0 becomes the string "1920x1080".
            int ret = NativeMethods.SetFrameSizeFromExternal((int)width + "x" + (int)height);
            if (ret < 0)
            {
                Logger.Error("FrameSizeError:" + ret);
                throw new DafConvertException(
                        string.Format(DafConvertResource.EX_ENCODE,
                        DafConvertResource.MP4_CONVERT_SETTING_FAILED +
                        DafConvertResource.MP4_CONVERT_SETTING_FRAMESIZE_FAILED));
            }
        }

        public void SetVideoBitrate(long bitrate)
        {
            int ret = NativeMethods.SetParamFromExternal(NativeMethods.Properties.VIDEO_BIT_RATE, bitrate);
            if (ret < 0)
            {
                Logger.Error("VideoBitRateError:" + ret);
                throw new DafConvertException(
                        string.Format(DafConvertResource.EX_ENCODE,
                        DafConvertResource.MP4_CONVERT_SETTING_FAILED +
                        DafConvertResource.MP4_CONVERT_SETTING_VIDEOBITRATE_FAILED));
            }
        }
        public void SetKeyframeInterval(long interval)
        {
            // MediaConcatDLLの仕様で単位が100nsのためミリ秒の設定値に10000をかける。
            int ret = NativeMethods.SetParamFromExternal(NativeMethods.Properties.KEYFRAME_INTERVAL, interval*10000);
            if (ret < 0)
            {
                Logger.Error("VideoBitRateError:" + ret);
                throw new DafConvertException(
                        string.Format(DafConvertResource.EX_ENCODE,
                        DafConvertResource.MP4_CONVERT_SETTING_FAILED +
                        DafConvertResource.MP4_CONVERT_SETTING_KEYFRAMEINTERVAL_FAILED));
            }
        }
        public void SetAudioSampleRate(long sampleRate)
        {
            // The sample rate is sent unchanged as property 21.
            int ret = NativeMethods.SetParamFromExternal(NativeMethods.Properties.AUDIO_SAMPLE_RATE, sampleRate);
            if (ret < 0)
            {
                Logger.Error("AudioSamplerateError:" + ret);
                throw new DafConvertException(
                        string.Format(DafConvertResource.EX_ENCODE,
                        DafConvertResource.MP4_CONVERT_SETTING_FAILED +
                        DafConvertResource.MP4_CONVERT_SETTING_AUDIOSAMPLERATE_FAILED));
            }
        }

        public void SetAudioBitrate(long bitrate)
        {
            // The bit rate is sent unchanged as property 20.
            int ret = NativeMethods.SetParamFromExternal(NativeMethods.Properties.AUDIO_BIT_RATE, bitrate);
            if (ret < 0)
            {
                Logger.Error("AudioBitRateError:" + ret);
                throw new DafConvertException(
                        string.Format(DafConvertResource.EX_ENCODE,
                        DafConvertResource.MP4_CONVERT_SETTING_FAILED +
                        DafConvertResource.MP4_CONVERT_SETTING_SOUNDBITRATE_FAILED));
            }
        }

        public void SetAudioChannel(int channelNo)
        {
            // The int channel count is widened to long and sent as property 24.
            int ret = NativeMethods.SetParamFromExternal(NativeMethods.Properties.AUDIO_CHANNEL, channelNo);
            if (ret < 0)
            {
                Logger.Error("AudioChannelError:" + ret);
                throw new DafConvertException(
                        string.Format(DafConvertResource.EX_ENCODE,
                        DafConvertResource.MP4_CONVERT_SETTING_FAILED +
                        DafConvertResource.MP4_CONVERT_SETTING_AUDIOCHANNEL_FAILED));
            }
        }
    }
}
