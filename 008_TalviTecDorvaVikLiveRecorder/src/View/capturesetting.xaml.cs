/*
 * Lets the user choose a video and an audio capture device, or opt out of recording, and saves the
 * choice through the view model when OK is pressed. The constructor fills the view model's device
 * lists and first encoding profile before binding it as DataContext. Window_Loaded then sets the
 * first button states, and every later selection or checkbox change recomputes them. The Test
 * button records five seconds to a randomly named WMV file in the work folder, plays it in a modal
 * player and deletes it. An encoder kept in _captureEncoder is reused and disposed only when the
 * window closes; otherwise each test creates and disposes its own encoder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TalviTec.DorvaVik.LiveRecorder.ViewModel;
using TalviTec.DorvaVik.Author.Encode;
using TalviTec.DorvaVik.Author.SettingsManager;
using TalviTec.DorvaVik.LiveRecorder.Properties;
using TalviTec.DorvaVik.AuthorCommon.View;

namespace TalviTec.DorvaVik.LiveRecorder.View
{
    /// <summary>
    /// CaptureSetting.xaml の相互作用ロジック
    /// </summary>
    public partial class CaptureSetting : Window
    {
        // ViewModel
        private readonly CaptureSettingsViewModel _settingViewModel = null;

        // キャプチャエンコーダ
        private ICaptureEncoder _captureEncoder = null;

        // 設定情報
        private IDepoSettings _depoSettings = null;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public CaptureSetting()
        {
            // Must run first, because SetAccessKey reads the Content values that the XAML assigns
            // to these controls.
            InitializeComponent();

            // ViewModel を生成
            _settingViewModel = new CaptureSettingsViewModel();

            // デバイス情報の初期設定
            this.Initialize(new CaptureDeviceViewer(), null);

            // DataContext にバインドモデルを登録
            this.DataContext = _settingViewModel;

            // ニモニック文字の設定
            SetAccessKey();
        }

        /// <summary>
        /// Appends each hotkey resource text to the label's existing content, so calling it a
        /// second time would append the text again; the Content must be non-null because ToString
        /// is called on it.
        /// </summary>
        private void SetAccessKey()
        {
            chkNotVideoCapture.Content = chkNotVideoCapture.Content.ToString() + Properties.Resources.LABEL_HOTKEY_E;
            lblVideoDevice.Content = lblVideoDevice.Content.ToString() + Properties.Resources.LABEL_HOTKEY_V;
            lblAudioDevice.Content = lblAudioDevice.Content.ToString() + Properties.Resources.LABEL_HOTKEY_A;
        }

        /// <summary>
        /// Window の Loaded イベントハンドラです。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // 各コントロールの状態を設定
            SetControls();
        }

        /// <summary>
        /// Window の Closed イベントハンドラです。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closed(object sender, EventArgs e)
        {
            // Only the field-held encoder is disposed here; encoders created for a single test are
            // disposed inside btnRecordTest_Click.
            if (_captureEncoder != null)
            {
                _captureEncoder.Dispose();
            }
        }

        /// <summary>
        /// 画面の表示データを初期化
        /// </summary>
        /// <param name="captureDeviceViewer">キャプチャデバイスビューワ</param>
        /// <param name="captureEncoder">キャプチャエンコーダ</param>
        private void Initialize(ICaptureDeviceViewer captureDeviceViewer, ICaptureEncoder captureEncoder)
        {
            // キャプチャエンコーダをメンバに設定
            _captureEncoder = captureEncoder;

            // Windows 画面キャプチャデバイスを除いた、ビデオキャプチャデバイスリストを取得
            string[] exceptDevices = {"GDI Screen Capture Device", "DirectX Screen Capture Device"};
            // LINQ Except also drops duplicate names because it returns distinct elements; for
            // example, {"Cam A", "GDI Screen Capture Device", "Cam A"} becomes {"Cam A"}.
            List<string> videoDevices = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Except<string>(captureDeviceViewer.GetVideoDeviceList(), exceptDevices));

            // オーディオキャプチャデバイスリストを取得
            List<string> audioDevices = new List<string>();
            // Audio names are copied unfiltered, so duplicates and screen devices stay in the
            // list.
            foreach (string device in captureDeviceViewer.GetAudioDeviceList())
            {
                audioDevices.Add(device);
            }

            // プロファイルリストを取得し、最初のを選択
            Profile[] profileList = new LiveRecorderProfileViewer().GetProfileList();
            // With a null or empty profile list, EncodeProfile keeps whatever value the view model
            // already had.
            if (profileList != null && profileList.Length != 0)
            {
                _settingViewModel.EncodeProfile = profileList[0].FilePath;
            }

            // キャプチャパラメータ情報
            _settingViewModel.VideoDeviceList = videoDevices;
            // Both lists are filled before the constructor sets DataContext, so the combo boxes
            // see them on their first binding.
            _settingViewModel.AudioDeviceList = audioDevices;

            // リソースを解放
            captureDeviceViewer.Dispose();
        }

        /// <summary>
        /// 各コントロールの状態を設定
        /// </summary>
        private void SetControls()
        {
            // 録画を行うチェックボックスの状態
            groupCaptureSetting.IsEnabled = !chkNotVideoCapture.IsChecked.Value;

            // OKボタン、テストボタンの制御
            bool b = false;

            // 「録画しない」チェックの場合
            if (chkNotVideoCapture.IsChecked.Value)
            {
                // Opting out of recording enables OK and Test whatever is selected, because no
                // capture device will be used.
                b = true;
            }

            // 「録画しない」がチェックされていない場合で
            // かつビデオデバイス、オーディオデバイスが選択されている場合
            else if (cmbVideoDevice.SelectedIndex >= 0 && cmbAudioDevice.SelectedIndex >= 0)
            {
                // オーディオＤＶキャプチャデバイスが選択された場合、
                // ビデオＤＶキャプチャデバイスも選択されていなければならない
                if (!"Microsoft DV Camera and VCR".Equals(_settingViewModel.AudioDevice))
                {
                    b = true;
                }
                else
                {
                    // DV audio needs DV video as well; for example, audio "Microsoft DV Camera and
                    // VCR" with video "Cam A" leaves b false, which disables both buttons.
                    if ("Microsoft DV Camera and VCR".Equals(_settingViewModel.VideoDevice))
                    {
                        b = true;
                    }
                }
            }

            // 各ボタンの有効無効を設定
            btnOK.IsEnabled = b;
            // OK and Test always share the same state, so a test can only run with a selection
            // that could also be saved.
            btnRecordTest.IsEnabled = b;
        }

        /// <summary>
        /// OK ボタン クリック時イベントハンドラです。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // 設定の保存
            _settingViewModel.Save();

            // 画面を閉じる
            this.Close();
        }

        /// <summary>
        /// Cancel ボタンクリック時イベントハンドラです。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// ビデオキャプチャデバイスコンボボックスの選択変更時イベントハンドラです。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbVideoDevice_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection events raised before the window has loaded are ignored; Window_Loaded
            // makes the first SetControls call once all controls exist.
            if (this.IsLoaded)
            {
                // 各コントロールの状態を設定
                SetControls();
            }
        }

        /// <summary>
        /// オーディオキャプチャデバイスコンボボックスの選択変更時イベントハンドラです。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbAudioDevice_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same guard as the video handler, so audio changes during XAML initialisation do not
            // touch the buttons.
            if (this.IsLoaded)
            {
                // 各コントロールの状態を設定
                SetControls();
            }
        }

        /// <summary>
        /// 録画しないチェックボックスチェック時イベントハンドラです。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkNotVideoCapture_Checked(object sender, RoutedEventArgs e)
        {
            // Checking "do not record" disables the capture group and re-enables the buttons
            // through SetControls.
            if (this.IsLoaded)
            {
                // 各コントロールの状態を設定
                SetControls();
            }
        }

        /// <summary>
        /// 録画しないチェックボックスチェック解除時イベントハンドラです。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkNotVideoCapture_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking returns to the device-based rule, which may disable OK again.
            if (this.IsLoaded)
            {
                // 各コントロールの状態を設定
                SetControls();
            }
        }

        /// <summary>
        /// 「プレビュー」ボタンクリック時イベントハンドラです。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnVideoPreview_Click(object sender, RoutedEventArgs e)
        {
            // ビデオデバイスが選択されている時のみオープンできる
            if (cmbVideoDevice.SelectedIndex >= 0)
            {
                // ビデオキャプチャデバイスを取得し、プレビュー画面へ渡す
                CameraPreview cp = new CameraPreview(cmbVideoDevice.SelectedValue.ToString());
                // モーダル(ダイアログ)で起動し、プレビュー終了後、再度画面へ戻る
                cp.ShowDialog();
            }
        }

        /// <summary>
        /// 「テスト」ボタンクリック時イベントハンドラです。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRecordTest_Click(object sender, RoutedEventArgs e)
        {
            // ユーザに確認
            if (MessageBox.Show(
                Properties.Resources.MSG_CAPTURE_SETTING_DIALOG_TEST,
                Properties.Resources.TITLE_MAIN,
                MessageBoxButton.YesNo,
                MessageBoxImage.Information,
                MessageBoxResult.No)
                == MessageBoxResult.No)
            {
                // No is the default button, so pressing Enter cancels the test.
                return;
            }
            // Both variables are declared outside the try block so the catch block can clean up
            // whatever was created before a failure.
            string filePath = null;
            ICaptureEncoder captureEncoder = null;
            try
            {
                // The path is fixed before the encoder is created, so the catch block can delete
                // the file; if this call throws, filePath stays null and nothing is deleted.
                filePath = GetTempWMVFilePath();

                // キャプチャエンコーダを生成
                if (_captureEncoder == null)
                {
                    // ビデオデバイス
                    string videoDevice = _settingViewModel.VideoDevice;

                    // オーディオデバイス
                    string audioDevice = _settingViewModel.AudioDevice;

                    // エンコードプロファイル
                    string encodeProfile = _settingViewModel.EncodeProfile;

                    // A per-test encoder writes to filePath; a reused field encoder is not given
                    // this path.
                    captureEncoder = new CaptureEncoder(videoDevice, audioDevice, encodeProfile, filePath);
                }
                else
                    captureEncoder = _captureEncoder;
                //録画開始
                captureEncoder.Start();

                // ５秒経過を待つ
                System.Threading.Thread.Sleep(5 * 1000);

                //録画停止
                captureEncoder.Stop();

                // ファイルマージ
                captureEncoder.FileMarge();

                // A per-test encoder is disposed before playback begins.
                if (_captureEncoder == null)
                {
                    try
                    {
                        captureEncoder.Dispose();
                    }
                    catch
                    {
                        // リソースの解放に失敗してもエラーにしない
                    }
                    // Clearing the reference stops the catch block from disposing it again if
                    // PlayMovie or File.Delete throws.
                    captureEncoder = null;
                }

                // ムービーを再生
                PlayMovie(filePath);

                // 一時ファイルを削除
                File.Delete(filePath);
            }
            catch (Exception exception)
            {
                // Only an encoder this method created is disposed; the field-held one belongs to
                // the window and is released in Window_Closed.
                if (_captureEncoder == null && captureEncoder != null)
                {
                    try
                    {
                        captureEncoder.Dispose();
                    }
                    catch
                    {
                        // リソースの解放に失敗してもエラーにしない
                    }
                }
                // A non-null path means only that the name was built; File.Delete does not throw
                // when the file was never written.
                if (filePath != null)
                {
                    try
                    {
                        File.Delete(filePath);
                    }
                    catch
                    {
                        // 一時ファイルの削除に失敗してもエラーにしない
                    }
                }

                // The exception message is inserted into the resource text, so any failure in
                // recording, playback or deletion is reported in a single dialog.
                MessageBox.Show(
                    string.Format(Properties.Resources.MSG_CAPTURE_SETTING_DIALOG_TEST_ERROR, exception.Message),
                    Properties.Resources.TITLE_MAIN,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// 一時ファイル保存用の WMV ファイルのパスを取得します
        /// </summary>
        /// <returns>取得した WMV ファイルのパス</returns>
        private string GetTempWMVFilePath()
        {
            // The settings object is created on the first test and reused for all later tests.
            if (_depoSettings == null)
            {
                _depoSettings = new DepoSettings();
            }

            // 一時ファイルのファイル名を作成
            string filePath = Path.GetRandomFileName();
            // A random name such as "k3fq2x1a.e5b" becomes "k3fq2x1a.wmv", so repeated tests get
            // different files in the same folder.
            filePath = Path.ChangeExtension(filePath, "wmv");
            // The file is placed in the configured work folder rather than the system temp folder.
            return Path.Combine(_depoSettings.WorkFolder, filePath);
        }

        /// <summary>
        /// ビデオファイルのパスを指定してムービーを再生する
        /// </summary>
        /// <param name="filePath"></param>
        private void PlayMovie(string filePath)
        {
            // The using block disposes the player after its modal loop ends, which happens before
            // the caller deletes the file.
            using (VideoPlayerDialog dialog = new VideoPlayerDialog(filePath))
            {
                // Setting Owner ties the player dialog to this settings window while it is shown.
                dialog.Owner = this;
                dialog.ShowDialog();
            }
        }
    }
}
