// Stand-in for the COM library DepoDshow (media info, snapshots, scene clusters, voice index).
// Media info, snapshots and shot changes hand on to ffprobe/ffmpeg. The cluster and voice index
// engines are otherwise plain stand-ins that write their outputs from their inputs:
//  - shot.dat: one line "startMs,endMs" per shot, a shot starting at 0 and at each scene change that
//    ffmpeg finds in the movie (scene score above 0.3);
//    cluster.dat: one line "startMs,endMs" per cluster of 3 shots (read by SLIDERLib and MANGALib);
//  - voice index: UTF-8 text "mode=N", "duration=ms" and one line per language with the first line
//    of its pattern file (PatternFolder/ja.pat, en.pat).
// The audio setting wizard plays three seconds of the named microphone (an ffmpeg lavfi source, see
// stubs/Encode CaptureDeviceViewer) through ffplay, so the level can be heard.
// The work runs inside Run(), so GetStatus() reports 0 (not processing) once Run() returns.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Stubs;

namespace DepoDshow
{
    public interface IMediaInfo
    {
        void GetMediaInfo(string file);

        int Duration { get; }
    }

    public class MediaInfoClass : IMediaInfo
    {
        private int _duration;

        public void GetMediaInfo(string file)
        {
            _duration = Ffmpeg.GetDuration(file);
        }

        /// <summary>Length in milliseconds.</summary>
        public int Duration
        {
            get { return _duration; }
        }
    }

    public interface ISnapshot
    {
        string MovieFilename { set; }

        void SetJpegSize(int width, int height);

        void Shot(int time, string jpegFile);
    }

    public class SnapshotClass : ISnapshot
    {
        private string _movieFilename;
        private int _width;
        private int _height;

        public string MovieFilename
        {
            set { _movieFilename = value; }
        }

        public void SetJpegSize(int width, int height)
        {
            _width = width;
            _height = height;
        }

        /// <summary>Writes the frame at time (ms) as a JPEG of the set size.</summary>
        public void Shot(int time, string jpegFile)
        {
            Ffmpeg.Run("ffmpeg", string.Format("-y -nostdin -ss {0}.{1:000} -i {2} -frames:v 1 -s {3}x{4} {5}",
                time / 1000, time % 1000, Ffmpeg.Quote(_movieFilename), _width, _height, Ffmpeg.Quote(jpegFile)));
        }
    }

    public interface IClusterCreate
    {
        string MovieFilename { set; }

        void Run();

        int GetStatus();

        void Stop();

        void Save(string clusterFile, string shotFile);
    }

    public class ClusterCreateClass : IClusterCreate
    {
        private const int SHOTS_PER_CLUSTER = 3;

        private string _movieFilename;
        private readonly List<int> _shotStarts = new List<int>();
        private int _duration;

        public string MovieFilename
        {
            set { _movieFilename = value; }
        }

        public void Run()
        {
            _duration = Ffmpeg.GetDuration(_movieFilename);
            _shotStarts.Clear();
            _shotStarts.Add(0);
            string frames = Ffmpeg.Run("ffmpeg", "-nostdin -i " + Ffmpeg.Quote(_movieFilename)
                + " -an -vf \"select='gt(scene,0.3)',metadata=print:file=-\" -f null -");
            foreach (Match match in Regex.Matches(frames, @"pts_time:([0-9.]+)"))
            {
                int start = (int)(double.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture) * 1000);
                if (start > _shotStarts.Last() && start < _duration)
                {
                    _shotStarts.Add(start);
                }
            }
        }

        public int GetStatus()
        {
            return 0;
        }

        public void Stop()
        {
        }

        public void Save(string clusterFile, string shotFile)
        {
            File.WriteAllLines(shotFile, Sections(1));
            File.WriteAllLines(clusterFile, Sections(SHOTS_PER_CLUSTER));
        }

        private IEnumerable<string> Sections(int shots)
        {
            for (int i = 0; i < _shotStarts.Count; i += shots)
            {
                int end = i + shots < _shotStarts.Count ? _shotStarts[i + shots] : _duration;
                yield return _shotStarts[i] + "," + end;
            }
        }
    }

    public interface IVoiceCreate
    {
        string MovieFilename { set; }

        int Mode { set; }

        string PatternFolder { set; }

        string VoiceFilename { set; }

        void Run();

        int GetStatus();

        void Stop();
    }

    public class VoiceCreateClass : IVoiceCreate
    {
        private string _movieFilename;
        private int _mode;
        private string _patternFolder;
        private string _voiceFilename;

        public string MovieFilename
        {
            set { _movieFilename = value; }
        }

        /// <summary>1: Japanese, 2: English, 3: both.</summary>
        public int Mode
        {
            set { _mode = value; }
        }

        public string PatternFolder
        {
            set { _patternFolder = value; }
        }

        public string VoiceFilename
        {
            set { _voiceFilename = value; }
        }

        public void Run()
        {
            List<string> lines = new List<string> { "mode=" + _mode, "duration=" + Ffmpeg.GetDuration(_movieFilename) };
            foreach (string language in new[] { "ja", "en" }.Where((l, i) => (_mode & (1 << i)) != 0))
            {
                lines.Add(language + "=" + File.ReadLines(Path.Combine(_patternFolder, language + ".pat")).First());
            }
            File.WriteAllLines(_voiceFilename, lines);
        }

        public int GetStatus()
        {
            return 0;
        }

        public void Stop()
        {
        }
    }

    public interface IAudioSettingWizard
    {
        void Show(string deviceName);
    }

    public class AudioSettingWizardClass : IAudioSettingWizard
    {
        /// <summary>Plays the device for three seconds; an unknown device fails.</summary>
        public void Show(string deviceName)
        {
            Ffmpeg.Run("ffplay", "-nodisp -autoexit -t 3 -f lavfi -i " + deviceName);
        }
    }
}
