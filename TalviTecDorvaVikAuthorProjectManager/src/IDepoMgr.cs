namespace TalviTec.DorvaVik.Author.ProjectManager
{
	/// <summary>
	/// 一括変換（BatchStarter）のマネージャ
	/// </summary>
	public interface IDepoMgr
	{
	}
}
