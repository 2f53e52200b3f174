namespace TalviTec.DorvaVik.Author.ProjectManager
{
	/// <summary>
	/// 音声ファイル作成の結果
	/// </summary>
	public enum CreateSoundWaveResult
	{
		/// <summary>すべて作成できた</summary>
		OK = 0,

		/// <summary>作成できなかった</summary>
		Error = 1,
	}
}
