/*
 * Reads video or audio source lists back from an XML file with XmlSerializer. The file is opened
 * for reading and disposed by the using block even when deserialization throws. Only public
 * properties with setters are restored, so Duration is always recomputed from StartTime and
 * EndTime.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace TalviTec.DorvaVik.Author.DafConvert
{
    // メディアのソースリストを直接XMLにシリアライズ・デシリアライズする

    [ExcludeFromCodeCoverage]
    public static class MediaSrcSerializer
    {
        // 動画ソースリストのVideoSourceを逆シリアライズする

        public static List<VideoSrc> VideoSourceDeeserialize(string xmlFilePath)
        {
            List<VideoSrc> src;

            // xmlファイルの読み込みを開く
            using (var xmlReader = new FileStream(xmlFilePath, FileMode.Open))
            {
                // シリアライザの生成
                var sz = new XmlSerializer(typeof(List<VideoSrc>));

                // リストを逆シリアル化する
                src = (List<VideoSrc>)sz.Deserialize(xmlReader);
            }

            return src;
        }

        // 音声ソースリストのAudioSourceを逆シリアライズする

        public static List<AudioSrc> AudioSourceDeeserialize(string xmlFilePath)
        {
            List<AudioSrc> src;

            // xmlファイルの読み込みを開く
            using (var xmlReader = new FileStream(xmlFilePath, FileMode.Open))
            {
                // シリアライザの生成
                var sz = new XmlSerializer(typeof(List<AudioSrc>));

                // XmlSerializer throws InvalidOperationException when the XML does not match a
                // list of AudioSrc.
                src = (List<AudioSrc>)sz.Deserialize(xmlReader);
            }

            return src;
        }
    }
}
