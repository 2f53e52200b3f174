// Stand-in for the COM library MANGALib (comic-style page layout of a video): a plain stand-in that
// lays out one 144x81 frame per cluster of DepoDshow's stand-in cluster file, Column frames a row,
// at most Limit rows (0: no limit). ParamValues: 1 frame count, 2 validity ("1"), 3 layout
// ("x,y" per frame), 4 sizes ("w,h" per frame), 5 thumbnail times, 6/7 start/end times,
// 8-10 popup thumbnails/start/end for the first four frames (-1 when none); all comma-separated, ms.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MANGALib
{
    public interface IMangaMgr
    {
        int Column { set; }

        int Limit { set; }

        int Number { set; }

        int Style { set; }

        string ClustersFilePath { set; }

        void Generate();

        int AppletWidth { get; }

        int AppletHeight { get; }

        int ImageNum { get; }

        string get_ParamValues(int index);

        int get_Image(int index);

        int get_ImageWidth(int index);
    }

    public class MangaMgr : IMangaMgr
    {
        private const int FRAME_WIDTH = 144;
        private const int FRAME_HEIGHT = 81;
        private const int POPUP_COUNT = 4;

        private int _column;
        private int _limit;
        private string _clustersFilePath;
        private int[][] _frames = new int[0][];
        private string[] _paramValues = new string[11];

        public int Column
        {
            set { _column = value; }
        }

        public int Limit
        {
            set { _limit = value; }
        }

        public int Number { private get; set; }

        public int Style { private get; set; }

        public string ClustersFilePath
        {
            set { _clustersFilePath = value; }
        }

        public int AppletWidth { get; private set; }

        public int AppletHeight { get; private set; }

        public int ImageNum
        {
            get { return _frames.Length; }
        }

        public void Generate()
        {
            int columns = Math.Max(_column, 1);
            int[][] clusters = SLIDERLib.SliderMgr.Read(_clustersFilePath);
            _frames = clusters.Take(_limit > 0 ? _limit * columns : clusters.Length).ToArray();
            AppletWidth = columns * FRAME_WIDTH;
            AppletHeight = (_frames.Length + columns - 1) / columns * FRAME_HEIGHT;
            IEnumerable<int> indexes = Enumerable.Range(0, _frames.Length);
            IEnumerable<int> popups = Enumerable.Range(0, POPUP_COUNT);
            _paramValues[1] = _frames.Length.ToString();
            _paramValues[2] = "1";
            _paramValues[3] = string.Join(",", indexes.Select(i => (i % columns * FRAME_WIDTH) + "," + (i / columns * FRAME_HEIGHT)));
            _paramValues[4] = string.Join(",", indexes.Select(i => FRAME_WIDTH + "," + FRAME_HEIGHT));
            _paramValues[5] = string.Join(",", _frames.Select(f => f[0]));
            _paramValues[6] = _paramValues[5];
            _paramValues[7] = string.Join(",", _frames.Select(f => f[1]));
            _paramValues[8] = string.Join(",", popups.Select(i => i < _frames.Length ? _frames[i][0] : -1));
            _paramValues[9] = _paramValues[8];
            _paramValues[10] = string.Join(",", popups.Select(i => i < _frames.Length ? _frames[i][1] : -1));
        }

        public string get_ParamValues(int index)
        {
            return _paramValues[index] ?? string.Empty;
        }

        /// <summary>Time (ms) of the image; index from 1.</summary>
        public int get_Image(int index)
        {
            return _frames[index - 1][0];
        }

        public int get_ImageWidth(int index)
        {
            return FRAME_WIDTH;
        }
    }
}
