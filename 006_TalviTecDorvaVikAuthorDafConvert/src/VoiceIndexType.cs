/*
 * Language choice whose number VoiceIndexFilter passes on as both Mode and LanguageFlag.
 */
namespace TalviTec.DorvaVik.Author.DafConvert
{
    /// <summary>
    /// 音声インデックスの言語種別
    /// </summary>
    public enum VoiceIndexType : int
    {
        Japanese = 1,
        English = 2,
        Both = 3,
    }
}
