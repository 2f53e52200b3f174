namespace TalviTec.DorvaVik.Author.ProjectManager
{
	/// <summary>
	/// 一括変換（BatchStarter）のマネージャ（構築時にライセンスを確認する）
	/// </summary>
	public class DepoMgr : IDepoMgr
	{
		public DepoMgr()
		{
			Licence.LicenceValidator.Validate();
		}
	}
}
