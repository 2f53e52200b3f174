// Stand-in for the COM library DepoImage (barcode image of a video): a plain stand-in that draws
// the barcode from its inputs, one column per slider pixel in the gray level of the gray-scale
// string (two hex digits per pixel), thumbnail positions drawn white.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;

namespace DepoImage
{
    public interface ITransform
    {
        void CreateBarcode(string grayScale, string thumbnails, int durationSec, float secondsPerPixel);

        void WriteFile(string file);
    }

    public class Transform : ITransform
    {
        private const int HEIGHT = 16;

        private Bitmap _barcode;

        public void CreateBarcode(string grayScale, string thumbnails, int durationSec, float secondsPerPixel)
        {
            _barcode = new Bitmap(Math.Max(grayScale.Length / 2, 1), HEIGHT);
            for (int x = 0; x < grayScale.Length / 2; x++)
            {
                int gray = int.Parse(grayScale.Substring(x * 2, 2), NumberStyles.HexNumber);
                DrawColumn(x, Color.FromArgb(gray, gray, gray));
            }
            foreach (string time in thumbnails.Split(','))
            {
                int x = (int)(int.Parse(time) / 1000 / secondsPerPixel);
                if (x < _barcode.Width && x <= durationSec / secondsPerPixel)
                {
                    DrawColumn(x, Color.White);
                }
            }
        }

        public void WriteFile(string file)
        {
            _barcode.Save(file.Replace('\\', '/'), ImageFormat.Jpeg);
        }

        private void DrawColumn(int x, Color color)
        {
            for (int y = 0; y < HEIGHT; y++)
            {
                _barcode.SetPixel(x, y, color);
            }
        }
    }
}
