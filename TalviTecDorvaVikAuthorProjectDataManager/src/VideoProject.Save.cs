using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using TalviTec.DorvaVik.Server;

namespace TalviTec.DorvaVik.Author.ProjectDataManager
{
    /// <summary>
    /// プロジェクトフォルダへの保存と読み込み（DAF変換が読む構成）
    /// <code>
    /// project/project.xml   変換設定（dafCreatable, sourceVideoPath, outputType, mp4Conversion）とモデルの状態
    /// project/VideoSrc.xml  映像を出力する区間（List&lt;VideoSrc&gt; の XmlSerializer 形式）
    /// project/AudioSrc.xml  音声を出力する区間（List&lt;AudioSrc&gt; の XmlSerializer 形式）
    /// wmv/                  ソースの動画・音声ファイル
    /// web/narration/        ナレーションの音声ファイル
    /// timeindex/timeindex.xml, metadata/metadata.xml（UTF-16）
    /// </code>
    /// </summary>
    public partial class VideoProject
    {
        private const string PROJECT_FOLDER_NAME = "project";
        private const string PROJECT_FILE_NAME = "project.xml";
        private const string VIDEO_SRC_FILE_NAME = "VideoSrc.xml";
        private const string AUDIO_SRC_FILE_NAME = "AudioSrc.xml";
        private const string MEDIA_FOLDER_NAME = "wmv";
        private const string NARRATION_FOLDER_NAME = "web/narration";
        private const string TIMEINDEX_FOLDER_NAME = "timeindex";
        private const string METADATA_FOLDER_NAME = "metadata";

        /// <summary>
        /// DAFの出力形式（0:動画、1:音声のみ）
        /// </summary>
        public int OutputType { get; set; }

        /// <summary>
        /// DAF変換でMP4に変換するか
        /// </summary>
        public bool Mp4Conversion { get; set; } = true;

        /// <summary>
        /// プロジェクトフォルダに保存する
        /// </summary>
        public void Save(string projectFolder)
        {
            string projectDir = Directory.CreateDirectory(Path.Combine(projectFolder, PROJECT_FOLDER_NAME)).FullName;
            SourceLayerData[] layers = _sourceLayers.GetSourceLayers();

            XElement layersElement = new XElement("layers");
            foreach (SourceLayerData layer in layers)
            {
                XElement layerElement = new XElement("layer",
                    new XAttribute("id", layer.LayerId),
                    new XAttribute("sourceType", layer.SourceType),
                    new XAttribute("hasAudio", layer.HasAudio),
                    new XAttribute("hasVideo", layer.HasVideo),
                    new XAttribute("outputAudio", layer.IsOutputAudio),
                    new XAttribute("outputVideo", layer.IsOutputVideo));
                SourceData source = layer.SourceInfo.SourceData;
                if (source.Path != null)
                {
                    CopyFile(source.Path, Path.Combine(projectFolder, MEDIA_FOLDER_NAME, source.FileName));
                    layerElement.Add(new XElement("source",
                        new XAttribute("fileName", source.FileName),
                        new XAttribute("duration", source.Duration),
                        new XAttribute("hasAudio", source.HasAudio),
                        new XAttribute("hasVideo", source.HasVideo)));
                }
                NarrationData narration = layer.SourceInfo.NarrationData;
                if (narration != null)
                {
                    if (narration.Path != null)
                    {
                        CopyFile(narration.Path, Path.Combine(projectFolder, NARRATION_FOLDER_NAME, Path.GetFileName(narration.Path)));
                    }
                    layerElement.Add(new XElement("narration",
                        new XAttribute("startTime", narration.StartTime),
                        new XAttribute("duration", narration.Duration),
                        new XAttribute("fileName", Path.GetFileName(narration.Path) ?? ""),
                        new XAttribute("talkerName", narration.TalkerName ?? ""),
                        new XAttribute("speed", narration.Speed),
                        new XAttribute("volume", narration.Volume),
                        new XAttribute("pitch", narration.Pitch),
                        new XAttribute("range", narration.Range),
                        new XElement("text", narration.NarrationText),
                        new XElement("kana", narration.Kana)));
                }
                foreach (ValidateTimeInfo info in layer.SourceInfo.ValidateTimeInfoList)
                {
                    layerElement.Add(new XElement("info",
                        new XAttribute("id", info.InfoId),
                        new XAttribute("startTime", info.StartTime),
                        new XAttribute("endTime", info.EndTime),
                        new XAttribute("sourceStartTime", info.SourceStartTime)));
                }
                layersElement.Add(layerElement);
            }

            XElement captionsElement = new XElement("captions",
                _captionDataTable.GetCaptionDataList().Select(caption => new XElement("caption",
                    new XAttribute("id", caption.CaptionId),
                    new XAttribute("startTime", caption.StartTime),
                    new XAttribute("endTime", caption.EndTime),
                    caption.Caption)));

            new XDocument(new XElement("projectSettings",
                new XElement("dafCreatable", IsDafCreatable ? "1" : "0"),
                new XElement("sourceVideoPath", _sourceVideo == null ? "" : _sourceVideo.Path),
                new XElement("sourceVideoDuration", _sourceVideo == null ? 0 : _sourceVideo.Duration),
                new XElement("outputType", OutputType),
                new XElement("mp4Conversion", Mp4Conversion),
                new XElement("mode", Mode),
                new XElement("limitsImageDeliveryType", LimitsImageDeliveryType),
                new XElement("selectedId", _sourceLayers.SelectedId),
                new XElement("maxLayerId", _sourceLayers.MaxLayerId),
                new XElement("pptTalkerName", _narrationDatas.PPTTalkerName ?? ""),
                layersElement,
                captionsElement)).Save(Path.Combine(projectDir, PROJECT_FILE_NAME));

            string videoSrcFile = Path.Combine(projectDir, VIDEO_SRC_FILE_NAME);
            string audioSrcFile = Path.Combine(projectDir, AUDIO_SRC_FILE_NAME);
            if (_sourceLayers.HasSource)
            {
                GetVideoSrcList(layers).Save(videoSrcFile);
                GetAudioSrcList(layers).Save(audioSrcFile);
            }
            else
            {
                File.Delete(videoSrcFile);
                File.Delete(audioSrcFile);
            }

            string timeIndexFile = Path.Combine(projectFolder, TIMEINDEX_FOLDER_NAME, TIMEINDEX_FOLDER_NAME + ".xml");
            if (_timeIndexTable.Count > 0)
            {
                WriteXml(timeIndexFile, new TimeIndexTableOption { Indexes = _timeIndexTable.GetTimeIndexes() });
            }
            else if (File.Exists(timeIndexFile))
            {
                File.Delete(timeIndexFile);
            }
            WriteXml(Path.Combine(projectFolder, METADATA_FOLDER_NAME, METADATA_FOLDER_NAME + ".xml"), _metaData.MetaDataItem);

            SaveSync(projectFolder);
            SaveCapture(projectFolder);
            SaveLive(projectFolder);
        }

        /// <summary>
        /// プロジェクトフォルダから読み込む（新しいプロジェクトに対して呼ぶ）
        /// </summary>
        public void Load(string projectFolder)
        {
            XElement root = XDocument.Load(Path.Combine(projectFolder, PROJECT_FOLDER_NAME, PROJECT_FILE_NAME)).Root;

            string sourceVideoPath = (string)root.Element("sourceVideoPath");
            if (sourceVideoPath != "")
            {
                SetSourceVideo(new VideoInfo(sourceVideoPath, (long)root.Element("sourceVideoDuration")));
            }
            OutputType = (int)root.Element("outputType");
            Mp4Conversion = (bool)root.Element("mp4Conversion");
            Mode = (VideoProjectMode)Enum.Parse(typeof(VideoProjectMode), (string)root.Element("mode"));
            _limitsImageDeliveryType = (bool)root.Element("limitsImageDeliveryType");
            _narrationDatas.PPTTalkerName = (string)root.Element("pptTalkerName");

            List<SourceLayerData> layers = new List<SourceLayerData>();
            foreach (XElement layerElement in root.Element("layers").Elements("layer"))
            {
                SourceLayerData layer = new SourceLayerData();
                layer.LayerId = (int)layerElement.Attribute("id");
                layer.SourceType = (SourceType)Enum.Parse(typeof(SourceType), (string)layerElement.Attribute("sourceType"));
                layer.HasAudio = (bool)layerElement.Attribute("hasAudio");
                layer.HasVideo = (bool)layerElement.Attribute("hasVideo");
                layer.IsOutputAudio = (bool)layerElement.Attribute("outputAudio");
                layer.IsOutputVideo = (bool)layerElement.Attribute("outputVideo");
                XElement source = layerElement.Element("source");
                if (source != null)
                {
                    layer.SourceInfo.SourceData = new SourceData
                    {
                        FileName = (string)source.Attribute("fileName"),
                        Path = Path.Combine(projectFolder, MEDIA_FOLDER_NAME, (string)source.Attribute("fileName")),
                        Duration = (long)source.Attribute("duration"),
                        HasAudio = (bool)source.Attribute("hasAudio"),
                        HasVideo = (bool)source.Attribute("hasVideo")
                    };
                }
                XElement narration = layerElement.Element("narration");
                if (narration != null)
                {
                    string fileName = (string)narration.Attribute("fileName");
                    layer.SourceInfo.NarrationData = new NarrationData(layer.LayerId)
                    {
                        StartTime = (long)narration.Attribute("startTime"),
                        Duration = (long)narration.Attribute("duration"),
                        Path = fileName == "" ? null : Path.Combine(projectFolder, NARRATION_FOLDER_NAME, fileName),
                        TalkerName = (string)narration.Attribute("talkerName"),
                        Speed = (float)narration.Attribute("speed"),
                        Volume = (float)narration.Attribute("volume"),
                        Pitch = (float)narration.Attribute("pitch"),
                        Range = (float)narration.Attribute("range"),
                        NarrationText = (string)narration.Element("text"),
                        Kana = (string)narration.Element("kana")
                    };
                }
                foreach (XElement info in layerElement.Elements("info"))
                {
                    layer.SourceInfo.ValidateTimeInfoList.Add(new ValidateTimeInfo
                    {
                        InfoId = (int)info.Attribute("id"),
                        StartTime = (long)info.Attribute("startTime"),
                        EndTime = (long)info.Attribute("endTime"),
                        SourceStartTime = (long)info.Attribute("sourceStartTime")
                    });
                }
                layers.Add(layer);
            }
            _sourceLayers.UpdateSourceLayers(layers.ToArray());
            _sourceLayers.MaxLayerId = (int)root.Element("maxLayerId");
            _sourceLayers.SelectedId = (int)root.Element("selectedId");

            _captionDataTable.Load(root.Element("captions").Elements("caption").Select(caption => new CaptionData((int)caption.Attribute("id"))
            {
                StartTime = (long)caption.Attribute("startTime"),
                EndTime = (long)caption.Attribute("endTime"),
                Caption = caption.Value
            }).ToList());

            string timeIndexFile = Path.Combine(projectFolder, TIMEINDEX_FOLDER_NAME, TIMEINDEX_FOLDER_NAME + ".xml");
            if (File.Exists(timeIndexFile))
            {
                TimeIndexTableOption table = new TimeIndexTableOption();
                table.Parse(File.ReadAllText(timeIndexFile));
                _timeIndexTable.UpdateTimeIndexes(false, (table.Indexes ?? new TimeIndexOption[0]).Select(index => new TimeIndexItem
                {
                    IndexId = index.IndexId,
                    Position = index.Position,
                    Title = index.Title,
                    Description = index.Description
                }).ToArray());
            }
            string metaDataFile = Path.Combine(projectFolder, METADATA_FOLDER_NAME, METADATA_FOLDER_NAME + ".xml");
            if (File.Exists(metaDataFile))
            {
                MetaDataItem item = new MetaDataItem();
                item.Parse(File.ReadAllText(metaDataFile));
                _metaData.UpdateMetaDataItem(item);
            }

            LoadSync(projectFolder);
            LoadCapture(projectFolder);
            LoadLive(projectFolder);
        }

        /// <summary>
        /// 映像を出力する区間：各時間で最上位の映像出力レイヤーの期間をプロジェクトの終わりまで切り出し、続いている区間はまとめる
        /// </summary>
        private XDocument GetVideoSrcList(SourceLayerData[] layers)
        {
            List<long> times = layers.Where(layer => layer.HasVideo && layer.IsOutputVideo)
                                     .SelectMany(layer => layer.SourceInfo.ValidateTimeInfoList)
                                     .SelectMany(info => new[] { info.StartTime, info.EndTime })
                                     .Concat(new[] { 0L, _sourceLayers.GetAllDuration() }).Distinct().OrderBy(time => time).ToList();
            List<XElement> sources = new List<XElement>();
            XElement last = null;
            for (int i = 0; i + 1 < times.Count; i++)
            {
                long start = times[i];
                int layerId = _sourceLayers.GetVideoOutputLayerId(start);
                // 映像を出力するレイヤーのない区間は、ファイル名なし（黒画面）で埋める。変換は区間を順につなぐため
                SourceLayerData layer = layerId < 0 ? null : layers.First(l => l.LayerId == layerId);
                ValidateTimeInfo info = layer == null ? null : _sourceLayers.GetValidateTimeInfo(layerId, start);
                string fileName = layer == null ? "" : layer.SourceInfo.SourceData.FileName;
                long sourceStart = layer == null ? 0 : (long)(info.SourceStartTime + (start - info.StartTime));
                if (last != null && (string)last.Element("FilePath") == fileName && (long)last.Element("EndTime") == start
                    && (layer == null || (long)last.Element("SourceStartTime") + start - (long)last.Element("StartTime") == sourceStart))
                {
                    last.SetElementValue("EndTime", times[i + 1]);
                    continue;
                }
                last = new XElement("VideoSrc",
                    new XElement("FilePath", fileName),
                    new XElement("StartTime", start),
                    new XElement("EndTime", times[i + 1]),
                    new XElement("SourceStartTime", sourceStart),
                    new XElement("OriginalDuration", layer == null ? 0 : layer.SourceInfo.SourceData.Duration));
                sources.Add(last);
            }
            return new XDocument(new XElement("ArrayOfVideoSrc", sources));
        }

        /// <summary>
        /// 音声を出力する区間：最初の音声からプロジェクトの終わりまで、各時間で最上位の音声出力レイヤーの期間を切り出し、続いている区間はまとめる（ナレーションはファイル名のみ）。
        /// 変換は区間を順につなぐため、音声を出力するレイヤーのない区間はファイル名なし（無音）で埋める（先頭は CreateSoundlessWave の無音が埋める）
        /// </summary>
        private XDocument GetAudioSrcList(SourceLayerData[] layers)
        {
            List<long> times = layers.Where(layer => layer.HasAudio && layer.IsOutputAudio)
                                     .SelectMany(layer => layer.SourceInfo.ValidateTimeInfoList)
                                     .SelectMany(info => new[] { info.StartTime, info.EndTime })
                                     .Concat(new[] { _sourceLayers.GetAllDuration() }).Distinct().OrderBy(time => time).ToList();
            List<XElement> sources = new List<XElement>();
            XElement last = null;
            for (int i = 0; i + 1 < times.Count; i++)
            {
                long start = times[i];
                SourceLayerData layer = layers.FirstOrDefault(l => _sourceLayers.CanAudioOutput(l.LayerId, start));
                ValidateTimeInfo info = layer == null ? null : _sourceLayers.GetValidateTimeInfo(layer.LayerId, start);
                bool isNarration = layer != null && layer.SourceType == SourceType.Narration;
                string fileName = layer == null ? "" : isNarration ? Path.GetFileName(layer.SourceInfo.NarrationData.Path) : layer.SourceInfo.SourceData.FileName;
                long sourceStart = layer == null ? 0 : (long)(info.SourceStartTime + (start - info.StartTime));
                if (last != null && (string)last.Element("FilePath") == fileName && (long)last.Element("EndTime") == start
                    && (layer == null || (long)last.Element("SourceStartTime") + start - (long)last.Element("StartTime") == sourceStart))
                {
                    last.SetElementValue("EndTime", times[i + 1]);
                    continue;
                }
                last = GetAudioSrc(fileName, start, times[i + 1], sourceStart, isNarration);
                sources.Add(last);
            }
            return new XDocument(new XElement("ArrayOfAudioSrc", sources));
        }

        private static XElement GetAudioSrc(string filePath, long startTime, long endTime, long sourceStartTime, bool isNarration)
        {
            return new XElement("AudioSrc",
                new XElement("FilePath", filePath),
                new XElement("StartTime", startTime),
                new XElement("EndTime", endTime),
                new XElement("SourceStartTime", sourceStartTime),
                new XElement("IsNarration", isNarration));
        }

        private static void CopyFile(string sourcePath, string destPath)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(destPath));
            if (Path.GetFullPath(sourcePath) != Path.GetFullPath(destPath))
            {
                File.Copy(sourcePath, destPath, true);
            }
        }

        /// <summary>
        /// Server のデータを UTF-16 の XML で書き出す（DAF変換の XmlDataFilter と同じ形式）
        /// </summary>
        private static void WriteXml(string file, IXmlString data)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, data.ToXml(), Encoding.Unicode);
        }
    }
}
