/*
 * An Image that rebuilds its picture from the relative URI in Tag whenever IsEnabled changes. When
 * disabled, it shows a grayscale copy and uses the original as an opacity mask, so transparent
 * areas stay transparent.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Controls;

namespace TalviTec.DorvaVik.AuthorCommon.Model
{
    public class EnabledBindImage : Image
    {
        #region IsEnabledプロパティの永続定義

        static EnabledBindImage()
        {
            // Overriding the metadata with a default of true sends every IsEnabled change on this
            // type to OnIsEnabledChanged.
            IsEnabledProperty.OverrideMetadata(typeof(EnabledBindImage), new FrameworkPropertyMetadata(true, OnIsEnabledChanged));
        }

        private static void OnIsEnabledChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            EnabledBindImage control = obj as EnabledBindImage;
            var iconValue = Convert.ToBoolean(args.NewValue);

            // Without a Tag there is no URI to rebuild from, so Source is left unchanged.
            if (control.Tag == null)  return;

            var rightSource = new BitmapImage(new Uri(control.Tag.ToString(), UriKind.Relative));
            control.Source = rightSource;

            if (iconValue == false)
            {
                // Gray32Float has no alpha channel, so the opacity mask on the next line restores
                // the original transparency.
                control.Source = new FormatConvertedBitmap((BitmapSource)control.Source, PixelFormats.Gray32Float, null, 0);
                control.OpacityMask = new ImageBrush(rightSource);
            }
        }

        #endregion
    }
}
