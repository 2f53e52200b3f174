/*
 * Builds the voice index for the converted WMV file through an IVoiceCreate object and stores the
 * bytes on context.MdData.VoiceIndexOption. Execute creates the object, then CreateIndex has it
 * write voice.index in the work folder. It polls until the object leaves the processing state,
 * reads the file into the option and deletes the file. Abort stops the object only while it
 * reports processing, and Dispose releases it when it is a COM object.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using DepoDshow;
using TalviTec.DorvaVik.Author.DafConvert.Properties;
using TalviTec.DorvaVik.Server;
using log4net;
using System.Runtime.InteropServices;

namespace TalviTec.DorvaVik.Author.DafConvert.Filters
{
    /// <summary>
    /// 音声インデックスを作成するフィルタ
    /// </summary>
    public class VoiceIndexFilter : AbstractConvertFilter, IConvertFilter
    {
        /// <summary>
        /// ロガー
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// VoiceIndex処理中
        /// </summary>
        private const int VOICE_CREATE_STATUS_PROCESSING = 1;

        /// <summary>
        /// 音声インデックス作成オブジェクト
        /// </summary>
        private IVoiceCreate _voiceCreate;

        public event EventHandler<System.EventArgs> FilterCompletedEvent;

        public event EventHandler<System.EventArgs> FilterProgressEvent;

        /// <summary>
        /// フィルタ処理を実行する
        /// </summary>
        /// <param name="context">変換情報</param>
        public void Execute(ConvertContext context)
        {
            Logger.Debug("VoiceIndexFilter Execute() Start");
            // The object is created even when WmvFile is empty. In that case the method returns
            // without raising either event, and Dispose still releases the object.
            _voiceCreate = new VoiceCreateClass();

            if (string.IsNullOrEmpty(context.WmvFile))
            {
                Logger.Debug("WmvFile is null");
                return;
            }

            if (FilterProgressEvent != null)
            {
                FilterProgressArgs parameter = new FilterProgressArgs()
                {
                    Message = "VoiceIndexFilter", 
                    Progress = 0.0,
                };
                // The sender passed is null rather than this filter.
                FilterProgressEvent(null, parameter);
            }

            CreateIndex(context);

            if (FilterCompletedEvent != null)
            {
                FilterProgressArgs parameter = new FilterProgressArgs()
                {
                    Message = "VoiceIndexFilter",
                    Progress = 100.0,
                };
                // The completed event carries FilterProgressArgs with Progress 100 instead of a
                // plain EventArgs.
                FilterCompletedEvent(null, parameter);
            }
            Logger.Debug("VoiceIndexFilter Execute() End");
        }
        

        public override void Abort()
        {
            Logger.Debug("VoiceIndexFilter Abort()");
            // Stop is sent only while GetStatus reports 1 (processing); base.Abort runs in every
            // case.
            if (_voiceCreate != null && _voiceCreate.GetStatus() == VOICE_CREATE_STATUS_PROCESSING)
            {
                _voiceCreate.Stop();
            }
            base.Abort();
        }
        

        #region IDisposable methods

        /// <summary>
        /// IDisposableインターフェースの実装
        /// </summary>
        public override void Dispose()
        {
            Logger.Debug("VoiceIndexFilter.Dispose()");
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Releases the object only when it is a runtime-callable COM wrapper; other
            // implementations are left alone.
            if (_voiceCreate != null && Marshal.IsComObject(_voiceCreate))
            {
                Marshal.ReleaseComObject(_voiceCreate);
            }
        }

        #endregion

        /// <summary>
        /// 音声インデックスを作成し、MdDataにセットする
        /// </summary>
        /// <param name="context">変換情報</param>
        private void CreateIndex(ConvertContext context)
        {
            Logger.Debug("VoiceIndexFilter CreateIndex()");
            // The finally below removes the temp file whether indexing succeeds, throws or is
            // aborted.
            String tmpFile = GetTempFile(context.WorkFolder);
            Logger.Debug("voiceIndex tmpFile Path:" + tmpFile);
            try
            {
                CreateVoiceIndexDataFile(context, tmpFile);
                Logger.Debug("VoiceIndexType:" + context.ConvertParameter.VoiceIndexType);
                context.MdData.VoiceIndexOption = GetVoiceIndexOption(
                    context.ConvertParameter.VoiceIndexType, tmpFile);
            }
            finally
            {
                if (File.Exists(tmpFile))
                {
                    File.Delete(tmpFile);
                }
            }
        }

        /// <summary>
        /// MDオプション情報を作成する
        /// </summary>
        /// <param name="voiceIndexType">VoiceIndexType</param>
        /// <param name="binaryFile">音声インデックスファイル</param>
        /// <returns></returns>
        private VoiceIndexOption GetVoiceIndexOption(VoiceIndexType voiceIndexType, string binaryFile)
        {
            return new VoiceIndexOption()
            {
                Data = File.ReadAllBytes(binaryFile),
                LanguageFlag = (int)voiceIndexType,
            };
        }

        /// <summary>
        /// 音声インデックスファイルを作成する
        /// </summary>
        /// <param name="context">変換情報</param>
        /// <param name="file">音声インデックスファイル</param>
        private void CreateVoiceIndexDataFile(ConvertContext context, string file)
        {
            Logger.Debug("VoiceIndexFilter CreateVoiceIndexDataFile()");
            CheckAborted();
            try
            {
                Logger.Debug("MovieFilename:" + context.WmvFile);
                Logger.Debug("Mode         :" + GetMode(context.ConvertParameter.VoiceIndexType));
                Logger.Debug("PatternFolder:" + GetPatternFolder());
                Logger.Debug("VoiceFilename:" + file);

                // All four properties are set before Run. Mode is the VoiceIndexType number: 1
                // Japanese, 2 English, 3 Both.
                _voiceCreate.MovieFilename = context.WmvFile;
                _voiceCreate.Mode = GetMode(context.ConvertParameter.VoiceIndexType);
                _voiceCreate.PatternFolder = GetPatternFolder();
                _voiceCreate.VoiceFilename = file;

                _voiceCreate.Run();

                // Waits while GetStatus returns 1, sleeping 100 ms between polls and checking for
                // abort each time. A final CheckAborted follows the loop.
                while (_voiceCreate.GetStatus() == VOICE_CREATE_STATUS_PROCESSING)
                {
                    Thread.Sleep(100);
                    CheckAbortedIn();
                }
                CheckAborted();
            }
            catch (DafConvertException)
            {
                Logger.Error("VoiceIndexFilter.CreateVoiceIndexDataFile Error");
                throw;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                string message = string.Format(
                    DafConvertResource.EX_VOICE_CREATE, e.Message);
                throw new DafConvertException(message, e);
            }
        }

        /// <summary>
        /// パターンデータフォルダのパスを返す
        /// </summary>
        /// <returns></returns>
        private string GetPatternFolder()
        {
            return Path.Combine(GetCurrentFolder(), "PatternData");
        }

        private int GetMode(VoiceIndexType voiceIndexType)
        {
            return (int) voiceIndexType;
        }

        private string GetTempFile(string folder)
        {
            return Path.Combine(folder, "voice.index");
        }

        private string GetCurrentFolder()
        {
            Logger.Debug("VoiceIndexFilter GetCurrentFolder()");
            // PatternData is resolved next to the entry executable, not relative to the current
            // working directory.
            string assemblyPath = Assembly.GetEntryAssembly().Location;
            Logger.Debug("AssemblyPath:" + assemblyPath);
            Logger.Debug("currentPath:" + Path.GetDirectoryName(assemblyPath));
            return Path.GetDirectoryName(assemblyPath);
        }
    }
}
