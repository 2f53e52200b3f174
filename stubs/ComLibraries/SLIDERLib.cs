// Stand-in for the COM library SLIDERLib (thumbnail slider layout): a plain stand-in that lays the
// slider out from the cluster and shot files of DepoDshow's stand-in ("startMs,endMs" lines).
// Pixels are AppletWidth - 57 + 1 (first pixel = start, last = end) and the gray-scale string has
// two hex digits for each of AppletWidth - 57 + 2 pixels: FF where a cluster starts, 80 elsewhere.
// ParamValues: 1 video seconds, 2 seconds per pixel, 3 keyframe (start of the longest cluster, ms),
// 4 thumbnail times (shot starts, ms, comma-separated), 5 gray-scale string.
using System;
using System.IO;
using System.Linq;

namespace SLIDERLib
{
    public interface ISliderMgr
    {
        int AppletWidth { get; set; }

        string ClustersFilePath { set; }

        string ShotFilePath { set; }

        void Generate();

        string get_ParamValues(int index);
    }

    public class SliderMgr : ISliderMgr
    {
        private const int MIN_APPLET_WIDTH = 57;

        private string _clustersFilePath;
        private string _shotFilePath;
        private string[] _paramValues = new string[6];

        public int AppletWidth { get; set; }

        public string ClustersFilePath
        {
            set { _clustersFilePath = value; }
        }

        public string ShotFilePath
        {
            set { _shotFilePath = value; }
        }

        public void Generate()
        {
            int[][] clusters = Read(_clustersFilePath);
            int[][] shots = Read(_shotFilePath);
            int duration = shots.Max(s => s[1]);
            float secondsPerPixel = duration / 1000f / (AppletWidth - MIN_APPLET_WIDTH + 1);
            char[] grayScale = new char[(AppletWidth - MIN_APPLET_WIDTH + 2) * 2];
            for (int pixel = 0; pixel < grayScale.Length / 2; pixel++)
            {
                int from = (int)(pixel * secondsPerPixel * 1000);
                int to = (int)((pixel + 1) * secondsPerPixel * 1000);
                string gray = clusters.Any(c => c[0] >= from && c[0] < to) ? "FF" : "80";
                gray.CopyTo(0, grayScale, pixel * 2, 2);
            }
            _paramValues[1] = (duration / 1000).ToString();
            _paramValues[2] = secondsPerPixel.ToString();
            _paramValues[3] = clusters.OrderByDescending(c => c[1] - c[0]).First()[0].ToString();
            _paramValues[4] = string.Join(",", shots.Select(s => s[0]));
            _paramValues[5] = new string(grayScale);
        }

        public string get_ParamValues(int index)
        {
            return _paramValues[index] ?? string.Empty;
        }

        internal static int[][] Read(string file)
        {
            return File.ReadAllLines(file).Select(l => l.Split(',').Select(int.Parse).ToArray()).ToArray();
        }
    }
}
