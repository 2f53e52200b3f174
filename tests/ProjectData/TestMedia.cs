using System.Diagnostics;
using System.IO;

namespace TalviTec.DorvaVik.Tests.ProjectData
{
	/// <summary>
	/// Test media made with Debian's ffmpeg.
	/// </summary>
	internal static class TestMedia
	{
		/// <summary>
		/// Writes a 2 s 160x120 mp4 with a test picture and a sine tone.
		/// </summary>
		public static string MakeVideo(string folder)
		{
			Directory.CreateDirectory(folder);
			string path = Path.Combine(folder, "clip.mp4");
			var info = new ProcessStartInfo("ffmpeg",
				"-v error -y -f lavfi -i testsrc=d=2:s=160x120:r=10 -f lavfi -i sine=d=2 -shortest \"" + path + "\"")
			{ UseShellExecute = false };
			using (Process process = Process.Start(info))
			{
				process.WaitForExit();
			}
			return path;
		}
	}
}
