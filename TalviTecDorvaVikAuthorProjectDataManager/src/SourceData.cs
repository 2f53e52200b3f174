namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// ソースレイヤーに取り込んだ動画・音声ファイル
    /// </summary>
    public class SourceData
    {
        /// <summary>
        /// ファイルパス
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// ファイル名
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// ファイルの長さ（ミリ秒）
        /// </summary>
        public long Duration { get; set; }

        public bool HasAudio { get; set; }

        public bool HasVideo { get; set; }

        internal SourceData Clone()
        {
            return (SourceData)MemberwiseClone();
        }
    }
}
