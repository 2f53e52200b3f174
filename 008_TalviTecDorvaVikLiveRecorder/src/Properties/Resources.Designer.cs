namespace TalviTec.DorvaVik.LiveRecorder.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションを指定して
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TalviTec.DorvaVik.LiveRecorder.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースに対
        ///   して、現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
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
        
        public static string BUTTON_ADD {
            get {
                return ResourceManager.GetString("BUTTON_ADD", resourceCulture);
            }
        }
        
        public static string BUTTON_BACK {
            get {
                return ResourceManager.GetString("BUTTON_BACK", resourceCulture);
            }
        }
        
        public static string BUTTON_CANCEL {
            get {
                return ResourceManager.GetString("BUTTON_CANCEL", resourceCulture);
            }
        }
        
        public static string BUTTON_DELETE {
            get {
                return ResourceManager.GetString("BUTTON_DELETE", resourceCulture);
            }
        }
        
        public static string BUTTON_DETAIL {
            get {
                return ResourceManager.GetString("BUTTON_DETAIL", resourceCulture);
            }
        }
        
        public static string BUTTON_DOWN {
            get {
                return ResourceManager.GetString("BUTTON_DOWN", resourceCulture);
            }
        }
        
        public static string BUTTON_NEXT {
            get {
                return ResourceManager.GetString("BUTTON_NEXT", resourceCulture);
            }
        }
        
        public static string BUTTON_OK {
            get {
                return ResourceManager.GetString("BUTTON_OK", resourceCulture);
            }
        }
        
        public static string BUTTON_PREVIEW {
            get {
                return ResourceManager.GetString("BUTTON_PREVIEW", resourceCulture);
            }
        }
        
        public static string BUTTON_REC_TEST {
            get {
                return ResourceManager.GetString("BUTTON_REC_TEST", resourceCulture);
            }
        }
        
        public static string BUTTON_REFERENCE {
            get {
                return ResourceManager.GetString("BUTTON_REFERENCE", resourceCulture);
            }
        }
        
        public static string BUTTON_REFERENCE2 {
            get {
                return ResourceManager.GetString("BUTTON_REFERENCE2", resourceCulture);
            }
        }
        
        public static string BUTTON_RETURN_DEFAULT {
            get {
                return ResourceManager.GetString("BUTTON_RETURN_DEFAULT", resourceCulture);
            }
        }
        
        public static string BUTTON_SAVE {
            get {
                return ResourceManager.GetString("BUTTON_SAVE", resourceCulture);
            }
        }
        
        public static string BUTTON_SETTING {
            get {
                return ResourceManager.GetString("BUTTON_SETTING", resourceCulture);
            }
        }
        
        public static string BUTTON_UP {
            get {
                return ResourceManager.GetString("BUTTON_UP", resourceCulture);
            }
        }
        
        public static string EX_CAPTURE_PREVIEW_DIALOG_ERROR {
            get {
                return ResourceManager.GetString("EX_CAPTURE_PREVIEW_DIALOG_ERROR", resourceCulture);
            }
        }
        
        public static string EX_ENCODE_STATE {
            get {
                return ResourceManager.GetString("EX_ENCODE_STATE", resourceCulture);
            }
        }
        
        public static string EX_MSG_ARGS {
            get {
                return ResourceManager.GetString("EX_MSG_ARGS", resourceCulture);
            }
        }
        
        public static string EX_MSG_DUPLEX {
            get {
                return ResourceManager.GetString("EX_MSG_DUPLEX", resourceCulture);
            }
        }
        
        public static string EX_MSG_ENV {
            get {
                return ResourceManager.GetString("EX_MSG_ENV", resourceCulture);
            }
        }
        
        public static string EX_MSG_EXCLUDE {
            get {
                return ResourceManager.GetString("EX_MSG_EXCLUDE", resourceCulture);
            }
        }
        
        public static string EX_MSG_LICENCE {
            get {
                return ResourceManager.GetString("EX_MSG_LICENCE", resourceCulture);
            }
        }
        
        public static string EX_MSG_LICENCE_PERIOD {
            get {
                return ResourceManager.GetString("EX_MSG_LICENCE_PERIOD", resourceCulture);
            }
        }
        
        public static string EX_MSG_LICENCE_VALID {
            get {
                return ResourceManager.GetString("EX_MSG_LICENCE_VALID", resourceCulture);
            }
        }
        
        public static string EX_MSG_SYSTEM_ERROR {
            get {
                return ResourceManager.GetString("EX_MSG_SYSTEM_ERROR", resourceCulture);
            }
        }
        
        public static string EX_RECORD_CONTROL_ERROR_EVENT {
            get {
                return ResourceManager.GetString("EX_RECORD_CONTROL_ERROR_EVENT", resourceCulture);
            }
        }
        
        public static string EX_RECORD_CONTROL_PAUSE {
            get {
                return ResourceManager.GetString("EX_RECORD_CONTROL_PAUSE", resourceCulture);
            }
        }
        
        public static string EX_RECORD_CONTROL_PREPARE {
            get {
                return ResourceManager.GetString("EX_RECORD_CONTROL_PREPARE", resourceCulture);
            }
        }
        
        public static string EX_RECORD_CONTROL_START {
            get {
                return ResourceManager.GetString("EX_RECORD_CONTROL_START", resourceCulture);
            }
        }
        
        public static string FILE_EXT_DAF {
            get {
                return ResourceManager.GetString("FILE_EXT_DAF", resourceCulture);
            }
        }
        
        public static string FILE_EXT_DAPX {
            get {
                return ResourceManager.GetString("FILE_EXT_DAPX", resourceCulture);
            }
        }
        
        public static string FILE_EXT_LRPX {
            get {
                return ResourceManager.GetString("FILE_EXT_LRPX", resourceCulture);
            }
        }
        
        public static string FILE_NAME_DEPO_AUTHOR {
            get {
                return ResourceManager.GetString("FILE_NAME_DEPO_AUTHOR", resourceCulture);
            }
        }
        
        public static string FILTER_DAF {
            get {
                return ResourceManager.GetString("FILTER_DAF", resourceCulture);
            }
        }
        
        public static string FILTER_PROJECT_DEPO_AUTHOR {
            get {
                return ResourceManager.GetString("FILTER_PROJECT_DEPO_AUTHOR", resourceCulture);
            }
        }
        
        public static string FILTER_PROJECT_LIVE_RECORDER {
            get {
                return ResourceManager.GetString("FILTER_PROJECT_LIVE_RECORDER", resourceCulture);
            }
        }
        
        public static string FILTER_WMV {
            get {
                return ResourceManager.GetString("FILTER_WMV", resourceCulture);
            }
        }
        
        public static System.Drawing.Icon FX_LR {
            get {
                object obj = ResourceManager.GetObject("FX_LR", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static string GRID_COLUMN_DOWNLOAD {
            get {
                return ResourceManager.GetString("GRID_COLUMN_DOWNLOAD", resourceCulture);
            }
        }
        
        public static string GRID_COLUMN_FILE_NAME {
            get {
                return ResourceManager.GetString("GRID_COLUMN_FILE_NAME", resourceCulture);
            }
        }
        
        public static string GRID_COLUMN_PAGE_TITLE {
            get {
                return ResourceManager.GetString("GRID_COLUMN_PAGE_TITLE", resourceCulture);
            }
        }
        
        public static string GRID_COLUMN_TYPE {
            get {
                return ResourceManager.GetString("GRID_COLUMN_TYPE", resourceCulture);
            }
        }
        
        public static string LABEL_ANIMATION {
            get {
                return ResourceManager.GetString("LABEL_ANIMATION", resourceCulture);
            }
        }
        
        public static string LABEL_AUTO_HIDE {
            get {
                return ResourceManager.GetString("LABEL_AUTO_HIDE", resourceCulture);
            }
        }
        
        public static string LABEL_CAPTURE_AUDIO_DEVICE {
            get {
                return ResourceManager.GetString("LABEL_CAPTURE_AUDIO_DEVICE", resourceCulture);
            }
        }
        
        public static string LABEL_CAPTURE_OUTPUT_WMV {
            get {
                return ResourceManager.GetString("LABEL_CAPTURE_OUTPUT_WMV", resourceCulture);
            }
        }
        
        public static string LABEL_CAPTURE_SETTING {
            get {
                return ResourceManager.GetString("LABEL_CAPTURE_SETTING", resourceCulture);
            }
        }
        
        public static string LABEL_CAPTURE_VIDEO_DEVICE {
            get {
                return ResourceManager.GetString("LABEL_CAPTURE_VIDEO_DEVICE", resourceCulture);
            }
        }
        
        public static string LABEL_DAF_DIRECTORY {
            get {
                return ResourceManager.GetString("LABEL_DAF_DIRECTORY", resourceCulture);
            }
        }
        
        public static string LABEL_END {
            get {
                return ResourceManager.GetString("LABEL_END", resourceCulture);
            }
        }
        
        public static string LABEL_HOUR {
            get {
                return ResourceManager.GetString("LABEL_HOUR", resourceCulture);
            }
        }
        
        public static string LABEL_IMAGE_WIDTH {
            get {
                return ResourceManager.GetString("LABEL_IMAGE_WIDTH", resourceCulture);
            }
        }
        
        public static string LABEL_LANG_BOTH {
            get {
                return ResourceManager.GetString("LABEL_LANG_BOTH", resourceCulture);
            }
        }
        
        public static string LABEL_LANG_JP {
            get {
                return ResourceManager.GetString("LABEL_LANG_JP", resourceCulture);
            }
        }
        
        public static string LABEL_LANG_US {
            get {
                return ResourceManager.GetString("LABEL_LANG_US", resourceCulture);
            }
        }
        
        public static string LABEL_MINUTE {
            get {
                return ResourceManager.GetString("LABEL_MINUTE", resourceCulture);
            }
        }
        
        public static string LABEL_NO_RECORDING_DATA {
            get {
                return ResourceManager.GetString("LABEL_NO_RECORDING_DATA", resourceCulture);
            }
        }
        
        public static string LABEL_NO_RECORDING_STATE {
            get {
                return ResourceManager.GetString("LABEL_NO_RECORDING_STATE", resourceCulture);
            }
        }
        
        public static string LABEL_NOTCAPTURE {
            get {
                return ResourceManager.GetString("LABEL_NOTCAPTURE", resourceCulture);
            }
        }
        
        public static string LABEL_NOTCAPTURE_NOTE {
            get {
                return ResourceManager.GetString("LABEL_NOTCAPTURE_NOTE", resourceCulture);
            }
        }
        
        public static string LABEL_OPERATION_COUNT {
            get {
                return ResourceManager.GetString("LABEL_OPERATION_COUNT", resourceCulture);
            }
        }
        
        public static string LABEL_OPTION_DIALOG_REF_DOLDER {
            get {
                return ResourceManager.GetString("LABEL_OPTION_DIALOG_REF_DOLDER", resourceCulture);
            }
        }
        
        public static string LABEL_OUTPUT_QUALITY {
            get {
                return ResourceManager.GetString("LABEL_OUTPUT_QUALITY", resourceCulture);
            }
        }
        
        public static string LABEL_PAGE_NAME_FORMAT {
            get {
                return ResourceManager.GetString("LABEL_PAGE_NAME_FORMAT", resourceCulture);
            }
        }
        
        public static string LABEL_PRESENTATION_DIALOG_ALL_SLIDE {
            get {
                return ResourceManager.GetString("LABEL_PRESENTATION_DIALOG_ALL_SLIDE", resourceCulture);
            }
        }
        
        public static string LABEL_PRESENTATION_DIALOG_BUTTON_PAUSE {
            get {
                return ResourceManager.GetString("LABEL_PRESENTATION_DIALOG_BUTTON_PAUSE", resourceCulture);
            }
        }
        
        public static string LABEL_PRESENTATION_DIALOG_BUTTON_START {
            get {
                return ResourceManager.GetString("LABEL_PRESENTATION_DIALOG_BUTTON_START", resourceCulture);
            }
        }
        
        public static string LABEL_PRESENTATION_DIALOG_BUTTON_STOP {
            get {
                return ResourceManager.GetString("LABEL_PRESENTATION_DIALOG_BUTTON_STOP", resourceCulture);
            }
        }
        
        public static string LABEL_RECORDING_CONTENTS {
            get {
                return ResourceManager.GetString("LABEL_RECORDING_CONTENTS", resourceCulture);
            }
        }
        
        public static string LABEL_RECORDING_NOW {
            get {
                return ResourceManager.GetString("LABEL_RECORDING_NOW", resourceCulture);
            }
        }
        
        public static string LABEL_RECORDING_STATE {
            get {
                return ResourceManager.GetString("LABEL_RECORDING_STATE", resourceCulture);
            }
        }
        
        public static string LABEL_RESTRICTION_IMAGE {
            get {
                return ResourceManager.GetString("LABEL_RESTRICTION_IMAGE", resourceCulture);
            }
        }
        
        public static string LABEL_SAVE_OPEN_AUTHOR {
            get {
                return ResourceManager.GetString("LABEL_SAVE_OPEN_AUTHOR", resourceCulture);
            }
        }
        
        public static string LABEL_SAVE_PROJECT {
            get {
                return ResourceManager.GetString("LABEL_SAVE_PROJECT", resourceCulture);
            }
        }
        
        public static string LABEL_SAVE_SOURCE {
            get {
                return ResourceManager.GetString("LABEL_SAVE_SOURCE", resourceCulture);
            }
        }
        
        public static string LABEL_SECOND {
            get {
                return ResourceManager.GetString("LABEL_SECOND", resourceCulture);
            }
        }
        
        public static string LABEL_SELECT_AUDIO_SEARCH {
            get {
                return ResourceManager.GetString("LABEL_SELECT_AUDIO_SEARCH", resourceCulture);
            }
        }
        
        public static string LABEL_SLIDE_TYPE_DW {
            get {
                return ResourceManager.GetString("LABEL_SLIDE_TYPE_DW", resourceCulture);
            }
        }
        
        public static string LABEL_SLIDE_TYPE_IMAGE {
            get {
                return ResourceManager.GetString("LABEL_SLIDE_TYPE_IMAGE", resourceCulture);
            }
        }
        
        public static string LABEL_SLIDE_TYPE_PDF {
            get {
                return ResourceManager.GetString("LABEL_SLIDE_TYPE_PDF", resourceCulture);
            }
        }
        
        public static string LABEL_SLIDE_TYPE_PPT {
            get {
                return ResourceManager.GetString("LABEL_SLIDE_TYPE_PPT", resourceCulture);
            }
        }
        
        public static string LABEL_SLIDE_TYPE_URL {
            get {
                return ResourceManager.GetString("LABEL_SLIDE_TYPE_URL", resourceCulture);
            }
        }
        
        public static string LABEL_SLIDE_TYPE_VIDEO {
            get {
                return ResourceManager.GetString("LABEL_SLIDE_TYPE_VIDEO", resourceCulture);
            }
        }
        
        public static string LABEL_SLIDER {
            get {
                return ResourceManager.GetString("LABEL_SLIDER", resourceCulture);
            }
        }
        
        public static string LABEL_START {
            get {
                return ResourceManager.GetString("LABEL_START", resourceCulture);
            }
        }
        
        public static string LABEL_THUMBNAIL_DISP {
            get {
                return ResourceManager.GetString("LABEL_THUMBNAIL_DISP", resourceCulture);
            }
        }
        
        public static string LABEL_VERSION {
            get {
                return ResourceManager.GetString("LABEL_VERSION", resourceCulture);
            }
        }
        
        public static string LABEL_VIDEO {
            get {
                return ResourceManager.GetString("LABEL_VIDEO", resourceCulture);
            }
        }
        
        public static string LABEL_WORK_DIRECTORY {
            get {
                return ResourceManager.GetString("LABEL_WORK_DIRECTORY", resourceCulture);
            }
        }
        
        public static string MENU_CAPTURE_OPERATION {
            get {
                return ResourceManager.GetString("MENU_CAPTURE_OPERATION", resourceCulture);
            }
        }
        
        public static string MENU_CAPTURE_SETTING {
            get {
                return ResourceManager.GetString("MENU_CAPTURE_SETTING", resourceCulture);
            }
        }
        
        public static string MENU_EXIT {
            get {
                return ResourceManager.GetString("MENU_EXIT", resourceCulture);
            }
        }
        
        public static string MENU_EXPORT {
            get {
                return ResourceManager.GetString("MENU_EXPORT", resourceCulture);
            }
        }
        
        public static string MENU_EXPORT_AUTHOR {
            get {
                return ResourceManager.GetString("MENU_EXPORT_AUTHOR", resourceCulture);
            }
        }
        
        public static string MENU_FILE {
            get {
                return ResourceManager.GetString("MENU_FILE", resourceCulture);
            }
        }
        
        public static string MENU_HELP {
            get {
                return ResourceManager.GetString("MENU_HELP", resourceCulture);
            }
        }
        
        public static string MENU_INDEX {
            get {
                return ResourceManager.GetString("MENU_INDEX", resourceCulture);
            }
        }
        
        public static string MENU_LECTURE {
            get {
                return ResourceManager.GetString("MENU_LECTURE", resourceCulture);
            }
        }
        
        public static string MENU_META_EDIT {
            get {
                return ResourceManager.GetString("MENU_META_EDIT", resourceCulture);
            }
        }
        
        public static string MENU_NEW_CREATE {
            get {
                return ResourceManager.GetString("MENU_NEW_CREATE", resourceCulture);
            }
        }
        
        public static string MENU_OPEN_PROJECT {
            get {
                return ResourceManager.GetString("MENU_OPEN_PROJECT", resourceCulture);
            }
        }
        
        public static string MENU_OPTION {
            get {
                return ResourceManager.GetString("MENU_OPTION", resourceCulture);
            }
        }
        
        public static string MENU_OVERWRITE {
            get {
                return ResourceManager.GetString("MENU_OVERWRITE", resourceCulture);
            }
        }
        
        public static string MENU_RECORDING {
            get {
                return ResourceManager.GetString("MENU_RECORDING", resourceCulture);
            }
        }
        
        public static string MENU_SAVE_AS {
            get {
                return ResourceManager.GetString("MENU_SAVE_AS", resourceCulture);
            }
        }
        
        public static string MENU_TOOL {
            get {
                return ResourceManager.GetString("MENU_TOOL", resourceCulture);
            }
        }
        
        public static string MENU_VERTION {
            get {
                return ResourceManager.GetString("MENU_VERTION", resourceCulture);
            }
        }
        
        public static string MSG_CAPTURE_SETTING_DIALOG_TEST {
            get {
                return ResourceManager.GetString("MSG_CAPTURE_SETTING_DIALOG_TEST", resourceCulture);
            }
        }
        
        public static string MSG_CAPTURE_SETTING_DIALOG_TEST_ERROR {
            get {
                return ResourceManager.GetString("MSG_CAPTURE_SETTING_DIALOG_TEST_ERROR", resourceCulture);
            }
        }
        
        public static string MSG_DAF_COMPLETE {
            get {
                return ResourceManager.GetString("MSG_DAF_COMPLETE", resourceCulture);
            }
        }
        
        public static string MSG_ENCODE_EXIT {
            get {
                return ResourceManager.GetString("MSG_ENCODE_EXIT", resourceCulture);
            }
        }
        
        public static string MSG_ENCODE_STATE {
            get {
                return ResourceManager.GetString("MSG_ENCODE_STATE", resourceCulture);
            }
        }
        
        public static string MSG_ENCODE_STATE_DETAIL {
            get {
                return ResourceManager.GetString("MSG_ENCODE_STATE_DETAIL", resourceCulture);
            }
        }
        
        public static string MSG_ENCODE_STATE_IS_ABORT {
            get {
                return ResourceManager.GetString("MSG_ENCODE_STATE_IS_ABORT", resourceCulture);
            }
        }
        
        public static string MSG_MAIN_WINDOW_CONFIRMATION_DELETE_SLIDE {
            get {
                return ResourceManager.GetString("MSG_MAIN_WINDOW_CONFIRMATION_DELETE_SLIDE", resourceCulture);
            }
        }
        
        public static string MSG_MAIN_WINDOW_CONFIRMATION_EXIT {
            get {
                return ResourceManager.GetString("MSG_MAIN_WINDOW_CONFIRMATION_EXIT", resourceCulture);
            }
        }
        
        public static string MSG_MAIN_WINDOW_CONFIRMATION_PRESENTATION {
            get {
                return ResourceManager.GetString("MSG_MAIN_WINDOW_CONFIRMATION_PRESENTATION", resourceCulture);
            }
        }
        
        public static string MSG_MAIN_WINDOW_INVALID_COMMAND {
            get {
                return ResourceManager.GetString("MSG_MAIN_WINDOW_INVALID_COMMAND", resourceCulture);
            }
        }
        
        public static string MSG_MAIN_WINDOW_INVALID_DAF_EXT {
            get {
                return ResourceManager.GetString("MSG_MAIN_WINDOW_INVALID_DAF_EXT", resourceCulture);
            }
        }
        
        public static string MSG_MAIN_WINDOW_SCREEN_CAPTURE_ERROR {
            get {
                return ResourceManager.GetString("MSG_MAIN_WINDOW_SCREEN_CAPTURE_ERROR", resourceCulture);
            }
        }
        
        public static string MSG_OPTION_DIALOG_WORK_DIR {
            get {
                return ResourceManager.GetString("MSG_OPTION_DIALOG_WORK_DIR", resourceCulture);
            }
        }
        
        public static string MSG_PAUSE {
            get {
                return ResourceManager.GetString("MSG_PAUSE", resourceCulture);
            }
        }
        
        public static string MSG_PAUSE_CHECK {
            get {
                return ResourceManager.GetString("MSG_PAUSE_CHECK", resourceCulture);
            }
        }
        
        public static string MSG_PRESENTATION_DIALOG_COMMAND_ERROR {
            get {
                return ResourceManager.GetString("MSG_PRESENTATION_DIALOG_COMMAND_ERROR", resourceCulture);
            }
        }
        
        public static string MSG_PRESENTATION_WINDOW_CONFIRMATION_STOP {
            get {
                return ResourceManager.GetString("MSG_PRESENTATION_WINDOW_CONFIRMATION_STOP", resourceCulture);
            }
        }
        
        public static string MSG_PROJECT_SAVE_DIALOG_INVALID_EXT {
            get {
                return ResourceManager.GetString("MSG_PROJECT_SAVE_DIALOG_INVALID_EXT", resourceCulture);
            }
        }
        
        public static string MUTEX_DUPLEX {
            get {
                return ResourceManager.GetString("MUTEX_DUPLEX", resourceCulture);
            }
        }
        
        public static string MUTEX_EXCLUDE {
            get {
                return ResourceManager.GetString("MUTEX_EXCLUDE", resourceCulture);
            }
        }
        
        public static System.Drawing.Icon OEM_LR {
            get {
                object obj = ResourceManager.GetObject("OEM_LR", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static string TAB_PAGE {
            get {
                return ResourceManager.GetString("TAB_PAGE", resourceCulture);
            }
        }
        
        public static string TAB_SLIDE {
            get {
                return ResourceManager.GetString("TAB_SLIDE", resourceCulture);
            }
        }
        
        public static string TITLE_CAMERA_PREVIEW {
            get {
                return ResourceManager.GetString("TITLE_CAMERA_PREVIEW", resourceCulture);
            }
        }
        
        public static string TITLE_CAPTURE_SETTING {
            get {
                return ResourceManager.GetString("TITLE_CAPTURE_SETTING", resourceCulture);
            }
        }
        
        public static string TITLE_ENCORD_SETTING {
            get {
                return ResourceManager.GetString("TITLE_ENCORD_SETTING", resourceCulture);
            }
        }
        
        public static string TITLE_EXPORT {
            get {
                return ResourceManager.GetString("TITLE_EXPORT", resourceCulture);
            }
        }
        
        public static string TITLE_EXPORT_PROJECT {
            get {
                return ResourceManager.GetString("TITLE_EXPORT_PROJECT", resourceCulture);
            }
        }
        
        public static string TITLE_MAIN {
            get {
                return ResourceManager.GetString("TITLE_MAIN", resourceCulture);
            }
        }
        
        public static string TITLE_OPTION_SETTING {
            get {
                return ResourceManager.GetString("TITLE_OPTION_SETTING", resourceCulture);
            }
        }
        
        public static string TITLE_SAVE_PROJECT {
            get {
                return ResourceManager.GetString("TITLE_SAVE_PROJECT", resourceCulture);
            }
        }
        
        public static string TITLE_VERSION {
            get {
                return ResourceManager.GetString("TITLE_VERSION", resourceCulture);
            }
        }
        
        public static string TOOL_CAMERA_PREVIEW {
            get {
                return ResourceManager.GetString("TOOL_CAMERA_PREVIEW", resourceCulture);
            }
        }
        
        public static string TOOL_EXPORT {
            get {
                return ResourceManager.GetString("TOOL_EXPORT", resourceCulture);
            }
        }
        
        public static string TOOL_META_EDIT {
            get {
                return ResourceManager.GetString("TOOL_META_EDIT", resourceCulture);
            }
        }
        
        public static string TOOL_RECORDING {
            get {
                return ResourceManager.GetString("TOOL_RECORDING", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CAMERA_PREVIEW {
            get {
                return ResourceManager.GetString("TOOLTIP_CAMERA_PREVIEW", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CAPTURE_AUDIO_DEVICE {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTURE_AUDIO_DEVICE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CAPTURE_DETAIL_BTN {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTURE_DETAIL_BTN", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CAPTURE_PREVIEW_BTN {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTURE_PREVIEW_BTN", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CAPTURE_RECORDING_TEST_BTN {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTURE_RECORDING_TEST_BTN", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CAPTURE_SETTING_BTN {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTURE_SETTING_BTN", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CAPTURE_VIDEO_DEVICE {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTURE_VIDEO_DEVICE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_ENCORDER_OUTPUT_QUALITY {
            get {
                return ResourceManager.GetString("TOOLTIP_ENCORDER_OUTPUT_QUALITY", resourceCulture);
            }
        }
        
        public static string TOOLTIP_ENCORDER_OUTPUT_SIZE {
            get {
                return ResourceManager.GetString("TOOLTIP_ENCORDER_OUTPUT_SIZE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_EXPORT {
            get {
                return ResourceManager.GetString("TOOLTIP_EXPORT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_META_EDIT {
            get {
                return ResourceManager.GetString("TOOLTIP_META_EDIT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_MSG_PAUSE_CHECK {
            get {
                return ResourceManager.GetString("TOOLTIP_MSG_PAUSE_CHECK", resourceCulture);
            }
        }
        
        public static string TOOLTIP_NOT_CAPTURE {
            get {
                return ResourceManager.GetString("TOOLTIP_NOT_CAPTURE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_OPTION_DEFAULT_BTN {
            get {
                return ResourceManager.GetString("TOOLTIP_OPTION_DEFAULT_BTN", resourceCulture);
            }
        }
        
        public static string TOOLTIP_OPTION_IMAGE_WIDTH {
            get {
                return ResourceManager.GetString("TOOLTIP_OPTION_IMAGE_WIDTH", resourceCulture);
            }
        }
        
        public static string TOOLTIP_OPTION_SELECT_AUDIO_BOTH {
            get {
                return ResourceManager.GetString("TOOLTIP_OPTION_SELECT_AUDIO_BOTH", resourceCulture);
            }
        }
        
        public static string TOOLTIP_OPTION_SELECT_AUDIO_ENGLISH {
            get {
                return ResourceManager.GetString("TOOLTIP_OPTION_SELECT_AUDIO_ENGLISH", resourceCulture);
            }
        }
        
        public static string TOOLTIP_OPTION_SELECT_AUDIO_JAPAN {
            get {
                return ResourceManager.GetString("TOOLTIP_OPTION_SELECT_AUDIO_JAPAN", resourceCulture);
            }
        }
        
        public static string TOOLTIP_OPTION_WORK_DIRECTORY {
            get {
                return ResourceManager.GetString("TOOLTIP_OPTION_WORK_DIRECTORY", resourceCulture);
            }
        }
        
        public static string TOOLTIP_PAGE_DOWN {
            get {
                return ResourceManager.GetString("TOOLTIP_PAGE_DOWN", resourceCulture);
            }
        }
        
        public static string TOOLTIP_PAGE_UP {
            get {
                return ResourceManager.GetString("TOOLTIP_PAGE_UP", resourceCulture);
            }
        }
        
        public static string TOOLTIP_RECORDING {
            get {
                return ResourceManager.GetString("TOOLTIP_RECORDING", resourceCulture);
            }
        }
        
        public static string TOOLTIP_RECORDING_AUTO_HIDE {
            get {
                return ResourceManager.GetString("TOOLTIP_RECORDING_AUTO_HIDE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_RECORDING_COLOR_FILTER {
            get {
                return ResourceManager.GetString("TOOLTIP_RECORDING_COLOR_FILTER", resourceCulture);
            }
        }
        
        public static string TOOLTIP_RECORDING_NEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_RECORDING_NEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_RECORDING_PLAY {
            get {
                return ResourceManager.GetString("TOOLTIP_RECORDING_PLAY", resourceCulture);
            }
        }
        
        public static string TOOLTIP_RECORDING_PREVIEW {
            get {
                return ResourceManager.GetString("TOOLTIP_RECORDING_PREVIEW", resourceCulture);
            }
        }
        
        public static string TOOLTIP_RECORDING_SLIDER_FILTER {
            get {
                return ResourceManager.GetString("TOOLTIP_RECORDING_SLIDER_FILTER", resourceCulture);
            }
        }
        
        public static string TOOLTIP_RECORDING_STOP {
            get {
                return ResourceManager.GetString("TOOLTIP_RECORDING_STOP", resourceCulture);
            }
        }
        
        public static string TOOLTIP_RECORDING_THUMBNAIL_DISP {
            get {
                return ResourceManager.GetString("TOOLTIP_RECORDING_THUMBNAIL_DISP", resourceCulture);
            }
        }
        
        public static string TOOLTIP_REFERENCE_BTN {
            get {
                return ResourceManager.GetString("TOOLTIP_REFERENCE_BTN", resourceCulture);
            }
        }
        
        public static string TOOLTIP_RESTRICTION_IMAGE {
            get {
                return ResourceManager.GetString("TOOLTIP_RESTRICTION_IMAGE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SLIDE_ADD {
            get {
                return ResourceManager.GetString("TOOLTIP_SLIDE_ADD", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SLIDE_DELETE {
            get {
                return ResourceManager.GetString("TOOLTIP_SLIDE_DELETE", resourceCulture);
            }
        }
        
        public static string TRACE_FORMAT {
            get {
                return ResourceManager.GetString("TRACE_FORMAT", resourceCulture);
            }
        }
        
        public static string WATERMARK_DRAG_AND_DROP {
            get {
                return ResourceManager.GetString("WATERMARK_DRAG_AND_DROP", resourceCulture);
            }
        }

        public static string DATETIME_FORMAT {
            get {
                return ResourceManager.GetString("DATETIME_FORMAT", resourceCulture);
            }
        }

        public static string CONTENT_TEXTBOX_TITLE_RECORDING {
            get {
                return ResourceManager.GetString("CONTENT_TEXTBOX_TITLE_RECORDING", resourceCulture);
            }
        }

        public static string LABEL_PRODUCT_NAME_OEM {
            get {
                return ResourceManager.GetString("LABEL_PRODUCT_NAME_OEM", resourceCulture);
            }
        }

        public static string LABEL_CONTENT_COPYRIGHT_NAME {
            get {
                return ResourceManager.GetString("LABEL_CONTENT_COPYRIGHT_NAME", resourceCulture);
            }
        }

        public static string LABEL_HOTKEY_A {
            get {
                return ResourceManager.GetString("LABEL_HOTKEY_A", resourceCulture);
            }
        }

        public static string LABEL_HOTKEY_B {
            get {
                return ResourceManager.GetString("LABEL_HOTKEY_B", resourceCulture);
            }
        }

        public static string LABEL_HOTKEY_E {
            get {
                return ResourceManager.GetString("LABEL_HOTKEY_E", resourceCulture);
            }
        }

        public static string LABEL_HOTKEY_H {
            get {
                return ResourceManager.GetString("LABEL_HOTKEY_H", resourceCulture);
            }
        }

        public static string LABEL_HOTKEY_N {
            get {
                return ResourceManager.GetString("LABEL_HOTKEY_N", resourceCulture);
            }
        }

        public static string LABEL_HOTKEY_T {
            get {
                return ResourceManager.GetString("LABEL_HOTKEY_T", resourceCulture);
            }
        }

        public static string LABEL_HOTKEY_V {
            get {
                return ResourceManager.GetString("LABEL_HOTKEY_V", resourceCulture);
            }
        }

        public static string LABEL_COLOR_RED {
            get {
                return ResourceManager.GetString("LABEL_COLOR_RED", resourceCulture);
            }
        }

        public static string LABEL_COLOR_BLUE {
            get {
                return ResourceManager.GetString("LABEL_COLOR_BLUE", resourceCulture);
            }
        }

        public static string LABEL_COLOR_GREEN {
            get {
                return ResourceManager.GetString("LABEL_COLOR_GREEN", resourceCulture);
            }
        }
    }
}
