using System.IO;
using System.Xml.Linq;

namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// ライブ録画の録画日時と、その保存・読み込み（project/recording.xml）
    /// </summary>
    public partial class VideoProject
    {
        private const string RECORDING_FILE_NAME = "recording.xml";

        /// <summary>
        /// 録画日時（ライブ録画のプロジェクトで録画すると付く）
        /// </summary>
        public RecordingDateTime RecordingDateTime { get; set; }

        private void SaveLive(string projectFolder)
        {
            string file = Path.Combine(projectFolder, PROJECT_FOLDER_NAME, RECORDING_FILE_NAME);
            if (RecordingDateTime == null)
            {
                File.Delete(file);
                return;
            }
            new XElement("recording",
                new XAttribute("start", RecordingDateTime.Start),
                new XAttribute("end", RecordingDateTime.End),
                new XAttribute("duration", RecordingDateTime.Duration)).Save(file);
        }

        private void LoadLive(string projectFolder)
        {
            string file = Path.Combine(projectFolder, PROJECT_FOLDER_NAME, RECORDING_FILE_NAME);
            if (File.Exists(file))
            {
                XElement root = XElement.Load(file);
                RecordingDateTime = new RecordingDateTime((System.DateTime)root.Attribute("start"), (System.DateTime)root.Attribute("end"))
                {
                    Duration = (long)root.Attribute("duration")
                };
            }
        }
    }
}
