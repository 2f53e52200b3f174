/*
 * Plain data holders for video and audio encoding settings, default encoding values, and the
 * success code of a wrapper call.
 */
namespace TalviTec.DorvaVik.Author.DafConvert.MediaFoundation.Common
{
    public class VideoProfile
    {
        public long Bitrate;
        public long FrameRate;
        public ulong FrameWidth;
        public ulong FrameHeight;

        /// <summary>
        /// Packs width into the upper 32 bits and height into the lower 32, so 640x480 gives 640
        /// &lt;&lt; 32 | 480 = 2748779069920; a zero width or height returns 0 instead.
        /// </summary>
        public long GetFrameSize()
        {
            if (FrameWidth == 0 || FrameHeight == 0)
            {
                return 0;
            }
            return (long)FrameWidth << 32 | (long)FrameHeight;
        }
    }

    public class AudioProfile
    {
        public long Codec;
        public long Bitrate;
        public long Channels;
        public long BitsPerSample;
        public long SampleRate;
    }

    public class ProfileConstant
    {
        //videio
        public const int VIDEO_BIT_RATE = 1500000;      //bit rate(bps)1.5M
        public const int VIDEO_FRAME_RATE = 29970;      //Frame rate(fps*1000) 29.97

        //audio
        public const int AUDIO_BIT_RATE = 128000;
        public const int AUDIO_CHANNELS = 2;
        public const int AUDIO_SAMPLE_RATE = 44100;
    }

    public class WrapperResult
    {
        /// <summary> Wrap process is successful. </summary>
        public const int WRAP_SUCCESSFUL = 0;
    }
}
