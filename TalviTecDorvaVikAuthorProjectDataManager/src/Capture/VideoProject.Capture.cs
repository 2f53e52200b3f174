using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// ビデオプロジェクトのかんたんキャプチャーのデータと、その保存・読み込み
    /// <code>
    /// doc/voice_image.xml  キャプチャ画像、コマンド、マウスカーソル（DAF変換は音声のみの出力でこのファイルを素材に加える）
    /// doc/capture/         キャプチャ画像とサムネイル
    /// </code>
    /// </summary>
    public partial class VideoProject
    {
        private const string DOC_FOLDER_NAME = "doc";
        private const string VOICE_IMAGE_FILE_NAME = "voice_image.xml";
        private const string CAPTURE_FOLDER_NAME = "capture";

        private VoiceImageData _voiceImageData;

        public event CaptureCommandsUpdatedEventHandler CaptureCommandStateUpdated;

        public VoiceImageData VoiceImageData
        {
            get
            {
                if (_voiceImageData == null)
                {
                    _voiceImageData = new VoiceImageData(commands => CaptureCommandStateUpdated?.Invoke(this, new CaptureCommandsUpdatedEventArgs(commands)));
                }
                return _voiceImageData;
            }
        }

        /// <summary>
        /// かんたんキャプチャーのデータを保存する（キャプチャ画像もコマンドもなければファイルを消す）
        /// </summary>
        private void SaveCapture(string projectFolder)
        {
            VoiceImageData data = VoiceImageData;
            string file = Path.Combine(projectFolder, DOC_FOLDER_NAME, VOICE_IMAGE_FILE_NAME);
            if (data.CaptureInfoCount == 0 && data.CaptureCommandCount == 0)
            {
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
                return;
            }
            string captureFolder = Path.Combine(projectFolder, DOC_FOLDER_NAME, CAPTURE_FOLDER_NAME);
            XElement root = new XElement("voiceImage",
                new XAttribute("playListDuration", data.PlayListDuration),
                new XAttribute("nextCommandId", data.NextCommandId));
            foreach (CaptureInfo info in data.GetCaptureInfoList())
            {
                CopyFile(info.FullSizeFilePath, Path.Combine(captureFolder, Path.GetFileName(info.FullSizeFilePath)));
                CopyFile(info.SmallSizeFilePath, Path.Combine(captureFolder, Path.GetFileName(info.SmallSizeFilePath)));
                root.Add(new XElement("capture",
                    new XAttribute("id", info.CaptureId),
                    new XAttribute("title", info.Title ?? ""),
                    new XAttribute("file", CAPTURE_FOLDER_NAME + "/" + Path.GetFileName(info.FullSizeFilePath)),
                    new XAttribute("small", CAPTURE_FOLDER_NAME + "/" + Path.GetFileName(info.SmallSizeFilePath))));
            }
            foreach (ICaptureCommand command in data.GetCaptureCommandList())
            {
                XElement element = new XElement("command",
                    new XAttribute("id", command.CommandId),
                    new XAttribute("type", command.Type),
                    new XAttribute("captureId", command.ReferenceCaptureId),
                    new XAttribute("start", command.StartPosition),
                    new XAttribute("end", command.EndPosition));
                TagCommand tag = command as TagCommand;
                if (tag != null)
                {
                    element.Add(new XAttribute("referenceCommandId", tag.ReferenceCommandId),
                        new XAttribute("color", tag.ColorType),
                        new XAttribute("fontSize", tag.FontSize),
                        new XAttribute("x", tag.X),
                        new XAttribute("y", tag.Y),
                        tag.Text);
                }
                root.Add(element);
            }
            foreach (VoiceImageItem item in data.GetVoiceImageItemList())
            {
                root.Add(new XElement("item",
                    new XAttribute("id", item.ItemId),
                    item.Pointers.Select(pointer => new XElement("pointer",
                        new XAttribute("id", pointer.PointerId),
                        new XAttribute("time", pointer.Time),
                        new XAttribute("x", pointer.X),
                        new XAttribute("y", pointer.Y),
                        new XAttribute("color", pointer.Color ?? "")))));
            }
            root.Save(file);
        }

        /// <summary>
        /// かんたんキャプチャーのデータを読み込む
        /// </summary>
        private void LoadCapture(string projectFolder)
        {
            string file = Path.Combine(projectFolder, DOC_FOLDER_NAME, VOICE_IMAGE_FILE_NAME);
            if (!File.Exists(file))
            {
                return;
            }
            VoiceImageData data = VoiceImageData;
            string docFolder = Path.GetFullPath(Path.Combine(projectFolder, DOC_FOLDER_NAME));
            XElement root = XElement.Load(file);
            foreach (XElement element in root.Elements("capture"))
            {
                data.LoadCaptureInfo(new CaptureInfo
                {
                    CaptureId = (int)element.Attribute("id"),
                    Title = (string)element.Attribute("title"),
                    FullSizeFilePath = Path.Combine(docFolder, (string)element.Attribute("file")),
                    SmallSizeFilePath = Path.Combine(docFolder, (string)element.Attribute("small"))
                });
            }
            List<ICaptureCommand> commands = new List<ICaptureCommand>();
            foreach (XElement element in root.Elements("command"))
            {
                CaptureCommand command;
                if ((string)element.Attribute("type") == CaptureCommandType.Tag.ToString())
                {
                    command = new TagCommand((int)element.Attribute("id"), (int)element.Attribute("captureId"), (int)element.Attribute("referenceCommandId"))
                    {
                        ColorType = ParseEnum<TagColorType>(element.Attribute("color")),
                        FontSize = (int)element.Attribute("fontSize"),
                        X = (float)element.Attribute("x"),
                        Y = (float)element.Attribute("y"),
                        Text = element.Value
                    };
                }
                else
                {
                    command = new CaptureCommand((int)element.Attribute("id"), (int)element.Attribute("captureId"));
                }
                command.StartPosition = (long)element.Attribute("start");
                command.EndPosition = (long)element.Attribute("end");
                commands.Add(command);
            }
            data.LoadItems(root.Elements("item").Select(element =>
            {
                VoiceImageItem item = new VoiceImageItem { ItemId = (int)element.Attribute("id") };
                item.Pointers.AddRange(element.Elements("pointer").Select(pointer => new VoiceImagePointer
                {
                    PointerId = (int)pointer.Attribute("id"),
                    Time = (long)pointer.Attribute("time"),
                    X = (float)pointer.Attribute("x"),
                    Y = (float)pointer.Attribute("y"),
                    Color = (string)pointer.Attribute("color")
                }));
                return item;
            }).ToList());
            data.UndoCaptureCommand(commands, data.GetVoiceImageItemList(), (int)root.Attribute("nextCommandId"));
            data.ResetCaptureCommandDuration((long)root.Attribute("playListDuration"));
        }
    }
}
