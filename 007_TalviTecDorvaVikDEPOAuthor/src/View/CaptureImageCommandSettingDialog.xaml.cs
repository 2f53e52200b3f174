using System;
using System.Globalization;
using System.Windows;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.AuthorCommon.Model;
using TalviTec.DorvaVik.Framework;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// CaptureImageCommandSettingDialog.xaml の相互作用ロジック
    /// タイムライン上のキャプチャ（CaptureCommand）の開始・終了時刻を設定する
    /// </summary>
    public partial class CaptureImageCommandSettingDialog : Window, IDisposable
    {
        /// <summary>
        /// 時刻表示の基準日（TIME_CODE_FORMAT_DECI_SEC で時刻だけを表示する）
        /// </summary>
        private static readonly DateTime BASE_DATE = new DateTime(2000, 1, 1);

        private IVideoProject _project;
        private IUiCommandProcessor _commandProcessor;
        private ICaptureCommand _captureCommand;

        public CaptureImageCommandSettingDialog(IVideoProject project, IUiCommandProcessor commandProcessor,
                                                ICaptureCommand captureCommand, IPlayControl playControl)
        {
            InitializeComponent();
            playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);

            _project = project;
            _commandProcessor = commandProcessor;
            _captureCommand = captureCommand;

            CaptureInfo info = project.VoiceImageData.GetCaptureInfo(captureCommand.ReferenceCaptureId);
            imgThumbnail.Source = AuthorCommonUtility.GetBitmapImage(info.FullSizeFilePath);
            txtStartTime.Text = ConvertTimeView(captureCommand.StartPosition);
            txtEndTime.Text = ConvertTimeView(captureCommand.EndPosition);
        }

        public void Dispose()
        {
            _project = null;
            _commandProcessor = null;
            _captureCommand = null;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            long startTime;
            long endTime;
            if (!TryParseTime(txtStartTime.Text, out startTime) || !TryParseTime(txtEndTime.Text, out endTime))
            {
                MessageBox.Show(Properties.Resources.MSG_TIMEINDEX_DIALOG_NUMERIC, Properties.Resources.TITLE_MSG,
                    MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            if (startTime >= endTime)
            {
                MessageBox.Show(Properties.Resources.MSG_EX_STARTIME_AND_ENDTIME, Properties.Resources.TITLE_MSG,
                    MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            long max = _project.SourceLayers.GetAllDuration();
            if (endTime > max)
            {
                MessageBox.Show(string.Format(Properties.Resources.MSG_EX_ENDTIME_OUT_OF_RANGE, ConvertTimeView(max)),
                    Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            var command = new CaptureCommand(_captureCommand.CommandId, _captureCommand.ReferenceCaptureId);
            command.StartPosition = startTime;
            command.EndPosition = endTime;
            try
            {
                _commandProcessor.Do(new UpdateCaptureCommandUiCommand(_project, command), true);
            }
            catch (MdApplicationException ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            DialogResult = true;
        }

        private static string ConvertTimeView(long time)
        {
            return BASE_DATE.AddMilliseconds(time).ToString(Properties.Resources.TIME_CODE_FORMAT_DECI_SEC);
        }

        private static bool TryParseTime(string text, out long time)
        {
            DateTime value;
            bool parsed = DateTime.TryParseExact(text, Properties.Resources.TIME_CODE_FORMAT_DECI_SEC,
                CultureInfo.InvariantCulture, DateTimeStyles.None, out value);
            time = parsed ? (long)(value.TimeOfDay.TotalMilliseconds) : 0;
            return parsed;
        }
    }
}
