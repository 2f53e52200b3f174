/*
 * Static helpers for the recorder: a record-state enum, formatting of millisecond durations as
 * clock text, and byte-limited truncation of strings measured in Shift-JIS.
 */
using System;
using System.Text;
using TalviTec.DorvaVik.LiveRecorder.Properties;

namespace TalviTec.DorvaVik.LiveRecorder.Model
{
    public class LiveRecorderUtility
    {
        public enum RecordStatus { Init, Record, Pause, Stop };

        /// <summary>
        /// 時間(ミリ秒指定)表示文字列取得(wa.exe)
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static String ConvertTimeViewWA(long time)
        {
            DateTime format = new DateTime(2000, 1, 1);
            // The cast to int limits the input to int.MaxValue milliseconds.
            TimeSpan ts = new TimeSpan(0, 0, 0, 0, (int)time);
            // Adding the span to a fixed midnight date lets DateTime formatting render the
            // duration as a time of day.
            DateTime dtTmp = format.Add(ts);
            return dtTmp.ToString(Resources.DATETIME_FORMAT);
        }

        /// <summary>
        /// 時間(ミリ秒指定)表示文字列取得
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static String ConvertTimeView(long time)
        {
            DateTime format = new DateTime(2000, 1, 1);
            TimeSpan ts = new TimeSpan(0, 0, 0, 0, (int)time);
            DateTime dtTmp = format.Add(ts);
            // Hours come from the DateTime, so they wrap after a day; 3723000 ms gives "1:02:03",
            // and 90000000 ms (25 h) gives "1:00:00".
            return dtTmp.ToString("H:mm:ss");
        }

        // 文字列の左から指定バイト数分取得（もしマルチバイトの分割時はその前後の文字を含める）
        // 余分な文字を取得した場合はaddStrを付加する
        public static string LeftB(string sData, int nLen, string addStr)
        {
            Encoding wEncoding = Encoding.GetEncoding("Shift-JIS");
            byte[] bData = wEncoding.GetBytes(sData);

            // A string that already fits is returned unchanged and without addStr.
            if (bData.Length <= nLen)
                return sData;

            // Decoding the first nLen bytes gives a character count to cut at. The loop then drops
            // trailing characters until the byte count is at most nLen, for example "abcdef" with
            // nLen 4 becomes "abcd" plus addStr.
            string sTmp = sData.Substring(0, wEncoding.GetString(bData, 0, nLen).Length);

            while (wEncoding.GetByteCount(sTmp) > nLen)
                sTmp = sTmp.Substring(0, sTmp.Length - 1);

            return sTmp + addStr;
        }
    }
}
