using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace TalviTec.DorvaVik.Tests.ProjectData
{
	/// <summary>
	/// Test media made with Debian's ffmpeg.
	/// </summary>
	internal static class TestMedia
	{
		/// <summary>
		/// Writes a 2 s 160x120 movie (mp4 unless named otherwise) with a test picture and a 440 Hz tone.
		/// </summary>
		public static string MakeVideo(string folder, string name = "clip.mp4")
		{
			Directory.CreateDirectory(folder);
			string path = Path.Combine(folder, name);
			var info = new ProcessStartInfo("ffmpeg",
				"-v error -y -f lavfi -i testsrc=d=2:s=160x120:r=10 -f lavfi -i sine=d=2 -shortest \"" + path + "\"")
			{ UseShellExecute = false };
			using (Process process = Process.Start(info))
			{
				process.WaitForExit();
			}
			return path;
		}

		/// <summary>
		/// Writes a wave of the given length with a sine tone of the given frequency.
		/// </summary>
		public static string MakeTone(string path, int frequency, int seconds)
		{
			using (Process process = Process.Start(new ProcessStartInfo("ffmpeg",
				"-v error -y -f lavfi -i sine=f=" + frequency + ":d=" + seconds + " \"" + path + "\"") { UseShellExecute = false }))
			{
				process.WaitForExit();
			}
			return path;
		}

		/// <summary>
		/// The frequency (Hz) heard in the file over 0.2 s from the given second, counted from the
		/// zero crossings of its loud samples (0 for silence).
		/// </summary>
		public static int ToneAt(string file, double seconds)
		{
			var samples = new MemoryStream();
			using (Process process = Process.Start(new ProcessStartInfo("ffmpeg",
				"-v error -i \"" + file + "\" -ss " + seconds.ToString(CultureInfo.InvariantCulture) + " -t 0.2 -ac 1 -ar 8000 -f s16le -")
				{ UseShellExecute = false, RedirectStandardOutput = true }))
			{
				process.StandardOutput.BaseStream.CopyTo(samples);
				process.WaitForExit();
			}
			byte[] bytes = samples.ToArray();
			int crossings = 0, sign = 0;
			for (int i = 0; i + 1 < bytes.Length; i += 2)
			{
				short sample = BitConverter.ToInt16(bytes, i);
				if (Math.Abs((int)sample) > 1000 && Math.Sign(sample) != sign)
				{
					crossings += sign == 0 ? 0 : 1;
					sign = Math.Sign(sample);
				}
			}
			return crossings * 5 / 2;
		}
	}
}
