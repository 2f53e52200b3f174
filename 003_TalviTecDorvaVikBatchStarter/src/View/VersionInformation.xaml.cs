using System.Configuration;
using System.Windows;

namespace TalviTec.DorvaVik.BatchStarter.View
{
    /// <summary>
    /// VersionInformation.xaml の相互作用ロジック
    /// </summary>
    public partial class VersionInformation : Window
    {
        /// <summary>
        /// バージョン情報画面
        /// </summary>
        public VersionInformation()
        {
            InitializeComponent();

            // Runs after InitializeComponent creates lbl_Version. If the ProductVersion key is
            // absent, AppSettings returns null and the label reads just "Version ".
            lbl_Version.Content = "Version " + ConfigurationManager.AppSettings["ProductVersion"];
        }

        /// <summary>
        /// 閉じるボタン押下イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
