// Stand-in for the Media Foundation output formats that MfConvertMgr hands to the engine
// (see Classes.cs). In the Common namespace because ISimpleEncode imports only that one.
using TalviTec.DorvaVik.Author.DafConvert.MediaFoundation.Classes;

namespace TalviTec.DorvaVik.Author.DafConvert.MediaFoundation.Common
{
    /// <summary>Audio output format: the subtype GUID.</summary>
    public class AudioFormat
    {
        public AudioFormat(string subType)
        {
            SubType = subType;
        }

        public string SubType { get; private set; }
    }

    /// <summary>Video output format: the subtype GUID, bit rate, frame rate and frame size.</summary>
    public class VideoFormat
    {
        public VideoFormat(string subType)
        {
            SubType = subType;
        }

        public string SubType { get; private set; }

        public int AvgBitRate { get; set; }

        public PackedINT32 FrameRate { get; set; }

        public PackedSize FrameSize { get; set; }
    }
}
