/*
 * Pauses playback, asks whether to output movie or sound, and gives the choice to the caller
 * through OutputType when OK is pressed.
 */
using System.Windows;
using TalviTec.DorvaVik.Author.UiHelper;
using TalviTec.DorvaVik.DEPOAuthor.Properties;

namespace TalviTec.DorvaVik.DEPOAuthor.View
{
    public partial class OutputTypeSelectDialog
    {
        public int OutputType;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public OutputTypeSelectDialog(IPlayControl playControl)
        {
            InitializeComponent();

            playControl.SetVideoPlayerStatus(VideoPlayerStatus.Pause);

            SetAccessKey();
        }

        private void SetAccessKey()
        {
            rd_movie.Content = rd_movie.Content + Properties.Resources.LABEL_HOTKEY_G;
            rd_sound.Content = rd_sound.Content + Properties.Resources.LABEL_HOTKEY_S;
        }

        private void btn_OK_Click(object sender, RoutedEventArgs e)
        {
            // OutputType is 0 when rd_movie is checked and 1 otherwise. Setting DialogResult ends
            // a ShowDialog call with true. Cancel closes without setting it, so the caller gets
            // false.
            OutputType = (rd_movie.IsChecked == true) ? 0 : 1;
            DialogResult = true;
        }

        private void btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
