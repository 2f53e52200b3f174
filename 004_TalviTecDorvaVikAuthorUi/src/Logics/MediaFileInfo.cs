using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;

using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.Author.Ui.Logics
{
	/// <summary>
	/// メディアファイルの情報を提供するクラスです。情報は ffprobe で読み取ります。
	/// </summary>
	public class MediaFileInfo : IMediaFileInfo
	{
		public string MediaType { get; private set; }
		public long FileSize { get; private set; }
		public long Duration { get; private set; }
		public bool HasVideo { get; private set; }
		public bool HasAudio { get; private set; }
		public Size ImageSize { get; private set; }
		public int Channels { get; private set; }
		public int SamplesPerSec { get; private set; }
		public int BitsPerSample { get; private set; }

		/// <summary>
		/// 指定したファイルのメディア情報を読み取ります。読み取れない場合は <see cref="MdApplicationException"/> をスローします。
		/// </summary>
		/// <param name="file">メディアファイルのフルパスを指定します。</param>
		public void GetMediaInfo(string file)
		{
			ProcessStartInfo info = new ProcessStartInfo("ffprobe", "-v error -of compact -show_entries "
				+ "format=format_name,duration,size:stream=codec_type,codec_name,width,height,channels,sample_rate,bits_per_sample \"" + file + "\"");
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			info.RedirectStandardError = true;
			string output;
			using (Process process = Process.Start(info))
			{
				var error = process.StandardError.ReadToEndAsync();
				output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				if (process.ExitCode != 0)
				{
					throw new MdApplicationException(file + ": " + error.Result.Trim());
				}
			}

			HasVideo = HasAudio = false;
			ImageSize = Size.Empty;
			Channels = SamplesPerSec = BitsPerSample = 0;
			string videoCodec = null;
			// 1 行が 1 ストリーム（stream|key=value|...）、最後の行がファイル全体（format|...）
			foreach (string line in output.Split('\n'))
			{
				Dictionary<string, string> values = new Dictionary<string, string>();
				foreach (string pair in line.Trim().Split('|'))
				{
					int i = pair.IndexOf('=');
					if (i > 0) values[pair.Substring(0, i)] = pair.Substring(i + 1);
				}
				if (line.StartsWith("format"))
				{
					string format = values["format_name"];
					MediaType = format.Contains("asf") ? "WMF" : format == "avi" ? "AVI" : format == "dv" ? "DV"
						: videoCodec == "mpeg1video" ? "MPEG1" : videoCodec == "mpeg2video" ? "MPEG2" : format;
					double seconds;
					double.TryParse(values["duration"], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
					Duration = (long)(seconds * 1000);
					FileSize = long.Parse(values["size"]);
				}
				else if (line.Contains("codec_type=video") && !HasVideo)
				{
					HasVideo = true;
					videoCodec = values["codec_name"];
					ImageSize = new Size(int.Parse(values["width"]), int.Parse(values["height"]));
				}
				else if (line.Contains("codec_type=audio") && !HasAudio)
				{
					HasAudio = true;
					Channels = int.Parse(values["channels"]);
					SamplesPerSec = int.Parse(values["sample_rate"]);
					BitsPerSample = int.Parse(values["bits_per_sample"]);
				}
			}
		}
	}
}
