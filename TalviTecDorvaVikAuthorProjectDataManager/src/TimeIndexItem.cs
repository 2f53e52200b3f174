using TalviTec.DorvaVik.Server;

namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// タイムインデックス（目次）
    /// <para>IndexId、Position、Title、Description は TimeIndexOption のもの</para>
    /// </summary>
    public class TimeIndexItem : TimeIndexOption
    {
        internal TimeIndexItem Clone()
        {
            return (TimeIndexItem)MemberwiseClone();
        }
    }
}
