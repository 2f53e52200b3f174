using System.Windows.Controls;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.AuthorCommon.Model;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// CaptureImageDisplay.xaml の相互作用ロジック
    /// 編集モードのキャプチャ画像表示：再生位置のキャプチャコマンドの画像を表示する
    /// </summary>
    public partial class CaptureImageDisplay : UserControl
    {
        private readonly IVideoProject _project;
        private readonly IPlayControl _playControl;
        private ApplicationMode _mode;

        public CaptureImageDisplay(IVideoProject project, IUiCommandProcessor commandProcessor, IPlayControl playControl)
        {
            InitializeComponent();

            _project = project;
            _playControl = playControl;
            _playControl.CurrentCaptureCommandChanged += _playControl_CurrentCaptureCommandChanged;
        }

        /// <summary>
        /// アプリケーションモードの設定：編集モードになったら今の位置の画像を表示する
        /// </summary>
        public void SetApplicationMode(ApplicationMode mode)
        {
            _mode = mode;
            if (_mode == ApplicationMode.Edit)
            {
                ShowCapture(_playControl.CurrentCaptureCommand);
            }
        }

        private void _playControl_CurrentCaptureCommandChanged(object sender, CurrentCaptureCommandEventArgs e)
        {
            if (_mode == ApplicationMode.Edit)
            {
                ShowCapture(e.CurrentCaptureCommand);
            }
        }

        private void ShowCapture(ICaptureCommand command)
        {
            CaptureInfo info = (command == null) ? null : _project.VoiceImageData.GetCaptureInfo(command.ReferenceCaptureId);
            imgCapture.Source = (info == null) ? null : AuthorCommonUtility.GetBitmapImage(info.FullSizeFilePath);
        }
    }
}
