/*
 * Shows a live preview from one capture device in this window. The device name given to the
 * constructor is kept until the window's Loaded event, which builds a CapturePreviewEncoder bound
 * to this window; the Closed event disposes that encoder. If building the encoder throws, an error
 * box shows the exception message and the window closes itself, leaving the encoder null.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using TalviTec.DorvaVik.AuthorCommon.Model;
using TalviTec.DorvaVik.Framework;
using TalviTec.DorvaVik.LiveRecorder.Properties;

namespace TalviTec.DorvaVik.LiveRecorder.View
{
    /// <summary>
    /// CameraPreview.xaml の相互作用ロジック
    /// </summary>
    public partial class CameraPreview : Window
    {
        private readonly string _videoDevice;
        private CapturePreviewEncoder _previewEncoder;
		
        /// <summary>
        /// Designer-only constructor: _videoDevice stays null here, so the Loaded handler would
        /// pass a null device name.
        /// </summary>
        public CameraPreview()
        {
            InitializeComponent();
        }
		
        public CameraPreview(string videoDevice)
        {
            InitializeComponent();
            _videoDevice = videoDevice;
            _previewEncoder = null;
        }
		
        /// <summary>
        /// 起動時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Both catch branches show the same message. Closing from Loaded still raises Closed,
            // where the null check skips Dispose because no encoder was assigned.
            try {
                // カメラプレビュー開始
                _previewEncoder = new CapturePreviewEncoder(_videoDevice, this);
            } catch (MdApplicationException ex) {
                MessageBox.Show(
                    string.Format(Properties.Resources.EX_CAPTURE_PREVIEW_DIALOG_ERROR, ex.Message), Properties.Resources.TITLE_MAIN, MessageBoxButton.OK, MessageBoxImage.Hand);
                // ダイアログ終了
                this.Close();
            } catch (Exception ex) {
                MessageBox.Show(
                    string.Format(Properties.Resources.EX_CAPTURE_PREVIEW_DIALOG_ERROR, ex.Message), Properties.Resources.TITLE_MAIN, MessageBoxButton.OK, MessageBoxImage.Hand);
                // ダイアログ終了
                this.Close();
            }
        }
		
        /// <summary>
        /// 終了時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Window_Closed(object sender, EventArgs e)
        {
            // プレビューエンコーダリリース(プレビュー停止）
            if (_previewEncoder != null) {
                _previewEncoder.Dispose();
            }
        }
    }
}
