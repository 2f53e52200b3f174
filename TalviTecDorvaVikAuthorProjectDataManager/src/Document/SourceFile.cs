namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// 文書プロジェクトのファイル
    /// </summary>
    public interface ISourceFile
    {
        /// <summary>
        /// ファイルID（取り込むと付く）
        /// </summary>
        int Id { get; set; }

        /// <summary>
        /// ファイルのパス（取り込み後は文書フォルダからの相対パス）
        /// </summary>
        string Url { get; set; }

        /// <summary>
        /// タイトル
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// 説明
        /// </summary>
        string Description { get; set; }
    }

    /// <summary>
    /// 文書プロジェクトのファイル
    /// </summary>
    public class SourceFile : ISourceFile
    {
        public int Id { get; set; }

        public string Url { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }
    }
}
