/*
 * Builds the Manga layout settings for a converted video and cuts the still images those settings
 * refer to. Execute does nothing when WmvFile is null. Otherwise it reads the duration, stores the
 * result of CreateManga in MdData.MbaseOption.Manga, and reports progress 0 and completion 100.
 * CreateManga takes fixed dummy data or the values read back from the MANGALib manager. Dummy data
 * is used for OutputType "1", for a COMException from Generate, or when IsValidData rejects the
 * result. Either way, the returned ShotImage list goes to the base class snapshot routine. The COM
 * manager stays in _mangaMgr from Execute until Dispose releases it.
 */
using System;
using TalviTec.DorvaVik.Server;
using MANGALib;
using Reflect = System.Reflection;
using System.Runtime.InteropServices;
using log4net;
using TalviTec.DorvaVik.Author.DafConvert.Properties;

namespace TalviTec.DorvaVik.Author.DafConvert.Filters
{
    /// <summary>
    /// 菊図(Manga)生成のフィルターです
    /// </summary>
    public class MangaFilter : AbstractMbaseFilter, IConvertFilter
    {
        private static readonly ILog Logger = LogManager.GetLogger(Reflect.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 小さいマンガのサイズ
        /// </summary>
        private const int MANGA_SMALL_WIDTH = 64;
        private const int MANGA_SMALL_HEIGHT = 36;
        /// <summary>
        /// 中くらいのマンガのサイズ
        /// </summary>
        private const int MANGA_MIDDLE_WIDTH = 144;
        private const int MANGA_MIDDLE_HEIGHT = 81;
        /// <summary>
        /// 大きいマンガのサイズ
        /// </summary>
        private const int MANGA_LARGE_WIDTH = 224;
        private const int MANGA_LARGE_HEIGHT = 126;

        /// <summary>
        /// Created anew by each Execute that has a WMV file. GenerateMangaData configures and runs
        /// it, IsValidData and GetMangaData read its results, and Dispose releases it. It stays
        /// null when Execute returns early.
        /// </summary>
        private IMangaMgr _mangaMgr;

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
        ~MangaFilter()
        {
            Logger.Debug("~MangaFilter()");
            // Dispose(false) skips the managed event cleanup and only releases the COM manager if
            // one was created.
            Dispose(false);
        }

        /// <summary>
        /// リソースを解放するメソッドです。
        /// </summary>
        public override void Dispose()
        {
            Logger.Debug("MangaFilter.Dispose()");
            Dispose(true);
            // Dispose(true) has already released the COM manager, so finalization is suppressed to
            // keep the release from running a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// リソースを解放するメソッドです。
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A new delegate for the same instance method compares equal to the one added in
                // Execute, so this removes that subscription. Removing a handler that was never
                // added leaves the event unchanged.
                ImageSnapProgress -= new EventHandler<EventArgs>(MangaFilter_ImageSnapProgress);
                FilterCompletedEvent = null;
                FilterProgressEvent = null;
            }
            // IsComObject lets a non-COM implementation of IMangaMgr skip ReleaseComObject, which
            // throws ArgumentException for objects that are not COM objects.
            if (_mangaMgr != null && Marshal.IsComObject(_mangaMgr))
            {
                Logger.Debug("MangaFilter [_mangaMgr] Release");
                Marshal.ReleaseComObject(_mangaMgr);
            }
        }

        /// <summary>
        /// メイン処理メソッドです
        /// </summary>
        /// <param name="context"></param>
        public void Execute(ConvertContext context)
        {
            Logger.Debug("MangaFilter Execute() Start");
            // Only a null WmvFile counts as no video here. The filter then leaves MbaseOption
            // untouched and raises neither progress nor completion.
            if (context.WmvFile == null)
            {
                Logger.Debug("MangaFilter 処理せず");
                Logger.Debug("MangaFilter Execute() End");
                return;
            }

            _mangaMgr = new MangaMgr();
            if (FilterProgressEvent != null)
            {
                // Snapshot progress from the base class is forwarded only when FilterProgressEvent
                // has listeners, and the subscription lasts until Dispose.
                ImageSnapProgress += new EventHandler<EventArgs>(MangaFilter_ImageSnapProgress);
                FilterProgressArgs arg = new FilterProgressArgs();
                arg.Message = "MangaFilter";
                arg.Progress = 0;
                FilterProgressEvent(null, arg);
            }

            int duration = GetDuration(context.WmvFile);
            // SliderFilter also creates MbaseOption only when it is null, so whichever filter runs
            // first creates it and each one sets only its own Manga or Slider part.
            if (context.MdData.MbaseOption == null)
            {
                context.MdData.MbaseOption = new MbaseOption();
            }
            context.MdData.MbaseOption.Manga = CreateManga(context.ClusterFile, context, duration);

            if (FilterCompletedEvent != null)
            {
                FilterProgressArgs arg = new FilterProgressArgs();
                arg.Message = "MangaFilter";
                arg.Progress = 100;
                FilterCompletedEvent(null, arg);
            }

            Logger.Debug("MangaFilter Execute() End");
        }

        /// <summary>
        /// 静止画像切り出しの進行状況のイベントのハンドラです
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MangaFilter_ImageSnapProgress(object sender, EventArgs e)
        {
            if (FilterProgressEvent != null)
            {
                // The cast assumes the base class raises ImageSnapProgress with
                // FilterProgressArgs; any other EventArgs type throws InvalidCastException. The
                // same args object is changed in place, so a message "frame 3" reaches listeners
                // as "MangaFilter:frame 3".
                FilterProgressArgs arg = (FilterProgressArgs)e;
                arg.Message = "MangaFilter:" + arg.Message;
                FilterProgressEvent(null, arg);
            }
        }

        /// <summary>
        /// 菊図Optionを生成します
        /// </summary>
        /// <param name="clusterFile"></param>
        /// <param name="context"></param>
        /// <param name="duration"></param>
        /// <returns></returns>
        private MangaOption CreateManga(string clusterFile, ConvertContext context, int duration)
        {
            ShotImage[] images = null;
            MangaOption mangaData = null;
            // OutputType "1" skips MANGALib and uses the fixed dummy layout. Any other value,
            // including the default "0" that ProjectFilter sets, runs the generator.
            if (context.OutputType == "1")
            {
                mangaData = GetDummyData(duration, context.ConvertParameter, out images);
            }
            else
            {
                mangaData = GenerateMangaData(clusterFile, context.ConvertParameter, duration, out images);
            }

            string imageFolder = GetImageFolder(context.ProjectFolder);
            // Snapshots are cut for whichever image list the chosen branch produced, so dummy data
            // still yields one image at time 0.
            CreateMangaImages(images, context.WmvFile, imageFolder);

            return mangaData;
        }

        /// <summary>
        ///     菊図画像ファイルを生成します
        ///     静止画像切り出し処理をシンプルにラップしています。
        /// </summary>
        /// <param name="images"></param>
        /// <param name="videoFile"></param>
        /// <param name="imageFolder"></param>
        private void CreateMangaImages(ShotImage[] images, string videoFile, string imageFolder)
        {
            // The image times and sizes are passed unchanged to the base snapshot routine, along
            // with the "manga" argument and the target folder.
            CreateSnapshots(images, videoFile, imageFolder, "manga");
        }

        /// <summary>
        /// 菊図Optionを生成します
        /// </summary>
        /// <param name="clusterFile"></param>
        /// <param name="convertParameter"></param>
        /// <param name="duration"></param>
        /// <param name="images"></param>
        /// <returns></returns>
        private MangaOption GenerateMangaData(string clusterFile, ConvertParameter convertParameter, int duration,
                                              out ShotImage[] images)
        {
            // Column comes from MangaColumn and Limit from MangaRow, while Number and Style are
            // fixed at 0 for every run.
            _mangaMgr.Column = convertParameter.MangaColumn;
            _mangaMgr.Limit = convertParameter.MangaRow;
            _mangaMgr.Number = 0;
            _mangaMgr.Style = 0;
            // Backslashes in the cluster file path become forward slashes before MANGALib receives
            // it, so C:\work\a.xml becomes C:/work/a.xml.
            _mangaMgr.ClustersFilePath = clusterFile.Replace('\\', '/');

            try
            {
                // Only Generate is guarded. A COMException from the getters used later in
                // GetMangaData is not caught in this method.
                _mangaMgr.Generate();
            }
            catch (COMException)
            {
                //未対応形式ではMANGaLibからCOMException発生するので、ダミーデータで対応
                return GetDummyData(duration, convertParameter, out images);
            }

            MangaOption mangaData = null;
            // IsValidData does not use duration. It only checks that MANGALib produced images and
            // a non-empty parameter 2.
            if (IsValidData(_mangaMgr, duration))
            {
                mangaData = GetMangaData(_mangaMgr, out images);
            }
            else
            {
                // ダミーデータを生成
                mangaData = GetDummyData(duration, convertParameter, out images);
            }

            return mangaData;
        }

        /// <summary>
        /// 菊図Optionを生成します
        /// </summary>
        /// <param name="mangaMgr"></param>
        /// <param name="images"></param>
        /// <returns></returns>
        private MangaOption GetMangaData(IMangaMgr mangaMgr, out ShotImage[] images)
        {
            MangaOption retData = new MangaOption();

            retData.Width = mangaMgr.AppletWidth;
            retData.Height = mangaMgr.AppletHeight;
            // Parameters are read by fixed index: 1 is parsed as the frame count, and 3 to 10 are
            // copied as strings. A non-numeric parameter 1 makes int.Parse throw FormatException,
            // which is not caught here.
            retData.FrameNumber = int.Parse(mangaMgr.get_ParamValues(1));
            retData.MainThumbnails = mangaMgr.get_ParamValues(5);
            retData.MainSizes = mangaMgr.get_ParamValues(4);
            retData.MainLayout = mangaMgr.get_ParamValues(3);
            retData.MainStartPositions = mangaMgr.get_ParamValues(6);
            retData.MainEndPositions = mangaMgr.get_ParamValues(7);
            retData.PopupThumbnails = mangaMgr.get_ParamValues(8);
            retData.PopupStartPositions = mangaMgr.get_ParamValues(9);
            retData.PopupEndPositions = mangaMgr.get_ParamValues(10);

            // MANGALib numbers images from 1, hence index + 1 in every getter. ImageNum sets the
            // array size, and IsValidData has already required it to be non-zero.
            images = new ShotImage[mangaMgr.ImageNum];
            for (int index = 0; index < images.Length; index++)
            {
                images[index].Time = mangaMgr.get_Image(index + 1);

                //サイズがMANGALibと異なる場合があるので、戻り値をチェック(SLIDER側は未確認)
                if (mangaMgr.get_ImageWidth(index + 1) == MANGA_SMALL_WIDTH)
                {
                    images[index].Width = MANGA_SMALL_WIDTH;
                    images[index].Height = MANGA_SMALL_HEIGHT;
                }
                else if (mangaMgr.get_ImageWidth(index + 1) == MANGA_MIDDLE_WIDTH)
                {
                    images[index].Width = MANGA_MIDDLE_WIDTH;
                    images[index].Height = MANGA_MIDDLE_HEIGHT;
                }
                else if (mangaMgr.get_ImageWidth(index + 1) == MANGA_LARGE_WIDTH)
                {
                    images[index].Width = MANGA_LARGE_WIDTH;
                    images[index].Height = MANGA_LARGE_HEIGHT;
                }
                else
                {
                    //MANGALib側から制御できないので、16:9で対応
                    int width = mangaMgr.get_ImageWidth(index + 1);
                    // The fallback height is width * 9 / 16 in integer arithmetic, so a width of
                    // 200 gives 1800 / 16 = 112 with the fraction dropped.
                    int height = width * 9 / 16;
                    images[index].Width = width;
                    images[index].Height = height;
                }
                Logger.Debug("manga[" + index + "]:" + "(" + images[index].Width + "," + images[index].Height + ")");
            }

            return retData;
        }

        /// <summary>
        /// 菊図用のダミーデータを生成します。
        /// この処理は、MANGALibの処理エラーが発生した際や
        /// 多重副音声のように音声トラックが切り替わる映像の場合に呼びだされます。
        /// </summary>
        /// <param name="duration"></param>
        /// <param name="convertParameter"></param>
        /// <param name="images"></param>
        /// <returns></returns>
        private MangaOption GetDummyData(int duration, ConvertParameter convertParameter, out ShotImage[] images)
        {
            MangaOption retData = new MangaOption();

            // Fixed dummy layout with one frame and one main thumbnail at time 0. The popup lists
            // fill their remaining three slots with -1, and only the end positions depend on
            // duration.
            retData.Width = 577;
            retData.Height = 705;
            
            retData.FrameNumber = 1;
            retData.MainThumbnails = "0";
            retData.MainSizes = "208,156";
            retData.MainLayout = "4,4";
            retData.MainStartPositions = "0";
            retData.MainEndPositions = duration.ToString();
            retData.PopupThumbnails = "0,-1,-1,-1";
            retData.PopupStartPositions = "0,-1,-1,-1";
            // With duration 90000, the popup end list becomes "90000,-1,-1,-1".
            retData.PopupEndPositions = string.Format("{0},-1,-1,-1", duration);

            // The single image has the same 208 by 156 size as MainSizes, so the snapshot routine
            // cuts one frame of that size at time 0.
            images = new ShotImage[1];
            images[0].Time = 0;
            images[0].Width = 208;
            images[0].Height = 156;

            return retData;
        }

        /// <summary>
        /// データが有効かどうかをチェックします
        /// </summary>
        /// <param name="mangaMgr"></param>
        /// <param name="duration"></param>
        /// <returns></returns>
        private bool IsValidData(IMangaMgr mangaMgr, int duration)
        {
            // An ImageNum of 0 or an empty parameter 2 makes GenerateMangaData fall back to dummy
            // data.
            if (mangaMgr.ImageNum == 0)
            {
                return false;
            }

            if (mangaMgr.get_ParamValues(2) == string.Empty)
            {
                return false;
            }

            return true;
        }
    }
}
