namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// 再生対象期間：ソースのどの部分をプロジェクトのどの時間に置くか
    /// <para>StartTime と EndTime はプロジェクト上の時間、SourceStartTime はソース上の時間（ミリ秒）</para>
    /// </summary>
    public class ValidateTimeInfo
    {
        /// <summary>
        /// レイヤー内の期間ID
        /// </summary>
        public int InfoId { get; set; }

        /// <summary>
        /// プロジェクト上の開始時間
        /// </summary>
        public long StartTime { get; set; }

        /// <summary>
        /// プロジェクト上の終了時間
        /// </summary>
        public long EndTime { get; set; }

        /// <summary>
        /// ソース上の開始時間
        /// </summary>
        public long SourceStartTime { get; set; }

        /// <summary>
        /// ソース上の終了時間
        /// </summary>
        public long SourceEndTime
        {
            get { return SourceStartTime + Duration; }
        }

        /// <summary>
        /// 長さ
        /// </summary>
        public long Duration
        {
            get { return EndTime - StartTime; }
        }

        /// <summary>
        /// タイムライン上でスナップした移動先の開始時間（0 はスナップなし）
        /// </summary>
        public long UpdateStartTime { get; set; }

        public ValidateTimeInfo Clone()
        {
            return (ValidateTimeInfo)MemberwiseClone();
        }

        /// <summary>
        /// プロジェクト時間 time がこの期間 [StartTime, EndTime) に入るか
        /// </summary>
        internal bool Contains(long time)
        {
            return StartTime <= time && time < EndTime;
        }
    }
}
