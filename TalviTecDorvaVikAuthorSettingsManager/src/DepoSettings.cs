using System;
using System.IO;
using System.Xml.Serialization;
using TalviTec.DorvaVik.Author.DafConvert;

namespace TalviTec.DorvaVik.Author.SettingsManager
{
	/// <summary>
	/// DEPO 設定。生成時にユーザーのアプリケーションデータにある設定ファイルを読み、Save で書き込む。
	/// </summary>
	public class DepoSettings : IDepoSettings
	{
		private static readonly string SettingsFile = Path.Combine(
			Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
			"TalviTec.DorvaVik.Author.SettingsManager", "DepoSettings.xml");

		private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(SettingValues));

		private readonly SettingValues _values = new SettingValues();

		/// <summary>
		/// 設定ファイルの内容。初期値がそのまま既定値になる (ファイルにない項目も既定値のまま)。
		/// </summary>
		public class SettingValues
		{
			public string WorkFolder = Path.GetTempPath();
			public ProfileSelect ProfileNo = ProfileSelect.M2;
			public bool MP4Conversion = false;
			public VoiceIndexType VoiceIndexType = VoiceIndexType.Japanese;
			// -1 は未保存を表す
			public float NarrationVolume = -1f;
			public float NarrationSpeed = -1f;
			public float NarrationPitch = -1f;
			public float NarrationRange = -1f;
		}

		public DepoSettings()
		{
			if (File.Exists(SettingsFile))
			{
				using (FileStream stream = File.OpenRead(SettingsFile))
				{
					_values = (SettingValues)Serializer.Deserialize(stream);
				}
			}
		}

		public void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
			using (FileStream stream = File.Create(SettingsFile))
			{
				Serializer.Serialize(stream, _values);
			}
		}

		public string WorkFolder { get { return _values.WorkFolder; } set { _values.WorkFolder = value; } }

		public ProfileSelect ProfileNo { get { return _values.ProfileNo; } set { _values.ProfileNo = value; } }

		public bool MP4Conversion { get { return _values.MP4Conversion; } set { _values.MP4Conversion = value; } }

		public VoiceIndexType VoiceIndexType { get { return _values.VoiceIndexType; } set { _values.VoiceIndexType = value; } }

		public float NarrationVolume { get { return _values.NarrationVolume; } set { _values.NarrationVolume = value; } }

		public float NarrationSpeed { get { return _values.NarrationSpeed; } set { _values.NarrationSpeed = value; } }

		public float NarrationPitch { get { return _values.NarrationPitch; } set { _values.NarrationPitch = value; } }

		public float NarrationRange { get { return _values.NarrationRange; } set { _values.NarrationRange = value; } }

		public string DefaultWorkFolder { get { return new SettingValues().WorkFolder; } }

		public ProfileSelect DefaultProfile { get { return new SettingValues().ProfileNo; } }

		public bool DefaultMP4Conversion { get { return new SettingValues().MP4Conversion; } }

		public VoiceIndexType DefaultVoiceIndexType { get { return new SettingValues().VoiceIndexType; } }
	}
}
