// Stand-in for the Media Foundation engine classes behind MfConvertMgr (MFHelper, SimpleFastEncode,
// PackedINT32, PackedSize): the encode hands on to ffmpeg. Compiled into AuthorDafConvert, because
// ISimpleEncode is internal there. The engine's Windows Media codecs map to ffmpeg's WMV/WMA
// encoders (VC-1 has no ffmpeg encoder; wmv2 takes its place).
using System;
using System.Diagnostics;
using System.Globalization;
using Stubs;
using TalviTec.DorvaVik.Author.DafConvert.MediaFoundation.Common;
using TalviTec.DorvaVik.Author.DafConvert.MediaFoundation.Interfaces;

namespace TalviTec.DorvaVik.Author.DafConvert.MediaFoundation.Classes
{
    /// <summary>Media Foundation start-up: nothing to start for ffmpeg.</summary>
    public static class MFHelper
    {
        public static void MFStartup()
        {
        }
    }

    /// <summary>Two 32-bit values packed as one (numerator/denominator).</summary>
    public class PackedINT32
    {
        public PackedINT32(int high, int low)
        {
            High = high;
            Low = low;
        }

        public int High { get; private set; }

        public int Low { get; private set; }
    }

    /// <summary>Frame width and height.</summary>
    public class PackedSize
    {
        public PackedSize(uint width, uint height)
        {
            Width = width;
            Height = height;
        }

        public uint Width { get; private set; }

        public uint Height { get; private set; }
    }

    /// <summary>
    /// Encodes inputURL into outputURL with the given formats (null: no such track). Positions are in
    /// 100 ns units; an end of 0 means the end of the input. Runs on the calling thread and raises its
    /// events there; CancelAsync (from another thread) stops the encode, which then completes.
    /// </summary>
    internal class SimpleFastEncode : ISimpleEncode
    {
        private Process _process;

        private bool _isCanceled;

        public event EncodeProgressHandler EncodeProgress;

        public event EventHandler EncodeCompleted;

        public event EncodeErrorHandler EncodeError;

        public void Encode(string inputURL, string outputURL, AudioFormat audioOutput, VideoFormat videoOutput, ulong startPosition, ulong endPosition)
        {
            string arguments = "-y -nostdin";
            if (startPosition > 0)
            {
                arguments += " -ss " + Seconds(startPosition);
            }
            if (endPosition > startPosition)
            {
                arguments += " -t " + Seconds(endPosition - startPosition);
            }
            arguments += " -i " + Ffmpeg.Quote(inputURL);
            if (videoOutput == null)
            {
                arguments += " -vn";
            }
            else
            {
                arguments += " -c:v " + GetEncoder(videoOutput.SubType) + " -pix_fmt yuv420p";
                if (videoOutput.AvgBitRate > 0)
                {
                    arguments += " -b:v " + videoOutput.AvgBitRate;
                }
                if (videoOutput.FrameRate != null)
                {
                    arguments += " -r " + videoOutput.FrameRate.High + "/" + videoOutput.FrameRate.Low;
                }
                if (videoOutput.FrameSize != null)
                {
                    arguments += " -s " + videoOutput.FrameSize.Width + "x" + videoOutput.FrameSize.Height;
                }
            }
            arguments += audioOutput == null ? " -an" : " -c:a " + GetEncoder(audioOutput.SubType);
            arguments += " -progress pipe:1 " + Ffmpeg.Quote(outputURL);

            double total = endPosition > startPosition ? (endPosition - startPosition) / 10.0 : 0;
            string error;
            using (_process = Ffmpeg.Start("ffmpeg", arguments))
            {
                var errorText = _process.StandardError.ReadToEndAsync();
                string line;
                while ((line = _process.StandardOutput.ReadLine()) != null)
                {
                    if (total > 0 && line.StartsWith("out_time_us=") && EncodeProgress != null)
                    {
                        long us;
                        if (long.TryParse(line.Substring("out_time_us=".Length), out us))
                        {
                            EncodeProgress(Math.Min(100.0, us * 100.0 / total));
                        }
                    }
                }
                _process.WaitForExit();
                error = _process.ExitCode == 0 || _isCanceled ? null : errorText.Result.Trim();
            }
            _process = null;
            if (error != null)
            {
                if (EncodeError != null)
                {
                    EncodeError(new Exception("ffmpeg: " + error));
                }
                return;
            }
            if (EncodeCompleted != null)
            {
                EncodeCompleted(this, EventArgs.Empty);
            }
        }

        public void CancelAsync()
        {
            _isCanceled = true;
            Process process = _process;
            if (process != null && !process.HasExited)
            {
                process.Kill();
            }
        }

        public bool IsBusy()
        {
            return _process != null;
        }

        private static string Seconds(ulong position)
        {
            return (position / 10000000.0).ToString("0.###", CultureInfo.InvariantCulture);
        }

        /// <summary>ffmpeg encoder for a Media Foundation subtype GUID (its first field is the FourCC or wave format tag).</summary>
        private static string GetEncoder(string subType)
        {
            switch (uint.Parse(subType.Substring(0, 8), NumberStyles.HexNumber))
            {
                case 0x31435657: // WVC1
                case 0x33564D57: // WMV3
                case 0x32564D57: // WMV2
                    return "wmv2";
                case 0x31564D57: // WMV1
                    return "wmv1";
                case 0x34363248: // H264
                    return "libx264";
                case 0x00001610: // AAC
                    return "aac";
                default:         // 0x160-0x163 Windows Media Audio
                    return "wmav2";
            }
        }
    }
}
