/*
 * Command-line driver for one DAF conversion. args[0] picks video mode ("0") or project mode,
 * args[1] is the DAF path, args[2] the work folder and args[3] a UTF-16 XML parameter file; these
 * are followed by either a video file and a metadata file, or a project file. The constructor
 * creates a RealConvert and subscribes console handlers for progress and completion; Dispose
 * unsubscribes them and disposes the converter. Project conversion runs asynchronously while Wait
 * watches a named event to forward abort requests. Failures are logged, serialized to an "error"
 * file in the work folder and rethrown.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using TalviTec.DorvaVik.Author.DafConvert.Filters;
using TalviTec.DorvaVik.Author.DafConvert.Properties;
using TalviTec.DorvaVik.Framework;
using TalviTec.DorvaVik.Server;
using log4net;

namespace TalviTec.DorvaVik.Author.DafConvert
{
    public class ConvertProcess : IDisposable
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IDafConvert _convert;

        ~ConvertProcess()
        {
            Logger.Debug("~ConvertProcess()");
            // The finalizer passes false, so the converter and its event handlers are left
            // untouched on the finalizer thread.
            Dispose(false);
        }

        public void Dispose()
        {
            Logger.Debug("ConvertProcess.Dispose()");
            Dispose(true);
            // Explicit disposal already released the converter, so the finalizer is skipped.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_convert != null)
                {
                    _convert.ProgressEvent -= ConvertOnProgressEvent;
                    _convert.CompletedEvent -= ConvertOnCompletedEvent;
                    _convert.Dispose();
                }
            }
        }

        public ConvertProcess()
        {
            Logger.Debug("ConvertProcess Initialize");
            _convert = new RealConvert();
            _convert.ProgressEvent += ConvertOnProgressEvent;
            _convert.CompletedEvent += ConvertOnCompletedEvent;
        }

        private void ConvertOnProgressEvent(object sender, EventArgs e)
        {
            // The cast assumes every progress event carries FilterProgressArgs; any other args
            // type throws InvalidCastException.
            var progress = (FilterProgressArgs) e;
            Console.WriteLine(progress.Message + ":" + progress.Progress + "%");
        }

        private void ConvertOnCompletedEvent(object sender, EventArgs eventArgs)
        {
            Console.WriteLine(@"Convert Completed");
        }

        public void Execute(string[] args)
        {
            Logger.Debug("ConvertProcess Execute()");

            // Any first argument other than "0" selects project mode. These three reads happen
            // before the try, so missing arguments here throw without writing an error file.
            var isVideo = (args[0] == "0");
            var dafFile = args[1];
            var workFolder = args[2];

            try
            {
                ExecuteConvert(isVideo, dafFile, workFolder, args);
            }
            catch (DafConvertException ex)
            {
                Logger.Error(ex);
                StoreError(ex, workFolder);
                throw;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Converter exceptions are stored unchanged; other exceptions are wrapped in
                // MdSystemException for the error file, while the original exception is what gets
                // rethrown.
                var exception = new MdSystemException(string.Format(DafConvertResource.EX_DAF_CONVERT_SYSTEM, ex.Message), ex);
                StoreError(exception, workFolder);
                throw;
            }
        }

        private void ExecuteConvert(bool isVideo, string dafFile, string workFolder, string[] args)
        {
            // args[3] to args[5] are read inside the try, so a missing argument here ends up
            // stored as a system error.
            var param = GetConvertParameter(args[3]);

            if (isVideo)
            {
                ExecuteVideo(dafFile, workFolder, param, args[4], args[5]);
            }
            else
            {
                ExecuteProject(dafFile, workFolder, param, args[4]);
            }
        }

        private void ExecuteProject(string dafFile, string workFolder, ConvertParameter param, string projectFile)
        {
            Logger.Debug("ConvertProcess ExecuteProject()");
            var action = new CreateDafFromProjectAsyncDelegate(_convert.CreateDafFromProject);

            // The delegate itself is passed as the async state. BeginInvoke runs the conversion on
            // a thread-pool thread, and EndInvoke rethrows any exception that conversion raised.
            var ar = action.BeginInvoke(dafFile, workFolder, param, projectFile, null, action);

            Wait(ar);
            action.EndInvoke(ar);
        }

        private void ExecuteVideo(string dafFile, string workFolder, ConvertParameter param, string videoFile, string metaFile)
        {
            Logger.Debug("ConvertProcess ExecuteVideo()");
            var metaData = GetMetaData(metaFile);
            // Video conversion runs synchronously on this thread, so the named abort event is not
            // watched in this mode.
            _convert.CreateDafFromVideo(dafFile, workFolder, param, videoFile, metaData);
        }

        private void Wait(IAsyncResult asyncResult)
        {
            var flag = false;

            // Opens or creates a system-wide named auto-reset event that another process can
            // signal to request an abort.
            using (var handle = new EventWaitHandle(false, EventResetMode.AutoReset, DafConvertResource.EVENT_NAME, out flag))
            {
                while (!asyncResult.IsCompleted)
                {
                    // Each wait lasts at most one second, so completion is noticed promptly. A
                    // signal calls Abort, and the loop keeps running until the conversion thread
                    // finishes.
                    if (handle.WaitOne(1000, false))
                    {
                        _convert.Abort();
                    }
                }
            }
        }

        private MetaDataItem GetMetaData(string file)
        {
            var item = new MetaDataItem();
            item.Parse(GetXml(file));
            return item;
        }

        private ConvertParameter GetConvertParameter(string file)
        {
            var param = new ConvertParameter();
            param.Parse(GetXml(file));
            return param;
        }

        private string GetXml(string file)
        {
            string ret = null;
            using (var reader = new StreamReader(file, Encoding.Unicode))
            {
                ret = reader.ReadToEnd();
            }

            return ret;
        }

        private void StoreError(MdException exception, string folder)
        {
            // CreateNew throws IOException if an error file already exists, and that exception
            // then leaves Execute in place of the rethrow.
            using (var stream = new FileStream(Path.Combine(folder, "error"), FileMode.CreateNew))
            {
                var bf = new BinaryFormatter();
                bf.Serialize(stream, exception);
            }
        }
    }
}
