namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// ソースビデオ情報
    /// </summary>
    public class VideoInfo
    {
        public VideoInfo(string path, long duration)
        {
            Path = path;
            Duration = duration;
        }

        /// <summary>
        /// ファイルパス
        /// </summary>
        public string Path { get; private set; }

        /// <summary>
        /// 長さ（ミリ秒）
        /// </summary>
        public long Duration { get; private set; }
    }
}
