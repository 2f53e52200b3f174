/*
 * Shows the product version read from the ProductVersion app setting and closes on the button.
 */
using System;
using System.Windows;
using System.Configuration;

namespace TalviTec.DorvaVik.LiveRecorder.View
{
    /// <summary>
    /// VersionInformation.xaml の相互作用ロジック
    /// </summary>
    public partial class VersionInformation : Window
    {
        public VersionInformation()
        {
            InitializeComponent();
            // A missing key yields null, which concatenates as empty and leaves just "Version ".
            lbl_Version.Content = "Version " + ConfigurationManager.AppSettings["ProductVersion"];
        }

        private void btn_Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
