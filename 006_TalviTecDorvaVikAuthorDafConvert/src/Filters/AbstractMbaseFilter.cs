/*
 * Produces JPEG snapshot images from a video file and reads a video's duration through two
 * DepoDshow COM objects, which are created on first use and kept for the life of the filter.
 * Subclasses either fill ShotImage entries with their own paths and call the two-argument
 * CreateSnapshots, or call the four-argument form. That form first names every file under an
 * output folder from its time and a prefix, then hands off to the two-argument form. Each image
 * raises ImageSnapProgress, and Dispose releases whichever COM objects were created.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using log4net;

using TalviTec.DorvaVik.Author.DafConvert.Properties;
using System.Windows;

namespace TalviTec.DorvaVik.Author.DafConvert.Filters {
    public class AbstractMbaseFilter : AbstractConvertFilter {
        /// <summary>イメージ生成イベント</summary>
        protected event EventHandler<EventArgs> ImageSnapProgress;

        /// <summary>
        /// Created lazily by GetDuration and reused on later calls; released in Dispose.
        /// </summary>
        private DepoDshow.IMediaInfo _mediaInfo;
        /// <summary>
        /// Created lazily by CreateSnapshots and reused; its movie file name is set again on each
        /// call.
        /// </summary>
        private DepoDshow.ISnapshot _snapshot;

        protected AbstractMbaseFilter() {

        }

        public override void Dispose() {
            // Fields that were never created stay null and are skipped, so Dispose works whether
            // or not either method ran.
            if(_snapshot != null && Marshal.IsComObject(_snapshot)) {
                Marshal.ReleaseComObject(_snapshot);
            }
            if(_mediaInfo != null && Marshal.IsComObject(_mediaInfo)) {
                Marshal.ReleaseComObject(_mediaInfo);
            }
            base.Dispose();
        }

        /// <summary>
        /// スナップショットを生成する
        /// </summary>
        /// <exception cref="DafConvertException">スナップ作成に失敗した場合</exception>
        protected void CreateSnapshots(ShotImage[] images, string videoFile) {
            try {
                if(_snapshot == null) {
                    _snapshot = new DepoDshow.SnapshotClass();
                }
                _snapshot.MovieFilename = videoFile;
                for(int i = 0; i < images.Length; i++) {
                    CheckAborted();

                    int width = images[i].Width;
                    int height = images[i].Height;
                    // Zero or negative sizes are raised to 1, so SetJpegSize always gets at least
                    // 1x1; a ShotImage with Width 0 and Height 240 is shot at 1x240.
                    if(width < 1) {
                        width = 1;
                    }
                    if(height < 1) {
                        height = 1;
                    }
                    _snapshot.SetJpegSize(width, height);
                    _snapshot.Shot(images[i].Time, images[i].File);

                    if(ImageSnapProgress != null) {
                        FilterProgressArgs args = new FilterProgressArgs();
                        args.Message = "CreateSnapshots";
                        // Progress is the share of images done before this one, so 4 images report
                        // 0, 0.25, 0.5 and 0.75 and never reach 1.
                        args.Progress = (double)i / (double)images.Length;
                        ImageSnapProgress(null, args);
                    }
                }
            } catch(DafConvertException) {
                // A DafConvertException passes through unchanged so it is not wrapped twice; any
                // other exception is wrapped with its message formatted into the EX_SNAPSHOT text.
                throw;
            } catch(Exception e) {
                throw new DafConvertException(
                    string.Format(DafConvertResource.EX_SNAPSHOT, e.Message), e);
            }
        }

        protected void CreateSnapshots(
                ShotImage[] images, string videoFile, string outputFolder, string prefix) {
            for(int i = 0; i < images.Length; i++) {
                CheckAborted();

                // ShotImage is a struct, so the path is written through the array element; copying
                // the element to a local first would leave the array unchanged.
                images[i].File = GetImageFile(outputFolder, images[i].Time, prefix);

                if(ImageSnapProgress != null) {
                    FilterProgressArgs args = new FilterProgressArgs();
                    args.Message = "CreateSnapshots";
                    // This naming pass reports progress with the same message, and the call below
                    // reports from 0 again, so listeners see the sequence twice.
                    args.Progress = (double)i / (double)images.Length;
                    ImageSnapProgress(null, args);
                }
            }
            CreateSnapshots(images, videoFile);
        }

        private string GetImageFile(string outputFolder, int time, string prefix) {
            // With prefix cap and time 1234 the name is cap_0000001234.jpg; a time of -5 gives
            // cap_00000000-5.jpg.
            string fileName = prefix + "_" + time.ToString().PadLeft(10, '0') + ".jpg";
            return (Path.Combine(outputFolder, fileName));
        }

        /// <summary>イメージを出力するファォルダ名を取得する</summary>
        protected string GetImageFolder(string projectFolder) {
            // Gives projectFolder, then web, then thumb, creating it and any missing parent
            // folders when absent.
            string folderPath = Path.Combine(Path.Combine(projectFolder, "web"), "thumb");
            if(!Directory.Exists(folderPath)) {
                Directory.CreateDirectory(folderPath);
            }
            return folderPath;
        }

        /// <summary>
        /// 動画ファイルの時間を取得する
        /// </summary>
        protected int GetDuration(string videoFile) {
            try {
                if(_mediaInfo == null) {
                    _mediaInfo = new DepoDshow.MediaInfoClass();
                }
                _mediaInfo.GetMediaInfo(videoFile);
                return _mediaInfo.Duration;
            } catch(Exception e) {
                // Any failure, in creating the COM object or reading the file, becomes a
                // DafConvertException with the EX_MEDIA_CHECK_FILE_LOAD message and the original
                // as inner exception.
                throw new DafConvertException(DafConvertResource.EX_MEDIA_CHECK_FILE_LOAD, e);
            }
        }

        /// <summary>
        /// One snapshot request: the time passed to Shot, the JPEG size and the output path.
        /// </summary>
        protected struct ShotImage {
            public string File;
            public int Height;
            public int Time;
            public int Width;

            public override string ToString() {
                return string.Format("ShotImage({0},{1},{2})", Time, Width, Height);
            }
        }

    }
}
