/*
 * Edits the application options and writes them to DepoSettings and ViewSettings only when OK is
 * pressed. The options are the sound search language, MP4 conversion and bitrate profile, audio
 * device, startup mode, timeline visibility and working folder. The constructor builds its
 * dependencies, reads the audio device list once and pauses playback. The Loaded handler then
 * fills the device combo, loads the saved values into the controls and registers the controls with
 * a CheckEditControl. That object's WatchControlChanged event drives UpdateOkButton, which enables
 * OK only when a change is reported and the working folder passes a write test. The reset button
 * puts default values into the controls without saving them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TalviTec.DorvaVik.Author.Encode;
using TalviTec.DorvaVik.Author.SettingsManager;
using TalviTec.DorvaVik.Author.DafConvert;
using TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler;
using TalviTec.DorvaVik.DEPOAuthor.Properties;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.AuthorCommon.ViewModel;
using log4net;
using System.Reflection;
using DepoDshow;
using Microsoft.WindowsAPICodePack.Dialogs;
using Path = System.IO.Path;
using TalviTec.DorvaVik.Author;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    public partial class OptionSettingDialog : IDisposable
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Used both to load the DEPO options into the controls and to save them; created in the
        /// constructor.
        /// </summary>
        private IDepoSettings _depoSettings;
        /// <summary>
        /// Device names read once in Initialize; used to fill the combo and to match the saved
        /// device name against.
        /// </summary>
        private string[] _audioDeviceList;
        private IAudioSettingWizard _audioSettingWizard;

        #region コンストラクタ/デストラクタ

        /// <summary>
        /// Runs Dispose(false), which skips unsubscribing and disposing the CheckEditControl but
        /// still clears the wizard reference.
        /// </summary>
        ~OptionSettingDialog()
        {
            Logger.Debug("~OptionSettingDialog()");
            Dispose(false);
        }

        #region IDisposable メンバ

        /// <summary>
        /// リソースの破棄
        /// </summary>
        public void Dispose()
        {
            Logger.Debug("OptionSettingDialog().Dispose");
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region リソースの破棄

        /// <summary>
        /// リソースの破棄
        /// </summary>
        /// <param name="disposing">true:Dispose処理</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._depoSettings != null)
                {
                    this._depoSettings = null;
                }

                // Unsubscribing before disposal stops UpdateOkButton from being reached through
                // this control afterwards.
                if (this._checkEditControl != null)
                {
                    this._checkEditControl.WatchControlChanged -= _checkEditControl_WatchControlChanged;
                    _checkEditControl.Dispose();
                }
            }
            
            // Cleared on both the Dispose path and the finalizer path.
            if (this._audioSettingWizard != null)
            {
                this._audioSettingWizard = null;
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="playControl">IPlayControl</param>
        public OptionSettingDialog(IPlayControl playControl)
        {
            // 依存性オブジェクト生成
            var depoSettings = new DepoSettings();
            // Concrete implementations are created here and handed to Initialize, which works only
            // with their interfaces.
            var deviceViewer = new CaptureDeviceViewer();
            var audioSettingWizard = new AudioSettingWizardClass();

            Initialize(depoSettings, deviceViewer, audioSettingWizard);

            // Playback is paused once the window's controls exist.
            playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);

            // Must run after Initialize, because it appends to control content that
            // InitializeComponent creates.
            SetAccessKey();
        }

        private void SetAccessKey()
        {
            // Each label keeps its existing content and gets its hotkey text from resources
            // appended; rbEnglish and rbEditMode both use LABEL_HOTKEY_E.
            rbJapanese.Content = rbJapanese.Content + Properties.Resources.LABEL_HOTKEY_N;
            rbEnglish.Content = rbEnglish.Content + Properties.Resources.LABEL_HOTKEY_E;
            rbBoth.Content = rbBoth.Content + Properties.Resources.LABEL_HOTKEY_B;

            ckbMP4Conversion.Content = ckbMP4Conversion.Content + Properties.Resources.LABEL_HOTKEY_M;

            rbRecordMode.Content = rbRecordMode.Content + Properties.Resources.LABEL_HOTKEY_G;
            rbEditMode.Content = rbEditMode.Content + Properties.Resources.LABEL_HOTKEY_E;
            rbPreviewMode.Content = rbPreviewMode.Content + Properties.Resources.LABEL_HOTKEY_P;

            ckbShowTimeLine.Content = ckbShowTimeLine.Content + Properties.Resources.LABEL_HOTKEY_S;
        }

        /// <summary>
        /// オプションダイアログの各種設定初期化処理
        /// </summary>
        /// <param name="depoSettings">アプリ設定</param>
        /// <param name="deviceViewer">デバイス情報取得</param>
        /// <param name="audioSettingWizard">AudioSettingWizardDialog</param>
        private void Initialize(IDepoSettings depoSettings, ICaptureDeviceViewer deviceViewer,
                                IAudioSettingWizard audioSettingWizard)
        {
            //ウィンドウ初期化処理
            InitializeComponent();

            //アプリ設定
            this._depoSettings = depoSettings;

            //デバイス情報取得
            _audioDeviceList = deviceViewer.GetAudioDeviceList();
            // The viewer is disposed right after the list is read, so the device list is not
            // refreshed while the dialog is open.
            deviceViewer.Dispose();

            // オーディオ設定ウィザード生成
            this._audioSettingWizard = audioSettingWizard;

            // Subscribed here, before Loaded runs, so the handler is already attached when
            // SetControlsForDirty registers the controls.
            this._checkEditControl = new CheckEditControl();
            this._checkEditControl.WatchControlChanged += _checkEditControl_WatchControlChanged;
        }

        private CheckEditControl _checkEditControl;

        /// <summary>
        /// Order matters here. The combo is filled before the saved values are applied, so
        /// SetAudioDeviceValue can match an existing item. Controls are registered for change
        /// tracking only after they hold the saved values.
        /// </summary>
        private void optionSetting_Loaded(object sender, RoutedEventArgs e)
        {
            //エラー表示用アイコンの非表示化
            this.imgErrorWorknigDir.Visibility = Visibility.Hidden;

            this.InitializeFields();
            this.SetInputFields();
            this.SetControlsForDirty();
        }

        /// <summary>
        /// The only place UpdateOkButton is called from.
        /// </summary>
        private void _checkEditControl_WatchControlChanged(object sender, EventArgs e)
        {
            UpdateOkButton();
        }

        #region イベントハンドラ

        /// <summary>
        /// 作業フォルダ参照処理
        /// </summary>
        /// <param name="sender">work</param>
        private void btnWorknigDir_Click(object sender, RoutedEventArgs e)
        {
            // Folder picker. Only an Ok result writes the path, which raises
            // txtWorkingDir_TextChanged and runs the write test again.
            var dialog = new CommonOpenFileDialog();
            dialog.EnsureReadOnly = true;
            dialog.IsFolderPicker = true;
            dialog.AllowNonFileSystemItems = false;

            if(dialog.ShowDialog(this) == CommonFileDialogResult.Ok)
            {
                this.txtWorkingDir.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// Tests the folder by creating a randomly named file in it, closing that file and deleting
        /// it. Any exception, such as a missing folder, denied access or a null or malformed path,
        /// gives false. It touches the disk on every call, and that includes every working-folder
        /// text change and every OK-button update.
        /// </summary>
        bool IsWritableFolder(string folder)
        {
            try
            {
                string tempfile = Path.Combine(folder, Path.GetRandomFileName());
                using (System.IO.File.Create(tempfile))
                { }
                System.IO.File.Delete(tempfile);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void btnAudioDevice_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing while no device is selected (SelectedIndex -1). Any exception from the
            // wizard is shown as a generic audio-setting error message.
            if (this.cmbAudioDevice.SelectedIndex >= 0)
            {
                try
                {
                    //オーディオ設定ウィンドウの表示
                    this._audioSettingWizard.Show(this.cmbAudioDevice.SelectedItem.ToString());
                }
                catch (Exception)
                {
                    MessageBox.Show(Properties.Resources.EX_OPTION_DIALOG_AUDIO_SETTING, Properties.Resources.TITLE_MSG, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Each control is paired with the group box that holds it; the three language buttons
        /// share one box, and so do the three startup-mode buttons.
        /// </summary>
        private void SetControlsForDirty()
        {
            //サウンド検索言語
            this._checkEditControl.SetControl(this.rbJapanese, this.gbSoundSearch);
            this._checkEditControl.SetControl(this.rbEnglish, this.gbSoundSearch);
            this._checkEditControl.SetControl(this.rbBoth, this.gbSoundSearch);

            //ソース変換linearPCM⇒MPEG存否チェック
            this._checkEditControl.SetControl(this.ckbMP4Conversion, this.gbSourceConversion);

            //mp4ビットレート
            this._checkEditControl.SetControl(this.cmbBitrateSelect, this.gbBitrate);

            //オーディオデバイス選択
            this._checkEditControl.SetControl(this.cmbAudioDevice, this.gbAudioDevice);

            //起動モード
            this._checkEditControl.SetControl(this.rbRecordMode, this.gbStartMode);
            this._checkEditControl.SetControl(this.rbEditMode, this.gbStartMode);
            this._checkEditControl.SetControl(this.rbPreviewMode, this.gbStartMode);

            //ウィンドウ設定：タイムライン
            this._checkEditControl.SetControl(this.ckbShowTimeLine, this.gbWindow);

            //作業フォルダのパス
            this._checkEditControl.SetControl(this.txtWorkingDir, this.gbWorkingDir);
        }

        /// <summary>
        /// 作業フォルダ書き込み可否チェック
        /// </summary>
        /// <returns>true:適合、false:不適合</returns>
        private bool CheckWorkDir()
        {
            //作業フォルダ存在チェック
            return IsWritableFolder(txtWorkingDir.Text);
            
        }

        /// <summary>
        /// 作業フォルダ変更時エラーアイコンの表示/非表示
        /// </summary>
        /// <param name="sender">work</param>
        private void txtWorkingDir_TextChanged(object sender, TextChangedEventArgs e)
        {
            //作業フォルダ存在チェック
            if (CheckWorkDir())
            {
                //フォルダがある場合
                this.imgErrorWorknigDir.Visibility = Visibility.Hidden;
            }
            else
            {
                //作業フォルダがない場合
                this.imgErrorWorknigDir.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// OK is enabled only when both checks pass. For example, a writable folder with IsChanged
        /// false, or an unwritable folder with changes, leaves OK disabled.
        /// </summary>
        private void UpdateOkButton()
        {
            if (CheckWorkDir() && _checkEditControl.IsChanged)
            {
                this.btnOK.IsEnabled = true;
            }
            else
            {
                this.btnOK.IsEnabled = false;
            }
        }

        /// <summary>
        /// OKボタン押下処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RoutedEventtArgs</param>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Settings are saved before the window closes; if saving throws, Close is not reached.
            this.SetAppSettings();
            this.Close();
        }

        /// <summary>
        /// キャンセルボタン押下処理
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes without saving, so any edits in the controls are dropped.
            this.Close();
        }

        /// <summary>
        /// 初期化ボタン押下処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RoutedEventtArgs</param>
        private void btnDefaultRevert_Click(object sender, RoutedEventArgs e)
        {
            // Puts default values into the controls only; they are persisted just if OK is pressed
            // afterwards.
            this.SetInputFieldsDefault();
        }

        #endregion

        /// <summary>
        /// 各種設定の登録
        /// </summary>
        private void SetAppSettings()
        {
            // ViewSettings is saved before DepoSettings, and each is saved by its own Save call.
            this.SetViewAppSettings();
            this.SetDepoAppSettings();
        }

        /// <summary>
        /// 各種設定の登録（DEPO）
        /// </summary>
        private void SetDepoAppSettings()
        {
            this._depoSettings.WorkFolder = txtWorkingDir.Text;
            // The combo index maps to a profile by adding 1: index 0 becomes profile 1 and index 4
            // becomes profile 5.
            this._depoSettings.ProfileNo = (ProfileSelect)(
                                                    cmbBitrateSelect.SelectedIndex + 1);

            this._depoSettings.MP4Conversion = (bool)ckbMP4Conversion.IsChecked;

            this._depoSettings.VoiceIndexType = GetVoiceFieldValue();

            this._depoSettings.Save();
        }

        /// <summary>
        /// 各種設定の登録（View）
        /// </summary>
        private void SetViewAppSettings()
        {
            ViewSettings.StartupApplicationMode = GetModeFieldValue();
            ViewSettings.ShowsTimeline = (bool)ckbShowTimeLine.IsChecked;
            // Stores the combo's displayed text rather than an index, and SetAudioDeviceValue
            // restores it by name the same way.
            ViewSettings.AudioDevice = cmbAudioDevice.Text;

            ViewSettings.Save();
        }

        /// <summary>
        /// コントロールの初期化処理
        /// </summary>
        private void InitializeFields()
        {
            this.SetAudioDeviceField();
        }

        /// <summary>
        /// 入力フィールドの初期化（DepoSettings保存情報）
        /// </summary>
        private void SetInputFields()
        {
            this.SetViewSettingsFields();
            this.SetDepoSettingsFields();
        }

        /// <summary>
        /// 入力フィールドの初期化（初期情報に戻す）
        /// </summary>
        private void SetInputFieldsDefault()
        {
            this.SetViewSettingsFieldsDefault();
            this.SetDepoSettingsFieldsDefault();
        }

        /// <summary>
        /// 入力フィールドの初期化（DepoSettings保存情報）
        /// </summary>
        private void SetDepoSettingsFields()
        {
            // 作業フォルダ
            this.txtWorkingDir.Text = _depoSettings.WorkFolder;

            // mp4ビットレート
            var mp4BitrateIndex = 1; // 1～5=M1～M5

            // A saved profile N selects index N-1, so profile 3 selects index 2; a profile of 0 or
            // less leaves the index at 1.
            if (this._depoSettings.ProfileNo > 0)
            {
                mp4BitrateIndex = (int)(this._depoSettings.ProfileNo - 1);
            }
            this.cmbBitrateSelect.SelectedIndex = mp4BitrateIndex;

            // MP4変換
            this.ckbMP4Conversion.IsChecked = _depoSettings.MP4Conversion;

            //サウンド検索言語
            this.SetVoiceField(this._depoSettings.VoiceIndexType);
        }

        /// <summary>
        /// 入力フィールド初期値へ変更（DepoSettings初期情報）
        /// </summary>
        private void SetDepoSettingsFieldsDefault()
        {
            // 作業フォルダ
            this.txtWorkingDir.Text = _depoSettings.DefaultWorkFolder;

            // mp4ビットレート
            this.cmbBitrateSelect.SelectedIndex = 
                (int)_depoSettings.DefaultProfile - 1;

            // MP4変換
            this.ckbMP4Conversion.IsChecked = _depoSettings.DefaultMP4Conversion;

            //サウンド検索言語
            this.SetVoiceField(_depoSettings.DefaultVoiceIndexType);
        }

        /// <summary>
        /// 入力フィールドの初期化（ViewSettings保存情報）
        /// </summary>
        private void SetViewSettingsFields()
        {
            //起動モード
            SetModeField(ViewSettings.StartupApplicationMode);

            //タイムライン表示/非表示
            this.ckbShowTimeLine.IsChecked = ViewSettings.ShowsTimeline;

            // オーディオデバイス
            SetAudioDeviceValue(ViewSettings.AudioDevice);
        }

        /// <summary>
        /// 入力フィールド初期値へ変更（ViewSettings初期情報）
        /// </summary>
        private void SetViewSettingsFieldsDefault()
        {
            //起動モード
            SetModeField(ViewSettings.DefaultStartupApplicationMode);

            //タイムライン表示/非表示
            this.ckbShowTimeLine.IsChecked = ViewSettings.DefaultShowsTimeline;

            // オーディオデバイス
            this.cmbAudioDevice.SelectedIndex = -1;
        }

        #region サウンド検索言語設定

        /// <summary>
        /// サウンド検索言語初期化処理
        /// </summary>
        /// <param name="voiceIndexType">Voiceインデックスタイプ</param>
        private void SetVoiceField(VoiceIndexType voiceIndexType)
        {
            // Any value other than Japanese or English, Both included, checks rbBoth.
            switch (voiceIndexType)
            {
                case VoiceIndexType.Japanese:
                    //ラジオボタン:日本語選択
                    this.rbJapanese.IsChecked = true;
                    break;
                case VoiceIndexType.English:
                    //ラジオボタン:英語選択
                    this.rbEnglish.IsChecked = true;
                    break;
                default:
                    //ラジオボタン:日本語,英語選択
                    this.rbBoth.IsChecked = true;
                    break;
            }
        }

        /// <summary>
        /// サウンド検索言語設定
        /// </summary>
        /// <returns>Voiceインデックスタイプ</returns>
        private VoiceIndexType GetVoiceFieldValue()
        {
            // Checked in the order Japanese, then English; when neither is checked the result is
            // Both, which mirrors the default branch in SetVoiceField.
            if (rbJapanese.IsChecked == true)
            {
                return VoiceIndexType.Japanese;
            }
            if (rbEnglish.IsChecked == true)
            {
                return VoiceIndexType.English;
            }
            return VoiceIndexType.Both;
        }

        #endregion

        #region 起動モード設定

        /// <summary>
        /// 起動モード初期化処理
        /// </summary>
        private void SetModeField(ApplicationMode mode)
        {
            // A mode outside these three cases leaves all the mode buttons as they were.
            switch (mode)
            {
                case ApplicationMode.Record:
                    this.rbRecordMode.IsChecked = true;
                    break;

                case ApplicationMode.Edit:
                    this.rbEditMode.IsChecked = true;
                    break;

                case ApplicationMode.Preview:
                    this.rbPreviewMode.IsChecked = true;
                    break;
            }
        }

        /// <summary>
        /// 起動モード設定処理
        /// </summary>
        /// <returns>GetModeFieldValue</returns>
        private ApplicationMode GetModeFieldValue()
        {
            // Falls back to Preview whenever neither Record nor Edit is checked.
            if (rbRecordMode.IsChecked == true)
            {
                return ApplicationMode.Record;
            }
            if (rbEditMode.IsChecked == true)
            {
                return ApplicationMode.Edit;
            }
            return ApplicationMode.Preview;
        }

        #endregion

        #region オーディオデバイス設定

        /// <summary>
        /// オーディオデバイス初期化処理
        /// </summary>
        private void SetAudioDeviceField()
        {
            //オーディオデバイスコンボ選択肢設定
            if (_audioDeviceList.Length > 0)
            {
                // Devices are added in list order; an empty list leaves the combo with no items.
                for (int i = 0; i < _audioDeviceList.Length; i++)
                {
                    this.cmbAudioDevice.Items.Add(_audioDeviceList[i]);
                }
            }
        }

        /// <summary>
        /// オーディオデバイス設定処理
        /// </summary>
        /// <param name="audioDevice">オーディオデバイス</param>
        private void SetAudioDeviceValue(string audioDevice)
        {
            //オーディオデバイスコンボ選択肢設定
            if (_audioDeviceList.Length > 0)
            {
                // string.CompareTo makes a culture-sensitive comparison. A saved name that is not
                // in the list, or is null, leaves the combo text unchanged.
                foreach (string deviceInfo in _audioDeviceList)
                {
                    if (deviceInfo.CompareTo(audioDevice) == 0)
                    {
                        cmbAudioDevice.Text = audioDevice;
                    }
                }
            }
        }
        #endregion
    }
}
