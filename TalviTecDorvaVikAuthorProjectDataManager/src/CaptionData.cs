namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// キャプション（字幕）
    /// </summary>
    public class CaptionData
    {
        internal CaptionData(int captionId)
        {
            CaptionId = captionId;
        }

        public int CaptionId { get; private set; }

        /// <summary>
        /// 字幕文字列
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// 開始時間（ミリ秒）
        /// </summary>
        public long StartTime { get; set; }

        /// <summary>
        /// 終了時間（ミリ秒）
        /// </summary>
        public long EndTime { get; set; }

        public long Duration
        {
            get { return EndTime - StartTime; }
        }

        internal CaptionData Clone()
        {
            return (CaptionData)MemberwiseClone();
        }
    }
}
