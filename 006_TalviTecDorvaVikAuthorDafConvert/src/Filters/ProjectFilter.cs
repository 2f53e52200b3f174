/*
 * Prepares the project folder for a conversion and copies settings from its project.xml into the
 * ConvertContext. With a project file, Execute extracts it through ProjectArchive and requires
 * dafCreatable to be "1". It then reads sourceVideoPath, outputType and mp4Conversion, defaulting
 * the last two. Without a project file, it creates an empty folder under WorkFolder. Abort reaches
 * an extraction in progress through _projectArchive, guarded by a lock on this. Failures inside
 * the try are rethrown as DafConvertException, or as DafConvertAbortException for an archive
 * abort.
 */
using System;
using System.IO;
using System.Xml;
using TalviTec.DorvaVik.Author.ProjectConvert;
using TalviTec.DorvaVik.Author.DafConvert.Properties;
using log4net;
using System.Reflection;

namespace TalviTec.DorvaVik.Author.DafConvert.Filters
{
    /// <summary>
    /// プロジェクトファイルを解凍するフィルターです
    /// </summary>
    public class ProjectFilter : AbstractConvertFilter, IConvertFilter
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Archive for the current extraction. It is reset to null at the start of Execute and
        /// created lazily in Extract under the lock, so Abort sees either null or the live
        /// instance.
        /// </summary>
        private IProjectArchive _projectArchive;
        /// <summary>
        /// 処理が完了された事を通知するイベントです
        /// </summary>
        public event EventHandler<EventArgs> FilterCompletedEvent;

        /// <summary>
        /// 処理が進行した事を通知するイベントです
        /// </summary>
        public event EventHandler<EventArgs> FilterProgressEvent;

        /// <summary>
        /// プロジェクトフォルダを取得します
        /// </summary>
        /// <param name="context"></param>
        public void Execute(ConvertContext context)
        {
            Logger.Debug("ProjectFilter Execute() Start");
            // Clearing the field makes Extract build a new ProjectArchive for this run's
            // WorkFolder instead of reusing one from an earlier Execute.
            _projectArchive = null;
            // CheckAborted sits outside the try, so its exception is not wrapped into
            // DafConvertException.
            CheckAborted();
            if (FilterProgressEvent != null)
            {
                FilterProgressArgs arg = new FilterProgressArgs();
                arg.Message = "ProjectFilter";
                arg.Progress = 0;
                FilterProgressEvent(null, arg);
            }
            try
            {
                if (!string.IsNullOrEmpty(context.ProjectFile))
                {
                    //プロジェクトファイルを解凍してプロジェクトフォルダを得る
                    context.ProjectFolder = Extract(context.ProjectFile, context.WorkFolder);
                    // Validation runs before any setting is copied. A DafConvertException thrown
                    // here is caught below and wrapped again with the EX_EXTRACT_PROJECT message.
                    ValidateProject(context.ProjectFolder);
                    string srcPath = GetSourceVideoFile(context.ProjectFolder);
                    // sourceVideoPath must exist, because GetProjectInfoParameter throws when it
                    // is missing. Empty text leaves SourceVideoFile as it was.
                    if (srcPath != string.Empty)
                    {
                        context.SourceVideoFile = srcPath;
                    }
                    //outputType取得
                    string outputType = GetoutputType(context.ProjectFolder);
                    // A missing element or empty element text reaches the default here.
                    if (string.IsNullOrEmpty(outputType))
                    {
                        //nullの場合はoutputTypeが無い（バージョンが古い等）デフォルト値を設定
                        context.OutputType = "0";
                    }
                    else
                    {
                        context.OutputType = outputType;
                    }
                    // MP4conversion取得
                    string mp4Conversion = GetMP4Conversion(context.ProjectFolder);
                    if (string.IsNullOrEmpty(mp4Conversion))
                    {
                        // 存在しない場合は変換する
                        context.MP4Conversion = true;
                    }
                    else
                    {
                        // bool.Parse accepts True or False in any case, with surrounding spaces.
                        // Other text throws FormatException, which the general catch turns into
                        // DafConvertException.
                        context.MP4Conversion = bool.Parse(mp4Conversion);
                    }
                }
                else
                {
                    //新規プロジェクトフォルダの生成
                    context.ProjectFolder = CreateProjectFolder(context.WorkFolder);
                }
            }
            catch (ProjectConvert.AbortException aex)
            {
                // The archive's abort type is caught before the general handler, which would
                // otherwise report it as an extraction failure.
                throw new DafConvertAbortException(DafConvertResource.EX_ABORT, aex);
            }
            catch (Exception ex)
            {
                throw new DafConvertException(string.Format(DafConvertResource.EX_EXTRACT_PROJECT, ex.Message), ex);
            }
            if (FilterCompletedEvent != null)
            {
                FilterProgressArgs arg = new FilterProgressArgs();
                arg.Message = "ProjectFilter";
                arg.Progress = 100;
                FilterCompletedEvent(null, arg);
            }
            Logger.Debug("ProjectFilter Execute() End");
        }

        /// <summary>
        /// 解凍を中止します
        /// </summary>
        public override void Abort()
        {
            base.Abort();
            // The lock pairs with Extract, which creates the archive under the same lock. The
            // extraction itself runs outside the lock, so this call is not blocked while
            // extraction proceeds.
            lock (this)
            {
                if (_projectArchive != null)
                {
                    _projectArchive.Abort();
                }
            }
        }

        /// <summary>
        /// プロジェクトファイルの解凍をします
        /// </summary>
        /// <param name="projectFile"></param>
        /// <param name="workFolder"></param>
        /// <returns></returns>
        private string Extract(string projectFile, string workFolder)
        {
            lock (this)
            {
                if (_projectArchive == null)
                {
                    _projectArchive = new ProjectArchive(workFolder);
                }
            }
            // The returned folder, where the archive was unpacked, becomes context.ProjectFolder.
            return _projectArchive.Extract(projectFile);
        }

        /// <summary>
        /// プロジェクトフォルダの生成をします
        /// </summary>
        /// <param name="workFolder"></param>
        /// <returns></returns>
        private string CreateProjectFolder(string workFolder)
        {
            // GetRandomFileName returns a random name with a short extension, and CreateDirectory
            // does nothing if that folder already exists.
            string folderName = Path.GetRandomFileName();
            string projectFolder = Path.Combine(workFolder, folderName);
            Directory.CreateDirectory(projectFolder);
            return projectFolder;
        }
        
        /// <summary>
        /// プロジェクトの妥当性チェックをします
        /// </summary>
        /// <param name="projectFolder"></param>
        private void ValidateProject(string projectFolder)
        {
            string projectInfoFile = GetProjectInfoFile(projectFolder);
            // Only the exact text "1" passes; "0", "true" or empty text all reject the project. A
            // missing element already fails inside GetProjectInfoParameter.
            if(GetProjectInfoParameter(projectInfoFile, "dafCreatable") != "1")
            {
                throw new DafConvertException(DafConvertResource.EX_PROJECT_NOT_CONVERTABLE);
            }
        }

        /// <summary>
        /// プロジェクト情報ファイルのパスを取得します
        /// </summary>
        /// <param name="projectFolder"></param>
        /// <returns></returns>
        private string GetProjectInfoFile(string projectFolder)
        {
            // Resolves to ProjectFolder, then PROJECT_FOLDER_NAME, then project.xml. Each Get
            // method calls this and reloads the file.
            return Path.Combine(Path.Combine(projectFolder, DafConvertResource.PROJECT_FOLDER_NAME), "project.xml");
        }

        /// <summary>
        /// ソースビデオファイル名を取得します
        /// </summary>
        /// <param name="projectFolder"></param>
        /// <returns></returns>
        private string GetSourceVideoFile(string projectFolder)
        {
            string projectInfoFile = GetProjectInfoFile(projectFolder);
            return GetProjectInfoParameter(projectInfoFile, "sourceVideoPath");
        }

        /// <summary>
        /// projectフォルダのoutputTypeを取得します
        /// </summary>
        /// <param name="projectFolder"></param>
        /// <returns></returns>
        private string GetoutputType(string projectFolder)
        {
            string projectInfoFile = GetProjectInfoFile(projectFolder);
            return GetProjectInfoParameter(projectInfoFile, "outputType");
        }

        /// <summary>
        /// MP4Conversionを取得します
        /// </summary>
        /// <param name="projectFolder"></param>
        /// <returns></returns>
        private string GetMP4Conversion(string projectFolder)
        {
            string projectInfoFile = GetProjectInfoFile(projectFolder);
            return GetProjectInfoParameter(projectInfoFile, "mp4Conversion");
        }

        /// <summary>
        /// プロジェクト情報ファイルから任意のパラメータを取得します
        /// </summary>
        /// <param name="projectInfoFile"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private string GetProjectInfoParameter(string projectInfoFile, string name)
        {
            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver set, external resources such as DTDs or entities that the document
            // refers to are not fetched during Load.
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(projectInfoFile);

            // The XPath requires projectSettings as the root element and returns the first
            // matching child, so outputType selects /projectSettings/outputType.
            XmlNode node = xmlDocument.SelectSingleNode(string.Format("/projectSettings/{0}", name));
            // A missing element is an error, except for outputType and mp4Conversion, which return null.
            if (node == null && name != "outputType" && name != "mp4Conversion")
            {
                throw new DafConvertException(DafConvertResource.EX_INVALID_PROJECT_XML);
            }

            // InnerText joins the text of all descendants, so an element that exists but is empty
            // yields an empty string rather than null.
            return node == null ? null : node.InnerText;
        }
    }
}
