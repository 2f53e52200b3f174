using System.IO;
using System.IO.Compression;

namespace TalviTec.DorvaVik.Author.ProjectConvert
{
    /// <summary>
    /// プロジェクトファイルは zip 形式で、プロジェクトフォルダ以下のフォルダとファイルを
    /// フォルダからの相対パス（区切りは "/"）で格納します
    /// </summary>
    public class ProjectArchive : IProjectArchive
    {
        private readonly string _workFolder;

        private volatile bool _isAborted;

        /// <param name="workFolder">展開先の作業フォルダ</param>
        public ProjectArchive(string workFolder)
        {
            _workFolder = workFolder;
        }

        public string Extract(string projectFile)
        {
            // Each extraction gets its own folder under the work folder.
            string projectFolder = Path.Combine(_workFolder, Path.GetRandomFileName());
            Directory.CreateDirectory(projectFolder);
            using (ZipArchive archive = ZipFile.OpenRead(projectFile))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    CheckAborted();
                    string path = Path.Combine(projectFolder, entry.FullName);
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    if (entry.Name != string.Empty)
                    {
                        entry.ExtractToFile(path, true);
                    }
                }
            }
            return projectFolder;
        }

        public void Pack(string projectFolder, string projectFile)
        {
            _isAborted = false;
            using (ZipArchive archive = new ZipArchive(new FileStream(projectFile, FileMode.Create), ZipArchiveMode.Create))
            {
                // Folders are stored too, so empty folders of the project survive a save.
                foreach (string folder in Directory.GetDirectories(projectFolder, "*", SearchOption.AllDirectories))
                {
                    CheckAborted();
                    archive.CreateEntry(GetEntryName(projectFolder, folder) + "/");
                }
                foreach (string file in Directory.GetFiles(projectFolder, "*", SearchOption.AllDirectories))
                {
                    CheckAborted();
                    archive.CreateEntryFromFile(file, GetEntryName(projectFolder, file));
                }
            }
        }

        public void Abort()
        {
            _isAborted = true;
        }

        private void CheckAborted()
        {
            if (_isAborted)
            {
                throw new AbortException();
            }
        }

        private static string GetEntryName(string projectFolder, string path)
        {
            return path.Substring(projectFolder.TrimEnd(Path.DirectorySeparatorChar).Length + 1).Replace('\\', '/');
        }
    }
}
