/*
 * OEM variant of the about dialog with the same behavior: on construction it pauses the video
 * player and labels itself with "Version " plus the ProductVersion app setting.
 */
using System.Configuration;
using System.Windows;
using TalviTec.DorvaVik.Author.UiHelper;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// VersionDisplayOemDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class VersionDisplayOemDialog
    {

        public VersionDisplayOemDialog(IPlayControl playControl)
        {
            InitializeComponent();
            playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);
            // Reads the same configuration key as the non-OEM dialog, so both dialogs show the
            // same number.
            lbl_Version.Content = "Version " + ConfigurationManager.AppSettings["ProductVersion"];
        }

        private void btn_Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
