/*
 * Encodes either a single recording or a layered slider project into an MP4 movie, a sound file, a
 * small temporary WMV and converted slide clips, then records the results on the ConvertContext.
 * Execute calls Encode only when a source video file is set or a VideoSrc.xml or AudioSrc.xml
 * exists under the project folder. Encode makes the movie either by copying an MP4 unchanged or by
 * driving MediaConcatDllWrapper, then runs EncodeM4a, EncodeWmv and EncodeSlideMovie in that
 * order. Native progress flows through OnCallback and WmvEncodeProgressEvent into
 * FilterProgressEvent, and FilterCompletedEvent fires once at the end. The _mfConvert field is the
 * one piece of state shared by the WMV encode, its progress handler and Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using log4net;
using TalviTec.DorvaVik.Author.DafConvert.Properties;
using TalviTec.DorvaVik.Framework;
using TalviTec.DorvaVik.Server;

namespace TalviTec.DorvaVik.Author.DafConvert.Filters
{
    /// <summary>
    /// Filter step for the encoding stage; a context OutputType of "1" switches the whole path to
    /// audio-only output, whether the caller set it or EncodeMp4 set it for a source without video.
    /// </summary>
    public class EncodeFilter : AbstractStreamFilter, IConvertFilter
    {
        #region メンバ

        /// <summary>ロガー</summary>
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Current WMV converter: created in EncodeWmv, read by WmvEncodeProgressEvent to cancel
        /// it, and disposed and cleared in EncodeWmv's finally block or in Dispose.
        /// </summary>
        private MfConvertMgr _mfConvert;

        /// <summary>
        /// Fixed 224 by 126 frame used for the temporary WMV, and for the MP4 when OutputType is
        /// "1", regardless of the encode profile.
        /// </summary>
        private int TEMP_WMV_WIDTH = 224;
        private int TEMP_WMV_HEIGHT = 126;
        /// <summary>
        /// Codec ids that CanConvert maps to readable names before its acceptance checks; any id
        /// not listed keeps the string reported by the media info.
        /// </summary>
        private const long VIDEO_CODEC_WMV1 = 0x31766D77;
        private const long VIDEO_CODEC_WMV2 = 0x32766D77;
        private const long VIDEO_CODEC_WVC1 = 0x32766D77;
        private const long VIDEO_CODEC_H264 = 0x34363268;
        private const long AUDIO_CODEC_WMA_9_2 = 0x00000161;
        private const long AUDIO_CODEC_WMA_10 = 0x00000162;
        private const long AUDIO_CODEC_WMA_9_2_LOSSLESS = 0x00000163;
        private const long AUDIO_CODEC_AAC = 0x0000A106;
        #endregion

        #region イベント

        /// <summary>完了イベント</summary>
        public event EventHandler<EventArgs> FilterCompletedEvent;

        /// <summary>進捗イベント</summary>
        public event EventHandler<EventArgs> FilterProgressEvent;

        #endregion

        #region デストラクタ

        // デストラクタの処理をコントロールしない
        ~EncodeFilter()
        {
            Logger.Debug("~EncodeFilter()");
            // Only managed cleanup exists in Dispose(bool), so the finalizer path with disposing
            // false releases nothing.
            Dispose(false);
        }

        #endregion

        #region デコンストラクタ

        /// <summary>デコンストラクタ</summary>
        public override void Dispose()
        {
            Logger.Debug("EncodeFilter.Dispose()");
            // デストラクタが呼び出しを行わないようにする
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>デコンストラクタ</summary>
        /// <param name="disposing">マネージリソースを開放するかどうか</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clearing both events drops subscriber references; later raises find them null
                // and do nothing.
                FilterCompletedEvent = null;
                FilterProgressEvent = null;
                if (_mfConvert != null)
                {
                    _mfConvert.Dispose();
                    _mfConvert = null;
                }
            }
        }

        #endregion

        #region Execute

        /// <summary>実行</summary>
        /// <param name="context">変換情報</param>
        public virtual void Execute(ConvertContext context)
        {
            Logger.Debug("EncodeFilter Execute()");

            // Returns without output when there is neither a source file nor either slider XML, so
            // a project with no media passes through this filter unchanged.
            if (string.IsNullOrEmpty(context.SourceVideoFile) &&                 //Sync
                !(File.Exists(Path.Combine(context.ProjectFolder, "project", "VideoSrc.xml")) ||       //Slider
                File.Exists(Path.Combine(context.ProjectFolder, "project", "AudioSrc.xml"))))          //Slider
            {
                Logger.Debug("EncodeFilter SourceVideoFile or SourceLayersFile is null");
                return;
            }
            Encode(context);
        }

        #endregion

        #region Abort

        /// <summary>キャンセル要求</summary>
        public override void Abort()
        {
            Logger.Debug("EncodeFilter Abort()");
            base.Abort();
        }

        #endregion

        /// <summary>
        /// エンコード処理（mfConvert）
        /// </summary>
        /// <param name="context">変換情報</param>
        protected void Encode(ConvertContext context)
        {
            CheckAborted();
            Size videoSize = new Size();
            string outputMovieFileName = string.Empty;
            string outputWmaFileName = string.Empty;
            // Length passed to EncodeWmv; only the slider path sums into it, while the
            // single-source path leaves it at 0.
            long outputDuration = 0;
            List<AudioSrc> outputAudioSrcList = new List<AudioSrc>();
            // Maps a relative project path to its random-named work copy, so each distinct file is
            // copied once and every copy can be deleted at the end.
            Dictionary<string, string> sourceFiles = new Dictionary<string, string>();
            try
            {
                // Single-source path (editing or upload of one recording); the movie goes to the
                // path GetOutputFile gives for video.mp4.
                if (!string.IsNullOrEmpty(context.SourceVideoFile))
                {
                    //edit、VideoViewerからの編集、アップロードの場合
                    outputMovieFileName = this.GetOutputFile(context.ProjectFolder, "video.mp4");
                    outputWmaFileName = Path.Combine(context.ProjectFolder, "wmv\\sound.mp4");
                    bool encodeSkip = false;
                    // Copy shortcut: an MP4 source (extension compared in lower case, so ".MP4"
                    // matches) with profile 0 is used as the output as it is; any other extension
                    // or profile is re-encoded.
                    if (Path.GetExtension(context.SourceVideoFile).ToLower() == ".mp4" &&
                        context.ConvertParameter.ProfileNo == 0)
                    {
                        encodeSkip = true;
                    }

                    //会議の編集に入力されたソースが有効かどうか
                    ValidateSourceMediaFile(context.SourceVideoFile);

                    // Media info is read even for the shortcut, because CanConvert needs its
                    // codecs and the copied file's frame size comes from it.
                    KFMediaInfo kimData = MediaConvertWrapper.GetMediaInfo(context.SourceVideoFile);
                    CanConvert(kimData); //実行可能性チェック
                    if (encodeSkip)
                    {
                        Logger.Debug("mp4 encode Skip.");
                        // File.Copy without overwrite throws if the output path already exists;
                        // that IOException is wrapped as DafConvertException by the catch below.
                        File.Copy(context.SourceVideoFile, outputMovieFileName);
                        videoSize.Height = kimData.frameHeight;
                        videoSize.Width = kimData.frameWidth;
                    }
                    else
                    {
                        Logger.Debug("mp4 encode start.");
                        EncodeMp4(kimData, context, outputMovieFileName, out videoSize);
                    }
                    // The whole source becomes the single audio input for EncodeM4a, with EndTime
                    // being the media duration divided by A_MILLI_SEC_RATIO.
                    outputAudioSrcList.Add(new AudioSrc { FilePath = context.SourceVideoFile, SourceStartTime = 0, EndTime =  kimData.duration / (long)PrecisionTimeConvertHelper.A_MILLI_SEC_RATIO });   //wamaのファイル名のために入れている
                }

                else if (File.Exists(Path.Combine(context.ProjectFolder, "project", "VideoSrc.xml")) ||   //Slider
                    File.Exists(Path.Combine(context.ProjectFolder, "project", "AudioSrc.xml")))      //Slider
                {
                    CheckAborted();
                    // Both lists are read, whichever of the two XML files made this branch run.
                    List<VideoSrc> layerList = MediaSrcSerializer.VideoSourceDeeserialize(Path.Combine(context.ProjectFolder, "project", "VideoSrc.xml"));
                    outputAudioSrcList = MediaSrcSerializer.AudioSourceDeeserialize(Path.Combine(context.ProjectFolder, "project", "AudioSrc.xml"));
                    if (layerList.Count > 0)
                    {
                        foreach (var layer in layerList)
                        {
                            // Relative layer paths point into the project's wmv folder; the file
                            // is copied under a random name into WorkFolder so the original is
                            // never opened for encoding. Each name gets one copy, reused when the
                            // name comes again, and every copy is deleted at the end.
                            if (!string.IsNullOrEmpty(layer.FilePath) && !Path.IsPathRooted(layer.FilePath))
                            {
                                string sourceFile;
                                if (!sourceFiles.TryGetValue(layer.FilePath, out sourceFile))
                                {
                                    string file = Path.GetRandomFileName() + Path.GetExtension(layer.FilePath);
                                    sourceFile = Path.Combine(context.WorkFolder, file);
                                    File.Copy(Path.Combine(context.ProjectFolder, "wmv", layer.FilePath), sourceFile, true);
                                    sourceFiles.Add(layer.FilePath, sourceFile);
                                }
                                layer.FilePath = sourceFile;

                            }
                            ValidateSourceMediaFile(layer.FilePath);
                            // Example: layers with durations 3000 and 2000 give an outputDuration
                            // of 5000.
                            outputDuration = outputDuration + layer.Duration;
                        }
                    }

                    bool getOutputDuration = false;
                    // When the layers give no length (none, or all zero), audio durations are
                    // summed instead; for example no layers and two clips of 4000 and 1000 give
                    // 5000.
                    if (outputDuration == 0)
                    {
                        getOutputDuration = true;
                    }
                    foreach (var outputAudio in outputAudioSrcList)
                    {
                        // A narration whose stored path no longer exists is looked up by file name
                        // in web\narration, and that new path is then validated like any other.
                        if (outputAudio.IsNarration == true && !File.Exists(outputAudio.FilePath))
                        {
                            outputAudio.FilePath = Path.Combine(context.ProjectFolder, "web\\narration", Path.GetFileName(outputAudio.FilePath));
                        }
                        else if (!string.IsNullOrEmpty(outputAudio.FilePath) && !Path.IsPathRooted(outputAudio.FilePath))
                        {
                            // A relative audio path reuses the work copy already made for the same
                            // name, when one exists. That is the case when audio and video share
                            // one file, and it keeps the FilePath equality test below true for the
                            // copy shortcut.
                            string sourceFile;
                            if (!sourceFiles.TryGetValue(outputAudio.FilePath, out sourceFile))
                            {
                                string file = Path.GetRandomFileName() + Path.GetExtension(outputAudio.FilePath);
                                sourceFile = Path.Combine(context.WorkFolder, file);
                                // Relative .wma audio is copied from the doc folder, every other
                                // extension from the wmv folder.
                                if (Path.GetExtension(outputAudio.FilePath) == ".wma")
                                {
                                    File.Copy(Path.Combine(context.ProjectFolder, "doc", outputAudio.FilePath), sourceFile, true);
                                }
                                else
                                {
                                    File.Copy(Path.Combine(context.ProjectFolder, "wmv", outputAudio.FilePath), sourceFile, true);
                                }
                                sourceFiles.Add(outputAudio.FilePath, sourceFile);
                            }
                            outputAudio.FilePath = sourceFile;
                        }
                        ValidateSourceMediaFile(outputAudio.FilePath);
                        if (getOutputDuration)
                        {
                            outputDuration = outputDuration + outputAudio.Duration;
                        }
                    }

                    // A new wrapper is used for each encode; every encode in this class follows
                    // the same order: ConvertInit first, then sources, parameters, output file and
                    // callback, and Concatenate last, with the using block disposing the wrapper
                    // on every exit.
                    using (MediaConcatDllWrapper mcWrapper = new MediaConcatDllWrapper())
                    {
                        mcWrapper.ConvertInit();
                        Logger.Debug("OutputDuration:" + outputDuration);
                        mcWrapper.SetVideoSource(layerList);
                        mcWrapper.SetAudioSource(outputAudioSrcList);

                        //エンコード処理
                        videoSize = SetVideoConcatParam(context, mcWrapper, 0, 0, 0);
                        outputMovieFileName = GetOutputFile(context.ProjectFolder, "video.mp4");
                        // Shortcut for one untrimmed MP4: one layer and one audio input pointing
                        // to the same work copy, profile 0, and a total length equal to both the
                        // layer's Duration and OriginalDuration. For example a clip with
                        // OriginalDuration 60000 used whole is copied, while the same clip cut to
                        // 50000 is re-encoded.
                        if (context.ConvertParameter.ProfileNo == 0 &&
                            layerList.Count == 1 &&
                            outputAudioSrcList.Count == 1 &&
                            layerList[0].FilePath == outputAudioSrcList[0].FilePath &&
                            Path.GetExtension(layerList[0].FilePath).ToLower() == ".mp4" &&
                            (outputDuration == layerList[0].Duration) &&
                            (outputDuration == layerList[0].OriginalDuration))
                        {
                            Logger.Debug("mp4 encode Skip.");
                            // The profile was still applied above, but the copied file's real
                            // frame size replaces the profile size.
                            File.Copy(layerList[0].FilePath, outputMovieFileName);
                            KFMediaInfo kimData = MediaConvertWrapper.GetMediaInfo(layerList[0].FilePath);
                            videoSize.Height = kimData.frameHeight;
                            videoSize.Width = kimData.frameWidth;
                        }
                        else
                        {
                            mcWrapper.SetOutputFile(outputMovieFileName);
                            MediaConcatDllWrapper.CallbackDelegate functionCallback = new MediaConcatDllWrapper.CallbackDelegate(OnCallback);
                            mcWrapper.SetCallBack(functionCallback);

                            CheckAborted();
                            Logger.Debug("m4v変換開始");
                            mcWrapper.Concatenate();
                            Logger.Debug("m4v変換終了");

                            functionCallback = null;
                        }
                    }
                }

                CheckAborted();
                // Set again because the slider branch leaves it empty; both paths write the sound
                // to wmv\sound.mp4.
                outputWmaFileName = Path.Combine(context.ProjectFolder, "wmv\\sound.mp4");
                //m4a作成処理
                EncodeM4a(outputAudioSrcList, outputWmaFileName, context);

                CheckAborted();

                //wmv作成処理
                EncodeWmv(outputMovieFileName, outputDuration, context);

                CheckAborted();

                //資料画面変換
                EncodeSlideMovie(context);

                // The random-named work copies are deleted only after all encodes have used them; if
                // an exception occurs before this, they stay in WorkFolder.
                foreach (string sourceFile in sourceFiles.Values)
                {
                    File.Delete(sourceFile);
                }
            }
            catch (DafConvertException)
            {
                // DafConvertException時は再度ログ出力しない
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure, including those from the native wrappers or file copies, is
                // wrapped with the EX_ENCODE message and kept as the inner exception.
                throw new DafConvertException(string.Format(DafConvertResource.EX_ENCODE, ex.Message), ex);
            }
            CheckAborted();

            // OutputType "1" means audio-only output: the material is built from the sound file
            // alone, the movie is deleted and the sound file becomes SourceVideoFile for whatever
            // reads the context next.
            if (context.OutputType == "1")
            {
                context.MdData.MdMaterial = GetMaterial("", outputWmaFileName);
                string xmlfile = "voice_image.xml";
                // When doc\voice_image.xml exists it is put first in the sources, with TypeId 2
                // and MaterialType 2, ahead of the sources GetMaterial produced.
                if (File.Exists(Path.Combine(context.ProjectFolder, "doc", xmlfile)))
                {
                    MdSource vsrc = new MdSource();
                    vsrc.TypeId = 2;
                    vsrc.Title = xmlfile;
                    vsrc.Description = xmlfile;
                    vsrc.MimeType = "text/xml";
                    vsrc.URL = xmlfile;
                    List<MdSource> sourceList = new List<MdSource>();
                    sourceList.Add(vsrc);
                    sourceList.AddRange(context.MdData.MdMaterial.Sources);
                    context.MdData.MdMaterial.MaterialType = 2;
                    context.MdData.MdMaterial.Sources = sourceList.ToArray();
                }
                // Deleted only now, after the WMV stage has read it; the movie is not part of
                // audio-only output.
                File.Delete(outputMovieFileName);
                context.SourceVideoFile = outputWmaFileName;
            }
            else
            {
                // Video output: the material carries the movie, the sound and the frame size
                // chosen above, either the profile size or the copied file's own size.
                context.MdData.MdMaterial = GetMaterial(outputMovieFileName, outputWmaFileName, videoSize);
                context.SourceVideoFile = outputMovieFileName;
            }

            CheckAborted();

            //完了イベント
            if (FilterCompletedEvent != null)
            {
                FilterProgressArgs args = new FilterProgressArgs { Message = "EncodeFilter", Progress = 100.0 };
                FilterCompletedEvent(null, args);
            }
        }

        /// <summary>
        /// Re-encodes the single source file. A source with no video codec (videoCodec 0 or below)
        /// gets an empty video layer and sets context.OutputType to "1", which both shrinks the
        /// frame to 224 by 126 in SetVideoConcatParam and sends Encode into its audio-only ending.
        /// outputMovieSize is the size SetVideoConcatParam returns.
        /// </summary>
        private void EncodeMp4(KFMediaInfo src, ConvertContext context, string outputFileName, out Size outputMovieSize)
        {

            using (MediaConcatDllWrapper mcWrapper = new MediaConcatDllWrapper())
            {
                mcWrapper.ConvertInit();

                //映像
                List<VideoSrc> layerList = new List<VideoSrc>();
                if (src.videoCodec > 0)
                {
                    layerList.Add(new VideoSrc { FilePath = context.SourceVideoFile, SourceStartTime = 0, EndTime = src.duration / (long)PrecisionTimeConvertHelper.A_MILLI_SEC_RATIO });
                }
                else
                {
                    //音声のみの場合。編集画面の場合、音声のみだとAuthorで、映像+音声だとDAFMaterialで変換してしまう。
                    context.OutputType = "1";
                    layerList.Add(new VideoSrc { FilePath = "", SourceStartTime = 0, EndTime = src.duration / (long)PrecisionTimeConvertHelper.A_MILLI_SEC_RATIO });
                }
          
                //音声
                List<AudioSrc> outputAudioSrcList = new List<AudioSrc>();
                outputAudioSrcList.Add(new AudioSrc { FilePath = context.SourceVideoFile, SourceStartTime = 0, EndTime = src.duration / (long)PrecisionTimeConvertHelper.A_MILLI_SEC_RATIO });   //wamaのファイル名のために入れている

                mcWrapper.SetVideoSource(layerList);
                mcWrapper.SetAudioSource(outputAudioSrcList);
                
                outputMovieSize = SetVideoConcatParam(context, mcWrapper, src.frameWidth, src.frameHeight, 0);
                mcWrapper.SetOutputFile(outputFileName);
                MediaConcatDllWrapper.CallbackDelegate functionCallback = new MediaConcatDllWrapper.CallbackDelegate(OnCallback);
                mcWrapper.SetCallBack(functionCallback);

                CheckAborted();
                Logger.Debug("m4v変換開始");
                mcWrapper.Concatenate();
                Logger.Debug("m4v変換終了");

                functionCallback = null;
            }
        }

        /// <summary>
        /// Configures one wrapper from EncProfile.xml, which is reloaded on every call, using the
        /// profile chosen by context.ConvertParameter.ProfileNo, and returns the frame size it set.
        /// </summary>
        private Size SetVideoConcatParam(ConvertContext context, MediaConcatDllWrapper mcWrapper, long srcWidth, long srcHeight, long srcFramerate)
        {
            Logger.Debug("SetVideoConcatParam");
            Logger.Debug("ProfileNo:" + context.ConvertParameter.ProfileNo);

            EncodeProfileManager eProfileManager = new EncodeProfileManager();

            eProfileManager.LoadEncodeProfile(GetEncodeProfilePath());
            EncodeProfile currentProfile = eProfileManager.GetEncodeProfile(context.ConvertParameter.ProfileNo);

            mcWrapper.SetVideoCodec(currentProfile.VideCodec);
            mcWrapper.SetAudioCodec(currentProfile.AudioCodec);

            // Frame rate rule: a nonzero profile value wins; otherwise the source rate is used if
            // it is positive, else 30000. Every caller here passes srcFramerate 0, so the result
            // is the profile value or 30000.
            long frameRate = 0;
            if (srcFramerate <= 0)
            {
                if (currentProfile.Framerate == 0)
                {
                    frameRate = 30000;
                }
                else
                {
                    frameRate = currentProfile.Framerate;
                }
            }
            else
            {
                if (currentProfile.Framerate == 0)
                {
                    frameRate = srcFramerate;
                }
                else
                {
                    frameRate = currentProfile.Framerate;
                }
            }
            Logger.Debug("Framerate:" + frameRate); 
            mcWrapper.SetFrameRate(frameRate);
            Size size = new Size();
            // Audio-only output ignores the profile size and uses the fixed 224 by 126 frame.
            if (context.OutputType == "1")
            {
                size.Width = TEMP_WMV_WIDTH;
                size.Height = TEMP_WMV_HEIGHT;
            }
            else
            {
                size.Width = currentProfile.VideoWidth;
                size.Height = currentProfile.VideoHeight;
            }
            mcWrapper.SetFrameSize(size.Width, size.Height);
            mcWrapper.SetVideoBitrate(currentProfile.VideoBitrate);
            mcWrapper.SetKeyframeInterval(currentProfile.KeyframeInterval);

            mcWrapper.SetAudioSampleRate(currentProfile.AudioSampleRate);
            mcWrapper.SetAudioBitrate(currentProfile.AudioBitrate);
            mcWrapper.SetAudioChannel(currentProfile.AudioChannel);
            return size;
        }

        /// <summary>音声変換のパラメータセットを行う</summary>
        /// <param name="context">動作情報</param>
        /// <param name="mcWrapper">m4aエンコード用メディア処理Wrapperインスタンス</param>
        private void SetAudioConcatParam(ConvertContext context, MediaConcatDllWrapper mcWrapper)
        {
            // Same profile lookup as SetVideoConcatParam, but only the four audio values are set,
            // because the m4a encode has no video source.
            Logger.Debug("SetAudioConcatParam");
            Logger.Debug("ProfileNo:" + context.ConvertParameter.ProfileNo);

            EncodeProfileManager eProfileManager = new EncodeProfileManager();

            eProfileManager.LoadEncodeProfile(GetEncodeProfilePath());
            EncodeProfile currentProfile = eProfileManager.GetEncodeProfile(context.ConvertParameter.ProfileNo);

            mcWrapper.SetAudioCodec(currentProfile.AudioCodec);
            mcWrapper.SetAudioSampleRate(currentProfile.AudioSampleRate);
            mcWrapper.SetAudioBitrate(currentProfile.AudioBitrate);
            mcWrapper.SetAudioChannel(currentProfile.AudioChannel);
        }

        /// <summary>
        /// m4a作成(音声だけ資料動画処理用含む)
        /// </summary>
        /// <param name="audioSrcList">m4a変換の音声入力元情報のリスト</param>
        /// <param name="outputM4AFilePath">m4a変換結果出力ファイル。拡張子含むフルパス</param>
        /// <param name="context">変換情報</param>
        private void EncodeM4a(List<AudioSrc> audioSrcList, string outputM4AFilePath, ConvertContext context)
        {
            // Joins all audio inputs into one file with the profile's audio settings; no video
            // source is set, and progress goes through OnCallback like the MP4 encodes.
            using (MediaConcatDllWrapper mcWrapper = new MediaConcatDllWrapper())
            {
                mcWrapper.ConvertInit();

                mcWrapper.SetAudioSource(audioSrcList);

                //ここからエンコード処理
                SetAudioConcatParam(context, mcWrapper);

                mcWrapper.SetOutputFile(outputM4AFilePath);
                MediaConcatDllWrapper.CallbackDelegate functionCallback = new MediaConcatDllWrapper.CallbackDelegate(OnCallback);
                mcWrapper.SetCallBack(functionCallback);

                CheckAborted();
                Logger.Debug("m4a変換開始");
                mcWrapper.Concatenate();
                Logger.Debug("m4a変換終了");

                functionCallback = null;
            }
        }

        /// <summary>wmv変換</summary>
        /// <param name="outputFileName">出力WMVファイル名</param>
        /// <param name="duration">長さ</param>
        /// <param name="context">変換情報</param>
        private void EncodeWmv(string outputFileName, long duration, ConvertContext context)
        {
            Logger.Debug("EncodeWmv Start");
            // A COMException from the converter is only logged below, so Encode carries on to the
            // slide stage; an error reported through EncodeErrorEvent is instead thrown as
            // DafConvertException.
            try
            {
                // context.WmvFile is set before encoding starts, so it names WorkFolder\tmp.wmv
                // even when the encode fails.
                context.WmvFile = Path.Combine(context.WorkFolder, "tmp.wmv");

                // A converter left from an earlier call is disposed before the new one replaces
                // it, since only one is kept in _mfConvert.
                if (_mfConvert != null)
                {
                    _mfConvert.Dispose();
                }
                _mfConvert = new MfConvertMgr();
                _mfConvert.EncodeProgressEvent += new MfEncodeProgressHandler(WmvEncodeProgressEvent);

                // The wait below blocks this thread, with no timeout, until the error handler or
                // the completed handler sets the signal.
                using (ManualResetEventSlim signal = new ManualResetEventSlim(false))
                {
                    bool isFailed = false;
                    _mfConvert.EncodeErrorEvent += (exception) =>
                    {
                        Logger.Error("EncodeWmv Error:" + exception.ToString());
                        // The failure is only noted here. The converting thread throws it once the
                        // wait is released, so it reaches Encode's try block, not the event thread.
                        isFailed = true;
                        signal.Set();
                    };
                    _mfConvert.EncodeCompletedEvent += (sender, args) =>
                    {
                        Logger.Debug("EncodeWmv Complite");
                        // Unhooked before the signal, while _mfConvert is not yet disposed and
                        // cleared by the finally below.
                        _mfConvert.EncodeProgressEvent -= new MfEncodeProgressHandler(WmvEncodeProgressEvent);
                        signal.Set();
                    };

                    // Reads the MP4 just written and converts it to the fixed 224 by 126 size, for
                    // the given duration, into context.WmvFile.
                    _mfConvert.MfEncode(duration, new Size(TEMP_WMV_WIDTH, TEMP_WMV_HEIGHT), outputFileName, context.WmvFile);
                    signal.Wait();
                    if (isFailed)
                    {
                        throw new DafConvertException(string.Format(DafConvertResource.EX_ENCODE, "wmv変換に失敗"));
                    }
                }
            }
            catch (COMException ex)
            {
                // 再スローしない理由
                // 汎用性の少ない例外のため、わかりやすい例外が再スローされるよう一部でのみ対応する。
                Logger.Error(ex);
            }
            finally
            {
                // Runs on success, failure and exception alike, so no converter is left after this
                // call.
                if (_mfConvert != null)
                {
                    _mfConvert.Dispose();
                    _mfConvert = null;
                }
                Logger.Debug("EncodeWmv End");
            }
        }

        /// <summary>資料動画エンコード処理</summary>
        /// <param name="context">変換情報</param>
        private void EncodeSlideMovie(ConvertContext context)
        {
            // Runs only for video output with a sync\sync.xml, which is read as UTF-16; type-4
            // slides that are not already MP4 are re-encoded with the same profile settings as the
            // main movie, and the edited options are stored on context.MdData.SyncOption.
            string path = Path.Combine(context.ProjectFolder, "sync", "sync.xml");
            if (File.Exists(path) && context.OutputType != "1")
            {
                SyncOptionForConvert syncOption = new SyncOptionForConvert();
                using (StreamReader sr = new StreamReader(path, Encoding.Unicode))
                {
                    string text = sr.ReadToEnd();
                    sr.Close();
                    syncOption.Parse(text);
                }
                foreach (SyncSlideOption slide in syncOption.Slides)
                {
                    //スライドタイプによって、スライドURLのリソースが異なる
                    //1：JPEG、2：PNG、3：SWF、4:MP4(動画)
                    if (slide.SlideTypeId == 4)
                    {
                        string sourceFilename = Path.Combine(context.ProjectFolder, "web", "sync", slide.URL);
                        // The extension test ignores case, so ".MP4" slides are left untouched.
                        if (!Path.GetExtension(sourceFilename).ToLower().Equals(".mp4"))
                        {
                            using (MediaConcatDllWrapper mcWrapper = new MediaConcatDllWrapper())
                            {
                                mcWrapper.ConvertInit();
                                KFMediaInfo mInfo = MediaConvertWrapper.GetMediaInfo(sourceFilename);

                                // Length in the same scaled units as the other EndTime values; it
                                // is used for both the video input and the optional audio input.
                                long duration = mInfo.duration / (long)PrecisionTimeConvertHelper.A_MILLI_SEC_RATIO;

                                List<VideoSrc> layerList = new List<VideoSrc>();
                                layerList.Add(new VideoSrc { FilePath = sourceFilename, StartTime = 0, EndTime = duration, SourceStartTime = 0 });
                                mcWrapper.SetVideoSource(layerList);
                                // The audio track is added only when the media info names its
                                // codec (neither "undefined" nor empty).
                                if (mInfo.audioCodecString != "undefined" && !string.IsNullOrEmpty(mInfo.audioCodecString))
                                {
                                    List<AudioSrc> audioOutputSrcList = new List<AudioSrc>();
                                    audioOutputSrcList.Add(new AudioSrc { FilePath = sourceFilename, StartTime = 0, EndTime = duration, SourceStartTime = 0 }); //ダミーで音声のエンコードをかける
                                    mcWrapper.SetAudioSource(audioOutputSrcList);
                                }
                                Logger.Debug("資料動画OutputDuration:" + duration);
                                // The returned size is not needed; with OutputType "1" excluded
                                // above, the clip always gets the profile frame size.
                                SetVideoConcatParam(context, mcWrapper, 0, 0, 0);
                                // Each converted slide writes beside its source, to the source's
                                // name followed by "_.mp4", so two non-MP4 slides in the same
                                // folder keep their own output files.
                                string outputFilename = sourceFilename + "_.mp4";
                                mcWrapper.SetOutputFile(outputFilename);  //出力用のファイルネームが通常のファイルと被ることは無い。

                                MediaConcatDllWrapper.CallbackDelegate functionCallback = new MediaConcatDllWrapper.CallbackDelegate(OnCallback);
                                mcWrapper.SetCallBack(functionCallback);

                                CheckAborted();
                                Logger.Debug("資料動画m4v変換開始");
                                mcWrapper.Concatenate();
                                Logger.Debug("資料動画m4v変換終了");

                                functionCallback = null;
                                // The URL is rebuilt with "/" so it points at the new clip, e.g.
                                // "clips\a.wmv" becomes "clips/a.wmv_.mp4", and "a.wmv" becomes
                                // "a.wmv_.mp4".
                                string urlFolder = Path.GetDirectoryName(slide.URL);
                                slide.URL = (urlFolder.Length == 0 ? string.Empty : urlFolder + "/") + Path.GetFileName(outputFilename);
                            }
                        }
                    }
                }
                // Assigned even when no slide changed, so later steps see the parsed sync options.
                context.MdData.SyncOption = syncOption;
            }
        }

        /// <summary>変換コールバック</summary>
        /// <param name="iMsecfloat">ファイルの再生時間</param>
        /// <param name="fProgress">変換進捗の割合</param>
        /// <param name="bDone">変換完了のフラグ</param>
        /// <param name="bAbort">キャンセル要求のフラグ</param>
        /// <param name="pUserData">ユーザーデータ</param>
        /// <returns></returns>
        private int OnCallback(int iMsecfloat, float fProgress, bool bDone, bool bAbort, IntPtr pUserData)
        {
            // Native progress callback shared by the MP4, m4a and slide encodes. fProgress is a
            // fraction, so 0.25 is reported as 25.0, while a done call reports 100 with the
            // message 完了. The return value is 0 in every case.
            if (bDone)
            {
                if (FilterProgressEvent != null)
                {
                    FilterProgressArgs args = new FilterProgressArgs();
                    args.Message = "完了";
                    args.Progress = 100.0;
                    // 進捗イベントをアップ
                    FilterProgressEvent(null, args);
                }
            }
            else
            {
                if (FilterProgressEvent != null)
                {
                    FilterProgressArgs args = new FilterProgressArgs();
                    args.Message = "EncodeFilter:m4v変換";
                    args.Progress = fProgress * 100;
                    // 進捗イベントをアップ
                    FilterProgressEvent(null, args);
                }
            }

            bAbort = IsAborted;
            return 0;
        }

        private void M4aEncodeProgressEvent(double progress)
        {
            if (this.IsAborted)
            {
                _mfConvert.Cancel();
            }
            if (FilterProgressEvent != null)
            {
                FilterProgressArgs args = new FilterProgressArgs();
                args.Message = "EncodeFilter:m4a変換";
                args.Progress = progress;
                // 進捗イベントをアップ
                FilterProgressEvent(null, args);
            }
        }

        /// <summary>
        /// Hooked only during EncodeWmv; on an abort request it asks the current converter to
        /// cancel, then still reports the progress value as given, without scaling.
        /// </summary>
        private void WmvEncodeProgressEvent(double progress)
        {
            if (this.IsAborted)
            {
                _mfConvert.Cancel();
            }
            if (FilterProgressEvent != null)
            {
                FilterProgressArgs args = new FilterProgressArgs();
                args.Message = "EncodeFilter:wmv変換";
                args.Progress = progress;
                // 進捗イベントをアップ
                FilterProgressEvent(null, args);
            }
        }

        /// <summary>
        /// EncProfile.xml is looked up beside the entry executable, not in the working directory.
        /// </summary>
        private string GetEncodeProfilePath()
        {
            return Path.Combine(GetCurrentFolder(), "EncProfile.xml");
        }

        private string GetCurrentFolder()
        {
            string assemblyPath = Assembly.GetEntryAssembly().Location;
            Logger.Debug("AssemblyPath:" + assemblyPath);
            Logger.Debug("currentPath:" + Path.GetDirectoryName(assemblyPath));
            return Path.GetDirectoryName(assemblyPath);
        }

        /// <summary>与えられたファイルが存在するファイルかどうか検証する。</summary>
        /// <param name="mediaFilePath">検証対象のメディアファイルパス</param>
        private void ValidateSourceMediaFile(string mediaFilePath)
        {
            if (string.IsNullOrEmpty(mediaFilePath))
            {
                // 空文字ならチェックしない。
                // これは動画情報なしの時もこの関数が呼ばれるため。
                return;
            }
            // A missing file raises DafConvertException naming the path, which Encode rethrows
            // without wrapping.
            if (!File.Exists(mediaFilePath))
            {
                throw new DafConvertException(string.Format(
                    DafConvertResource.EX_MEDIA_CHECK_FILE_LOAD, mediaFilePath));
            }
        }

        /// <summary>渡された動画の実行条件をチェックする</summary>
        /// <param name="src">検証対象のメディアファイルInfo</param>
        private void CanConvert(KFMediaInfo src)
        {
            // Known codec ids replace the reported strings first, so only ids outside the mapped
            // list can still read "undefined" or "unknown".
            string videoCodecString = src.videoCodecString;
            string audioCodecString = src.audioCodecString;
            if(src.videoCodec == VIDEO_CODEC_WMV1){
                videoCodecString = "Windows Media Video V7";
            }else if(src.videoCodec == VIDEO_CODEC_WMV2){
                videoCodecString = "Windows Media Video V8";
            }else if(src.videoCodec == VIDEO_CODEC_WVC1){
                videoCodecString = "Windows Media Video 9 Advanced Profile";
            }else if (src.videoCodec == VIDEO_CODEC_H264)
            {
                videoCodecString = "h264";
            }
            if(src.audioCodec == AUDIO_CODEC_WMA_9_2){
                audioCodecString = "Windows Media Audio 9.2";
            }else if(src.audioCodec == AUDIO_CODEC_WMA_10){  
                audioCodecString = "Windows Media Audio 10";
            }else if(src.audioCodec == AUDIO_CODEC_WMA_9_2_LOSSLESS){
                audioCodecString = "Windows Media Audio 9.2 Lossless";
            }else if (src.audioCodec == AUDIO_CODEC_AAC)
            {
                audioCodecString = "AAC";
            }
            //ここで実行できるかチェックする
            if (videoCodecString == "undefined" && src.videoCodec!= -1 || videoCodecString == "unknown" || videoCodecString == "mp4v")  //mp4v対策(NWO-6107)
            {
                // && binds tighter than ||: the video is rejected when its string is "undefined"
                // and the id is not -1, or when the string is "unknown" or "mp4v". An id of -1
                // with "undefined" passes.
                throw new MdApplicationException("この映像ソースは取り込みができません");
            }

            if (audioCodecString == "undefined" && src.audioCodec != -1 || audioCodecString == "unknown") // kimファイルではaudioCodecString:"undefined"を取得する、upwでは""を取得する
            {
                // Same rule for audio, without the mp4v case: an audioCodec of -1 with "undefined"
                // passes, and so does an empty string.
                throw new MdApplicationException("この音声ソースは取り込みができません");
            }
        }
    }
}
