namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// メタデータを持つプロジェクト
    /// </summary>
    public interface IMetaDataProject : IProject
    {
        /// <summary>
        /// コンテンツのメタデータ
        /// </summary>
        IMetaData MetaData { get; }
    }
}
