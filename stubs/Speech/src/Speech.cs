// Stand-in for the text-to-speech engines that speak the narration, which can't be had here: the
// Japanese engine (its voice databases, kana reading and synthesis) and the system speech API
// (System.Speech and its installed voices). Both hand on to Debian's espeak-ng, which speaks the
// text into the wave file (22050 Hz, 16 bit, mono PCM). The kana reading is a plain stand-in: the
// text is taken as its own reading.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Security;

namespace TalviTec.DorvaVik.Author.Speech
{
	/// <summary>
	/// 日本語音声合成エンジン（話者の音声辞書の読み込み、かな変換、音声合成）
	/// </summary>
	public class AITalkEngine
	{
		private const string VOICE = "ja";

		private string _talker;

		/// <summary>話者の音声辞書を読み込む（espeak-ng の日本語音声があること）</summary>
		public void Load(string talker)
		{
			if (!ESpeak.HasVoice(VOICE, null))
			{
				throw new InvalidOperationException("voice not found: " + talker);
			}
			_talker = talker;
		}

		/// <summary>音声辞書を解放する</summary>
		public void Unload()
		{
			_talker = null;
		}

		/// <summary>読み込んだ話者</summary>
		public string Talker
		{
			get { return _talker; }
		}

		/// <summary>テキストをかな（読み）に変換する（テキストそのものを読みとする）</summary>
		public string TextToKana(string text)
		{
			return text;
		}

		/// <summary>かなを音声にしてファイルに書く。音量・速さ・高さ・抑揚は 1.0 が標準</summary>
		public void KanaToWave(string kana, string waveFile, float volume, float speed, float pitch, float range)
		{
			ESpeak.Speak(VOICE, SecurityElement.Escape(kana), waveFile, volume, speed, pitch, range);
		}
	}

	/// <summary>
	/// システムの音声合成（インストール済みの音声）
	/// </summary>
	public static class SystemSpeech
	{
		/// <summary>言語（"en-US" など）と性別（"Female"/"Male"）の音声がインストールされているか</summary>
		public static bool HasVoice(string culture, string gender)
		{
			return ESpeak.HasVoice(culture.ToLowerInvariant(), gender);
		}

		/// <summary>SSML の本文（テキストと &lt;break time="..."/&gt;）を音声にしてファイルに書く</summary>
		public static void SpeakSsml(string culture, string gender, string ssmlText, string waveFile, float volume, float speed, float pitch, float range)
		{
			ESpeak.Speak(culture.ToLowerInvariant() + (gender == "Female" ? "+f3" : "+m3"), ssmlText, waveFile, volume, speed, pitch, range);
		}
	}

	/// <summary>
	/// espeak-ng の呼び出し
	/// </summary>
	internal static class ESpeak
	{
		/// <summary>言語の音声があり、性別の指定があればその性別の声（variant）もあるか</summary>
		internal static bool HasVoice(string language, string gender)
		{
			bool hasLanguage = Run("--voices=" + language).Split('\n').Skip(1).Any(line => line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ElementAtOrDefault(1) == language);
			return hasLanguage && (gender == null || Run("--voices=variant").Contains("/" + gender.Substring(0, 1).ToUpperInvariant() + " "));
		}

		internal static void Speak(string voice, string ssmlText, string waveFile, float volume, float speed, float pitch, float range)
		{
			string ssml = string.Format(CultureInfo.InvariantCulture, "<speak><prosody range=\"{0:0}%\">{1}</prosody></speak>", range * 100, ssmlText);
			Run(string.Format(CultureInfo.InvariantCulture, "-m -v {0} -a {1:0} -s {2:0} -p {3:0} -w \"{4}\" --stdin",
				voice, Math.Min(200, volume * 100), speed * 175, Math.Min(99, pitch * 50), waveFile), ssml);
		}

		private static string Run(string arguments, string input = null)
		{
			ProcessStartInfo info = new ProcessStartInfo("espeak-ng", arguments);
			info.UseShellExecute = false;
			info.RedirectStandardInput = true;
			info.RedirectStandardOutput = true;
			info.RedirectStandardError = true;
			info.StandardOutputEncoding = System.Text.Encoding.UTF8;
			using (Process process = Process.Start(info))
			{
				using (var writer = new System.IO.StreamWriter(process.StandardInput.BaseStream, new System.Text.UTF8Encoding(false)))
				{
					writer.Write(input ?? "");
				}
				var error = process.StandardError.ReadToEndAsync();
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				if (process.ExitCode != 0)
				{
					throw new InvalidOperationException("espeak-ng: " + error.Result.Trim());
				}
				return output;
			}
		}
	}
}
