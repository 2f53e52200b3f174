namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// ナレーション（合成音声）
    /// <para>ナレーションは1つのソースレイヤーに置かれ、NarrationId はそのレイヤーID</para>
    /// </summary>
    public class NarrationData
    {
        public NarrationData(int layerId)
        {
            NarrationId = layerId;
        }

        /// <summary>
        /// ナレーションID（レイヤーID）
        /// </summary>
        public int NarrationId { get; private set; }

        /// <summary>
        /// 開始時間（ミリ秒）
        /// </summary>
        public long StartTime { get; set; }

        /// <summary>
        /// 長さ（ミリ秒）
        /// </summary>
        public long Duration { get; set; }

        /// <summary>
        /// 音声ファイルパス
        /// </summary>
        public string Path { get; set; }

        public string NarrationText { get; set; }

        public string Kana { get; set; }

        public string TalkerName { get; set; }

        public float Speed { get; set; }

        public float Volume { get; set; }

        public float Pitch { get; set; }

        public float Range { get; set; }

        internal NarrationData Clone()
        {
            return (NarrationData)MemberwiseClone();
        }
    }
}
