/*
 * Helpers for filters that write converted stream files into a project folder and describe them as
 * an MdMaterial. GetOutputFile resets a wmv folder under the project and returns a path inside it.
 * GetMaterial builds source entries for a stream file and an optional sound file and takes the
 * material's DataSize from a duration read through MediaConvertWrapper. GetTimeSectionFile only
 * builds a path and touches nothing on disk.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;
using TalviTec.DorvaVik.Framework;
using TalviTec.DorvaVik.Server;
using TalviTec.DorvaVik.Author.DafConvert.Properties;

namespace TalviTec.DorvaVik.Author.DafConvert.Filters {
    public abstract class AbstractStreamFilter : AbstractConvertFilter {
        /// <summary>クオータ情報:動画の横幅</summary>
        private const string VIDEO_WIDTH_KEY = "VideoWidth";

        /// <summary>クオータ情報:動画の高さ</summary>
        private const string VIDEO_HEIGHT_KEY = "VideoHeight";

        /// <summary>クオータ情報:ビットレート</summary>
        private const string STREAM_BITRATE_KEY = "Bitrate";

        public AbstractStreamFilter() {
        }

        public override void Dispose() {
            //nop:
        }

        /// <summary>
        /// TLSファイル名を取得します。
        /// </summary>
        protected string GetTimeSectionFile(string projectFolder) {
            // Result is projectFolder combined with the PROJECT_FOLDER_NAME and TIMELINE_FILE_NAME
            // resource strings.
            return Path.Combine(Path.Combine(
                projectFolder, DafConvertResource.PROJECT_FOLDER_NAME),
                    DafConvertResource.TIMELINE_FILE_NAME);
        }

        /// <summary>
        /// 出力ファイルの名前を取得する
        /// </summary>
        protected string GetOutputFile(string projectFolder, string fileName) {
            // Each call empties and recreates the stream folder, so a second call deletes any
            // files written after the first.
            string streamFolder = CreateStreamFolder(projectFolder);
            return Path.Combine(streamFolder, fileName);
        }

        /// <summary>
        /// ストリームフォルダを作成する
        /// </summary>
        private string CreateStreamFolder(string projectFolder) {
            string streamFolder = Path.Combine(projectFolder, "wmv");
            // A recursive delete removes the folder and all its contents before it is recreated
            // empty.
            if(Directory.Exists(streamFolder)) {
                Directory.Delete(streamFolder, true);
            }
            Directory.CreateDirectory(streamFolder);
            return streamFolder;
        }

        /// <summary>
        /// 素材情報（MdMaterial）を作成する
        /// </summary>
        protected MdMaterial GetMaterial(string streamFile, string soundFile, Size? outputMovieSize = null) {
            List<MdSource> sources = new List<MdSource>();
            if(!string.IsNullOrEmpty(streamFile)) {
                MdSource stream = new MdSource();
                stream.Description = "既定";
                stream.MimeType = "video/mp4";
                stream.Title = "既定";
                stream.TypeId = (int)SourceType.Stream;
                // Only the file name is stored, without its folder.
                stream.URL = Path.GetFileName(streamFile);
                if(outputMovieSize.HasValue) {
                    // Size holds doubles, which are truncated to int here, so a width of 640.9 is
                    // stored as 640.
                    stream.SetData(VIDEO_WIDTH_KEY, (int)outputMovieSize.Value.Width);
                    stream.SetData(VIDEO_HEIGHT_KEY, (int)outputMovieSize.Value.Height);
                }
                sources.Add(stream);
            }
            if(!string.IsNullOrEmpty(soundFile)) {
                // Built the same way as the stream entry, but never carries a size.
                MdSource sound = new MdSource();
                sound.Description = "既定";
                sound.MimeType = "video/mp4";
                sound.Title = "既定";
                sound.TypeId = (int)SourceType.Stream;
                sound.URL = Path.GetFileName(soundFile);
                sources.Add(sound);
            }

            MdMaterial material = new MdMaterial();
            material.MaterialType = (int)MaterialType.File;
            // DataSize is taken from the sound file's duration, or from the stream file's
            // duration when no sound file is given.
            material.DataSize = GetDuration(string.IsNullOrEmpty(soundFile) ? streamFile : soundFile);
            material.Sources = sources.ToArray();
            material.Mp4Status = (int)Mp4Status.Finish;
            return material;
        }

        private long GetDuration(string videoFile) {
            // Integer division by 10 and then by 1000, so a duration of 50,000,000 becomes 5,000
            // and any remainder is dropped.
            return MediaConvertWrapper.GetMediaInfo(videoFile).duration / 10 / 1000;
        }
    }
}
