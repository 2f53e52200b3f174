/*
 * Exposes the system warning icon as a WPF BitmapSource.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace TalviTec.DorvaVik.AuthorCommon.Model
{
    public static class GetIcons
    {
        /// <summary>
        /// エラーアイコン
        /// </summary>
        /// <value>The error icon.</value>
        public static BitmapSource ErrorIcon
        {
            get
            {
                // A new BitmapSource is created on every get. Int32Rect.Empty means no cropping is
                // applied, so the whole icon is converted.
                return Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Warning.Handle, Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());
            }
        }
    }
}
