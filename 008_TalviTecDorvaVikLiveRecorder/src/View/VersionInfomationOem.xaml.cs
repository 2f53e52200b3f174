/*
 * Version dialog that shows "Version " followed by the ProductVersion app setting, which leaves
 * just that prefix when the setting is missing, and closes from its button.
 */
using System.Windows;

namespace TalviTec.DorvaVik.LiveRecorder.View
{
    /// <summary>
    /// VersionInfomation.xaml の相互作用ロジック
    /// </summary>
    public partial class VersionInfomationOem : Window
    {
        public VersionInfomationOem()
        {
            InitializeComponent();

            this.lbl_Version.Content = "Version " + System.Configuration.ConfigurationManager.AppSettings["ProductVersion"];
        }

        void btn_Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
