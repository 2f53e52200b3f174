using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using TalviTec.DorvaVik.Server;

namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// 文書プロジェクト
    /// </summary>
    public interface IDocumentProject : IMetaDataProject
    {
        /// <summary>
        /// 文書データ
        /// </summary>
        IDocumentData DocumentData { get; }
    }

    /// <summary>
    /// 文書プロジェクト。ファイルを取り込めば DAF を作成できる
    /// <code>
    /// project/project.xml      変換設定（dafCreatable ほか）とファイルの一覧
    /// doc/                     取り込んだファイル
    /// metadata/metadata.xml    メタデータ（UTF-16）
    /// </code>
    /// </summary>
    public class DocumentProject : IDocumentProject
    {
        private const string PROJECT_FILE = "project/project.xml";
        private const string DOC_FOLDER_NAME = "doc";
        private const string METADATA_FILE = "metadata/metadata.xml";

        private readonly MetaData _metaData = new MetaData();
        private readonly DocumentData _documentData;

        public event IsDafCreatablePropertyChangedEventHandler IsDafCreatablePropertyChanged;

        public DocumentProject()
        {
            _documentData = new DocumentData(() => IsDafCreatablePropertyChanged?.Invoke(this, new IsDafCreatablePropertyChangedEventArgs(IsDafCreatable)));
        }

        public IMetaData MetaData
        {
            get { return _metaData; }
        }

        public IDocumentData DocumentData
        {
            get { return _documentData; }
        }

        public bool IsDafCreatable
        {
            get { return _documentData.SourceFileCount > 0; }
        }

        /// <summary>
        /// プロジェクトフォルダに保存する
        /// </summary>
        public void Save(string projectFolder)
        {
            foreach (SourceFile file in _documentData.SourceFiles)
            {
                string dest = Path.Combine(projectFolder, DOC_FOLDER_NAME, file.Url);
                Directory.CreateDirectory(Path.GetDirectoryName(dest));
                string source = Path.Combine(_documentData.FolderPath, file.Url);
                if (Path.GetFullPath(source) != Path.GetFullPath(dest))
                {
                    File.Copy(source, dest, true);
                }
            }
            ISourceFile main = _documentData.GetMainSourceFile();
            string projectFile = Path.Combine(projectFolder, PROJECT_FILE);
            Directory.CreateDirectory(Path.GetDirectoryName(projectFile));
            new XElement("projectSettings",
                new XElement("dafCreatable", IsDafCreatable ? "1" : "0"),
                new XElement("sourceVideoPath", ""),
                new XElement("outputType", 0),
                new XElement("mp4Conversion", true),
                new XElement("sourceFiles",
                    new XAttribute("main", main == null ? 0 : main.Id),
                    _documentData.SourceFiles.Select(file => new XElement("sourceFile",
                        new XAttribute("id", file.Id),
                        new XAttribute("url", file.Url),
                        new XAttribute("title", file.Title ?? ""),
                        new XAttribute("description", file.Description ?? ""))))).Save(projectFile);
            string metaDataFile = Path.Combine(projectFolder, METADATA_FILE);
            Directory.CreateDirectory(Path.GetDirectoryName(metaDataFile));
            File.WriteAllText(metaDataFile, _metaData.MetaDataItem.ToXml(), Encoding.Unicode);
        }

        /// <summary>
        /// プロジェクトフォルダから読み込む
        /// </summary>
        public static DocumentProject Load(string projectFolder)
        {
            DocumentProject project = new DocumentProject();
            XElement sourceFiles = XElement.Load(Path.Combine(projectFolder, PROJECT_FILE)).Element("sourceFiles");
            project._documentData.Load(Path.GetFullPath(Path.Combine(projectFolder, DOC_FOLDER_NAME)),
                sourceFiles.Elements("sourceFile").Select(element => new SourceFile
                {
                    Id = (int)element.Attribute("id"),
                    Url = (string)element.Attribute("url"),
                    Title = (string)element.Attribute("title"),
                    Description = (string)element.Attribute("description")
                }).ToList(),
                (int)sourceFiles.Attribute("main"));
            string metaDataFile = Path.Combine(projectFolder, METADATA_FILE);
            if (File.Exists(metaDataFile))
            {
                MetaDataItem item = new MetaDataItem();
                item.Parse(File.ReadAllText(metaDataFile));
                project._metaData.UpdateMetaDataItem(item);
            }
            return project;
        }
    }
}
