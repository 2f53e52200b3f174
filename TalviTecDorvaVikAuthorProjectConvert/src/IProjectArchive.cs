namespace TalviTec.DorvaVik.Author.ProjectConvert
{
    /// <summary>
    /// プロジェクトファイル（プロジェクトフォルダを1つにまとめたファイル）の展開と作成
    /// </summary>
    public interface IProjectArchive
    {
        /// <summary>
        /// プロジェクトファイルを作業フォルダに展開し、プロジェクトフォルダを返します
        /// </summary>
        string Extract(string projectFile);

        /// <summary>
        /// プロジェクトフォルダをプロジェクトファイルにまとめます
        /// </summary>
        void Pack(string projectFolder, string projectFile);

        /// <summary>
        /// 展開・作成を中断します（AbortException が発生します）
        /// </summary>
        void Abort();
    }
}
