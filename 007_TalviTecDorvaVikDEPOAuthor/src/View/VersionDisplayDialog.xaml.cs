/*
 * About dialog: opening it pauses the video player, then shows "Version " followed by the
 * ProductVersion app setting. The close button just closes it.
 */
using System.Configuration;
using System.Windows;
using TalviTec.DorvaVik.Author.UiHelper;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    /// <summary>
    /// VersionDisplayDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class VersionDisplayDialog
    {

        public VersionDisplayDialog(IPlayControl playControl)
        {
            InitializeComponent();
            playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);
            // A missing key yields null, which concatenates as empty, so only "Version " is shown.
            lbl_Version.Content = "Version " + ConfigurationManager.AppSettings["ProductVersion"];
        }

        private void btn_Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
