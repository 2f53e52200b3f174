/*
 * Sequential-layout media description for interop: codec ids with 255-character inline name
 * strings for video and audio, plus frame rate, frame size, bitrates, sample rate, channel count
 * and duration.
 */
using System;
using System.Runtime.InteropServices;

namespace TalviTec.DorvaVik.Author.DafConvert
{
    [StructLayout(LayoutKind.Sequential)]
    public struct KFMediaInfo
    {
        public Int64 videoCodec;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
        public String videoCodecString;
        public Int64 audioCodec;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
        public String audioCodecString;
        public Int64 videoFrameRate;
        public Int32 frameWidth;
        public Int32 frameHeight;
        public Int64 videoBitrate;
        public Int64 audioSampleRate;
        public Int64 audioChannel;
        public Int64 audioBitrate;
        public Int64 duration;
    }
}
