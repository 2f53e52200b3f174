using System.Configuration;
using System.Windows;

namespace TalviTec.DorvaVik.BatchStarter.View
{
    /// <summary>
    /// VersionInfomationOem.xaml の相互作用ロジック
    /// </summary>
    public partial class VersionInfomationOem : Window
    {
        /// <summary>
        /// バージョン情報画面
        /// </summary>
        public VersionInfomationOem()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which assigns lbl_Version. A missing ProductVersion
            // setting yields null, so the label then shows only "Version ".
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
