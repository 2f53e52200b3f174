using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// 文書データ（メインのファイルと、一緒に取り込んだファイル）
    /// </summary>
    public interface IDocumentData
    {
        /// <summary>
        /// ファイル数
        /// </summary>
        int SourceFileCount { get; }

        /// <summary>
        /// メインのファイル（取り込んでいなければ null）
        /// </summary>
        ISourceFile GetMainSourceFile();

        /// <summary>
        /// 文書を非同期に取り込み、それまでのファイルと置き換える。recursive なら同じフォルダのファイルをサブフォルダごと取り込む
        /// </summary>
        void ImportSourceFileAsync(ISourceFile sourceFile, bool recursive);

        event AsyncCompletedEventHandler ImportSourceFileCompleted;
    }

    /// <summary>
    /// 文書データ
    /// </summary>
    public class DocumentData : IDocumentData
    {
        private List<SourceFile> _sourceFiles = new List<SourceFile>();
        private int _mainSourceFileId;
        private readonly Action _sourceFilesUpdated;

        public event AsyncCompletedEventHandler ImportSourceFileCompleted;

        /// <param name="sourceFilesUpdated">ファイルを取り込んだときに呼ぶ</param>
        public DocumentData(Action sourceFilesUpdated)
        {
            _sourceFilesUpdated = sourceFilesUpdated;
        }

        public int SourceFileCount
        {
            get { return _sourceFiles.Count; }
        }

        /// <summary>
        /// ファイルを置くフォルダ（取り込むと作業フォルダ、読み込むとプロジェクトの doc フォルダ）
        /// </summary>
        internal string FolderPath { get; set; }

        internal SourceFile[] SourceFiles
        {
            get { return _sourceFiles.ToArray(); }
        }

        public ISourceFile GetMainSourceFile()
        {
            return _sourceFiles.FirstOrDefault(file => file.Id == _mainSourceFileId);
        }

        public void ImportSourceFileAsync(ISourceFile sourceFile, bool recursive)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            ThreadPool.QueueUserWorkItem(state =>
            {
                Exception error = null;
                try
                {
                    string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
                    List<SourceFile> files = Import(sourceFile, recursive, folder);
                    Invoke(context, () => Load(folder, files, files[0].Id));
                }
                catch (Exception ex)
                {
                    error = ex is MdApplicationException ? ex : new MdApplicationException(ex.Message, ex);
                }
                Invoke(context, () => ImportSourceFileCompleted?.Invoke(this, new AsyncCompletedEventArgs(error, false, null)));
            });
        }

        /// <summary>
        /// 取り込んだ・保存したファイルにする
        /// </summary>
        internal void Load(string folder, List<SourceFile> files, int mainSourceFileId)
        {
            FolderPath = folder;
            _sourceFiles = files;
            _mainSourceFileId = mainSourceFileId;
            _sourceFilesUpdated();
        }

        /// <summary>
        /// ファイルを folder にコピーする。メインのファイルが ID 1、ほかはパスの順
        /// </summary>
        private static List<SourceFile> Import(ISourceFile sourceFile, bool recursive, string folder)
        {
            if (!File.Exists(sourceFile.Url))
            {
                throw new MdApplicationException(string.Format("ファイル {0} がありません。", sourceFile.Url));
            }
            string sourceFolder = Path.GetDirectoryName(Path.GetFullPath(sourceFile.Url));
            string mainFile = Path.GetFullPath(sourceFile.Url);
            IEnumerable<string> others = recursive
                ? Directory.GetFiles(sourceFolder, "*", SearchOption.AllDirectories).Where(file => file != mainFile).OrderBy(file => file, StringComparer.Ordinal)
                : Enumerable.Empty<string>();
            List<SourceFile> files = new List<SourceFile>();
            foreach (string file in new[] { mainFile }.Concat(others))
            {
                string relativePath = file.Substring(sourceFolder.Length + 1);
                string dest = Path.Combine(folder, relativePath);
                Directory.CreateDirectory(Path.GetDirectoryName(dest));
                File.Copy(file, dest);
                bool isMain = files.Count == 0;
                files.Add(new SourceFile
                {
                    Id = files.Count + 1,
                    Url = relativePath,
                    Title = isMain ? sourceFile.Title : Path.GetFileName(file),
                    Description = isMain ? sourceFile.Description : Path.GetFileName(file)
                });
            }
            return files;
        }

        private static void Invoke(SynchronizationContext context, Action action)
        {
            if (context == null)
            {
                action();
            }
            else
            {
                context.Send(state => action(), null);
            }
        }
    }
}
