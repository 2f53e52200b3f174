using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.SettingsManager;
using TalviTec.DorvaVik.Author.Speech;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.Author.ProjectManager
{
	/// <summary>
	/// ナレーションの音声：話者（AuthorMiddleRsc の話者一覧）ごとに日本語音声合成エンジンかシステムの音声合成で音声ファイルを作る
	/// </summary>
	public class NarrationVoice
	{
		/// <summary>日本語音声合成エンジンを使う話者の言語</summary>
		private const string JAPANESE = "ja-JP";
		/// <summary>無音の音声ファイルの形式（22050 Hz、16 ビット、モノラル）</summary>
		private const int SAMPLE_RATE = 22050;

		private static readonly Regex Tag = new Regex("<[^<>]*>");
		private static readonly Regex BreakTag = new Regex("^<break time=\"[0-9]+m?s\"\\s*/>$");

		private readonly AITalkEngine _engine = new AITalkEngine();

		/// <summary>日本語音声合成エンジンを話者で初期化する（システムの音声合成の話者なら何もしない）</summary>
		public void Initialize(string talkerName)
		{
			if (!UseSystemSpeechAPI(talkerName))
			{
				_engine.Load(talkerName);
			}
		}

		/// <summary>日本語音声合成エンジンを解放する</summary>
		public void Unload()
		{
			_engine.Unload();
		}

		/// <summary>話者がシステムの音声合成を使うか（話者一覧の言語が日本語でない）</summary>
		public static bool UseSystemSpeechAPI(string talkerName)
		{
			string language = GetTalkerItem(AuthorMiddleRsc.TTS_TALKER_LIST_LANGUAGE, talkerName);
			return language != null && language != JAPANESE;
		}

		/// <summary>システムの音声合成が使える OS か（Windows Vista (6.0) 以降）</summary>
		public static bool CheckOSVersion()
		{
			return Environment.OSVersion.Version.Major >= 6;
		}

		/// <summary>言語と性別の音声がインストールされているか</summary>
		public static bool CheckInstalledVoices(string language, string gender)
		{
			return SystemSpeech.HasVoice(language, gender);
		}

		/// <summary>テキストの &lt; &gt; がすべて無音時間の指定 &lt;break time="500ms"/&gt; か</summary>
		public static bool CheckSoundlessString(string text)
		{
			string rest = Tag.Replace(text, tag => BreakTag.IsMatch(tag.Value) ? "" : "<");
			return rest.IndexOf('<') < 0 && rest.IndexOf('>') < 0;
		}

		/// <summary>テキストのかな（システムの音声合成の話者ならテキストのまま）</summary>
		public string GetKana(string text, string talkerName)
		{
			return UseSystemSpeechAPI(talkerName) ? text : _engine.TextToKana(text);
		}

		/// <summary>
		/// ナレーションの音声ファイルを folder に作り、Path に設定する。
		/// システムの音声合成の話者の音声が使えなければ MdSystemException
		/// </summary>
		public void CreateWave(NarrationData narrationData, string folder)
		{
			string path = Path.Combine(folder, Path.ChangeExtension(Path.GetRandomFileName(), ".wav"));
			string talkerName = narrationData.TalkerName;
			if (UseSystemSpeechAPI(talkerName))
			{
				string language = GetTalkerItem(AuthorMiddleRsc.TTS_TALKER_LIST_LANGUAGE, talkerName);
				string gender = GetTalkerItem(AuthorMiddleRsc.TTS_TALKER_LIST_GENDER, talkerName);
				if (!CheckOSVersion() || !CheckInstalledVoices(language, gender))
				{
					throw new MdSystemException(talkerName);
				}
				SystemSpeech.SpeakSsml(language, gender, narrationData.NarrationText.Replace("&", "&amp;"), path,
					narrationData.Volume, narrationData.Speed, narrationData.Pitch, narrationData.Range);
			}
			else
			{
				if (_engine.Talker != talkerName)
				{
					_engine.Load(talkerName);
				}
				_engine.KanaToWave(narrationData.Kana, path, narrationData.Volume, narrationData.Speed, narrationData.Pitch, narrationData.Range);
			}
			narrationData.Path = path;
		}

		/// <summary>
		/// テキストごとにナレーション（音量などは設定の既定値）を作り、音声ファイルを folder に作る
		/// </summary>
		public List<NarrationData> CreateWaves(List<string> texts, string talkerName, DepoSettings settings, string folder)
		{
			return texts.Select(text =>
			{
				NarrationData narrationData = new NarrationData(0)
				{
					NarrationText = text,
					Kana = GetKana(text, talkerName),
					TalkerName = talkerName,
					Volume = GetDefault(settings.NarrationVolume),
					Speed = GetDefault(settings.NarrationSpeed),
					Pitch = GetDefault(settings.NarrationPitch),
					Range = GetDefault(settings.NarrationRange)
				};
				CreateWave(narrationData, folder);
				return narrationData;
			}).ToList();
		}

		/// <summary>
		/// 音声ファイル（PCM の wave）のヘッダを読み、長さ（ミリ秒）を Duration に設定する
		/// </summary>
		public static void ReadWaveHeader(NarrationData narrationData)
		{
			using (BinaryReader reader = new BinaryReader(File.OpenRead(narrationData.Path)))
			{
				reader.ReadBytes(12);	// "RIFF", サイズ, "WAVE"
				int byteRate = 0;
				while (true)
				{
					string chunkId = Encoding.ASCII.GetString(reader.ReadBytes(4));
					int size = reader.ReadInt32();
					if (chunkId == "data")
					{
						narrationData.Duration = (long)size * 1000 / byteRate;
						return;
					}
					byte[] chunk = reader.ReadBytes(size + (size & 1));
					if (chunkId == "fmt ")
					{
						byteRate = BitConverter.ToInt32(chunk, 8);
					}
				}
			}
		}

		/// <summary>
		/// 先頭から最初に音声を出力する位置まで（音声が無ければ全体）の無音の音声ファイルを作る
		/// </summary>
		public static NarrationData CreateSoundlessWave(IVideoProject project)
		{
			long duration = project.SourceLayers.GetSourceLayers()
				.Where(layer => layer.HasAudio && layer.IsOutputAudio)
				.SelectMany(layer => layer.SourceInfo.ValidateTimeInfoList)
				.Select(info => info.StartTime)
				.DefaultIfEmpty(project.SourceLayers.GetAllDuration()).Min();
			NarrationData soundlessWave = new NarrationData(0)
			{
				Path = Path.Combine(project.NarrationDatas.GetNarrationTempFolderPath(), "soundless.wav"),
				Duration = duration
			};
			int dataSize = (int)(duration * SAMPLE_RATE / 1000) * 2;
			using (BinaryWriter writer = new BinaryWriter(File.Create(soundlessWave.Path)))
			{
				writer.Write(Encoding.ASCII.GetBytes("RIFF"));
				writer.Write(36 + dataSize);
				writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
				writer.Write(16);
				writer.Write((short)1);				// PCM
				writer.Write((short)1);				// チャネル数
				writer.Write(SAMPLE_RATE);
				writer.Write(SAMPLE_RATE * 2);		// バイト/秒
				writer.Write((short)2);				// ブロックサイズ
				writer.Write((short)16);			// ビット数
				writer.Write(Encoding.ASCII.GetBytes("data"));
				writer.Write(dataSize);
				writer.Write(new byte[dataSize]);
			}
			return soundlessWave;
		}

		/// <summary>設定の値（-1 は未保存で 1.0）</summary>
		private static float GetDefault(float value)
		{
			return value == -1f ? 1.0f : value;
		}

		/// <summary>話者一覧（TTS_TALKER_LIST_KEY）で話者と同じ位置の項目。無い話者なら null</summary>
		private static string GetTalkerItem(string list, string talkerName)
		{
			int index = Array.IndexOf(AuthorMiddleRsc.TTS_TALKER_LIST_KEY.Split(','), talkerName);
			return index < 0 ? null : list.Split(',')[index];
		}
	}
}
