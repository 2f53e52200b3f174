using System.Windows;
using TalviTec.DorvaVik.LiveRecorder.ViewModel;

namespace TalviTec.DorvaVik.LiveRecorder.View
{
    /// <summary>
    /// PauseInfoDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class PauseInfoDialog
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PauseInfoDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// [OK]ボタン 押下イベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">引数</param>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            //Windowを閉じる処理
            setOpenDialogSettings();
            this.Close();
        }

        /// <summary>
        /// 次回以降 本ダイアログの表示を行うかどうかの設定を変更
        /// </summary>
        private void setOpenDialogSettings()
        {
            // Settings are created and saved only when the box is checked. Leaving it unchecked
            // keeps the stored value as it is.
            if (chkNotDisp.IsChecked == true)
            {
                //インスタンス化
                var captureSetting = new CaptureSettingsViewModel();

                //表示するフラグをTrueに
                captureSetting.IsOpenDialogFlg = true;
                //設定を保存
                captureSetting.Save();
            }

        }

    }
}
