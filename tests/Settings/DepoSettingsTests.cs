using System;
using System.IO;
using TalviTec.DorvaVik.Author.DafConvert;
using TalviTec.DorvaVik.Author.SettingsManager;
using Xunit;

namespace TalviTec.DorvaVik.Tests.Settings
{
	public class DepoSettingsTests
	{
		[Fact]
		public void OptionsSavedAreReadBack()
		{
			// DepoSettings keeps its file in the user's application data; an existing file is put back afterwards.
			string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
				"TalviTec.DorvaVik.Author.SettingsManager", "DepoSettings.xml");
			byte[] saved = File.Exists(file) ? File.ReadAllBytes(file) : null;
			string folder = Path.Combine(Path.GetTempPath(), "work folder");
			try
			{
				IDepoSettings settings = new DepoSettings();
				settings.WorkFolder = folder;
				settings.ProfileNo = ProfileSelect.M4;
				settings.MP4Conversion = true;
				settings.VoiceIndexType = VoiceIndexType.English;
				settings.Save();

				IDepoSettings read = new DepoSettings();
				Assert.Equal(folder, read.WorkFolder);
				Assert.Equal(ProfileSelect.M4, read.ProfileNo);
				Assert.True(read.MP4Conversion);
				Assert.Equal(VoiceIndexType.English, read.VoiceIndexType);
			}
			finally
			{
				if (saved != null)
				{
					File.WriteAllBytes(file, saved);
				}
				else
				{
					File.Delete(file);
				}
			}
		}
	}
}
