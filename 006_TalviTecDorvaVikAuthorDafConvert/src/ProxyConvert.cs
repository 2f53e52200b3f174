/*
 * Produces a DAF file by running a separate converter executable and waiting for it to exit. Each
 * conversion creates a randomly named temporary folder under the work folder and writes the
 * conversion parameters there as UTF-16 XML; the video path also writes the content metadata. It
 * then builds a command line whose first argument is 0 for video or 1 for project and runs the
 * process. Afterwards, an abort flag set by Abort, or a serialized exception in a file named error
 * in the temporary folder, is turned into a thrown exception, and the temporary folder is then
 * deleted. _ps holds the running process so that Abort can kill it from another thread.
 */
using System;
using System.Text;
using System.Diagnostics;
using TalviTec.DorvaVik.Author.DafConvert.Properties;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using TalviTec.DorvaVik.Framework;
using TalviTec.DorvaVik.Server;
using System.Reflection;

namespace TalviTec.DorvaVik.Author.DafConvert
{
    public class ProxyConvert:IDafConvert
    {
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        //変換プロセス
        private Process _ps;

        //中断したかどうか
        private bool _isAborted;

        #region IDafConvert メンバ

        //変換完了
        public event EventHandler<EventArgs> CompletedEvent;

        //変換進捗
        public event EventHandler<EventArgs> ProgressEvent;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ProxyConvert()
        {
            _isAborted = false;
        }

        /// <summary>
        /// Daf生成
        /// </summary>
        /// <param name="dafFile">Dafファイル名</param>
        /// <param name="workFolder">workフォルダ</param>
        /// <param name="videoFile">ビデオファイル</param>
        /// <param name="convertParameter">コンバートパラメータ</param>
        /// <param name="metaData">コンテンツメタデータ</param>
        public void CreateDafFromVideo(string dafFile, string workFolder, ConvertParameter convertParameter, string videoFile, MetaDataItem metaData)
        {
            string tempFolder = null;

            // The finally block runs even when folder creation, file writing or the conversion
            // throws. If GetTempFolder itself failed, tempFolder is still null and DeleteFolder
            // does nothing.
            try
            {
                //一時フォルダ作成
                tempFolder = GetTempFolder(workFolder);

                //変換用パラメータファイル生成
                string paramFile = CreateConvertParameterFile(tempFolder, convertParameter);

                //コンテンツメタデータファイル生成
                string metaFile = CreateMetadataFile(tempFolder, metaData);

                //引数取得
                string argument = GetVideoArgument(dafFile, tempFolder, paramFile, videoFile, metaFile);

                //コンバート実行
                ExecuteAndWaitConvertProcess(argument, tempFolder);
            }
            finally
            {
                //一時フォルダ削除
                DeleteFolder(tempFolder);
            }
        }

        /// <summary>
        /// Daf生成（映像素材が存在しない場合）
        /// </summary>
        /// <param name="dafFile">Dafファイル名</param>
        /// <param name="workFolder">WorkFolder</param>
        /// <param name="convertParameter">ConvertParameter</param>
        /// <param name="projectFile">Project</param>
        public void CreateDafFromProject(string dafFile, string workFolder, ConvertParameter convertParameter, string projectFile)
        {
            string tempFolder = null;

            // No metadata file is written on this path, so the command line ends with the project
            // file after the parameter file.
            try
            {
                //一時フォルダ作成
                tempFolder = GetTempFolder(workFolder);

                //変換用パラメータファイル生成
                string paramFile = CreateConvertParameterFile(tempFolder, convertParameter);

                //引数取得
                string argument = GetProjectArgument(dafFile, tempFolder, paramFile, projectFile);

                //コンバート実行
                ExecuteAndWaitConvertProcess(argument, tempFolder);
            }
            finally
            {
                //一時フォルダ削除
                DeleteFolder(tempFolder);
            }
        }

        /// <summary>
        /// コンバート処理の中断
        /// </summary>
        public void Abort()
        {
            // Killing the process makes WaitForExit return in the converting thread, whose finally
            // block then sees the flag and throws DafConvertAbortException instead of checking the
            // error file.
            if (this._ps != null)
            {
                this._ps.Kill();
                _isAborted = true;
            }
        }

        /// <summary>
        /// リソース解放
        /// </summary>
        public void Dispose()
        {
            // Disposes only a process object that is still held; after a finished run _ps is
            // already null.
            if (_ps != null)
            {
                _ps.Dispose();
                _ps = null;
            }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// 一時フォルダ作成
        /// </summary>
        /// <param name="parentFolder">親フォルダ</param>
        /// <returns>一時フォルダ</returns>
        private string GetTempFolder(string parentFolder)
        {
            // Path.GetRandomFileName supplies a random name, so each conversion gets its own
            // folder under the parent.
            string tempFolder = Path.Combine(parentFolder, Path.GetRandomFileName());

            try
            {
                // DirectoryNotFoundException must be caught before IOException, from which it
                // derives. All three cases become a DafConvertException with the work-folder
                // message, while other exceptions, such as an invalid path argument, pass through
                // unchanged.
                Directory.CreateDirectory(tempFolder);
            }
            catch (DirectoryNotFoundException ex)
            {
                throw new DafConvertException(string.Format(DafConvertResource.EX_INVALID_WORK_FOLDER, ex.Message), ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                throw new DafConvertException(string.Format(DafConvertResource.EX_INVALID_WORK_FOLDER, ex.Message), ex);
            }
            catch (IOException ex)
            {
                throw new DafConvertException(string.Format(DafConvertResource.EX_INVALID_WORK_FOLDER, ex.Message), ex);
            }

            return tempFolder;
        }

        /// <summary>
        /// コンバート用パラメータファイル生成
        /// </summary>
        /// <param name="folder">フォルダ名</param>
        /// <param name="convertParameter">コンバートパラメータ</param>
        /// <returns>パラメータファイル名</returns>
        private string CreateConvertParameterFile(string folder, ConvertParameter convertParameter)
        {
            // A fixed file name works because every conversion writes into its own random folder,
            // and the full path goes on the command line.
            string file = Path.Combine(folder, "param.xml");

            //XMLに変換して保存
            CreateXmlFile(file, convertParameter.ToXml());

            return file;
        }

        /// <summary>
        /// コンテンツメタデータファイル生成
        /// </summary>
        /// <param name="folder">フォルダ名</param>
        /// <param name="metaData">コンテンツメタデータ</param>
        /// <returns>メタデータファイル名</returns>
        private string CreateMetadataFile(string folder, MetaDataItem metaData)
        {
            string file = Path.Combine(folder, "meta.xml");

            //XMLに変換して保存
            CreateXmlFile(file, metaData.ToXml());

            return file;
        }

        /// <summary>
        /// フォルダ削除(例外は発生させない)
        /// </summary>
        /// <param name="tempFolder">一時フォルダ名</param>
        private void DeleteFolder(string tempFolder)
        {
            //一時フォルダ削除
            try
            {
                // Deletion is recursive and every exception is swallowed, because this runs from
                // finally blocks where a throw would replace the conversion's own exception or
                // result.
                if (tempFolder != null && Directory.Exists(tempFolder) == true)
                {
                    Directory.Delete(tempFolder, true);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// プロジェクト利用時のコンバート用引数取得
        /// </summary>
        /// <param name="dafFile">DAFファイル名</param>
        /// <param name="tempFolder">Tempフォルダ名</param>
        /// <param name="paramFile">パラメータファイル名</param>
        /// <param name="projectFile">プロジェクトデータ</param>
        /// <returns></returns>
        private string GetProjectArgument(string dafFile, string tempFolder, string paramFile, string projectFile)
        {
            // The leading 1 distinguishes this command line from the video one, which starts with
            // 0. Each path is wrapped in double quotes, so a path with spaces stays one argument.
            return string.Format("1 \"{0}\" \"{1}\" \"{2}\" \"{3}\"", dafFile, tempFolder, paramFile, projectFile);
        }

        /// <summary>
        /// ビデオ利用時のコンバート用引数取得
        /// </summary>
        /// <param name="dafFile">DAFファイル名</param>
        /// <param name="tempFolder">Tempフォルダ名</param>
        /// <param name="paramFile">パラメータファイル名</param>
        /// <param name="videoFile">ビデオファイル名</param>
        /// <param name="metaFile">メタファイル名</param>
        /// <returns></returns>
        private string GetVideoArgument(string dafFile, string tempFolder, string paramFile, string videoFile, string metaFile)
        {
            // Starts with 0 and carries five quoted paths in a fixed order: DAF file, temporary
            // folder, parameter file, video file and metadata file.
            return string.Format("0 \"{0}\" \"{1}\" \"{2}\" \"{3}\" \"{4}\"", dafFile, tempFolder, paramFile, videoFile, metaFile);
        }

        /// <summary>
        /// コンバートプロセス実行（完了まで待機)
        /// </summary>
        /// <param name="argument">変換用コマンドライン</param>
        /// <param name="workFolder">Workフォルダ</param>
        private void ExecuteAndWaitConvertProcess(string argument, string workFolder)
        {
            // The converter is looked up in the folder of this assembly, under the name held in
            // the resources.
            string exe = Path.Combine(GetCurrentFolder(), DafConvertResource.CONVERT_EXE_NAME);

            // When a process is already held, the call only logs and returns: no conversion runs,
            // no exception is raised, and the caller's finally block still deletes its temporary
            // folder.
            if (this._ps == null)
            {
                try
                {
                    DateTime st = DateTime.Now;

                    ProcessStartInfo psi = new ProcessStartInfo(exe, argument);
                    // UseShellExecute must be false for RedirectStandardOutput to be allowed, and
                    // CreateNoWindow keeps the converter from opening a console window.
                    psi.CreateNoWindow = true;
                    psi.UseShellExecute = false;
                    psi.RedirectStandardOutput = true;

                    //プロセス生成
                    this._ps = new Process();
                    this._ps.StartInfo = psi;
                    this._ps.OutputDataReceived += _ps_OutputDataReceived;
                    //プロセススタート
                    this._ps.Start();
                    // Reading the redirected output asynchronously drains the pipe, so the
                    // converter cannot stall on a full output buffer while this thread blocks in
                    // WaitForExit.
                    this._ps.BeginOutputReadLine();
                    // Blocks the calling thread until the process exits, whether normally or
                    // through Abort's Kill.
                    this._ps.WaitForExit();

                    Logger.Debug("ProxyConvert.ExecuteAndWaitConvertProcess() ExitCode:" + this._ps.ExitCode);

                    //終了時間を表示
                    TimeSpan tt = _ps.ExitTime - st;
                    Logger.Debug("ProxyConvert.ExecuteAndWaitConvertProcess() ProcessTime:" + tt);

                    // Returning from try still runs the finally block, so the abort and error-file
                    // checks apply to normal exits too.
                    return;
                }
                catch (Exception e)
                {
                    // Launch and wait failures are logged and rethrown; the finally block still turns
                    // an abort or an error file into an exception.
                    Logger.Error("ProxyConvert.ExecuteAndWaitConvertProcess()", e);

                    //例外を呼び出し元へ通知する

                    throw new DafConvertException(e.Message, e);
                }
                finally
                {
                    // The process is released and _ps cleared before the checks below, so a throw
                    // from them still leaves the instance able to launch another run.
                    this._ps.Dispose();
                    this._ps = null;

                    // An abort takes precedence over the error file, and the flag is reset first
                    // so the next conversion does not start out aborted.
                    if (_isAborted)
                    {
                        _isAborted = false;
                        throw new DafConvertAbortException(DafConvertResource.EX_ABORT);
                    }

                    // workFolder here is the temporary folder passed by the caller, which is where
                    // the error file is looked for.
                    CheckError(workFolder);
                }
                
            }
            else
            {
                Logger.Debug("ProxyConvert.ExecuteAndWaitConvertProcess():Process is not null");
            }
        }

        void _ps_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
        }

        /// <summary>
        /// 実行フォルダ取得
        /// </summary>
        /// <returns>実行フォルダ</returns>
        private string GetCurrentFolder()
        {
            // CodeBase is a URI; its LocalPath is the local path on Windows and on Linux alike.
            return System.IO.Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetAssembly(typeof(ProxyConvert)).CodeBase).LocalPath);
        }

        /// <summary>
        /// XMLファイル生成
        /// </summary>
        /// <param name="xml">XML文字列</param>
        /// <param name="file">ファイル名</param>
        private void CreateXmlFile(string file, string xml)
        {
            // Encoding.Unicode writes UTF-16 with a byte order mark, and append false overwrites
            // any existing file of the same name.
            using (StreamWriter sw = new StreamWriter(file, false, Encoding.Unicode))
            {
                sw.Write(xml);
            }
        }

        /// <summary>
        /// エラーチェック
        /// </summary>
        /// <param name="folder">フォルダ名</param>
        private void CheckError(string folder)
        {
            // A file named error in the folder is treated as failure, regardless of the exit code.
            // Its content is read with BinaryFormatter and thrown as the MdException it holds;
            // content of another type makes the cast throw InvalidCastException instead.
            string errorFile = Path.Combine(folder, "error");
            if (File.Exists(errorFile) == true)
            {
                using (FileStream fs = new FileStream(errorFile, FileMode.Open))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    throw (MdException)bf.Deserialize(fs);
                }
            }
        }

        #endregion
    }
}
