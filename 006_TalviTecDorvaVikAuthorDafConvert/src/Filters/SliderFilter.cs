/*
 * Builds the thumbnail slider settings for a converted video, cuts its thumbnail images and writes
 * a barcode image. Execute skips when WmvFile is null or empty. Otherwise it creates the SLIDERLib
 * manager and the Transform object, reads the duration, and stores the result of CreateSlider in
 * MdData.MbaseOption.Slider. CreateSlider chooses dummy data or SLIDERLib output, then cuts one
 * snapshot per thumbnail time. It draws the barcode from the GrayScale, Thumbnails and
 * SecondsPerPixel values of that same SliderOption. Both COM objects stay in fields until Dispose
 * releases them.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using DepoImage;
using TalviTec.DorvaVik.Author.DafConvert.Properties;
using TalviTec.DorvaVik.Server;
using log4net;
using SLIDERLib;
using Reflect = System.Reflection;

namespace TalviTec.DorvaVik.Author.DafConvert.Filters
{
    /// <summary>
    /// スライダー生成のフィルターです
    /// </summary>
    public class SliderFilter : AbstractMbaseFilter, IConvertFilter
    {
        private static readonly ILog Logger = LogManager.GetLogger(Reflect.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Lowest accepted applet width. Configured and dummy widths are raised to it, and pixel
        /// and gray-scale counts are measured from it.
        /// </summary>
        private const int MIN_APPLET_WIDTH = 57;

        private ISliderMgr _sliderMgr;
        /// <summary>
        /// Draws the barcode and writes barcode.jpeg in CreateBarcode. It is created anew in each
        /// Execute alongside _sliderMgr.
        /// </summary>
        private ITransform _transform;

        /// <summary>
        /// 処理が完了された事を通知するイベントです
        /// </summary>
        public event EventHandler<EventArgs> FilterCompletedEvent;

        /// <summary>
        /// 処理が進行した事を通知するイベントです
        /// </summary>
        public event EventHandler<EventArgs> FilterProgressEvent;

        /// <summary>
        /// デストラクタです
        /// </summary>
        ~SliderFilter()
        {
            Logger.Debug("~SliderFilter()");
            // Dispose(false) skips the event cleanup and only releases whichever COM objects
            // exist.
            Dispose(false);
        }

        /// <summary>
        /// リソースを解放するメソッドです。
        /// </summary>
        public override void Dispose()
        {
            Logger.Debug("SliderFilter.Dispose()");
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// リソースを解放するメソッドです。
        /// </summary>
        protected virtual void Dispose(bool disposeing)
        {
            if (disposeing)
            {
                ImageSnapProgress -= new EventHandler<EventArgs>(SliderFilter_ImageSnapProgress);
                FilterCompletedEvent = null;
                FilterProgressEvent = null;
            }
            // The transform is released before the manager. Each is checked with IsComObject
            // because ReleaseComObject throws ArgumentException for objects that are not COM
            // objects.
            if (_transform != null && Marshal.IsComObject(_transform))
            {
                Logger.Debug("SliderFilter [_transform] Release");
                Marshal.ReleaseComObject(_transform);
            }
            if (_sliderMgr != null && Marshal.IsComObject(_sliderMgr))
            {
                Logger.Debug("SliderFilter [_sliderMgr] Release");
                Marshal.ReleaseComObject(_sliderMgr);
            }
        }

        /// <summary>
        /// メイン処理メソッドです
        /// </summary>
        /// <param name="context"></param>
        public void Execute(ConvertContext context)
        {
            Logger.Debug("SliderFilter Execute() Start");
            // An empty string counts as no video as well as null, which covers the empty value
            // that XmlDataFilter leaves after deleting the WMV file.
            if (string.IsNullOrEmpty(context.WmvFile))
            {
                Logger.Debug("SliderFilter 処理せず");
                Logger.Debug("SliderFilter Execute() End");
                return;
            }

            _sliderMgr = new SliderMgr();
            _transform = new Transform();

            if (FilterProgressEvent != null)
            {
                // Snapshot progress is forwarded only when FilterProgressEvent has listeners, and
                // the subscription lasts until Dispose.
                ImageSnapProgress += new EventHandler<EventArgs>(SliderFilter_ImageSnapProgress);
                FilterProgressArgs arg = new FilterProgressArgs();
                arg.Message = "SliderFilter";
                arg.Progress = 0;
                FilterProgressEvent(null, arg);
            }

            int duration = GetDuration(context.WmvFile);
            // MbaseOption is created only when absent, so a Manga part already set by MangaFilter
            // is kept.
            if (context.MdData.MbaseOption == null)
            {
                context.MdData.MbaseOption = new MbaseOption();
            }
            context.MdData.MbaseOption.Slider = CreateSlider(context.ClusterFile, context.ShotFile, context, duration);

            if (FilterCompletedEvent != null)
            {
                FilterProgressArgs arg = new FilterProgressArgs();
                arg.Message = "SliderFilter";
                arg.Progress = 100;
                FilterCompletedEvent(null, arg);
            }

            Logger.Debug("SliderFilter Execute() End");
        }

        /// <summary>
        /// Sliderデータを生成します
        /// </summary>
        /// <param name="clusterFile"></param>
        /// <param name="shotFile"></param>
        /// <param name="context"></param>
        /// <param name="duration"></param>
        /// <returns></returns>
        private SliderOption CreateSlider(string clusterFile, string shotFile, ConvertContext context, int duration)
        {
            SliderOption sliderData = null;
            // OutputType "1" uses dummy data without running SLIDERLib.
            if(context.OutputType == "1")
            {
                sliderData = GetDummyData(duration, context.ConvertParameter);
            }
            else
            {
                sliderData = GenerateSliderData(clusterFile, shotFile, context.ConvertParameter, duration);
            }

            string imageFolder = GetImageFolder(context.ProjectFolder);
            // Images are cut before the barcode is drawn, and both read sliderData.Thumbnails, so
            // they use the same list of times.
            CreateSliderImages(sliderData, context.WmvFile, imageFolder, context.ConvertParameter.SliderImageWidth);
            CreateBarcode(sliderData, duration, imageFolder);
            return sliderData;
        }

        /// <summary>
        /// 静止画像切り出しの進行状況のイベントのハンドラです
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SliderFilter_ImageSnapProgress(object sender, EventArgs e)
        {
            if (FilterProgressEvent != null)
            {
                // The cast assumes the base class raises FilterProgressArgs. The message is
                // prefixed in place before it is passed on.
                FilterProgressArgs arg = (FilterProgressArgs)e;
                arg.Message = "SliderFilter:" + arg.Message;
                FilterProgressEvent(null, arg);
            }
        }

        /// <summary>
        /// バーコードの作成をします
        /// </summary>
        /// <param name="sliderData"></param>
        /// <param name="duration"></param>
        /// <param name="imageFolder"></param>
        private void CreateBarcode(SliderOption sliderData, int duration, string imageFolder)
        {
            string file = System.IO.Path.Combine(imageFolder, "barcode.jpeg");
            // Integer division drops the milliseconds, so 45999 becomes 45 seconds.
            int durationSec = duration / 1000;

            try
            {
                _transform.CreateBarcode(sliderData.GrayScale,sliderData.Thumbnails, durationSec, sliderData.SecondsPerPixel);
                _transform.WriteFile(file);
            }
            catch(COMException ex)
            {
                throw new DafConvertException(string.Format(DafConvertResource.EX_BARCODE,ex.Message),ex);
            }
        }

        /// <summary>
        /// サムネイルスライダー画像ファイルを生成します
        /// 静止画像切り出し処理をシンプルにラップしています。
        /// </summary>
        /// <param name="sliderData"></param>
        /// <param name="videoFile"></param>
        /// <param name="imageFolder"></param>
        /// <param name="imageWidth"></param>
        private void CreateSliderImages(SliderOption sliderData, string videoFile, string imageFolder, int imageWidth)
        {
            // Thumbnails is a comma-separated list of times, and each entry must parse as int. An
            // empty entry makes int.Parse throw FormatException.
            string[] timesList = sliderData.Thumbnails.Split(new char[] { ',' });
            int width = imageWidth;
            // Every thumbnail gets the same size, with the height at 9/16 of SliderImageWidth in
            // integer arithmetic: 160 gives 90, and 100 gives 56.
            int height = imageWidth * 9 / 16;

            ShotImage[] images = new ShotImage[timesList.Length];
            for (int index = 0; index < images.Length; index++)
            {
                images[index].Time = int.Parse(timesList[index]);
                images[index].Width = width;
                images[index].Height = height;
            }

            CreateSnapshots(images, videoFile, imageFolder, "slider");
        }

        /// <summary>
        /// SliderOptionを生成します
        /// </summary>
        /// <param name="clusterFile"></param>
        /// <param name="shotFile"></param>
        /// <param name="duration"></param>
        /// <returns></returns>
        private SliderOption GenerateSliderData(string clusterFile, string shotFile, ConvertParameter convertParameter, int duration)
        {
            // Widths of MIN_APPLET_WIDTH or less are raised to it, so 40 becomes 57 while 300 is
            // kept.
            if (convertParameter.SliderAppletWidth > MIN_APPLET_WIDTH)
            {
                _sliderMgr.AppletWidth = convertParameter.SliderAppletWidth;
            }
            else
            {
                _sliderMgr.AppletWidth = MIN_APPLET_WIDTH;
            }
            _sliderMgr.ClustersFilePath = clusterFile.Replace('\\', '/');
            // Both paths are handed over with backslashes turned into forward slashes.
            _sliderMgr.ShotFilePath = shotFile.Replace('\\', '/');

            try
            {
                _sliderMgr.Generate();
            }
            catch (COMException)
            {
                //未対応形式ではSLIDERLibからCOMException発生するので、ダミーデータで対応
                return GetDummyData(duration, convertParameter);
            }

            SliderOption sliderData;
            // IsValidData requires parameters 2 to 5 to be non-empty and the analysed length not
            // to fall far below duration. A failure here falls back to dummy data, just as a
            // COMException from Generate does.
            if (IsValidData(_sliderMgr, duration))
            {
                sliderData = GetSliderData(_sliderMgr);
            }
            else
            {
                sliderData = GetDummyData(duration, convertParameter);
            }

            return sliderData;
        }

        /// <summary>
        /// データが有効かどうかをチェックします
        /// </summary>
        /// <param name="sliderMgr"></param>
        /// <param name="duration"></param>
        /// <returns></returns>
        private bool IsValidData(ISliderMgr sliderMgr, int duration)
        {
            for (int paramId = 2; paramId <= 5; paramId++)
            {
                if (sliderMgr.get_ParamValues(paramId) == string.Empty)
                {
                    return false;
                }
            }

            // 動画時間ミリ秒(切捨て)
            int video_time_ms = int.Parse(sliderMgr.get_ParamValues(1)) * 1000;
            // 動画時間(ミリ秒)と解析時間(ミリ秒)の差が10秒以上であれば異常と判定
            if (video_time_ms < duration -10000)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// スライダー用のダミーデータを生成します。
        /// この処理は、SLIDERLibの処理エラーが発生した際や
        /// 多重副音声のように音声トラックが切り替わる映像の場合に呼びだされます。
        /// </summary>
        /// <param name="duration"></param>
        /// <param name="convertParameter"></param>
        /// <returns></returns>
        private SliderOption GetDummyData(int duration, ConvertParameter convertParameter)
        {
            SliderOption retData = new SliderOption();
            if (convertParameter.SliderAppletWidth > MIN_APPLET_WIDTH)
            {
                retData.Width = convertParameter.SliderAppletWidth;
            }
            else
            {
                retData.Width = MIN_APPLET_WIDTH;
            }
            // GetSliderDummyDataNum never returns less than 3, which keeps thumbnails[2] in range
            // for Keyframe.
            int num = GetSliderDummyDataNum(duration);
            string[] thumbnails = new string[num];
            for (int index = 0; index < thumbnails.Length; index++)
            {
                // Times are spread evenly from 0 and stay below duration. With duration 45000, num
                // is 7, the list starts 0,6428,12857, and Keyframe becomes 12857.
                thumbnails[index] = (index * duration / num).ToString();
            }
            retData.Thumbnails = string.Join(",", thumbnails);
            retData.Keyframe = long.Parse(thumbnails[2]);
            retData.SecondsPerPixel = GetSecondsPerPixel(duration, retData.Width);
            StringBuilder b = new StringBuilder();
            // GrayScale gets two '0' characters for each of Width - MIN_APPLET_WIDTH + 2
            // positions, so a width of 200 gives 290 characters.
            for (int i = 0; i < (retData.Width - MIN_APPLET_WIDTH + 2) * 2; i++)
            {
                b.Append('0');
            }
            retData.GrayScale = b.ToString();

            return retData;
        }

        /// <summary>
        /// ピクセルあたりの秒数を求めます
        /// </summary>
        /// <param name="duration"></param>
        /// <param name="width"></param>
        /// <returns></returns>
        private float GetSecondsPerPixel(int duration, int width)
        {
            float seconds = duration;
            float w = width;
            // The duration is turned from milliseconds into seconds, then divided by Width -
            // MIN_APPLET_WIDTH + 1 pixels. Duration 45000 with width 200 gives 45 / 144 = 0.3125.
            float sec = seconds / 1000;
            // 先頭Pixelがスタートタイム、最後のPixelがエンドタイムなので、引く余り(1)が必要
            // Android版MDの時は+2だったが、iPad版MD対応に伴い+1に変更
            float cnt = w - MIN_APPLET_WIDTH + 1;

            return sec / cnt;
        }
        /// <summary>
        /// Sliderダミーデータの件数を求めます
        /// </summary>
        /// <param name="duration"></param>
        /// <returns></returns>
        private int GetSliderDummyDataNum(int duration)
        {
            // 1ファイルあたり6秒あたり1つ
            int rel = duration / 6000;
            // 最低3つは作成
            if (rel < 3)
            {
                rel = 3;
            }
            // 最大30個まで
            if (rel > 30)
            {
                rel = 30;
            }
            return rel;
        }

        /// <summary>
        /// Sliderデータを取り出します
        /// </summary>
        /// <param name="sliderMgr"></param>
        /// <returns></returns>
        private SliderOption GetSliderData(ISliderMgr sliderMgr)
        {
            SliderOption retData = new SliderOption();

            retData.Width = sliderMgr.AppletWidth;
            // Parameters 2 and 3 are parsed as numbers and throw FormatException on bad text,
            // while 4 and 5 are copied as strings. Width is read back from the manager's
            // AppletWidth.
            retData.SecondsPerPixel = float.Parse(sliderMgr.get_ParamValues(2));
            retData.Keyframe = long.Parse(sliderMgr.get_ParamValues(3));
            retData.Thumbnails = sliderMgr.get_ParamValues(4);
            retData.GrayScale = sliderMgr.get_ParamValues(5);

            return retData;
        }
    }
}
