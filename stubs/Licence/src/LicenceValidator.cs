// Stand-in for the licence service, which can't be had here: no licence is ever found, so the
// check always refuses. The managers call Validate first thing when they are constructed.
namespace TalviTec.DorvaVik.Author.Licence
{
	/// <summary>
	/// ライセンスの確認
	/// </summary>
	public static class LicenceValidator
	{
		/// <summary>
		/// ライセンスを確認する
		/// </summary>
		/// <exception cref="LicenceNotFoundException">ライセンスが見つからない (常に)</exception>
		public static void Validate()
		{
			throw new LicenceNotFoundException();
		}
	}
}
