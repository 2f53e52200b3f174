using System.Windows;

namespace TalviTec.DorvaVik.AuthorCommon
{
    /// <summary>
    /// ダイアログの基底クラス
    /// </summary>
    public class DialogBase : Window
    {
    }
}
