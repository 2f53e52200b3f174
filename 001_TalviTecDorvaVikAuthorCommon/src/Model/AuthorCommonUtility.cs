using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace TalviTec.DorvaVik.AuthorCommon.Model
{
    public static class AuthorCommonUtility
    {
        /// <summary>
        /// ローカルパスから新規BitmapImageを取得する。
        /// </summary>
        /// <param name="uriStr">ローカルパス</param>
        /// <returns>BitmapImage</returns>
        [Obsolete("use GetBitmapImage(string, int)")]
        public static BitmapImage GetBitmapImage(string uriStr)
        {
            // The image is returned frozen. The caller cannot modify it, but it can be used from
            // any thread.
            BitmapImage bitmap = new BitmapImage();

            // FileStream throws FileNotFoundException or UnauthorizedAccessException for a bad
            // path. No fallback image is supplied.
            using (FileStream stream = new FileStream(uriStr, FileMode.Open, FileAccess.Read))
            {
                bitmap.BeginInit();
                // OnLoad decodes the whole image during EndInit, so the stream can be closed right
                // after. The file is then neither locked nor needed later.
                bitmap.CacheOption = BitmapCacheOption.OnLoad; // workaround for file locking
                bitmap.CreateOptions = BitmapCreateOptions.None;
                bitmap.StreamSource = stream;
                // EndInit must stay inside the using block, because with OnLoad it reads the
                // stream before the stream is closed.
                bitmap.EndInit();
            }

            // For performance reasons, Source can be set from different threads 
            // after Freezing by calling Freeze()
            if (bitmap.CanFreeze)
            {
                bitmap.Freeze();
            }
            return bitmap;
        }
        /// <summary>
        /// 符号化無しでローカルパスから新規BitmapImageを取得する。
        /// </summary>
        /// <param name="uriStr">ローカルパス</param>
        /// <returns>BitmapImage</returns>
        public static BitmapImage GetBitmapImage(string uriStr, int width)
        {
            BitmapImage bitmap = new BitmapImage();

            using (FileStream stream = new FileStream(uriStr, FileMode.Open, FileAccess.Read))
            {
                bitmap.BeginInit();
                bitmap.CacheOption = BitmapCacheOption.OnLoad; // workaround for file locking
                bitmap.CreateOptions = BitmapCreateOptions.None;
                bitmap.StreamSource = stream;
                // Only the width is fixed. The height follows the aspect ratio, so a 4000x3000
                // file with width 200 decodes to 200x150 and uses far less memory.
                bitmap.DecodePixelWidth = width;
                bitmap.EndInit();
            }

            // For performance reasons, Source can be set from different threads 
            // after Freezing by calling Freeze()
            if (bitmap.CanFreeze)
            {
                bitmap.Freeze();
            }
            return bitmap;
        }

        /// <summary>
        /// 符号化無しでローカルパスから新規BitmapImageを取得する。
        /// </summary>
        /// <param name="uriStr">ローカルパス</param>
        /// <returns>BitmapImage</returns>
        [Obsolete("use GetBitmapImageByIcon(Uri,int)")]
        public static BitmapImage GetBitmapImage(Uri uri)
        {
            // This image is not frozen, and WPF opens the URI itself, so it must be used on the
            // creating thread.
            var bitmapImage = new BitmapImage(uri);
            return bitmapImage;
        }

        /// <summary>
        /// 符号化無しでローカルパスから新規BitmapImageを取得する
        /// バックスペース、デリートボタンにデフォルトで入っているアイコンの大きさが32から16指定になったことで
        /// MetaDataの読出しが複数回呼ばれることにより起動時間が退行しているので新規処理を追加する
        /// 要素カードカラムのD＆Dで利用しているので、、
        /// </summary>
        /// <param name="uriStr">ローカルパス</param>
        /// <param name="width">表示したいアイコンの幅(ピクセル)</param>
        public static BitmapImage GetBitmapImageByIcon(Uri uri, int width)
        {
            // Width is in pixels. Decoding at a small width keeps icon loading cheap.
            BitmapImage bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            bitmapImage.UriSource = uri;
            bitmapImage.DecodePixelWidth = width;
            bitmapImage.EndInit();
            return bitmapImage;
        }
    }
}
