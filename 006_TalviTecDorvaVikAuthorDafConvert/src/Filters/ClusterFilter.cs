/*
 * Builds cluster and shot data for the WMV video through the DepoDshow ClusterCreate COM object,
 * then empties the project's web/thumb folder. Execute creates the object and stores the output
 * paths, cluster.dat and shot.dat under WorkFolder, in the context. CreateCluster starts the
 * object and polls its status until it leaves the processing state, then saves both files. Abort
 * can stop a running object, and Dispose releases the COM reference.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;
using log4net;

using TalviTec.DorvaVik.Author.DafConvert;
using TalviTec.DorvaVik.Author.DafConvert.Ex;
using TalviTec.DorvaVik.Author.DafConvert.Properties;
using TalviTec.DorvaVik.Author.ProjectConvert;

namespace TalviTec.DorvaVik.Author.DafConvert.Filters
{
    public class ClusterFilter : AbstractConvertFilter, IConvertFilter
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Status value that GetStatus reports while clustering runs; both the poll loop and Abort
        /// compare against it.
        /// </summary>
        private const int CLUSTER_CREATE_STATUS_PROCESSING = 1;

        /// <summary>
        /// Created in Execute and shared with Abort and Dispose; it stays null when Execute returns
        /// at its skip check.
        /// </summary>
        private DepoDshow.IClusterCreate _clusterCreate;

        public event EventHandler<EventArgs> FilterCompletedEvent;

        public event EventHandler<EventArgs> FilterProgressEvent;

        /// <summary>
        /// Destructor
        /// </summary>
        ~ClusterFilter()
        {
            Logger.Debug("~ClusterFilter()");
            this.Dispose(false);
        }

        /// <summary>
        /// Disposeする。
        /// </summary>
        public override void Dispose()
        {
            Logger.Debug("ClusterFilter.Dispose()");
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposeする。
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.FilterProgressEvent = null;
                this.FilterCompletedEvent = null;
            }

            // Release runs on both the Dispose and finalizer paths; the IsComObject check keeps
            // ReleaseComObject from being handed a non-COM object.
            if (this._clusterCreate != null && Marshal.IsComObject(this._clusterCreate))
            {
                Logger.Debug("ClusterFilter [_clusterCreate] Release");
                Marshal.ReleaseComObject(this._clusterCreate);
            }
        }

        public void Execute(ConvertContext context)
        {
            Logger.Debug("ClusterFilter Execute() Start");
            // Nothing is done for a missing WMV file or OutputType "1": ClusterFile and ShotFile
            // keep their previous values and no events are raised.
            if (context.WmvFile == null || context.OutputType == "1")
            {
                Logger.Debug("ClusterFilter 処理せず");
                Logger.Debug("ClusterFilter Execute() End");
                return;
            }
            try
            {
                this._clusterCreate = new DepoDshow.ClusterCreateClass();
                Logger.Debug("_clusterCreate Create");

                // 開始通知
                if (this.FilterProgressEvent != null)
                {
                    FilterProgressArgs args = new FilterProgressArgs();
                    args.Message = "ClusterFilter";
                    args.Progress = 0;
                    this.FilterProgressEvent(null, args);
                }

                // クラスター生成
                context.ClusterFile = GetClusterFile(context.WorkFolder);
                context.ShotFile = GetShotFile(context.WorkFolder);
                this.CreateCluster(context.WmvFile, context.ClusterFile, context.ShotFile);
				// Thumbnails are cleared only after the new cluster data has been saved.
				this.ClearThumbnailFolder(context.ProjectFolder); 

                // 終了通知
                if (this.FilterCompletedEvent != null)
                {
                    FilterProgressArgs args = new FilterProgressArgs();
                    args.Message = "ClusterFilter";
                    args.Progress = 100;
                    this.FilterCompletedEvent(null, args);
                }
            }
            catch (ExecutionEngineException eee)
            {
                // This exception is logged and not rethrown, so Execute returns normally without
                // raising the completion event.
                Logger.Error("ExecutionEngineException", eee);
            }
            finally
            {
                Logger.Debug("ClusterFilter Execute() End");
            }
        }

        /// <summary>
        /// 中断を実施する。
        /// </summary>
        public override void Abort()
        {
            Logger.Debug("ClusterFilter Abort()");
            // Stop is sent only while the object reports processing; base.Abort runs either way.
            if (this._clusterCreate != null && this._clusterCreate.GetStatus() == CLUSTER_CREATE_STATUS_PROCESSING)
            {
                this._clusterCreate.Stop();
            }
            base.Abort();
        }

        /// <summary>
        /// クラスターの作成
        /// </summary>
        /// <param name="movieFile">Movieファイルのパス</param>
        /// <param name="clusterFile">生成cluster.datのパス</param>
        /// <param name="shotFile">生成shot.datのパス</param>
        private void CreateCluster(string movieFile, string clusterFile, string shotFile)
        {
            this.CheckAborted();
            try
            {
                this._clusterCreate.MovieFilename = movieFile;
                this._clusterCreate.Run();
                // Polls every 100 ms and checks for an abort through CheckAbortedIn on each pass.
                while (this._clusterCreate.GetStatus() == CLUSTER_CREATE_STATUS_PROCESSING)
                {
                    System.Threading.Thread.Sleep(100);
                    this.CheckAbortedIn();
                }

                // Checked again after the loop, so a run halted by Stop is not saved.
                this.CheckAborted();
                this._clusterCreate.Save(clusterFile, shotFile);
            }
            catch (DafConvertException)
            {
                // DafConvertException passes through unwrapped; any other error is wrapped with
                // the EX_CLUSTER_CREATE message.
                throw;
            }
            catch (Exception e)
            {
                throw new DafConvertException(string.Format(DafConvertResource.EX_CLUSTER_CREATE, e.Message), e);
            }
        }

        private string GetClusterFile(string folder)
        {
            return Path.Combine(folder, "cluster.dat");
        }

        private string GetShotFile(string folder)
        {
            return Path.Combine(folder, "shot.dat");
        }

        private void ClearThumbnailFolder(string projectFolder)
        {
            string thumbPath = GetTumbnailFolder(projectFolder);
            if (Directory.Exists(thumbPath))
            {
                // Only files directly in web/thumb are deleted; subfolders and their contents
                // stay.
                foreach (string filePath in Directory.GetFiles(thumbPath))
                {
                    File.Delete(filePath);
                }
            }
        }
 
        private string GetTumbnailFolder(string projectFolder)
        {
            // The folder is created when missing, so the returned path always exists.
            string thumbFolder = Path.Combine(Path.Combine(projectFolder, "web"), "thumb");
            if (!Directory.Exists(thumbFolder))
            {
                Directory.CreateDirectory(thumbFolder);
            }
            return thumbFolder;
        }
    }
}
