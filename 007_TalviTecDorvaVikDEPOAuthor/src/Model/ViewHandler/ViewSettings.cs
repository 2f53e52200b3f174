/*
 * Exposes the application's persisted view settings as static properties over Settings.Default,
 * translating the startup mode between the ApplicationMode enum and the integer stored in the
 * settings. Reads and writes go straight to the settings object, and changes stay in memory until
 * Save is called.
 */
using System;
using TalviTec.DorvaVik.DEPOAuthor.Properties;

namespace TalviTec.DorvaVik.DEPOAuthor.Model.ViewHandler
{
    /// <summary>
    /// アプリケーションビューの設定情報の保持をするクラスのData Transfer Object。
    /// アプリケーションの設定情報を保持する初期ファイル格納場所：
    ///   C:\Documents and Settings\[ユーザー名]\Local Settings\Application Data\
    ///         TalviTec_DorvaVik_DEPOAuthor\Settings.exe_Source_Url_xx\1.0.0.0
    /// </summary>
    public static class ViewSettings
    {
        /// <summary>
        /// The integers written to the settings for each mode. On reading, 2 maps to Edit, 3 maps
        /// to Preview, and every other value, such as 0 or 1, maps to Record.
        /// </summary>
        private const int ID_RECORD = 1;
        private const int ID_EDIT = 2;
        private const int ID_PREVIEW = 3;

        /// <summary>
        /// アプリケーションビューの起動モード
        /// </summary>
        public static ApplicationMode StartupApplicationMode
        {
            get
            {
                // The int overload of Convert is chosen by the argument type; for example, a
                // stored 3 reads back as Preview.
                return Convert(Settings.Default.StartupApplicationMode);
            }
            set
            {
                Settings.Default.StartupApplicationMode = Convert(value);
            }
        }

        /// <summary>
        /// アプリケーションビューの起動モード(初期値)
        /// </summary>
        public static ApplicationMode DefaultStartupApplicationMode
        {
            // A fixed value, separate from the stored setting; nothing here writes it into
            // Settings.Default.
            get
            {
                return ApplicationMode.Record;
            }
        }

        /// <summary>
        /// タイムラインを表示する
        /// </summary>
        public static bool ShowsTimeline
        {
            get
            {
                return Settings.Default.ShowsTimeline;
            }
            set
            {
                Settings.Default.ShowsTimeline = value;
            }
        }

        /// <summary>
        /// タイムラインを表示する(初期値)
        /// </summary>
        public static bool DefaultShowsTimeline
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 音声デバイス
        /// </summary>
        public static string AudioDevice
        {
            get
            {
                return Settings.Default.AudioDevice;
            }
            set
            {
                Settings.Default.AudioDevice = value;
            }
        }

        /// <summary>
        /// 設定情報を保存する
        /// </summary>
        public static void Save()
        {
            // Persists every value set through these properties; until then, the setters change
            // only the in-memory Settings.Default.
            Settings.Default.Save();
        }

        private static ApplicationMode Convert(int modeValue)
        {
            switch (modeValue)
            {
                case ID_EDIT: return ApplicationMode.Edit;
                case ID_PREVIEW: return ApplicationMode.Preview;
                default: return ApplicationMode.Record;
            }
        }

        /// <summary>
        /// The inverse of Convert(int) for the three modes, so Edit becomes 2 and reads back as
        /// Edit.
        /// </summary>
        private static int Convert(ApplicationMode modeValue)
        {
            switch (modeValue)
            {
                case ApplicationMode.Edit: return ID_EDIT;
                case ApplicationMode.Preview: return ID_PREVIEW;
                default: return ID_RECORD;
            }
        }
    }
}
