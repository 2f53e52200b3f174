using System;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.ProjectManager;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.AuthorCommon.View;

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
            // ナレーションのブロックはナレーション設定を開ける
            menuItemNarration.Header = Properties.Resources.CONTEXT_SETTING_NARRATION;
            menuItemNarration.Visibility = (layerData.SourceType == SourceType.Narration) ? Visibility.Visible : Visibility.Collapsed;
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

        /// <summary>
        /// ブロックのナレーションを設定ダイアログで編集する（準備中の表示は MainWindow.ImportNarration と同じ）
        /// </summary>
        private void menuItemNarration_Click(object sender, RoutedEventArgs e)
        {
            NarrationData narrationData = _authMgr.Project.NarrationDatas.GetNarrationData(LayerData.LayerId);
            using (NarrationSettingDialog dialog = new NarrationSettingDialog(_authMgr, _commandProcessor, _playControl, narrationData))
            {
                ProcessStatusDisplayDialog waitDialog = new ProcessStatusDisplayDialog(new Model.NarrationSettingOpenState(dialog));
                dialog.InitializeAsync();
                waitDialog.Owner = Window.GetWindow(this);
                waitDialog.ShowDialog();
                if (waitDialog.DialogResult == true)
                {
                    dialog.Owner = Window.GetWindow(this);
                    dialog.ShowDialog();
                }
                else
                {
                    dialog.Close();
                }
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
