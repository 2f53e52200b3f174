/*
 * Splash screen window derived from DialogBase; its code-behind only loads the layout defined in
 * XAML.
 */
using System.Windows;

namespace TalviTec.DorvaVik.AuthorCommon.View
{
    /// <summary>
    /// SplashのDialogクラス
    /// </summary>
    public partial class SplashScreenDialog : DialogBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SplashScreenDialog()
        {
            InitializeComponent();
        }
    }
}
