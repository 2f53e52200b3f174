/*
 * Options window that edits the work folder and the voice-guidance text pattern held by an
 * IDepoSettings object. The settings constructor copies the current values into the text box and
 * radio buttons, disables OK, and subscribes to a CheckEditControl whose change event re-runs
 * validation. The controls to watch are registered with it in Window_Loaded. Validation proves the
 * work folder writable by creating and deleting a randomly named file in it, and that check both
 * toggles an error icon as the text changes and gates OK. OK writes both values back, saves them
 * and closes with a true result, while Cancel just closes.
 */
using System;
using System.Windows;
using TalviTec.DorvaVik.Author;
using TalviTec.DorvaVik.Author.SettingsManager;
using TalviTec.DorvaVik.Author.DafConvert;
using TalviTec.DorvaVik.AuthorCommon.ViewModel;
using TalviTec.DorvaVik.LiveRecorder.Properties;
using Microsoft.WindowsAPICodePack.Dialogs;
using System.Windows.Controls;
using System.IO;

namespace TalviTec.DorvaVik.LiveRecorder.View
{
    /// <summary>
    /// ワークフォルダと音声案内テキストの作成パターンを設定するwindowです。
    /// </summary>
    public partial class OptionSetting : Window
    {

        /// <summary>
        /// Raises WatchControlChanged for the controls registered with it, which drives the OK
        /// button's enabled state.
        /// </summary>
        readonly CheckEditControl _checkEditControl;
        /// <summary>
        /// Read for the initial values and by the reset button for defaults; written and saved only
        /// by OK.
        /// </summary>
        readonly IDepoSettings _depoSettings;

        /// <summary>
        /// DEPO 設定を保存するクラスです。
        /// </summary>
        public OptionSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// DEPO 設定を保存するクラスです。
        /// </summary>
        /// <param name="depoSettings">DEPO 設定クラス</param>
        public OptionSetting(IDepoSettings depoSettings)
        {
            InitializeComponent();
            _depoSettings = depoSettings;
            // Runs before the watcher is created and subscribed, so filling the fields cannot
            // enable OK.
            SetDepoSettingsFields(depoSettings);

            //monitor watch point
            btnOK.IsEnabled = false;
            _checkEditControl = new CheckEditControl();
            // OK stays disabled until a change event from a watched control finds the work folder
            // writable.
            _checkEditControl.WatchControlChanged += _checkEditControl_WatchControlChanged;
            SetAccessKey();
        }

        /// <summary>
        /// GroupBoxにアクセスキー文字を追加
        /// </summary>
        private void SetAccessKey()
        {
            radioJP.Content = radioJP.Content.ToString() + Properties.Resources.LABEL_HOTKEY_N;
            radioENG.Content = radioENG.Content.ToString() + Properties.Resources.LABEL_HOTKEY_E;
            radioJPAndENG.Content = radioJPAndENG.Content.ToString() + Properties.Resources.LABEL_HOTKEY_B;            
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The three radio buttons share groupVoiceSelect; because only the folder check gates
            // OK, a voice-only change enables OK only when the folder is writable.
            _checkEditControl.SetControl(txtWorkDir, groupWorkDir);
            _checkEditControl.SetControl(radioJP, groupVoiceSelect);
            _checkEditControl.SetControl(radioENG, groupVoiceSelect);
            _checkEditControl.SetControl(radioJPAndENG, groupVoiceSelect);
        }

        private void _checkEditControl_WatchControlChanged(object sender, EventArgs e)
        {
            if (CheckAll())
            {
                btnOK.IsEnabled = true;
            }
            else
            {
                btnOK.IsEnabled = false;
            }
        }



        // ########## 「標準値に戻す」ボタンが押された時の処理 ########
        private void btnDefault_Click(object sender, RoutedEventArgs e)
        {
            //---------------------------------
            //---ワークフォルダの設定
            //---------------------------------
            txtWorkDir.Text = _depoSettings.DefaultWorkFolder;

            //---------------------------------
            //---音声案内テキストの設定
            //---------------------------------
            SetVoiceField(_depoSettings.DefaultVoiceIndexType);

        }

        // ########## ワークフォルダーが変更された時の処理
        private void txtWorkDir_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Runs on every text change, so each edit attempts a file create and delete in the
            // typed folder; the icon is shown when that attempt fails.
            if (CheckWorkDir())
            {
                imgErrorWorkDir.Visibility = Visibility.Hidden;
            }
            else
            {
                imgErrorWorkDir.Visibility = Visibility.Visible;

            }
        }

        private void btnReference_Click(object sender, RoutedEventArgs e)
        {
            CommonOpenFileDialog dlg = new CommonOpenFileDialog();
            dlg.EnsureReadOnly = true;
            // Together with AllowNonFileSystemItems set to false, this limits the picker to real
            // file-system folders; the chosen path goes into the text box and triggers the same
            // validation as typing.
            dlg.IsFolderPicker = true;
            dlg.AllowNonFileSystemItems = false;
            dlg.Title = Properties.Resources.LABEL_OPTION_DIALOG_REF_DOLDER;
            // Starts at the Computer view rather than at the currently configured work folder.
            dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyComputer);


            if (dlg.ShowDialog(this) == CommonFileDialogResult.Ok)
            {
                txtWorkDir.Text = dlg.FileName;
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Both values are assigned before the single Save call, so one save persists the two
            // settings together.
            _depoSettings.WorkFolder = txtWorkDir.Text;
            _depoSettings.VoiceIndexType = GetVoiceFieldValue();
            _depoSettings.Save();

            DialogResult = true;
            return;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes without setting DialogResult, so ShowDialog returns false and this window
            // leaves the settings object unchanged.
            Close();

        }

        /// <summary>
        /// DEPO 設定情報から画面上の項目へ値をセットします。
        /// </summary>
        /// <param name="depoSettings">DEPO 設定情報</param>
        private void SetDepoSettingsFields(IDepoSettings depoSettings)
        {
            //---------------------------------
            //ワークフォルダの設定
            //---------------------------------
            txtWorkDir.Text = depoSettings.WorkFolder;

            //---------------------------------
            //音声案内テキストの設定
            //---------------------------------
            SetVoiceField(depoSettings.VoiceIndexType);
        }

        /// <summary>
        /// 作成パターン欄の値をセットします。
        /// </summary>
        /// <param name="voiceIndexType">言語タイプ</param>
        private void SetVoiceField(VoiceIndexType voiceIndexType)
        {
            // Any value other than Japanese or English, including Both, selects the combined
            // button.
            switch (voiceIndexType)
            {
                case VoiceIndexType.Japanese:
                    radioJP.IsChecked = true;
                    break;
                case VoiceIndexType.English:
                    radioENG.IsChecked = true;
                    break;
                default:
                    radioJPAndENG.IsChecked = true;
                    break;
            }
        }

        /// <summary>
        /// 作成パターン欄の値を返します。
        /// </summary>
        /// <returns>作成パターン欄の値</returns>
        private VoiceIndexType GetVoiceFieldValue()
        {
            // Mirrors SetVoiceField: when neither single-language button is checked, Both is
            // returned.
            if (radioJP.IsChecked == true)
                return VoiceIndexType.Japanese;
            if (radioENG.IsChecked == true)
                return VoiceIndexType.English;

            return VoiceIndexType.Both;
        }

        private bool CheckWorkDir()
        {
            string folder = txtWorkDir.Text;

            return IsWritableFolder(folder);
        }

        private bool IsWritableFolder(string folder)
        {
            try
            {
                // A random file name avoids overwriting an existing file; the probe file is
                // deleted right after it is created.
                string fileName = Path.Combine(folder, Path.GetRandomFileName());
                using (FileStream fileStream = File.Create(fileName))
                    fileStream.Close();

                File.Delete(fileName);
                return true;
            }
            catch (Exception)
            {
                // Any exception, such as an invalid path, a missing folder, denied access or a
                // failed delete, counts as not writable.
                return false;
            }
        }

        private bool CheckAll()
        {
            // The work-folder check is the only condition that enables OK.
            return CheckWorkDir();
        }
    }
}
