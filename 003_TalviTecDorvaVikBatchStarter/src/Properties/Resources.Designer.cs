namespace TalviTec.DorvaVik.BatchStarter.Properties {
    using System;
    
    
    /// <summary>
    ///   厳密に型指定されたリソース クラスです。文字列を検索したりするなどのために使用します。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TalviTec.DorvaVik.BatchStarter.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースに対し、
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string BUTTON_BATCH_INTERMIT {
            get {
                return ResourceManager.GetString("BUTTON_BATCH_INTERMIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string BUTTON_BATCH_START {
            get {
                return ResourceManager.GetString("BUTTON_BATCH_START", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string BUTTON_OK {
            get {
                return ResourceManager.GetString("BUTTON_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string BUTTON_REFER {
            get {
                return ResourceManager.GetString("BUTTON_REFER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string DIALOG_CSV_FILE_SELECT {
            get {
                return ResourceManager.GetString("DIALOG_CSV_FILE_SELECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string DIALOG_TITLE {
            get {
                return ResourceManager.GetString("DIALOG_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string EX_MSG_DUPLEX {
            get {
                return ResourceManager.GetString("EX_MSG_DUPLEX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string EX_MSG_EXCLUDE_DA {
            get {
                return ResourceManager.GetString("EX_MSG_EXCLUDE_DA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string EX_MSG_EXCLUDE_LR {
            get {
                return ResourceManager.GetString("EX_MSG_EXCLUDE_LR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string EX_MSG_LICENCE_EXPIRED {
            get {
                return ResourceManager.GetString("EX_MSG_LICENCE_EXPIRED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string EX_MSG_LICENCE_INVALID {
            get {
                return ResourceManager.GetString("EX_MSG_LICENCE_INVALID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string EX_MSG_LICENCE_NOT_FOUND {
            get {
                return ResourceManager.GetString("EX_MSG_LICENCE_NOT_FOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string EX_MSG_SYSTEM_ERROR {
            get {
                return ResourceManager.GetString("EX_MSG_SYSTEM_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.Drawing.Icon 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Icon FX_BS {
            get {
                object obj = ResourceManager.GetObject("FX_BS", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap FX_VerInfo {
            get {
                object obj = ResourceManager.GetObject("FX_VerInfo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_CONTENT_COPYRIGHT_NAME {
            get {
                return ResourceManager.GetString("LABEL_CONTENT_COPYRIGHT_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_CSVFILE {
            get {
                return ResourceManager.GetString("LABEL_CSVFILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_PRODUCT_NAME_OEM {
            get {
                return ResourceManager.GetString("LABEL_PRODUCT_NAME_OEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_RESULT_ROG {
            get {
                return ResourceManager.GetString("LABEL_RESULT_ROG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_TEXT_DRAG_DROP {
            get {
                return ResourceManager.GetString("LABEL_TEXT_DRAG_DROP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_TEXTFILE {
            get {
                return ResourceManager.GetString("LABEL_TEXTFILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_VERSION {
            get {
                return ResourceManager.GetString("LABEL_VERSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_BATCH_INTERMIT {
            get {
                return ResourceManager.GetString("MENU_BATCH_INTERMIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_BATCH_START {
            get {
                return ResourceManager.GetString("MENU_BATCH_START", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_CONTENTS {
            get {
                return ResourceManager.GetString("MENU_CONTENTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_EXIT {
            get {
                return ResourceManager.GetString("MENU_EXIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_FILE {
            get {
                return ResourceManager.GetString("MENU_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_HELP {
            get {
                return ResourceManager.GetString("MENU_HELP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_OPEN {
            get {
                return ResourceManager.GetString("MENU_OPEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_TOOL {
            get {
                return ResourceManager.GetString("MENU_TOOL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_VERSION_INFO {
            get {
                return ResourceManager.GetString("MENU_VERSION_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_BATCH_ABORT {
            get {
                return ResourceManager.GetString("MSG_BATCH_ABORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_BATCH_BEGIN {
            get {
                return ResourceManager.GetString("MSG_BATCH_BEGIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_BATCH_COMPLET {
            get {
                return ResourceManager.GetString("MSG_BATCH_COMPLET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_BATCH_COUNT {
            get {
                return ResourceManager.GetString("MSG_BATCH_COUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_BATCH_PROCESS {
            get {
                return ResourceManager.GetString("MSG_BATCH_PROCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_BATCH_STOP {
            get {
                return ResourceManager.GetString("MSG_BATCH_STOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_BATCH_SUCCESS {
            get {
                return ResourceManager.GetString("MSG_BATCH_SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_DAF_ABORT {
            get {
                return ResourceManager.GetString("MSG_DAF_ABORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_DAF_FAIL {
            get {
                return ResourceManager.GetString("MSG_DAF_FAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_DAF_START {
            get {
                return ResourceManager.GetString("MSG_DAF_START", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_DAF_SUCCESS {
            get {
                return ResourceManager.GetString("MSG_DAF_SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_EX_ANOTHER_FILE_EXTENSION {
            get {
                return ResourceManager.GetString("MSG_EX_ANOTHER_FILE_EXTENSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_EX_ILLEGAL_DATA {
            get {
                return ResourceManager.GetString("MSG_EX_ILLEGAL_DATA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_EX_ILLEGAL_ITEM {
            get {
                return ResourceManager.GetString("MSG_EX_ILLEGAL_ITEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_EX_NOT_RIGHTNESS_DATA {
            get {
                return ResourceManager.GetString("MSG_EX_NOT_RIGHTNESS_DATA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_EX_NOTHING_FILE {
            get {
                return ResourceManager.GetString("MSG_EX_NOTHING_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_EX_NOTHING_MUST_DATA {
            get {
                return ResourceManager.GetString("MSG_EX_NOTHING_MUST_DATA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_EX_NOTHING_PATH_DATA {
            get {
                return ResourceManager.GetString("MSG_EX_NOTHING_PATH_DATA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_EX_NOTHING_RECORD {
            get {
                return ResourceManager.GetString("MSG_EX_NOTHING_RECORD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_EXTENSION_ERROR {
            get {
                return ResourceManager.GetString("MSG_EXTENSION_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_FILE_NONE {
            get {
                return ResourceManager.GetString("MSG_FILE_NONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_LOG_READONLY {
            get {
                return ResourceManager.GetString("MSG_LOG_READONLY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_MISS_FILE_EXT {
            get {
                return ResourceManager.GetString("MSG_MISS_FILE_EXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_MISS_SPAN_INT_VALUE {
            get {
                return ResourceManager.GetString("MSG_MISS_SPAN_INT_VALUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_MISS_SPAN_VALUE {
            get {
                return ResourceManager.GetString("MSG_MISS_SPAN_VALUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_MISS_VOICEINDEX_VALUE {
            get {
                return ResourceManager.GetString("MSG_MISS_VOICEINDEX_VALUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_NOT_OVER_VALUE {
            get {
                return ResourceManager.GetString("MSG_NOT_OVER_VALUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_NOTHING_FILE {
            get {
                return ResourceManager.GetString("MSG_NOTHING_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_NOTHING_FOLDER {
            get {
                return ResourceManager.GetString("MSG_NOTHING_FOLDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_PARAM_ERROR {
            get {
                return ResourceManager.GetString("MSG_PARAM_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_WARNING {
            get {
                return ResourceManager.GetString("MSG_WARNING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MUTEX_BATCHSTARTER {
            get {
                return ResourceManager.GetString("MUTEX_BATCHSTARTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MUTEX_DUPLEX {
            get {
                return ResourceManager.GetString("MUTEX_DUPLEX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MUTEX_EXCLUDE {
            get {
                return ResourceManager.GetString("MUTEX_EXCLUDE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MUTEX_EXCLUDE_DA {
            get {
                return ResourceManager.GetString("MUTEX_EXCLUDE_DA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MUTEX_EXCLUDE_LR {
            get {
                return ResourceManager.GetString("MUTEX_EXCLUDE_LR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.Drawing.Icon 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Icon OEM_BS {
            get {
                object obj = ResourceManager.GetObject("OEM_BS", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string SETTING_OPEN {
            get {
                return ResourceManager.GetString("SETTING_OPEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string TITLE_MAIN {
            get {
                return ResourceManager.GetString("TITLE_MAIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string TITLE_VERSION_INFO {
            get {
                return ResourceManager.GetString("TITLE_VERSION_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似した型 String のローカライズされた文字列を検索します。
        /// </summary>
        public static string TRACE_FORMAT {
            get {
                return ResourceManager.GetString("TRACE_FORMAT", resourceCulture);
            }
        }
    }
}
