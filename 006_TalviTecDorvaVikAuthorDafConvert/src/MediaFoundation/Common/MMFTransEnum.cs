/*
 * Enumerations and fixed-layout structs shared with native Media Foundation code: codec choices,
 * device kinds, display modes, callback event codes, property ids, and device and source
 * descriptions. The structs marshal Unicode strings with Pack = 1. Each string field is an inline
 * buffer of fixed character length (1024, 4059 or 255), so longer values are truncated when
 * marshalled.
 */
using System;
using System.Runtime.InteropServices;

namespace TalviTec.DorvaVik.Author.DafConvert.MediaFoundation.Common
{
    /// <summary>
    /// 映像コーデック
    /// </summary>
    public enum VideoCodec
    {
        /// <summary>
        /// These members have no explicit values, so they are numbered by position: MSS2 0, WMV1 1,
        /// WMV2 2, WMV3 3. Inserting or reordering members changes those numbers.
        /// </summary>
        MSS2,    // WMV
        WMV1,    // WMC(Windows Media Video 7)
        WMV2,    // WMC(Windows Media Video 8)
        WMV3,    // WMC(Windows Media Video 9)
    }

    /// <summary>
    /// 音声コーデック
    /// </summary>
    public enum AudioCodec
    {
        /// <summary>
        /// Numbered by position as well: wma2 is 0 and wma3 is 1.
        /// </summary>
        wma2,      // (Windows Media Audio 8)
        wma3,      // (Windows Media Audio 9)
    }

    /// <summary>
    /// デバイス種別
    /// </summary>
    public enum DeviceType
    {
        /// <summary>
        /// Unknown is 0, the value a default-initialized DeviceType holds.
        /// </summary>
        Unknown = 0,
        AudioCaptureDevice = 1,
        VideoCaptureDevice = 2,
    }

    /// <summary>
    /// 表示モード
    /// </summary>
    public enum DisplayMode
    {
        DM_ASPECT_RATIO = 0,
        DM_FILL_WINDOW = 1,
    }

    /// <summary>
    /// コールバックイベント種別
    /// </summary>
    public enum EventCode
    {
        /// <summary>
        /// These codes arrive as the first argument of CallbackDelegate, with an Int32 parameter
        /// passed alongside.
        /// </summary>
        EV_ERROR_EVENT = 0,
        EV_DEVICE_LOST = 1,
    }

    /// <summary>
    /// プロパティ種別
    /// </summary>
    public enum PropertyType
    {
        /// <summary>
        /// Explicit numbers 0 to 9 fix each setting's id: the video settings come first, then the
        /// audio settings, then the input and output files.
        /// </summary>
        VIDEO_CODEC = 0,
        VIDEO_FRAME_SIZE = 1,
        VIDEO_FRAME_RATE = 2,
        VIDEO_BIT_RATE = 3,
        AUDIO_CODEC = 4,
        AUDIO_CHANNEL = 5,
        AUDIO_SAMPLE_RATE = 6,
        AUDIO_BIT_RATE = 7,
        INPUT_FILE = 8,
        OUTPUT_FILE = 9,
    }

    /// <summary>
    /// デバイス情報
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct Device
    {
        /// <summary>デバイス名</summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string szDeviceName;
        /// <summary>デバイス固有名</summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string szUniqueName;
        /// <summary>デバイス種別</summary>
        public int dtDeviceType;
        /// <summary>画面キャプチャか</summary>
        public int i32IsScreenCapture;
    }

    #region [ Convert Interface method parameter ]

    /// <summary>
    /// 変換対象ファイル情報
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct AudioSource
    {
        /// <summary>対象ファイル</summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4059)]
        public string filePath;
        /// <summary>変換開始時間</summary>
        public long startTime;
        /// <summary>変換データ長</summary>
        public long duration;
    }

    /// <summary>
    /// 入力画像情報
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct VideoSource
    {
        /// <summary>対象ファイル</summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4059)]
        public string filePath;
        /// <summary>変換開始時間</summary>
        public long startTime;
        /// <summary>変換データ長</summary>
        public long duration;
        /// <summary>フレームカラー</summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
        public string frameColor;
    }
    #endregion
}
