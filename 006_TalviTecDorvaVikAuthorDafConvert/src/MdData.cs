/*
 * Groups one conversion's metadata item, material and its mbase, voice index, sync and time index
 * table options as plain settable properties, with no logic of its own.
 */
using TalviTec.DorvaVik.Server;

namespace TalviTec.DorvaVik.Author.DafConvert
{
    public class MdData
    {
        public MetaDataItem MetaDataItem { get; set; }
        public MdMaterial MdMaterial { get; set; }
        public MbaseOption MbaseOption { get; set; }
        public VoiceIndexOption VoiceIndexOption { get; set; }
        public SyncOption SyncOption { get; set; }
        public TimeIndexTableOption TimeIndexTableOption { get; set; }
    }
}
