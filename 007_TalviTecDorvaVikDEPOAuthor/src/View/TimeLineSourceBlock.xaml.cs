using System;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.UiHelper;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// TimeLineSourceBlock.xaml の相互作用ロジック
    /// ソースレイヤーの再生対象区間（ValidateTimeInfo）1つを表すブロック
    /// </summary>
    public partial class TimeLineSourceBlock : UserControl, IDisposable
    {
        private IAuthorMgr _authMgr;
        private IUiCommandProcessor _commandProcessor;
        private IPlayControl _playControl;
        private ValidateTimeInfo _info;

        public TimeLineSourceBlock(IAuthorMgr authMgr, IUiCommandProcessor commandProcessor, IPlayControl playControl,
                                   SourceLayerData layerData, ValidateTimeInfo info)
        {
            InitializeComponent();

            _authMgr = authMgr;
            _commandProcessor = commandProcessor;
            _playControl = playControl;
            LayerData = layerData;
            SetValidateTimeInfo(info);

            // 分割はソースファイルのあるレイヤーだけ（ナレーションは分割しない）
            menuItemDivision.IsEnabled = (layerData.SourceType != SourceType.Narration);
        }

        /// <summary>
        /// ブロックのあるソースレイヤー
        /// </summary>
        public SourceLayerData LayerData { get; private set; }

        public ValidateTimeInfo GetValidateTimeInfo()
        {
            return _info;
        }

        /// <summary>
        /// 区間を設定する。選択項目（Tag）はナレーションならそのナレーション、それ以外は区間
        /// </summary>
        public void SetValidateTimeInfo(ValidateTimeInfo info)
        {
            _info = info;
            Tag = (LayerData.SourceType == SourceType.Narration) ? (object)LayerData.SourceInfo.NarrationData : info;
        }

        /// <summary>
        /// 動画の先頭の画像をサムネイルにする
        /// </summary>
        public void CreateTumbnail(string path)
        {
            using (Bitmap image = ThumbnailCreator.GetInstance().GetThumbnail(path, 0, null))
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
                ms.Position = 0;
                BitmapImage bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.StreamSource = ms;
                bitmap.EndInit();
                imgThumbnail.Source = bitmap;
            }
        }

        public void Dispose()
        {
            _authMgr = null;
            _commandProcessor = null;
            _playControl = null;
        }

        private void menuItemDivision_Click(object sender, RoutedEventArgs e)
        {
            using (var dialog = new SourceDivisionSettingDialog(_authMgr.Project, _commandProcessor, _playControl, LayerData, _info))
            {
                dialog.Owner = Window.GetWindow(this);
                dialog.ShowDialog();
            }
        }

        private void UserControl_GotFocus(object sender, RoutedEventArgs e)
        {
            rect.StrokeThickness = 4;
        }

        private void UserControl_LostFocus(object sender, RoutedEventArgs e)
        {
            rect.StrokeThickness = 1;
        }
    }
}
