/*
 * Holds the capture settings for binding. The constructor loads the dialog flag, the
 * capture-encode mode, the device names and the profile from the saved application settings, and
 * starts with empty choice lists. Each setter raises PropertyChanged with its own name. Save
 * writes the values back and persists them. RecordControl creates an instance only to read the
 * saved device and profile when it builds its encoder.
 */
using System.Collections.Generic;
using TalviTec.DorvaVik.Author;
using TalviTec.DorvaVik.Author.Encode;
using TalviTec.DorvaVik.LiveRecorder.Properties;

namespace TalviTec.DorvaVik.LiveRecorder.ViewModel
{
    public class CaptureSettingsViewModel : ViewModelBase
    {
        #region Constructors

        public CaptureSettingsViewModel()
        {

            // Values are copied from Settings.Default, so edits stay local until Save is called.
            this.isOpenDialogFlg = Settings.Default.IsOpenDialogFlg;

            this.isCaptureEncodeMode = Settings.Default.IsCaptureEncodeMode;
            this.videoDevice = Settings.Default.VideoDevice;
            this.audioDevice = Settings.Default.AudioDevice;
            this.encodeProfile = Settings.Default.EncodeProfile;

            // The choice lists start empty and must be assigned through their properties to be
            // shown.
            this.videoDeviceList = new List<string>();
            this.audioDeviceList = new List<string>();
            this.encodeProfileList = new List<Profile>();
        }

        #endregion

        #region Member Variables

        private bool isOpenDialogFlg;
        private bool isCaptureEncodeMode;
        private string videoDevice;
        private string audioDevice;
        private string encodeProfile;
        private List<string> videoDeviceList;
        private List<string> audioDeviceList;
        private List<Profile> encodeProfileList;

        #endregion

        #region Properties

        public bool IsOpenDialogFlg
        {
            get
            {
                return this.isOpenDialogFlg;
            }
            set
            {
                this.isOpenDialogFlg = value;
                this.OnPropertyChanged("IsOpenDialogFlg");
            }
        }
        public bool IsCaptureEncodeMode
        {
            get
            {
                return this.isCaptureEncodeMode;
            }
            set
            {
                this.isCaptureEncodeMode = value;
                this.OnPropertyChanged("IsCaptureEncodeMode");
            }
        }

        /// <summary>
        /// Shares the same field as IsCaptureEncodeMode, inverted; only the
        /// "IsNotCaptureEncodeMode" change is raised when it is set.
        /// </summary>
        public bool IsNotCaptureEncodeMode
        {
            get
            {
                return !this.isCaptureEncodeMode;
            }
            set
            {
                this.isCaptureEncodeMode = !value;
                this.OnPropertyChanged("IsNotCaptureEncodeMode");
            }
        }

        public string VideoDevice
        {
            get
            {
                return this.videoDevice;
            }
            set
            {
                this.videoDevice = value;
                this.OnPropertyChanged("VideoDevice");
            }
        }

        public string AudioDevice
        {
            get
            {
                return this.audioDevice;
            }
            set
            {
                this.audioDevice = value;
                this.OnPropertyChanged("AudioDevice");
            }
        }

        public string EncodeProfile
        {
            get
            {
                return this.encodeProfile;
            }
            set
            {
                this.encodeProfile = value;
                this.OnPropertyChanged("EncodeProfile");
            }
        }

        #endregion

        #region Device Property

        /// <summary>
        /// Replacing the list raises a change; adding to the existing list does not.
        /// </summary>
        public List<string> VideoDeviceList
        {
            get
            {
                return this.videoDeviceList;
            }
            set
            {
                this.videoDeviceList = value;
                this.OnPropertyChanged("VideoDeviceList");
            }
        }

        public List<string> AudioDeviceList
        {
            get
            {
                return this.audioDeviceList;
            }
            set
            {
                this.audioDeviceList = value;
                this.OnPropertyChanged("AudioDeviceList");
            }
        }

        public List<Profile> EncodeProfileList
        {
            get
            {
                return this.encodeProfileList;
            }
            set
            {
                this.encodeProfileList = value;
                this.OnPropertyChanged("EncodeProfileList");
            }
        }

        #endregion

        #region Methods

        public void Save()
        {
            Settings.Default.IsOpenDialogFlg = this.isOpenDialogFlg;

            Settings.Default.IsCaptureEncodeMode = this.isCaptureEncodeMode;

            // Device and profile are stored only in capture-encode mode, so switching the mode off
            // keeps the last saved devices.
            if (this.isCaptureEncodeMode)
            {
                Settings.Default.VideoDevice = this.videoDevice;
                Settings.Default.AudioDevice = this.audioDevice;
                Settings.Default.EncodeProfile = this.encodeProfile;
            }

            // Persists all assigned values to the user settings store.
            Settings.Default.Save();
        }
        #endregion
    }
}
