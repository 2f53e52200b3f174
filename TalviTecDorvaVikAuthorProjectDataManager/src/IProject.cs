namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// プロジェクト（ビデオ・ドキュメント・ライブの共通部分）
    /// </summary>
    public interface IProject
    {
        /// <summary>
        /// DAFファイルを作成できるか
        /// </summary>
        bool IsDafCreatable { get; }

        /// <summary>
        /// DAF作成可否が変わったときに発生する
        /// </summary>
        event IsDafCreatablePropertyChangedEventHandler IsDafCreatablePropertyChanged;
    }
}
