/*
 * Loads a list of encode profiles from an XML file with XmlSerializer and hands them out by index,
 * falling back to a built-in profile with codecs "h264" and "aac". Until LoadEncodeProfile has
 * run, GetEncodeProfile returns only the default. A failed load is logged at debug level and
 * leaves a one-entry list holding the default profile. EncodeProfile is the serializable record of
 * codec names, frame rate, output size, bitrates, keyframe interval and audio settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using log4net;

namespace TalviTec.DorvaVik.Author.DafConvert
{
    /// <summary>
    /// エンコードプロファイルマネージャです。
    /// </summary>
    public class EncodeProfileManager
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private List<EncodeProfile> _profileList;

        /// <summary>
        /// エンコードプロファイルを読み込みます
        /// </summary>
        public void LoadEncodeProfile(string profileFilePath)
        {
            try
            {
                //XML ファイル入力ストリームを作る
                var xmls = new XmlSerializer(typeof (List<EncodeProfile>));
                // FileShare.ReadWrite lets the file be opened even while another process has it
                // open for reading or writing.
                var fs = new FileStream(profileFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                var list = (List<EncodeProfile>) xmls.Deserialize(fs); 
                // Any earlier list is replaced only after deserialization succeeds; a failure
                // replaces it with the one-entry default list instead.
                _profileList = list;

            }
            catch (Exception ex)
            {
                Logger.Debug("EncodeProfile Load Error", ex);
                // After a failed load, index 0 is the default profile, and any larger index also
                // falls back to a default through GetEncodeProfile.
                _profileList = new List<EncodeProfile>();
                _profileList.Add(GetDefaultProfile());
            }
        }

        /// <summary>
        /// エンコードプロファイルをエクスポートします
        /// </summary>
        /// <param name="profileList"></param>
        /// <param name="outputFilePath"></param>
        [Obsolete]
        public void ProfileFileExport(List<EncodeProfile> profileList, string outputFilePath)
        {
            //XML ファイル出力ストリームを作る
            var xmls = new XmlSerializer(typeof (List<EncodeProfile>));
            // FileMode.Create overwrites an existing file at the output path.
            using (var fs = new FileStream(outputFilePath, FileMode.Create))
            {
                xmls.Serialize(fs, profileList); //XML 化
            }
        }

        /// <summary>
        /// エンコードプロファイルを取得します
        /// </summary>
        /// <param name="profileNo">プロファイル番号</param>
        /// <returns>エンコードプロファイル</returns>
        public EncodeProfile GetEncodeProfile(int profileNo)
        {
            // Example: with three profiles, numbers 0 to 2 return list entries and 3 returns a new
            // default. A negative number passes this check, and the indexer then throws
            // ArgumentOutOfRangeException.
            if (_profileList == null || _profileList.Count <= profileNo)
            {
                return GetDefaultProfile();
            }
            return _profileList[profileNo];
        }

        private EncodeProfile GetDefaultProfile()
        {
            // Each call builds a fresh instance, so a caller that changes the returned default
            // does not affect other callers.
            return new EncodeProfile
            {
                VideCodec = "h264",
                AudioCodec = "aac",
                Framerate = 30000,
                VideoWidth = 540,
                VideoHeight = 360,
                VideoBitrate = 452000,
                KeyframeInterval = 3000,
                AudioSampleRate = 44100,
                AudioBitrate = 96000,
                AudioChannel = 2,
            };
        }
    }

    /// <summary>
    /// エンコードプロファイルです
    /// </summary>
    [Serializable]
    public class EncodeProfile
    {
        /// <summary>
        /// ビデオコーデック名
        /// </summary>
        public string VideCodec { get; set; }

        /// <summary>
        /// オーディオコーデック名
        /// </summary>
        public string AudioCodec { get; set; }

        /// <summary>
        /// フレームレート
        /// </summary>
        public long Framerate { get; set; }

        /// <summary>
        /// 動画出力Width
        /// </summary>
        public int VideoWidth { get; set; }

        /// <summary>
        /// 動画出力Height
        /// </summary>
        public int VideoHeight { get; set; }

        /// <summary>
        /// 動画出力ビットレート
        /// </summary>
        public long VideoBitrate { get; set; }

        /// <summary>
        /// キーフレーム間隔時間
        /// </summary>
        public long KeyframeInterval { get; set; }

        /// <summary>
        /// オーディオサンプルレート
        /// </summary>
        public long AudioSampleRate { get; set; }

        /// <summary>
        /// オーディオビットレート
        /// </summary>
        public long AudioBitrate { get; set; }

        /// <summary>
        /// オーディオチャンネル
        /// </summary>
        public int AudioChannel { get; set; }
    }
}
