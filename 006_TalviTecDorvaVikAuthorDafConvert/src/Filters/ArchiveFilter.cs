/*
 * Packs a project folder into a single DAF archive. Execute raises a start event, calls
 * CreateArchive, then raises a completion event. CreateArchive walks the project's top-level
 * folders and picks a writer by folder name: table types add one UTF-16 XML document each, file
 * types add every file beneath the folder, and "web" adds the files of each subfolder tagged with
 * a subtype. Each entry is added to the DafStream before its content is written, so every header
 * is directly followed by its data. Any failure or abort deletes the partly written archive and
 * rethrows.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using log4net;

using TalviTec.DorvaVik.Author.DafConvert;
using TalviTec.DorvaVik.Author.DafConvert.Ex;
using TalviTec.DorvaVik.Author.DafConvert.Properties;
using TalviTec.DorvaVik.Author.ProjectConvert;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.Author.DafConvert.Filters
{
    public class ArchiveFilter : AbstractConvertFilter, IConvertFilter
    {
        /// <summary>
        /// One logger per class, named after the declaring type found by reflection.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public event EventHandler<EventArgs> FilterCompletedEvent;

        public event EventHandler<EventArgs> FilterProgressEvent;

        /// <summary>
        /// Destructor
        /// </summary>
        ~ArchiveFilter()
        {
            Logger.Debug("~ArchiveFilter()");
            // The finalizer passes false so the event fields, which are managed state, are left
            // untouched.
            this.Dispose(false);
        }

        /// <summary>
        /// Disposeする。
        /// </summary>
        public override void Dispose()
        {
            Logger.Debug("ArchiveFilter.Dispose()");
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposeする。
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Subscribers are cleared only on an explicit Dispose, so this filter no longer holds
            // references to its listeners.
            if (disposing)
            {
                this.FilterCompletedEvent = null;
                this.FilterProgressEvent = null;
            }
        }

        /// <summary>
        /// Filterを実行する。
        /// Filterごとに実装する
        /// </summary>
        /// <param name="context">変換コンテキスト</param>
        public void Execute(ConvertContext context)
        {
            Logger.Debug("ArchiveFilter Execute() Start");

            // 開始通知
            if (this.FilterProgressEvent != null)
            {
                FilterProgressArgs args = new FilterProgressArgs();
                args.Message = "ArchiveFilter";
                args.Progress = 0;
                // The sender is null; listeners get only the message and a progress of 0 here and
                // 100 at the end.
                this.FilterProgressEvent(null, args);
            }

            // Archive作成
            CreateArchive(context.ProjectFolder, context.DafFile);

            // 終了通知
            if (this.FilterCompletedEvent != null)
            {
                FilterProgressArgs args = new FilterProgressArgs();
                args.Message = "ArchiveFilter";
                args.Progress = 100;
                this.FilterCompletedEvent(null, args);
            }
            Logger.Debug("ArchiveFilter Execute() End");
        }

        /// <summary>
        /// Archiveを作る
        /// </summary>
        /// <param name="projectFolder">プロジェクトフォルダ</param>
        /// <param name="dafFile">Archiveパス</param>
        private void CreateArchive(string projectFolder, string dafFile)
        {
            // This check is outside the try, so an abort here leaves any existing archive file
            // untouched and nothing is opened.
            this.CheckAborted();
            try
            {
                // The using block sits inside the try, so the stream is disposed and the file
                // closed before a catch block runs DeleteFile on it.
                using (DafStream stream = new DafStream(dafFile, false))
                {
                    // Only immediate subfolders are examined, in the order
                    // Directory.GetDirectories returns them; files lying directly in the project
                    // folder are ignored.
                    foreach (string typeFolder in Directory.GetDirectories(projectFolder))
                    {
                        string type = Path.GetFileName(typeFolder);
                        // Names match exactly and case-sensitively; a folder with any other name,
                        // such as "project", is skipped without error.
                        switch (type)
                        {
                            case "sync":
                            case "enquete":
                            case "material":
                            case "mbase":
                            case "metadata":
                            case "question":
                            case "timeindex":
                            case "voiceindex":
                                this.AddTableType(stream, typeFolder, type);
                                break;

                            case "doc":
                            case "helix":
                            case "qt":
                            case "wmv":
                                this.AddFileType(stream, typeFolder, type);
                                break;

                            case "web":
                                this.AddFileSubType(stream, typeFolder, type);
                                break;
                        }
                    }
                }
            }
            catch (DafConvertAbortException)
            {
                // The abort exception is rethrown unchanged, so callers can tell a cancel from a
                // failure.
                Logger.Error("CreateArchive Error");
                this.DeleteFile(dafFile);
                throw;
            }
            catch (Exception e)
            {
                Logger.Error("CreateArchive Error", e);
                this.DeleteFile(dafFile);
                // Other errors are wrapped with the EX_ARCHIVE message, formatted with the
                // original message, and keep the original as inner exception.
                throw new DafConvertException(string.Format(DafConvertResource.EX_ARCHIVE, e.Message), e);
            }
        }

        /// <summary>
        /// テーブル系読み込み
        /// </summary>
        /// <param name="stream">Archive書き込みストリーム</param>
        /// <param name="typeFolder">タイプフォルダ</param>
        /// <param name="type">タイプ</param>
        private void AddTableType(DafStream stream, string typeFolder, string type)
        {
            Logger.Debug("AddTableType()");
            DafEntry entry = new DafEntry();
            entry.EntryType = type;
            // The entry name is the type plus ".xml", so a "metadata" folder must hold
            // "metadata.xml"; if it is missing the read fails after the entry was added and the
            // whole archive is deleted.
            entry.EntryName = string.Format("{0}.xml", type);
            stream.AddEntry(entry);

            string file = Path.Combine(typeFolder, entry.EntryName);
            // WriteByString receives the whole document as one string, so it is held in memory in
            // full.
            stream.WriteByString(this.GetContent(file));
        }

        /// <summary>
        /// ファイル系読み込み
        /// </summary>
        /// <param name="stream">Archive書き込みストリーム</param>
        /// <param name="typeFolder">タイプフォルダ</param>
        /// <param name="type">タイプ</param>
        private void AddFileType(DafStream stream, string typeFolder, string type)
        {
            // File types carry no subtype: every file under the type folder, nested ones included,
            // goes in with a null SubType.
            AddFileSubType(stream, typeFolder, type, null);
        }


        /// <summary>
        /// ファイル系サブフォルダ読み込み
        /// </summary>
        /// <param name="stream">Archive書き込みストリーム</param>
        /// <param name="typeFolder">タイプフォルダ</param>
        /// <param name="type">タイプ</param>
        private void AddFileSubType(DafStream stream, string typeFolder, string type)
        {
            // Files lying directly in the web folder are not archived; only files inside its
            // subfolders are, each tagged with that subfolder's name as subtype.
            foreach (string subTypeFolder in Directory.GetDirectories(typeFolder))
            {
                // The "narration" subfolder is left out entirely, matched by exact name.
                if (Path.GetFileName(subTypeFolder) == "narration")
                {
                    continue;
                }
                string subType = Path.GetFileName(subTypeFolder);
                this.AddFileSubType(stream, subTypeFolder, type, subType);
            }
        }

        /// <summary>
        /// Adds every file under folder by its name relative to folder, writing the entry and then
        /// the file's bytes for each one.
        /// </summary>
        private void AddFileSubType(DafStream stream, string folder, string type, string subType)
        {
            // For "web", a path containing "_.wmv", "_.3gp" or "_.mov" anywhere is skipped, so
            // "clip_.wmv" is left out while "clip.wmv" is kept; other types keep every file.
            foreach (string file in GetInnerFiles(folder))
            {
                //_.wmv、_.3gp、_.movは除外
                if (type == "web" && (file.IndexOf("_.wmv") >= 0 || file.IndexOf("_.3gp") >= 0 || file.IndexOf("_.mov") >= 0)) continue;

                // The relative name may contain backslash-separated subfolders; it is stored as
                // EntryName and joined to folder to open the file.
                string filePath = Path.Combine(folder, file);
                DafFileEntry entry = new DafFileEntry();
                entry.EntryType = type;
                entry.SubType = subType;
                entry.EntryName = file;
                // The size is taken from the file's length before its bytes are copied, so if the
                // file changes in between, the recorded size and the written bytes can differ.
                entry.FileSize =GetSize(filePath);
                stream.AddEntry(entry);
                this.WriteStream(stream, filePath);
            }
        }

        /// <summary>
        /// ファイルサイズを取得する
        /// </summary>
        /// <param name="file">ファイルパス</param>
        /// <returns></returns>
        private long GetSize(string file)
        {
            long size = 0;
            // Opens the file read-only just to read its Length in bytes; a missing or locked file
            // throws here and fails the whole archive.
            using (FileStream fileStream = new FileStream(file, FileMode.Open, FileAccess.Read))
            {
                size = fileStream.Length;
            }
            return size;
        }
        
        /// <summary>
        /// ストリームへの書き込み
        /// </summary>
        /// <param name="stream">Archive書き込みストリーム</param>
        /// <param name="file">書込対象ファイルパス</param>
        private void WriteStream(DafStream stream, string file)
        {
            Logger.Debug("WriteStream:" + file);
            try
            {
                using (FileStream fileStream = new FileStream(file, FileMode.Open, FileAccess.Read))
                {
                    int readSize = 0;
                    // A 1 MiB buffer (1,048,576 bytes): a 2.5 MiB file is copied as 1 MiB, 1 MiB
                    // and 0.5 MiB, and Write gets readSize rather than the buffer length, so the
                    // last partial chunk carries no stale bytes.
                    byte[] buffer = new byte[1024 * 1024];
                    while ((readSize = fileStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        // The abort check comes between chunks, so a large file can be cancelled
                        // partway; the abort exception is passed on below.
                        this.CheckAborted();
                        Logger.Debug("readSize     :" + readSize);
                        Logger.Debug("buffer.Length:" + buffer.Length);
                        stream.Write(buffer, 0, readSize);
                    }
                }
            }
            catch (Exception e)
            {
                // Read and write errors, an abort included, are logged and passed on, so the run
                // stops and the archive is deleted.
                Logger.Error(e);
                throw;
            }
        }

        /// <summary>
        /// フォルダ内の配下ファイル一覧を取得する。
        /// </summary>
        /// <param name="folder">フォルダパス</param>
        /// <returns>ファイル一覧</returns>
        private string[] GetInnerFiles(string folder)
        {
            // Builds relative names with files directly in folder first, then each subfolder's
            // contents, e.g. "a.png", then "img\b.png", "img\sub\c.png".
            List<String> filePathList = new List<string>();
            foreach (string filePath in Directory.GetFiles(folder))
            {
                string file = Path.GetFileName(filePath);
                filePathList.Add(file);
            }

            foreach (string childFolderPath in Directory.GetDirectories(folder))
            {
                string childFolder = Path.GetFileName(childFolderPath);
                // Subfolders are searched recursively with paths kept relative to folder, so entry
                // names reflect the nesting.
                this.SearchFiles(filePathList, folder, childFolder);
            }

            return filePathList.ToArray();
        }

        /// <summary>
        /// Depth-first walk that adds each file as relativeFolderPath plus a literal backslash plus
        /// its name; within a folder, its files come before its subfolders.
        /// </summary>
        private void SearchFiles(List<string> list, string rootFolder, string relativeFolderPath)
        {
            string folder = Path.Combine(rootFolder, relativeFolderPath);
            foreach (string filePath in Directory.GetFiles(folder))
            {
                string file = Path.GetFileName(filePath);
                list.Add(relativeFolderPath + "\\" + file);
            }

            foreach (string childFolderPath in Directory.GetDirectories(folder))
            {
                string childFolder = Path.GetFileName(childFolderPath);
                this.SearchFiles(list, rootFolder, relativeFolderPath + "\\" + childFolder);
            }
        }

        /// <summary>
        /// ファイルからコンテンツを読み込む。
        /// </summary>
        /// <param name="file">ファイルパス</param>
        /// <returns>コンテンツ</returns>
        private string GetContent(string file)
        {
            string content = "";
            // Reads as UTF-16, but this StreamReader constructor still honours a byte order mark:
            // a file with a UTF-8 or big-endian BOM is decoded by its BOM, and one without a BOM
            // is read as little-endian UTF-16.
            using (StreamReader reader = new StreamReader(file, Encoding.Unicode))
            {
                content = reader.ReadToEnd();
            }
            return content;
        }

        /// <summary>
        /// ファイルを削除する。
        /// 削除できない場合は無視する
        /// </summary>
        /// <param name="file">ファイルパス</param>
        private void DeleteFile(string file)
        {
            try
            {
                // Called from the catch blocks; errors here are only logged, so the exception that
                // started the cleanup is the one that reaches the caller.
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
            }
            catch (Exception e)
            {
                Logger.Error("ArchiveFilter.DeleteFile()", e);

                // 削除できない場合は無視する
            }
        }
    }
}
