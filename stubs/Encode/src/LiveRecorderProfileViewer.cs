// Stand-in for the live recorder's encode profile list: the profiles are the *.prx files in the
// Profiles folder beside the program (copied there with this assembly), each holding ffmpeg
// output options.
using System;
using System.IO;
using System.Linq;

namespace TalviTec.DorvaVik.Author.Encode
{
	/// <summary>
	/// エンコードプロファイル
	/// </summary>
	public class Profile
	{
		public Profile(string filePath)
		{
			FilePath = filePath;
		}

		/// <summary>プロファイルのファイル</summary>
		public string FilePath { get; private set; }
	}

	/// <summary>
	/// ライブレコーダーのエンコードプロファイル一覧
	/// </summary>
	public class LiveRecorderProfileViewer
	{
		public Profile[] GetProfileList()
		{
			string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Profiles");
			return Directory.GetFiles(folder, "*.prx").Select(file => new Profile(file)).ToArray();
		}
	}
}
