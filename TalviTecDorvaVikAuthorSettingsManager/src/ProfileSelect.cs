namespace TalviTec.DorvaVik.Author.SettingsManager
{
	/// <summary>
	/// MP4 変換のビットレートプロファイル (1～5 = M1～M5、選択欄の番号 + 1)
	/// </summary>
	public enum ProfileSelect
	{
		M1 = 1,
		M2 = 2,
		M3 = 3,
		M4 = 4,
		M5 = 5,
	}
}
