namespace TalviTec.DorvaVik.DEPOAuthor.Properties {
    /// <summary>
    ///   複数のロケール向けにローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TalviTec.DorvaVik.DEPOAuthor.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   このリソース クラスを使用して、すべての文字列に対する現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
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
        
        public static string BUTTON_CANCEL {
            get {
                return ResourceManager.GetString("BUTTON_CANCEL", resourceCulture);
            }
        }
        
        public static string BUTTON_CLEAR {
            get {
                return ResourceManager.GetString("BUTTON_CLEAR", resourceCulture);
            }
        }
        
        public static string BUTTON_CURRENT_TIME_DIVIDE {
            get {
                return ResourceManager.GetString("BUTTON_CURRENT_TIME_DIVIDE", resourceCulture);
            }
        }
        
        public static string BUTTON_DEFAULT_SETTING_REVERT {
            get {
                return ResourceManager.GetString("BUTTON_DEFAULT_SETTING_REVERT", resourceCulture);
            }
        }
        
        public static string BUTTON_DELETE {
            get {
                return ResourceManager.GetString("BUTTON_DELETE", resourceCulture);
            }
        }
        
        public static string BUTTON_DURATION_DISPLAY {
            get {
                return ResourceManager.GetString("BUTTON_DURATION_DISPLAY", resourceCulture);
            }
        }
        
        public static string BUTTON_EXIT {
            get {
                return ResourceManager.GetString("BUTTON_EXIT", resourceCulture);
            }
        }
        
        public static string BUTTON_NEXT_CAPTURE {
            get {
                return ResourceManager.GetString("BUTTON_NEXT_CAPTURE", resourceCulture);
            }
        }
        
        public static string BUTTON_NEXT_PAGE {
            get {
                return ResourceManager.GetString("BUTTON_NEXT_PAGE", resourceCulture);
            }
        }
        
        public static string BUTTON_OK {
            get {
                return ResourceManager.GetString("BUTTON_OK", resourceCulture);
            }
        }
        
        public static string BUTTON_POINTER_CLEAR {
            get {
                return ResourceManager.GetString("BUTTON_POINTER_CLEAR", resourceCulture);
            }
        }
        
        public static string BUTTON_PREV_CAPTURE {
            get {
                return ResourceManager.GetString("BUTTON_PREV_CAPTURE", resourceCulture);
            }
        }
        
        public static string BUTTON_PREV_PAGE {
            get {
                return ResourceManager.GetString("BUTTON_PREV_PAGE", resourceCulture);
            }
        }
        
        public static string BUTTON_PREVIEW {
            get {
                return ResourceManager.GetString("BUTTON_PREVIEW", resourceCulture);
            }
        }
        
        public static string BUTTON_REFERENCE {
            get {
                return ResourceManager.GetString("BUTTON_REFERENCE", resourceCulture);
            }
        }
        
        public static string BUTTON_RETURN_SETTING_DATA {
            get {
                return ResourceManager.GetString("BUTTON_RETURN_SETTING_DATA", resourceCulture);
            }
        }
        
        public static string BUTTON_SAVE_SETTING_DATA {
            get {
                return ResourceManager.GetString("BUTTON_SAVE_SETTING_DATA", resourceCulture);
            }
        }
        
        public static string BUTTON_SKIP {
            get {
                return ResourceManager.GetString("BUTTON_SKIP", resourceCulture);
            }
        }
        
        public static string BUTTON_START {
            get {
                return ResourceManager.GetString("BUTTON_START", resourceCulture);
            }
        }
        
        public static string CAPTURE_DATA_ID_TITLE {
            get {
                return ResourceManager.GetString("CAPTURE_DATA_ID_TITLE", resourceCulture);
            }
        }
        
        public static string CONTENT_COLOR_BLUE {
            get {
                return ResourceManager.GetString("CONTENT_COLOR_BLUE", resourceCulture);
            }
        }
        
        public static string CONTENT_COLOR_YELLOW {
            get {
                return ResourceManager.GetString("CONTENT_COLOR_YELLOW", resourceCulture);
            }
        }
        
        public static string CONTENT_COLOR_YELLOWGREEN {
            get {
                return ResourceManager.GetString("CONTENT_COLOR_YELLOWGREEN", resourceCulture);
            }
        }
        
        public static string CONTENT_SIZE_LARGE {
            get {
                return ResourceManager.GetString("CONTENT_SIZE_LARGE", resourceCulture);
            }
        }
        
        public static string CONTENT_SIZE_MIDDLE {
            get {
                return ResourceManager.GetString("CONTENT_SIZE_MIDDLE", resourceCulture);
            }
        }
        
        public static string CONTENT_SIZE_SMALL {
            get {
                return ResourceManager.GetString("CONTENT_SIZE_SMALL", resourceCulture);
            }
        }
        
        public static string CONTENT_TXT_SCALE_FOUR_MINUTES {
            get {
                return ResourceManager.GetString("CONTENT_TXT_SCALE_FOUR_MINUTES", resourceCulture);
            }
        }
        
        public static string CONTENT_TXT_SCALE_FOUR_SECONDS {
            get {
                return ResourceManager.GetString("CONTENT_TXT_SCALE_FOUR_SECONDS", resourceCulture);
            }
        }
        
        public static string CONTENT_TXT_SCALE_ONE_MINUTES {
            get {
                return ResourceManager.GetString("CONTENT_TXT_SCALE_ONE_MINUTES", resourceCulture);
            }
        }
        
        public static string CONTENT_TXT_SCALE_ONE_SECONDS {
            get {
                return ResourceManager.GetString("CONTENT_TXT_SCALE_ONE_SECONDS", resourceCulture);
            }
        }
        
        public static string CONTENT_TXT_SCALE_TEN_MINUTES {
            get {
                return ResourceManager.GetString("CONTENT_TXT_SCALE_TEN_MINUTES", resourceCulture);
            }
        }
        
        public static string CONTENT_TXT_SCALE_TEN_SECONDS {
            get {
                return ResourceManager.GetString("CONTENT_TXT_SCALE_TEN_SECONDS", resourceCulture);
            }
        }
        
        public static string CONTENT_TXT_SCALE_THIRTY_MINUTES {
            get {
                return ResourceManager.GetString("CONTENT_TXT_SCALE_THIRTY_MINUTES", resourceCulture);
            }
        }
        
        public static string CONTENT_TXT_SCALE_TWENTY_SECONDS {
            get {
                return ResourceManager.GetString("CONTENT_TXT_SCALE_TWENTY_SECONDS", resourceCulture);
            }
        }
        
        public static string CONTENT_TXT_SCALE_TWO_MINUTES {
            get {
                return ResourceManager.GetString("CONTENT_TXT_SCALE_TWO_MINUTES", resourceCulture);
            }
        }
        
        public static string CONTENT_TXT_SCALE_TWO_SECONDS {
            get {
                return ResourceManager.GetString("CONTENT_TXT_SCALE_TWO_SECONDS", resourceCulture);
            }
        }
        
        public static string CONTEXT_ADD {
            get {
                return ResourceManager.GetString("CONTEXT_ADD", resourceCulture);
            }
        }
        
        public static string CONTEXT_ADD_CAPTURE {
            get {
                return ResourceManager.GetString("CONTEXT_ADD_CAPTURE", resourceCulture);
            }
        }
        
        public static string CONTEXT_ADD_TAG {
            get {
                return ResourceManager.GetString("CONTEXT_ADD_TAG", resourceCulture);
            }
        }
        
        public static string CONTEXT_ALL_DELETE {
            get {
                return ResourceManager.GetString("CONTEXT_ALL_DELETE", resourceCulture);
            }
        }
        
        public static string CONTEXT_CAPTURE {
            get {
                return ResourceManager.GetString("CONTEXT_CAPTURE", resourceCulture);
            }
        }
        
        public static string CONTEXT_CAPTURE_IMPORT {
            get {
                return ResourceManager.GetString("CONTEXT_CAPTURE_IMPORT", resourceCulture);
            }
        }
        
        public static string CONTEXT_CREATE_NARRATION {
            get {
                return ResourceManager.GetString("CONTEXT_CREATE_NARRATION", resourceCulture);
            }
        }
        
        public static string CONTEXT_DELETE {
            get {
                return ResourceManager.GetString("CONTEXT_DELETE", resourceCulture);
            }
        }
        
        public static string CONTEXT_DOCUMENT_IMPORT {
            get {
                return ResourceManager.GetString("CONTEXT_DOCUMENT_IMPORT", resourceCulture);
            }
        }
        
        public static string CONTEXT_DOWNLOAD_FORBIDDEN {
            get {
                return ResourceManager.GetString("CONTEXT_DOWNLOAD_FORBIDDEN", resourceCulture);
            }
        }
        
        public static string CONTEXT_DOWNLOAD_PERMIT {
            get {
                return ResourceManager.GetString("CONTEXT_DOWNLOAD_PERMIT", resourceCulture);
            }
        }
        
        public static string CONTEXT_ICON {
            get {
                return ResourceManager.GetString("CONTEXT_ICON", resourceCulture);
            }
        }
        
        public static string CONTEXT_IMPORT {
            get {
                return ResourceManager.GetString("CONTEXT_IMPORT", resourceCulture);
            }
        }
        
        public static string CONTEXT_LIST {
            get {
                return ResourceManager.GetString("CONTEXT_LIST", resourceCulture);
            }
        }
        
        public static string CONTEXT_NARRATION_IMPORT {
            get {
                return ResourceManager.GetString("CONTEXT_NARRATION_IMPORT", resourceCulture);
            }
        }
        
        public static string CONTEXT_PROPERTY {
            get {
                return ResourceManager.GetString("CONTEXT_PROPERTY", resourceCulture);
            }
        }
        
        public static string CONTEXT_SCRIPT_OFFSET {
            get {
                return ResourceManager.GetString("CONTEXT_SCRIPT_OFFSET", resourceCulture);
            }
        }
        
        public static string CONTEXT_SETTING_CAPTION {
            get {
                return ResourceManager.GetString("CONTEXT_SETTING_CAPTION", resourceCulture);
            }
        }
        
        public static string CONTEXT_SETTING_CAPTURE {
            get {
                return ResourceManager.GetString("CONTEXT_SETTING_CAPTURE", resourceCulture);
            }
        }
        
        public static string CONTEXT_SETTING_COMMAND {
            get {
                return ResourceManager.GetString("CONTEXT_SETTING_COMMAND", resourceCulture);
            }
        }
        
        public static string CONTEXT_SETTING_NARRATION {
            get {
                return ResourceManager.GetString("CONTEXT_SETTING_NARRATION", resourceCulture);
            }
        }
        
        public static string CONTEXT_SETTING_SOURCE_DEVIDE {
            get {
                return ResourceManager.GetString("CONTEXT_SETTING_SOURCE_DEVIDE", resourceCulture);
            }
        }
        
        public static string CONTEXT_SETTING_TAG {
            get {
                return ResourceManager.GetString("CONTEXT_SETTING_TAG", resourceCulture);
            }
        }
        
        public static string CONTEXT_SETTING_TIME_INDEX {
            get {
                return ResourceManager.GetString("CONTEXT_SETTING_TIME_INDEX", resourceCulture);
            }
        }
        
        public static string CONTEXT_SLIDE_IMPORT {
            get {
                return ResourceManager.GetString("CONTEXT_SLIDE_IMPORT", resourceCulture);
            }
        }
        
        public static string CONTEXT_SOURCE_IMPORT {
            get {
                return ResourceManager.GetString("CONTEXT_SOURCE_IMPORT", resourceCulture);
            }
        }
        
        public static string CONTEXT_THUMBNAIL {
            get {
                return ResourceManager.GetString("CONTEXT_THUMBNAIL", resourceCulture);
            }
        }
        
        public static string DATAGRID_COMMAND {
            get {
                return ResourceManager.GetString("DATAGRID_COMMAND", resourceCulture);
            }
        }
        
        public static string DATAGRID_COMMENT {
            get {
                return ResourceManager.GetString("DATAGRID_COMMENT", resourceCulture);
            }
        }
        
        public static string DATAGRID_END_TIME {
            get {
                return ResourceManager.GetString("DATAGRID_END_TIME", resourceCulture);
            }
        }
        
        public static string DATAGRID_FILE_NAME {
            get {
                return ResourceManager.GetString("DATAGRID_FILE_NAME", resourceCulture);
            }
        }
        
        public static string DATAGRID_INFORMATION {
            get {
                return ResourceManager.GetString("DATAGRID_INFORMATION", resourceCulture);
            }
        }
        
        public static string DATAGRID_KEYWORD {
            get {
                return ResourceManager.GetString("DATAGRID_KEYWORD", resourceCulture);
            }
        }
        
        public static string DATAGRID_START_TIME {
            get {
                return ResourceManager.GetString("DATAGRID_START_TIME", resourceCulture);
            }
        }
        
        public static string DATAGRID_STRING {
            get {
                return ResourceManager.GetString("DATAGRID_STRING", resourceCulture);
            }
        }
        
        public static string DATAGRID_TIME {
            get {
                return ResourceManager.GetString("DATAGRID_TIME", resourceCulture);
            }
        }
        
        public static string DATAGRID_TITLE {
            get {
                return ResourceManager.GetString("DATAGRID_TITLE", resourceCulture);
            }
        }
        
        public static string DATAGRID_URL {
            get {
                return ResourceManager.GetString("DATAGRID_URL", resourceCulture);
            }
        }
        
        public static string DATETIME_FORMAT {
            get {
                return ResourceManager.GetString("DATETIME_FORMAT", resourceCulture);
            }
        }
        
        public static string DIALOG_ALL_EXTENSION {
            get {
                return ResourceManager.GetString("DIALOG_ALL_EXTENSION", resourceCulture);
            }
        }
        
        public static string DIALOG_DAPX_DAF__EXTENSION {
            get {
                return ResourceManager.GetString("DIALOG_DAPX_DAF__EXTENSION", resourceCulture);
            }
        }
        
        public static string DIALOG_SOURCE_ALL_EXTENSION {
            get {
                return ResourceManager.GetString("DIALOG_SOURCE_ALL_EXTENSION", resourceCulture);
            }
        }
        
        public static string DIALOG_TITLE {
            get {
                return ResourceManager.GetString("DIALOG_TITLE", resourceCulture);
            }
        }
        
        public static string DOCUMENT_BMP {
            get {
                return ResourceManager.GetString("DOCUMENT_BMP", resourceCulture);
            }
        }
        
        public static string DOCUMENT_CSV {
            get {
                return ResourceManager.GetString("DOCUMENT_CSV", resourceCulture);
            }
        }
        
        public static string DOCUMENT_DOC {
            get {
                return ResourceManager.GetString("DOCUMENT_DOC", resourceCulture);
            }
        }
        
        public static string DOCUMENT_DOCX {
            get {
                return ResourceManager.GetString("DOCUMENT_DOCX", resourceCulture);
            }
        }
        
        public static string DOCUMENT_GIF {
            get {
                return ResourceManager.GetString("DOCUMENT_GIF", resourceCulture);
            }
        }
        
        public static string DOCUMENT_HTML {
            get {
                return ResourceManager.GetString("DOCUMENT_HTML", resourceCulture);
            }
        }
        
        public static string DOCUMENT_JPG {
            get {
                return ResourceManager.GetString("DOCUMENT_JPG", resourceCulture);
            }
        }
        
        public static string DOCUMENT_OTHER {
            get {
                return ResourceManager.GetString("DOCUMENT_OTHER", resourceCulture);
            }
        }
        
        public static string DOCUMENT_PDF {
            get {
                return ResourceManager.GetString("DOCUMENT_PDF", resourceCulture);
            }
        }
        
        public static string DOCUMENT_PNG {
            get {
                return ResourceManager.GetString("DOCUMENT_PNG", resourceCulture);
            }
        }
        
        public static string DOCUMENT_PPT {
            get {
                return ResourceManager.GetString("DOCUMENT_PPT", resourceCulture);
            }
        }
        
        public static string DOCUMENT_PPTX {
            get {
                return ResourceManager.GetString("DOCUMENT_PPTX", resourceCulture);
            }
        }
        
        public static string DOCUMENT_TXT {
            get {
                return ResourceManager.GetString("DOCUMENT_TXT", resourceCulture);
            }
        }
        
        public static string DOCUMENT_WAV {
            get {
                return ResourceManager.GetString("DOCUMENT_WAV", resourceCulture);
            }
        }
        
        public static string DOCUMENT_XBD {
            get {
                return ResourceManager.GetString("DOCUMENT_XBD", resourceCulture);
            }
        }
        
        public static string DOCUMENT_XDW {
            get {
                return ResourceManager.GetString("DOCUMENT_XDW", resourceCulture);
            }
        }
        
        public static string DOCUMENT_XLS {
            get {
                return ResourceManager.GetString("DOCUMENT_XLS", resourceCulture);
            }
        }
        
        public static string DOCUMENT_XLSX {
            get {
                return ResourceManager.GetString("DOCUMENT_XLSX", resourceCulture);
            }
        }
        
        public static string DOCUMENT_XML {
            get {
                return ResourceManager.GetString("DOCUMENT_XML", resourceCulture);
            }
        }
        
        public static string DOCUMENT_ZIP {
            get {
                return ResourceManager.GetString("DOCUMENT_ZIP", resourceCulture);
            }
        }
        
        public static string DRAGDROP_FORMAT_CAPTURE {
            get {
                return ResourceManager.GetString("DRAGDROP_FORMAT_CAPTURE", resourceCulture);
            }
        }
        
        public static string DRAGDROP_FORMAT_PAGE {
            get {
                return ResourceManager.GetString("DRAGDROP_FORMAT_PAGE", resourceCulture);
            }
        }
        
        public static string DRAGDROP_FORMAT_POINTER_COMMAND {
            get {
                return ResourceManager.GetString("DRAGDROP_FORMAT_POINTER_COMMAND", resourceCulture);
            }
        }
        
        public static string EX_CAPTURE_IMPORT_STATE {
            get {
                return ResourceManager.GetString("EX_CAPTURE_IMPORT_STATE", resourceCulture);
            }
        }
        
        public static string EX_DAF_CONVERT_STATE {
            get {
                return ResourceManager.GetString("EX_DAF_CONVERT_STATE", resourceCulture);
            }
        }
        
        public static string EX_DAF_CONVERT_STATE_ABORT {
            get {
                return ResourceManager.GetString("EX_DAF_CONVERT_STATE_ABORT", resourceCulture);
            }
        }
        
        public static string EX_DAF_CONVERT_STATE_COMPLETE {
            get {
                return ResourceManager.GetString("EX_DAF_CONVERT_STATE_COMPLETE", resourceCulture);
            }
        }
        
        public static string EX_DAF_CONVERT_STATE_EXCLUDE {
            get {
                return ResourceManager.GetString("EX_DAF_CONVERT_STATE_EXCLUDE", resourceCulture);
            }
        }
        
        public static string EX_DAF_CONVERT_STATE_NO_SOURCE {
            get {
                return ResourceManager.GetString("EX_DAF_CONVERT_STATE_NO_SOURCE", resourceCulture);
            }
        }
        
        public static string EX_DAF_OPEN_STATE {
            get {
                return ResourceManager.GetString("EX_DAF_OPEN_STATE", resourceCulture);
            }
        }
        
        public static string EX_DOCUMENT_IMPORT_STATE {
            get {
                return ResourceManager.GetString("EX_DOCUMENT_IMPORT_STATE", resourceCulture);
            }
        }
        
        public static string EX_HANDLER_CANNOT_SET_MODE {
            get {
                return ResourceManager.GetString("EX_HANDLER_CANNOT_SET_MODE", resourceCulture);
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
        
        public static string EX_MICROPHONE_DEVICE_INVALIDATED_ERROR {
            get {
                return ResourceManager.GetString("EX_MICROPHONE_DEVICE_INVALIDATED_ERROR", resourceCulture);
            }
        }
        
        public static string EX_OPTION_DIALOG_AUDIO_SETTING {
            get {
                return ResourceManager.GetString("EX_OPTION_DIALOG_AUDIO_SETTING", resourceCulture);
            }
        }
        
        public static string EX_PAGE_BROWSER_CONTROL_INVALID_POINTER_VALUE {
            get {
                return ResourceManager.GetString("EX_PAGE_BROWSER_CONTROL_INVALID_POINTER_VALUE", resourceCulture);
            }
        }
        
        public static string EX_PAGE_BROWSER_CONTROL_INVALID_URL {
            get {
                return ResourceManager.GetString("EX_PAGE_BROWSER_CONTROL_INVALID_URL", resourceCulture);
            }
        }
        
        public static string EX_PAGE_BROWSER_CONTROL_NO_FRAME {
            get {
                return ResourceManager.GetString("EX_PAGE_BROWSER_CONTROL_NO_FRAME", resourceCulture);
            }
        }
        
        public static string EX_PROJECT_OPEN_STATE {
            get {
                return ResourceManager.GetString("EX_PROJECT_OPEN_STATE", resourceCulture);
            }
        }
        
        public static string EX_PROJECT_SAVE_STATE {
            get {
                return ResourceManager.GetString("EX_PROJECT_SAVE_STATE", resourceCulture);
            }
        }
        
        public static string EX_SLIDE_IMPORT_STATE {
            get {
                return ResourceManager.GetString("EX_SLIDE_IMPORT_STATE", resourceCulture);
            }
        }
        
        public static string EX_SOURCE_IS_IN_USE {
            get {
                return ResourceManager.GetString("EX_SOURCE_IS_IN_USE", resourceCulture);
            }
        }
        
        public static string EX_SOURCE_NOT_FOUND {
            get {
                return ResourceManager.GetString("EX_SOURCE_NOT_FOUND", resourceCulture);
            }
        }
        
        public static string EX_SOURCE_NOT_OVERWRITE {
            get {
                return ResourceManager.GetString("EX_SOURCE_NOT_OVERWRITE", resourceCulture);
            }
        }
        
        public static string EX_SOURCE_VIDEO_IMPORT_DIALOG {
            get {
                return ResourceManager.GetString("EX_SOURCE_VIDEO_IMPORT_DIALOG", resourceCulture);
            }
        }
        
        public static string EX_SOURCE_VIDEO_IMPORT_DIALOG_AUDIO_TRACK {
            get {
                return ResourceManager.GetString("EX_SOURCE_VIDEO_IMPORT_DIALOG_AUDIO_TRACK", resourceCulture);
            }
        }
        
        public static string EX_SOURCE_VIDEO_IMPORT_DIALOG_FORMAT {
            get {
                return ResourceManager.GetString("EX_SOURCE_VIDEO_IMPORT_DIALOG_FORMAT", resourceCulture);
            }
        }
        
        public static string EX_SOURCE_VIDEO_IMPORT_DIALOG_MEDIAINFO {
            get {
                return ResourceManager.GetString("EX_SOURCE_VIDEO_IMPORT_DIALOG_MEDIAINFO", resourceCulture);
            }
        }
        
        public static string EX_SOURCE_VIDEO_IMPORT_DIALOG_SNAPSHOT {
            get {
                return ResourceManager.GetString("EX_SOURCE_VIDEO_IMPORT_DIALOG_SNAPSHOT", resourceCulture);
            }
        }
        
        public static string EX_SOURCE_VIDEO_IMPORT_DIALOG_VIDEO_TRACK {
            get {
                return ResourceManager.GetString("EX_SOURCE_VIDEO_IMPORT_DIALOG_VIDEO_TRACK", resourceCulture);
            }
        }
        
        public static string EX_SOURCE_VIDEO_IMPORT_DIALOG1 {
            get {
                return ResourceManager.GetString("EX_SOURCE_VIDEO_IMPORT_DIALOG1", resourceCulture);
            }
        }
        
        public static string EX_TIMELINE_MAGNIFICATION {
            get {
                return ResourceManager.GetString("EX_TIMELINE_MAGNIFICATION", resourceCulture);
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
        
        public static string FILE_NAME_CAPTURE {
            get {
                return ResourceManager.GetString("FILE_NAME_CAPTURE", resourceCulture);
            }
        }
        
        public static string FILE_NAME_JPEG_IMAGE_PATH {
            get {
                return ResourceManager.GetString("FILE_NAME_JPEG_IMAGE_PATH", resourceCulture);
            }
        }
        
        public static string FILE_NAME_OTHER_IMAGE_PATH {
            get {
                return ResourceManager.GetString("FILE_NAME_OTHER_IMAGE_PATH", resourceCulture);
            }
        }
        
        public static string FILE_NAME_PDF_IMAGE_PATH {
            get {
                return ResourceManager.GetString("FILE_NAME_PDF_IMAGE_PATH", resourceCulture);
            }
        }
        
        public static string FILE_NAME_POINTER {
            get {
                return ResourceManager.GetString("FILE_NAME_POINTER", resourceCulture);
            }
        }
        
        public static string FILE_NAME_POINTER_BLUE {
            get {
                return ResourceManager.GetString("FILE_NAME_POINTER_BLUE", resourceCulture);
            }
        }
        
        public static string FILE_NAME_POINTER_GREEN {
            get {
                return ResourceManager.GetString("FILE_NAME_POINTER_GREEN", resourceCulture);
            }
        }
        
        public static string FILE_NAME_POINTER_NONE {
            get {
                return ResourceManager.GetString("FILE_NAME_POINTER_NONE", resourceCulture);
            }
        }
        
        public static string FILE_NAME_POINTER_RED {
            get {
                return ResourceManager.GetString("FILE_NAME_POINTER_RED", resourceCulture);
            }
        }
        
        public static string FILE_NAME_PPTX_IMAGE_PATH {
            get {
                return ResourceManager.GetString("FILE_NAME_PPTX_IMAGE_PATH", resourceCulture);
            }
        }
        
        public static string FILE_NAME_PREVIEW_GUIDE {
            get {
                return ResourceManager.GetString("FILE_NAME_PREVIEW_GUIDE", resourceCulture);
            }
        }
        
        public static string FILE_NAME_RECORD_GUIDE {
            get {
                return ResourceManager.GetString("FILE_NAME_RECORD_GUIDE", resourceCulture);
            }
        }
        
        public static string FILE_NAME_SLIDE {
            get {
                return ResourceManager.GetString("FILE_NAME_SLIDE", resourceCulture);
            }
        }
        
        public static string FILE_NAME_TAG {
            get {
                return ResourceManager.GetString("FILE_NAME_TAG", resourceCulture);
            }
        }
        
        public static string FILE_NAME_URL_IMAGE {
            get {
                return ResourceManager.GetString("FILE_NAME_URL_IMAGE", resourceCulture);
            }
        }
        
        public static string FILE_NAME_URL_IMAGE_PATH {
            get {
                return ResourceManager.GetString("FILE_NAME_URL_IMAGE_PATH", resourceCulture);
            }
        }
        
        public static string FILE_NAME_VIDEO_IMAGE_PATH {
            get {
                return ResourceManager.GetString("FILE_NAME_VIDEO_IMAGE_PATH", resourceCulture);
            }
        }
        
        public static string FILE_NAME_XDW_IMAGE_PATH {
            get {
                return ResourceManager.GetString("FILE_NAME_XDW_IMAGE_PATH", resourceCulture);
            }
        }
        
        public static string FILTER_CAPTURE {
            get {
                return ResourceManager.GetString("FILTER_CAPTURE", resourceCulture);
            }
        }
        
        public static string FILTER_DAF {
            get {
                return ResourceManager.GetString("FILTER_DAF", resourceCulture);
            }
        }
        
        public static string FILTER_PROJECT {
            get {
                return ResourceManager.GetString("FILTER_PROJECT", resourceCulture);
            }
        }
        
        public static string FILTER_SCRIPT_FILE {
            get {
                return ResourceManager.GetString("FILTER_SCRIPT_FILE", resourceCulture);
            }
        }
        
        public static string FILTER_SLIDE_IMPORT {
            get {
                return ResourceManager.GetString("FILTER_SLIDE_IMPORT", resourceCulture);
            }
        }
        
        public static string FILTER_SOURCE_FILE {
            get {
                return ResourceManager.GetString("FILTER_SOURCE_FILE", resourceCulture);
            }
        }
        
        public static string FOLDER_NAME_COMMON_CONTENTS {
            get {
                return ResourceManager.GetString("FOLDER_NAME_COMMON_CONTENTS", resourceCulture);
            }
        }
        
        public static string FOLDER_NAME_CONTENTS {
            get {
                return ResourceManager.GetString("FOLDER_NAME_CONTENTS", resourceCulture);
            }
        }
        
        public static System.Drawing.Icon FX_DA {
            get {
                object obj = ResourceManager.GetObject("FX_DA", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static string IMAGE_INDEX_PROJECT_CAPTION {
            get {
                return ResourceManager.GetString("IMAGE_INDEX_PROJECT_CAPTION", resourceCulture);
            }
        }
        
        public static string IMAGE_INDEX_PROJECT_FOLDER {
            get {
                return ResourceManager.GetString("IMAGE_INDEX_PROJECT_FOLDER", resourceCulture);
            }
        }
        
        public static string IMAGE_INDEX_PROJECT_INDEX {
            get {
                return ResourceManager.GetString("IMAGE_INDEX_PROJECT_INDEX", resourceCulture);
            }
        }
        
        public static string IMAGE_INDEX_PROJECT_METADATA {
            get {
                return ResourceManager.GetString("IMAGE_INDEX_PROJECT_METADATA", resourceCulture);
            }
        }
        
        public static string IMAGE_INDEX_PROJECT_NARRATION {
            get {
                return ResourceManager.GetString("IMAGE_INDEX_PROJECT_NARRATION", resourceCulture);
            }
        }
        
        public static string IMAGE_INDEX_PROJECT_SOUND {
            get {
                return ResourceManager.GetString("IMAGE_INDEX_PROJECT_SOUND", resourceCulture);
            }
        }
        
        public static string IMAGE_INDEX_PROJECT_SOURCEFOLDER {
            get {
                return ResourceManager.GetString("IMAGE_INDEX_PROJECT_SOURCEFOLDER", resourceCulture);
            }
        }
        
        public static string LABEL_ATTRIBUTE1 {
            get {
                return ResourceManager.GetString("LABEL_ATTRIBUTE1", resourceCulture);
            }
        }
        
        public static string LABEL_ATTRIBUTE10 {
            get {
                return ResourceManager.GetString("LABEL_ATTRIBUTE10", resourceCulture);
            }
        }
        
        public static string LABEL_ATTRIBUTE2 {
            get {
                return ResourceManager.GetString("LABEL_ATTRIBUTE2", resourceCulture);
            }
        }
        
        public static string LABEL_ATTRIBUTE3 {
            get {
                return ResourceManager.GetString("LABEL_ATTRIBUTE3", resourceCulture);
            }
        }
        
        public static string LABEL_ATTRIBUTE4 {
            get {
                return ResourceManager.GetString("LABEL_ATTRIBUTE4", resourceCulture);
            }
        }
        
        public static string LABEL_ATTRIBUTE5 {
            get {
                return ResourceManager.GetString("LABEL_ATTRIBUTE5", resourceCulture);
            }
        }
        
        public static string LABEL_ATTRIBUTE6 {
            get {
                return ResourceManager.GetString("LABEL_ATTRIBUTE6", resourceCulture);
            }
        }
        
        public static string LABEL_ATTRIBUTE7 {
            get {
                return ResourceManager.GetString("LABEL_ATTRIBUTE7", resourceCulture);
            }
        }
        
        public static string LABEL_ATTRIBUTE8 {
            get {
                return ResourceManager.GetString("LABEL_ATTRIBUTE8", resourceCulture);
            }
        }
        
        public static string LABEL_ATTRIBUTE9 {
            get {
                return ResourceManager.GetString("LABEL_ATTRIBUTE9", resourceCulture);
            }
        }
        
        public static string LABEL_AUDIO_DEVICE {
            get {
                return ResourceManager.GetString("LABEL_AUDIO_DEVICE", resourceCulture);
            }
        }
        
        public static string LABEL_AUDIO_OUTPUT {
            get {
                return ResourceManager.GetString("LABEL_AUDIO_OUTPUT", resourceCulture);
            }
        }
        
        public static string LABEL_AUDIOOUTPUT {
            get {
                return ResourceManager.GetString("LABEL_AUDIOOUTPUT", resourceCulture);
            }
        }
        
        public static string LABEL_AUDIOOUTPUT_MOVIEOUTPUT {
            get {
                return ResourceManager.GetString("LABEL_AUDIOOUTPUT_MOVIEOUTPUT", resourceCulture);
            }
        }
        
        public static string LABEL_AUTHOR {
            get {
                return ResourceManager.GetString("LABEL_AUTHOR", resourceCulture);
            }
        }
        
        public static string LABEL_BACKGROUND {
            get {
                return ResourceManager.GetString("LABEL_BACKGROUND", resourceCulture);
            }
        }
        
        public static string LABEL_BITRATE {
            get {
                return ResourceManager.GetString("LABEL_BITRATE", resourceCulture);
            }
        }
        
        public static string LABEL_BOTH {
            get {
                return ResourceManager.GetString("LABEL_BOTH", resourceCulture);
            }
        }
        
        public static string LABEL_CAPTION {
            get {
                return ResourceManager.GetString("LABEL_CAPTION", resourceCulture);
            }
        }
        
        public static string LABEL_CAPTURE_DURATION {
            get {
                return ResourceManager.GetString("LABEL_CAPTURE_DURATION", resourceCulture);
            }
        }
        
        public static string LABEL_CAPTURE_EXECUTE {
            get {
                return ResourceManager.GetString("LABEL_CAPTURE_EXECUTE", resourceCulture);
            }
        }
        
        public static string LABEL_CAPTURE_TITLE {
            get {
                return ResourceManager.GetString("LABEL_CAPTURE_TITLE", resourceCulture);
            }
        }
        
        public static string LABEL_CHARACTER_SIZE {
            get {
                return ResourceManager.GetString("LABEL_CHARACTER_SIZE", resourceCulture);
            }
        }
        
        public static string LABEL_COMMAND_COUNT {
            get {
                return ResourceManager.GetString("LABEL_COMMAND_COUNT", resourceCulture);
            }
        }
        
        public static string LABEL_COMMAND_TYPE_PAGE {
            get {
                return ResourceManager.GetString("LABEL_COMMAND_TYPE_PAGE", resourceCulture);
            }
        }
        
        public static string LABEL_COMMAND_TYPE_POINTER {
            get {
                return ResourceManager.GetString("LABEL_COMMAND_TYPE_POINTER", resourceCulture);
            }
        }
        
        public static string LABEL_COMMENT {
            get {
                return ResourceManager.GetString("LABEL_COMMENT", resourceCulture);
            }
        }
        
        public static string LABEL_CONTENT_CAPTUER {
            get {
                return ResourceManager.GetString("LABEL_CONTENT_CAPTUER", resourceCulture);
            }
        }
        
        public static string LABEL_CONTENT_COPYRIGHT_NAME {
            get {
                return ResourceManager.GetString("LABEL_CONTENT_COPYRIGHT_NAME", resourceCulture);
            }
        }
        
        public static string LABEL_CONTENT_MOUCE_CURSOR {
            get {
                return ResourceManager.GetString("LABEL_CONTENT_MOUCE_CURSOR", resourceCulture);
            }
        }
        
        public static string LABEL_CONTENT_RANGE_SCOPE {
            get {
                return ResourceManager.GetString("LABEL_CONTENT_RANGE_SCOPE", resourceCulture);
            }
        }
        
        public static string LABEL_CONTENT_TAG {
            get {
                return ResourceManager.GetString("LABEL_CONTENT_TAG", resourceCulture);
            }
        }
        
        public static string LABEL_CONTENT_TALKPITCH_SCOPE {
            get {
                return ResourceManager.GetString("LABEL_CONTENT_TALKPITCH_SCOPE", resourceCulture);
            }
        }
        
        public static string LABEL_CONTENT_TALKSPEED_SCOPE {
            get {
                return ResourceManager.GetString("LABEL_CONTENT_TALKSPEED_SCOPE", resourceCulture);
            }
        }
        
        public static string LABEL_CONTENT_VOLUME_SCOPE {
            get {
                return ResourceManager.GetString("LABEL_CONTENT_VOLUME_SCOPE", resourceCulture);
            }
        }
        
        public static string LABEL_CONTENTS_TYPE_SELECT {
            get {
                return ResourceManager.GetString("LABEL_CONTENTS_TYPE_SELECT", resourceCulture);
            }
        }
        
        public static string LABEL_COPYRIGHT {
            get {
                return ResourceManager.GetString("LABEL_COPYRIGHT", resourceCulture);
            }
        }
        
        public static string LABEL_DOCUMENT_CONTENTS {
            get {
                return ResourceManager.GetString("LABEL_DOCUMENT_CONTENTS", resourceCulture);
            }
        }
        
        public static string LABEL_EDIT_MODE {
            get {
                return ResourceManager.GetString("LABEL_EDIT_MODE", resourceCulture);
            }
        }
        
        public static string LABEL_END_TIME {
            get {
                return ResourceManager.GetString("LABEL_END_TIME", resourceCulture);
            }
        }
        
        public static string LABEL_ENGLISH {
            get {
                return ResourceManager.GetString("LABEL_ENGLISH", resourceCulture);
            }
        }
        
        public static string LABEL_EXECUTE_TIME {
            get {
                return ResourceManager.GetString("LABEL_EXECUTE_TIME", resourceCulture);
            }
        }
        
        public static string LABEL_EXECUTE_TIME_UNIT {
            get {
                return ResourceManager.GetString("LABEL_EXECUTE_TIME_UNIT", resourceCulture);
            }
        }
        
        public static string LABEL_EXISTING_CONTENTS {
            get {
                return ResourceManager.GetString("LABEL_EXISTING_CONTENTS", resourceCulture);
            }
        }
        
        public static string LABEL_FILE {
            get {
                return ResourceManager.GetString("LABEL_FILE", resourceCulture);
            }
        }
        
        public static string LABEL_FILE_DRAG_AND_DROP {
            get {
                return ResourceManager.GetString("LABEL_FILE_DRAG_AND_DROP", resourceCulture);
            }
        }
        
        public static string LABEL_FILE_NAME {
            get {
                return ResourceManager.GetString("LABEL_FILE_NAME", resourceCulture);
            }
        }
        
        public static string LABEL_FILE_SELECT {
            get {
                return ResourceManager.GetString("LABEL_FILE_SELECT", resourceCulture);
            }
        }
        
        public static string LABEL_GUIDE_PREVIEW1 {
            get {
                return ResourceManager.GetString("LABEL_GUIDE_PREVIEW1", resourceCulture);
            }
        }
        
        public static string LABEL_GUIDE_PREVIEW2 {
            get {
                return ResourceManager.GetString("LABEL_GUIDE_PREVIEW2", resourceCulture);
            }
        }
        
        public static string LABEL_GUIDE_PREVIEW3 {
            get {
                return ResourceManager.GetString("LABEL_GUIDE_PREVIEW3", resourceCulture);
            }
        }
        
        public static string LABEL_GUIDE_RECORD1 {
            get {
                return ResourceManager.GetString("LABEL_GUIDE_RECORD1", resourceCulture);
            }
        }
        
        public static string LABEL_GUIDE_RECORD2 {
            get {
                return ResourceManager.GetString("LABEL_GUIDE_RECORD2", resourceCulture);
            }
        }
        
        public static string LABEL_GUIDE_RECORD3 {
            get {
                return ResourceManager.GetString("LABEL_GUIDE_RECORD3", resourceCulture);
            }
        }
        
        public static string LABEL_HOUR {
            get {
                return ResourceManager.GetString("LABEL_HOUR", resourceCulture);
            }
        }
        
        public static string LABEL_IMPORT_LIST {
            get {
                return ResourceManager.GetString("LABEL_IMPORT_LIST", resourceCulture);
            }
        }
        
        public static string LABEL_JAPANESE {
            get {
                return ResourceManager.GetString("LABEL_JAPANESE", resourceCulture);
            }
        }
        
        public static string LABEL_KEYWORD {
            get {
                return ResourceManager.GetString("LABEL_KEYWORD", resourceCulture);
            }
        }
        
        public static string LABEL_MINUTE {
            get {
                return ResourceManager.GetString("LABEL_MINUTE", resourceCulture);
            }
        }
        
        public static string LABEL_NEXT {
            get {
                return ResourceManager.GetString("LABEL_NEXT", resourceCulture);
            }
        }
        
        public static string LABEL_NONE {
            get {
                return ResourceManager.GetString("LABEL_NONE", resourceCulture);
            }
        }
        
        public static string LABEL_NUMERICAL {
            get {
                return ResourceManager.GetString("LABEL_NUMERICAL", resourceCulture);
            }
        }
        
        public static string LABEL_ONE_TENTH_SECOND {
            get {
                return ResourceManager.GetString("LABEL_ONE_TENTH_SECOND", resourceCulture);
            }
        }
        
        public static string LABEL_OPEN_CONTENT {
            get {
                return ResourceManager.GetString("LABEL_OPEN_CONTENT", resourceCulture);
            }
        }
        
        public static string LABEL_OUTPUT_CONTENTS_TYPE_SELECT {
            get {
                return ResourceManager.GetString("LABEL_OUTPUT_CONTENTS_TYPE_SELECT", resourceCulture);
            }
        }
        
        public static string LABEL_PAGE_CHANGE {
            get {
                return ResourceManager.GetString("LABEL_PAGE_CHANGE", resourceCulture);
            }
        }
        
        public static string LABEL_PAGE_COUNT {
            get {
                return ResourceManager.GetString("LABEL_PAGE_COUNT", resourceCulture);
            }
        }
        
        public static string LABEL_PAGE_NAME_FORMAT {
            get {
                return ResourceManager.GetString("LABEL_PAGE_NAME_FORMAT", resourceCulture);
            }
        }
        
        public static string LABEL_PAGE_TITLE {
            get {
                return ResourceManager.GetString("LABEL_PAGE_TITLE", resourceCulture);
            }
        }
        
        public static string LABEL_PITCH {
            get {
                return ResourceManager.GetString("LABEL_PITCH", resourceCulture);
            }
        }
        
        public static string LABEL_POINTER {
            get {
                return ResourceManager.GetString("LABEL_POINTER", resourceCulture);
            }
        }
        
        public static string LABEL_POINTER_COLOR {
            get {
                return ResourceManager.GetString("LABEL_POINTER_COLOR", resourceCulture);
            }
        }
        
        public static string LABEL_POINTER_COLOR_BLUE {
            get {
                return ResourceManager.GetString("LABEL_POINTER_COLOR_BLUE", resourceCulture);
            }
        }
        
        public static string LABEL_POINTER_COLOR_GREEN {
            get {
                return ResourceManager.GetString("LABEL_POINTER_COLOR_GREEN", resourceCulture);
            }
        }
        
        public static string LABEL_POINTER_COLOR_NONE {
            get {
                return ResourceManager.GetString("LABEL_POINTER_COLOR_NONE", resourceCulture);
            }
        }
        
        public static string LABEL_POINTER_COLOR_RED {
            get {
                return ResourceManager.GetString("LABEL_POINTER_COLOR_RED", resourceCulture);
            }
        }
        
        public static string LABEL_PREVIEW_MODE {
            get {
                return ResourceManager.GetString("LABEL_PREVIEW_MODE", resourceCulture);
            }
        }
        
        public static string LABEL_PRODUCT_NAME_OEM {
            get {
                return ResourceManager.GetString("LABEL_PRODUCT_NAME_OEM", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_CAPTURE {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_CAPTURE", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_CAPTURE_COMMAND {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_CAPTURE_COMMAND", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_CAPTURESCRIPT {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_CAPTURESCRIPT", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_CAPTURESCRIPT_ERROR {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_CAPTURESCRIPT_ERROR", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_DOC {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_DOC", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_DOCUMENT {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_DOCUMENT", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_DOCUMENT_NULL {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_DOCUMENT_NULL", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_METADATA {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_METADATA", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_METADATA_AUTHOR {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_METADATA_AUTHOR", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_METADATA_COPYRIGHT {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_METADATA_COPYRIGHT", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_METADATA_DESCRIPTION {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_METADATA_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_METADATA_KEYWORDS {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_METADATA_KEYWORDS", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_METADATA_TITLE {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_METADATA_TITLE", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_METADATA_TITLE_ERROR {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_METADATA_TITLE_ERROR", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_NARRATION {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_NARRATION", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_ROOT {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_ROOT", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_SCRIPT {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_SCRIPT", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_SCRIPT_ERROR {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_SCRIPT_ERROR", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_SCRIPT_PAGE {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_SCRIPT_PAGE", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_SCRIPT_POINTER {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_SCRIPT_POINTER", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_SLIDE {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_SLIDE", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_SLIDE_DOWNLOAD_NG {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_SLIDE_DOWNLOAD_NG", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_SLIDE_DOWNLOAD_OK {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_SLIDE_DOWNLOAD_OK", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_SLIDE_ERROR {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_SLIDE_ERROR", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_SLIDE_FILE {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_SLIDE_FILE", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_SLIDE_URL {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_SLIDE_URL", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_SRCFILE {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_SRCFILE", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_SRCFILE_CAPTION {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_SRCFILE_CAPTION", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_SRCFILE_INDEX {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_SRCFILE_INDEX", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_SRCFILE_NULL {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_SRCFILE_NULL", resourceCulture);
            }
        }
        
        public static string LABEL_PROJECT_WINDOW_NODE_TAG_COMMAND {
            get {
                return ResourceManager.GetString("LABEL_PROJECT_WINDOW_NODE_TAG_COMMAND", resourceCulture);
            }
        }
        
        public static string LABEL_RANGE {
            get {
                return ResourceManager.GetString("LABEL_RANGE", resourceCulture);
            }
        }
        
        public static string LABEL_RECORD_MODE {
            get {
                return ResourceManager.GetString("LABEL_RECORD_MODE", resourceCulture);
            }
        }
        
        public static string LABEL_RELATION_CAPTURE {
            get {
                return ResourceManager.GetString("LABEL_RELATION_CAPTURE", resourceCulture);
            }
        }
        
        public static string LABEL_RELATION_PAGE {
            get {
                return ResourceManager.GetString("LABEL_RELATION_PAGE", resourceCulture);
            }
        }
        
        public static string LABEL_REQUIRED_INPUT {
            get {
                return ResourceManager.GetString("LABEL_REQUIRED_INPUT", resourceCulture);
            }
        }
        
        public static string LABEL_SCREEN_CAPTURE_STATUS_INIT {
            get {
                return ResourceManager.GetString("LABEL_SCREEN_CAPTURE_STATUS_INIT", resourceCulture);
            }
        }
        
        public static string LABEL_SCREEN_CAPTURE_STATUS_PAUSE {
            get {
                return ResourceManager.GetString("LABEL_SCREEN_CAPTURE_STATUS_PAUSE", resourceCulture);
            }
        }
        
        public static string LABEL_SCREEN_CAPTURE_STATUS_STOP {
            get {
                return ResourceManager.GetString("LABEL_SCREEN_CAPTURE_STATUS_STOP", resourceCulture);
            }
        }
        
        public static string LABEL_SECOND {
            get {
                return ResourceManager.GetString("LABEL_SECOND", resourceCulture);
            }
        }
        
        public static string LABEL_SELECT_SIZE {
            get {
                return ResourceManager.GetString("LABEL_SELECT_SIZE", resourceCulture);
            }
        }
        
        public static string LABEL_SIMPLE_CAPTURE_CONTNETS {
            get {
                return ResourceManager.GetString("LABEL_SIMPLE_CAPTURE_CONTNETS", resourceCulture);
            }
        }
        
        public static string LABEL_SLIDE {
            get {
                return ResourceManager.GetString("LABEL_SLIDE", resourceCulture);
            }
        }
        
        public static string LABEL_SLIDE_VIDEO_CONTENTS {
            get {
                return ResourceManager.GetString("LABEL_SLIDE_VIDEO_CONTENTS", resourceCulture);
            }
        }
        
        public static string LABEL_SOUND_SEARCH_METHOD_SELECT {
            get {
                return ResourceManager.GetString("LABEL_SOUND_SEARCH_METHOD_SELECT", resourceCulture);
            }
        }
        
        public static string LABEL_SOURCE_CONVERSION {
            get {
                return ResourceManager.GetString("LABEL_SOURCE_CONVERSION", resourceCulture);
            }
        }
        
        public static string LABEL_SOURCE_NODE_SRCFILE {
            get {
                return ResourceManager.GetString("LABEL_SOURCE_NODE_SRCFILE", resourceCulture);
            }
        }
        
        public static string LABEL_SOURCE_NODE_SRCFILE_NULL {
            get {
                return ResourceManager.GetString("LABEL_SOURCE_NODE_SRCFILE_NULL", resourceCulture);
            }
        }
        
        public static string LABEL_START_MODE {
            get {
                return ResourceManager.GetString("LABEL_START_MODE", resourceCulture);
            }
        }
        
        public static string LABEL_START_TIME {
            get {
                return ResourceManager.GetString("LABEL_START_TIME", resourceCulture);
            }
        }
        
        public static string LABEL_STATUS_COMMAND {
            get {
                return ResourceManager.GetString("LABEL_STATUS_COMMAND", resourceCulture);
            }
        }
        
        public static string LABEL_STATUS_EASYCAPTURE_CAPTURE {
            get {
                return ResourceManager.GetString("LABEL_STATUS_EASYCAPTURE_CAPTURE", resourceCulture);
            }
        }
        
        public static string LABEL_STATUS_EASYCAPTURE_COMMAND {
            get {
                return ResourceManager.GetString("LABEL_STATUS_EASYCAPTURE_COMMAND", resourceCulture);
            }
        }
        
        public static string LABEL_STATUS_PAGE {
            get {
                return ResourceManager.GetString("LABEL_STATUS_PAGE", resourceCulture);
            }
        }
        
        public static string LABEL_STATUS_VIDEO {
            get {
                return ResourceManager.GetString("LABEL_STATUS_VIDEO", resourceCulture);
            }
        }
        
        public static string LABEL_TALK_SPEED {
            get {
                return ResourceManager.GetString("LABEL_TALK_SPEED", resourceCulture);
            }
        }
        
        public static string LABEL_TALKER_DETAIL_PARAMETER {
            get {
                return ResourceManager.GetString("LABEL_TALKER_DETAIL_PARAMETER", resourceCulture);
            }
        }
        
        public static string LABEL_TALKER_NAME {
            get {
                return ResourceManager.GetString("LABEL_TALKER_NAME", resourceCulture);
            }
        }
        
        public static string LABEL_TEXT {
            get {
                return ResourceManager.GetString("LABEL_TEXT", resourceCulture);
            }
        }
        
        public static string LABEL_TEXT_LIMIT {
            get {
                return ResourceManager.GetString("LABEL_TEXT_LIMIT", resourceCulture);
            }
        }
        
        public static string LABEL_TEXT_LIMIT_50 {
            get {
                return ResourceManager.GetString("LABEL_TEXT_LIMIT_50", resourceCulture);
            }
        }
        
        public static string LABEL_TIME_INDEX {
            get {
                return ResourceManager.GetString("LABEL_TIME_INDEX", resourceCulture);
            }
        }
        
        public static string LABEL_TIME_SPAN_EMPTY {
            get {
                return ResourceManager.GetString("LABEL_TIME_SPAN_EMPTY", resourceCulture);
            }
        }
        
        public static string LABEL_TITLE {
            get {
                return ResourceManager.GetString("LABEL_TITLE", resourceCulture);
            }
        }
        
        public static string LABEL_TYPE {
            get {
                return ResourceManager.GetString("LABEL_TYPE", resourceCulture);
            }
        }
        
        public static string LABEL_URL {
            get {
                return ResourceManager.GetString("LABEL_URL", resourceCulture);
            }
        }
        
        public static string LABEL_VERSION {
            get {
                return ResourceManager.GetString("LABEL_VERSION", resourceCulture);
            }
        }
        
        public static string LABEL_VIDEO_CONTENTS {
            get {
                return ResourceManager.GetString("LABEL_VIDEO_CONTENTS", resourceCulture);
            }
        }
        
        public static string LABEL_VIDEO_FILE_INFORMATION {
            get {
                return ResourceManager.GetString("LABEL_VIDEO_FILE_INFORMATION", resourceCulture);
            }
        }
        
        public static string LABEL_VIDEO_FILE_SELECT {
            get {
                return ResourceManager.GetString("LABEL_VIDEO_FILE_SELECT", resourceCulture);
            }
        }
        
        public static string LABEL_VIDEO_OUTPUT {
            get {
                return ResourceManager.GetString("LABEL_VIDEO_OUTPUT", resourceCulture);
            }
        }
        
        public static string LABEL_VIDEO_SIZE {
            get {
                return ResourceManager.GetString("LABEL_VIDEO_SIZE", resourceCulture);
            }
        }
        
        public static string LABEL_VIDEO_SIZE_240_180 {
            get {
                return ResourceManager.GetString("LABEL_VIDEO_SIZE_240_180", resourceCulture);
            }
        }
        
        public static string LABEL_VIDEO_SIZE_640_360 {
            get {
                return ResourceManager.GetString("LABEL_VIDEO_SIZE_640_360", resourceCulture);
            }
        }
        
        public static string LABEL_VIDEO_SIZE_720_1280 {
            get {
                return ResourceManager.GetString("LABEL_VIDEO_SIZE_720_1280", resourceCulture);
            }
        }
        
        public static string LABEL_VIDEO_WINDOW_STATUS_FORMAT {
            get {
                return ResourceManager.GetString("LABEL_VIDEO_WINDOW_STATUS_FORMAT", resourceCulture);
            }
        }
        
        public static string LABEL_VOLUME {
            get {
                return ResourceManager.GetString("LABEL_VOLUME", resourceCulture);
            }
        }
        
        public static string LABEL_WINDOW {
            get {
                return ResourceManager.GetString("LABEL_WINDOW", resourceCulture);
            }
        }
        
        public static string LABEL_WORK_DIRECTORY {
            get {
                return ResourceManager.GetString("LABEL_WORK_DIRECTORY", resourceCulture);
            }
        }
        
        public static string MENU_DELETE {
            get {
                return ResourceManager.GetString("MENU_DELETE", resourceCulture);
            }
        }
        
        public static string MENU_DISPLAY {
            get {
                return ResourceManager.GetString("MENU_DISPLAY", resourceCulture);
            }
        }
        
        public static string MENU_DOCUMENT_IMPORT {
            get {
                return ResourceManager.GetString("MENU_DOCUMENT_IMPORT", resourceCulture);
            }
        }
        
        public static string MENU_EDIT {
            get {
                return ResourceManager.GetString("MENU_EDIT", resourceCulture);
            }
        }
        
        public static string MENU_EDIT_MODE {
            get {
                return ResourceManager.GetString("MENU_EDIT_MODE", resourceCulture);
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
        
        public static string MENU_IMAGE_IMPORT {
            get {
                return ResourceManager.GetString("MENU_IMAGE_IMPORT", resourceCulture);
            }
        }
        
        public static string MENU_LAYER_ADD {
            get {
                return ResourceManager.GetString("MENU_LAYER_ADD", resourceCulture);
            }
        }
        
        public static string MENU_LAYER_DELETE {
            get {
                return ResourceManager.GetString("MENU_LAYER_DELETE", resourceCulture);
            }
        }
        
        public static string MENU_LAYER_LOWER {
            get {
                return ResourceManager.GetString("MENU_LAYER_LOWER", resourceCulture);
            }
        }
        
        public static string MENU_LAYER_SOURCE_DEVISION {
            get {
                return ResourceManager.GetString("MENU_LAYER_SOURCE_DEVISION", resourceCulture);
            }
        }
        
        public static string MENU_LAYER_UPPER {
            get {
                return ResourceManager.GetString("MENU_LAYER_UPPER", resourceCulture);
            }
        }
        
        public static string MENU_MANUAL {
            get {
                return ResourceManager.GetString("MENU_MANUAL", resourceCulture);
            }
        }
        
        public static string MENU_META_EDIT {
            get {
                return ResourceManager.GetString("MENU_META_EDIT", resourceCulture);
            }
        }
        
        public static string MENU_MODE {
            get {
                return ResourceManager.GetString("MENU_MODE", resourceCulture);
            }
        }
        
        public static string MENU_NAME_ADD_SAVE {
            get {
                return ResourceManager.GetString("MENU_NAME_ADD_SAVE", resourceCulture);
            }
        }
        
        public static string MENU_NARRATION_IMPORT {
            get {
                return ResourceManager.GetString("MENU_NARRATION_IMPORT", resourceCulture);
            }
        }
        
        public static string MENU_NEW_CREATE {
            get {
                return ResourceManager.GetString("MENU_NEW_CREATE", resourceCulture);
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
        
        public static string MENU_PREVIEW_MODE {
            get {
                return ResourceManager.GetString("MENU_PREVIEW_MODE", resourceCulture);
            }
        }
        
        public static string MENU_RECORD_MODE {
            get {
                return ResourceManager.GetString("MENU_RECORD_MODE", resourceCulture);
            }
        }
        
        public static string MENU_REDO {
            get {
                return ResourceManager.GetString("MENU_REDO", resourceCulture);
            }
        }
        
        public static string MENU_SCREEN_CAPTURE_SLIDE {
            get {
                return ResourceManager.GetString("MENU_SCREEN_CAPTURE_SLIDE", resourceCulture);
            }
        }
        
        public static string MENU_SCREEN_CAPTURE_SOURCE_VIDEO {
            get {
                return ResourceManager.GetString("MENU_SCREEN_CAPTURE_SOURCE_VIDEO", resourceCulture);
            }
        }
        
        public static string MENU_SCRIPT_EXPORT {
            get {
                return ResourceManager.GetString("MENU_SCRIPT_EXPORT", resourceCulture);
            }
        }
        
        public static string MENU_SCRIPT_IMPORT {
            get {
                return ResourceManager.GetString("MENU_SCRIPT_IMPORT", resourceCulture);
            }
        }
        
        public static string MENU_SCRIPT_OFFSET {
            get {
                return ResourceManager.GetString("MENU_SCRIPT_OFFSET", resourceCulture);
            }
        }
        
        public static string MENU_SLIDE_IMPORT {
            get {
                return ResourceManager.GetString("MENU_SLIDE_IMPORT", resourceCulture);
            }
        }
        
        public static string MENU_SOURCE_VIDEO_IMPORT {
            get {
                return ResourceManager.GetString("MENU_SOURCE_VIDEO_IMPORT", resourceCulture);
            }
        }
        
        public static string MENU_STATUS_BAR {
            get {
                return ResourceManager.GetString("MENU_STATUS_BAR", resourceCulture);
            }
        }
        
        public static string MENU_TIME_INDEX {
            get {
                return ResourceManager.GetString("MENU_TIME_INDEX", resourceCulture);
            }
        }
        
        public static string MENU_TOOL {
            get {
                return ResourceManager.GetString("MENU_TOOL", resourceCulture);
            }
        }
        
        public static string MENU_TOOL_BAR {
            get {
                return ResourceManager.GetString("MENU_TOOL_BAR", resourceCulture);
            }
        }
        
        public static string MENU_UNDO {
            get {
                return ResourceManager.GetString("MENU_UNDO", resourceCulture);
            }
        }
        
        public static string MENU_VERSION {
            get {
                return ResourceManager.GetString("MENU_VERSION", resourceCulture);
            }
        }
        
        public static string MESSAGE_EX_IMAGE_TRIMMING_FAILURE {
            get {
                return ResourceManager.GetString("MESSAGE_EX_IMAGE_TRIMMING_FAILURE", resourceCulture);
            }
        }
        
        public static string MESSAGE_MAKE_RETRY {
            get {
                return ResourceManager.GetString("MESSAGE_MAKE_RETRY", resourceCulture);
            }
        }
        
        public static string MSG_ADD_NARRATION_BATCH {
            get {
                return ResourceManager.GetString("MSG_ADD_NARRATION_BATCH", resourceCulture);
            }
        }
        
        public static string MSG_ARCHIVE_EXPORT {
            get {
                return ResourceManager.GetString("MSG_ARCHIVE_EXPORT", resourceCulture);
            }
        }
        
        public static string MSG_CAPTION_CLEAR_CONFIRMATION {
            get {
                return ResourceManager.GetString("MSG_CAPTION_CLEAR_CONFIRMATION", resourceCulture);
            }
        }
        
        public static string MSG_CAPTURE_IMPORT {
            get {
                return ResourceManager.GetString("MSG_CAPTURE_IMPORT", resourceCulture);
            }
        }
        
        public static string MSG_CAPTURE_IMPORT_STATE {
            get {
                return ResourceManager.GetString("MSG_CAPTURE_IMPORT_STATE", resourceCulture);
            }
        }
        
        public static string MSG_CAPTURE_INIT {
            get {
                return ResourceManager.GetString("MSG_CAPTURE_INIT", resourceCulture);
            }
        }
        
        public static string MSG_CAPTURE_NONE {
            get {
                return ResourceManager.GetString("MSG_CAPTURE_NONE", resourceCulture);
            }
        }
        
        public static string MSG_CAPTURE_PAUSE {
            get {
                return ResourceManager.GetString("MSG_CAPTURE_PAUSE", resourceCulture);
            }
        }
        
        public static string MSG_CAPTURE_REMOVE_CONFIRMATION {
            get {
                return ResourceManager.GetString("MSG_CAPTURE_REMOVE_CONFIRMATION", resourceCulture);
            }
        }
        
        public static string MSG_CAPTURE_STOP {
            get {
                return ResourceManager.GetString("MSG_CAPTURE_STOP", resourceCulture);
            }
        }
        
        public static string MSG_CAPTURE_UPDATE_CONFIRMATION {
            get {
                return ResourceManager.GetString("MSG_CAPTURE_UPDATE_CONFIRMATION", resourceCulture);
            }
        }
        
        public static string MSG_CLOSE_CONFIRMATION {
            get {
                return ResourceManager.GetString("MSG_CLOSE_CONFIRMATION", resourceCulture);
            }
        }
        
        public static string MSG_COMMAND_PROPERTY_SET_ERROR {
            get {
                return ResourceManager.GetString("MSG_COMMAND_PROPERTY_SET_ERROR", resourceCulture);
            }
        }
        
        public static string MSG_COMMAND_SET_ERROR {
            get {
                return ResourceManager.GetString("MSG_COMMAND_SET_ERROR", resourceCulture);
            }
        }
        
        public static string MSG_CONFIRM_CHANGE_PROJECT_TO_SLIDE {
            get {
                return ResourceManager.GetString("MSG_CONFIRM_CHANGE_PROJECT_TO_SLIDE", resourceCulture);
            }
        }
        
        public static string MSG_CUT_SECTION_SETTING {
            get {
                return ResourceManager.GetString("MSG_CUT_SECTION_SETTING", resourceCulture);
            }
        }
        
        public static string MSG_DAF_CONVERT_STATE {
            get {
                return ResourceManager.GetString("MSG_DAF_CONVERT_STATE", resourceCulture);
            }
        }
        
        public static string MSG_DAF_CONVERT_STATE_DETAIL {
            get {
                return ResourceManager.GetString("MSG_DAF_CONVERT_STATE_DETAIL", resourceCulture);
            }
        }
        
        public static string MSG_DAF_CONVERT_STATE_IS_ABORT {
            get {
                return ResourceManager.GetString("MSG_DAF_CONVERT_STATE_IS_ABORT", resourceCulture);
            }
        }
        
        public static string MSG_DAF_OPEN_STATE {
            get {
                return ResourceManager.GetString("MSG_DAF_OPEN_STATE", resourceCulture);
            }
        }
        
        public static string MSG_DOCUMENT_IMPORT {
            get {
                return ResourceManager.GetString("MSG_DOCUMENT_IMPORT", resourceCulture);
            }
        }
        
        public static string MSG_DOCUMENT_IMPORT_DIALOG_CONFIRMATION {
            get {
                return ResourceManager.GetString("MSG_DOCUMENT_IMPORT_DIALOG_CONFIRMATION", resourceCulture);
            }
        }
        
        public static string MSG_DOCUMENT_IMPORT_STATE {
            get {
                return ResourceManager.GetString("MSG_DOCUMENT_IMPORT_STATE", resourceCulture);
            }
        }
        
        public static string MSG_EX_ALREADY_CAPTION {
            get {
                return ResourceManager.GetString("MSG_EX_ALREADY_CAPTION", resourceCulture);
            }
        }
        
        public static string MSG_EX_ALREADY_CAPTURE_COMMAND {
            get {
                return ResourceManager.GetString("MSG_EX_ALREADY_CAPTURE_COMMAND", resourceCulture);
            }
        }
        
        public static string MSG_EX_ALREADY_COMMAND {
            get {
                return ResourceManager.GetString("MSG_EX_ALREADY_COMMAND", resourceCulture);
            }
        }
        
        public static string MSG_EX_CAPTION_MAXLENGTH {
            get {
                return ResourceManager.GetString("MSG_EX_CAPTION_MAXLENGTH", resourceCulture);
            }
        }
        
        public static string MSG_EX_COMMAND_MAXLENGTH {
            get {
                return ResourceManager.GetString("MSG_EX_COMMAND_MAXLENGTH", resourceCulture);
            }
        }
        
        public static string MSG_EX_ENDTIME_OUT_OF_RANGE {
            get {
                return ResourceManager.GetString("MSG_EX_ENDTIME_OUT_OF_RANGE", resourceCulture);
            }
        }
        
        public static string MSG_EX_INDEX_MAXLEGNTH {
            get {
                return ResourceManager.GetString("MSG_EX_INDEX_MAXLEGNTH", resourceCulture);
            }
        }
        
        public static string MSG_EX_OUT_OF_RANGE {
            get {
                return ResourceManager.GetString("MSG_EX_OUT_OF_RANGE", resourceCulture);
            }
        }
        
        public static string MSG_EX_SOURCE_IMPORT_MAXLEGNTH {
            get {
                return ResourceManager.GetString("MSG_EX_SOURCE_IMPORT_MAXLEGNTH", resourceCulture);
            }
        }
        
        public static string MSG_EX_SOURCE_LAYER_MAXLENGTH {
            get {
                return ResourceManager.GetString("MSG_EX_SOURCE_LAYER_MAXLENGTH", resourceCulture);
            }
        }
        
        public static string MSG_EX_STARTIME_AND_ENDTIME {
            get {
                return ResourceManager.GetString("MSG_EX_STARTIME_AND_ENDTIME", resourceCulture);
            }
        }
        
        public static string MSG_EX_TARGET_OUT_OF_RANGE {
            get {
                return ResourceManager.GetString("MSG_EX_TARGET_OUT_OF_RANGE", resourceCulture);
            }
        }
        
        public static string MSG_EX_TOTAL_TIME_OVER {
            get {
                return ResourceManager.GetString("MSG_EX_TOTAL_TIME_OVER", resourceCulture);
            }
        }
        
        public static string MSG_INDEX_CLEAR_CONFIRMATION {
            get {
                return ResourceManager.GetString("MSG_INDEX_CLEAR_CONFIRMATION", resourceCulture);
            }
        }
        
        public static string MSG_MAIN_FORM_CLOSING {
            get {
                return ResourceManager.GetString("MSG_MAIN_FORM_CLOSING", resourceCulture);
            }
        }
        
        public static string MSG_MAIN_FORM_LOAD_SCRIPT {
            get {
                return ResourceManager.GetString("MSG_MAIN_FORM_LOAD_SCRIPT", resourceCulture);
            }
        }
        
        public static string MSG_MAIN_FORM_LOAD_SCRIPT_RESULT_INVALID_FORMAT {
            get {
                return ResourceManager.GetString("MSG_MAIN_FORM_LOAD_SCRIPT_RESULT_INVALID_FORMAT", resourceCulture);
            }
        }
        
        public static string MSG_MAIN_FORM_LOAD_SCRIPT_RESULT_INVALID_PAGE {
            get {
                return ResourceManager.GetString("MSG_MAIN_FORM_LOAD_SCRIPT_RESULT_INVALID_PAGE", resourceCulture);
            }
        }
        
        public static string MSG_MAIN_FORM_LOAD_SCRIPT_RESULT_SUCCESS {
            get {
                return ResourceManager.GetString("MSG_MAIN_FORM_LOAD_SCRIPT_RESULT_SUCCESS", resourceCulture);
            }
        }
        
        public static string MSG_MAIN_WINDOW_INVALID_DAF_EXT {
            get {
                return ResourceManager.GetString("MSG_MAIN_WINDOW_INVALID_DAF_EXT", resourceCulture);
            }
        }
        
        public static string MSG_MAIN_WINDOW_INVALID_PROJEXT_EXT {
            get {
                return ResourceManager.GetString("MSG_MAIN_WINDOW_INVALID_PROJEXT_EXT", resourceCulture);
            }
        }
        
        public static string MSG_MAIN_WINDOW_OPEN_STATE {
            get {
                return ResourceManager.GetString("MSG_MAIN_WINDOW_OPEN_STATE", resourceCulture);
            }
        }
        
        public static string MSG_METADATA_DIALOG_EMPTY {
            get {
                return ResourceManager.GetString("MSG_METADATA_DIALOG_EMPTY", resourceCulture);
            }
        }
        
        public static string MSG_METADATA_DIALOG_NUMERIC {
            get {
                return ResourceManager.GetString("MSG_METADATA_DIALOG_NUMERIC", resourceCulture);
            }
        }
        
        public static string MSG_MP4_CONVERSION {
            get {
                return ResourceManager.GetString("MSG_MP4_CONVERSION", resourceCulture);
            }
        }
        
        public static string MSG_NARRATION_CLEAR_CONFIRMATION {
            get {
                return ResourceManager.GetString("MSG_NARRATION_CLEAR_CONFIRMATION", resourceCulture);
            }
        }
        
        public static string MSG_NARRATION_OPEN_STATE {
            get {
                return ResourceManager.GetString("MSG_NARRATION_OPEN_STATE", resourceCulture);
            }
        }
        
        public static string MSG_OFFSET_DIALOG_INVALID {
            get {
                return ResourceManager.GetString("MSG_OFFSET_DIALOG_INVALID", resourceCulture);
            }
        }
        
        public static string MSG_OPTION_DIALOG_APPLET_IMAGE_WIDTH {
            get {
                return ResourceManager.GetString("MSG_OPTION_DIALOG_APPLET_IMAGE_WIDTH", resourceCulture);
            }
        }
        
        public static string MSG_OPTION_DIALOG_WORK_DIR {
            get {
                return ResourceManager.GetString("MSG_OPTION_DIALOG_WORK_DIR", resourceCulture);
            }
        }
        
        public static string MSG_OPTIONSETTING_DIALOG_NUMERIC {
            get {
                return ResourceManager.GetString("MSG_OPTIONSETTING_DIALOG_NUMERIC", resourceCulture);
            }
        }
        
        public static string MSG_OPTIONSETTING_TEXT_EMPTY {
            get {
                return ResourceManager.GetString("MSG_OPTIONSETTING_TEXT_EMPTY", resourceCulture);
            }
        }
        
        public static string MSG_PREVIEW_MODE_TIMELINE_VISIBLE {
            get {
                return ResourceManager.GetString("MSG_PREVIEW_MODE_TIMELINE_VISIBLE", resourceCulture);
            }
        }
        
        public static string MSG_PROJECT_INFO_ERROR {
            get {
                return ResourceManager.GetString("MSG_PROJECT_INFO_ERROR", resourceCulture);
            }
        }
        
        public static string MSG_PROJECT_OPEN_STATE {
            get {
                return ResourceManager.GetString("MSG_PROJECT_OPEN_STATE", resourceCulture);
            }
        }
        
        public static string MSG_PROJECT_SAVE_STATE {
            get {
                return ResourceManager.GetString("MSG_PROJECT_SAVE_STATE", resourceCulture);
            }
        }
        
        public static string MSG_SCREEN_CAPTURE {
            get {
                return ResourceManager.GetString("MSG_SCREEN_CAPTURE", resourceCulture);
            }
        }
        
        public static string MSG_SCREEN_CAPTURE_DIALOG_ERROR {
            get {
                return ResourceManager.GetString("MSG_SCREEN_CAPTURE_DIALOG_ERROR", resourceCulture);
            }
        }
        
        public static string MSG_SCREEN_CAPTURE_ERROR {
            get {
                return ResourceManager.GetString("MSG_SCREEN_CAPTURE_ERROR", resourceCulture);
            }
        }
        
        public static string MSG_SCREENCAPTURE_DIALOG_STOP {
            get {
                return ResourceManager.GetString("MSG_SCREENCAPTURE_DIALOG_STOP", resourceCulture);
            }
        }
        
        public static string MSG_SCRIPT_OFFSET {
            get {
                return ResourceManager.GetString("MSG_SCRIPT_OFFSET", resourceCulture);
            }
        }
        
        public static string MSG_SELECT_CONTENTS_TYPE {
            get {
                return ResourceManager.GetString("MSG_SELECT_CONTENTS_TYPE", resourceCulture);
            }
        }
        
        public static string MSG_SELECT_FILE_INCLUDE_FOLDER_ARCHIVE {
            get {
                return ResourceManager.GetString("MSG_SELECT_FILE_INCLUDE_FOLDER_ARCHIVE", resourceCulture);
            }
        }
        
        public static string MSG_SOME_SECOND_PROCESS {
            get {
                return ResourceManager.GetString("MSG_SOME_SECOND_PROCESS", resourceCulture);
            }
        }
        
        public static string MSG_SOURCE_CLEAR_CONFIRMATION {
            get {
                return ResourceManager.GetString("MSG_SOURCE_CLEAR_CONFIRMATION", resourceCulture);
            }
        }
        
        public static string MSG_SOURCE_IMPORT_STATE {
            get {
                return ResourceManager.GetString("MSG_SOURCE_IMPORT_STATE", resourceCulture);
            }
        }
        
        public static string MSG_SOURCE_VIDEO_IMPORT {
            get {
                return ResourceManager.GetString("MSG_SOURCE_VIDEO_IMPORT", resourceCulture);
            }
        }
        
        public static string MSG_SOURCE_VIDEO_IMPORT_CONFIRMATION {
            get {
                return ResourceManager.GetString("MSG_SOURCE_VIDEO_IMPORT_CONFIRMATION", resourceCulture);
            }
        }
        
        public static string MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO {
            get {
                return ResourceManager.GetString("MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO", resourceCulture);
            }
        }
        
        public static string MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO_AVI {
            get {
                return ResourceManager.GetString("MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO_AVI", resourceCulture);
            }
        }
        
        public static string MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO_DV {
            get {
                return ResourceManager.GetString("MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO_DV", resourceCulture);
            }
        }
        
        public static string MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO_MONO {
            get {
                return ResourceManager.GetString("MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO_MONO", resourceCulture);
            }
        }
        
        public static string MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO_MPEG1 {
            get {
                return ResourceManager.GetString("MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO_MPEG1", resourceCulture);
            }
        }
        
        public static string MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO_STEREO {
            get {
                return ResourceManager.GetString("MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO_STEREO", resourceCulture);
            }
        }
        
        public static string MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO_WMF {
            get {
                return ResourceManager.GetString("MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO_WMF", resourceCulture);
            }
        }
        
        public static string MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO_WMV {
            get {
                return ResourceManager.GetString("MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO_WMV", resourceCulture);
            }
        }
        
        public static string MSG_SYNC_COMMAND_CLEAR_CONFIRMATION {
            get {
                return ResourceManager.GetString("MSG_SYNC_COMMAND_CLEAR_CONFIRMATION", resourceCulture);
            }
        }
        
        public static string MSG_SYNC_SLIDE_REMOVE_CONFIRMATION {
            get {
                return ResourceManager.GetString("MSG_SYNC_SLIDE_REMOVE_CONFIRMATION", resourceCulture);
            }
        }
        
        public static string MSG_TIME_DIGIT_0 {
            get {
                return ResourceManager.GetString("MSG_TIME_DIGIT_0", resourceCulture);
            }
        }
        
        public static string MSG_TIME_DIGIT_1 {
            get {
                return ResourceManager.GetString("MSG_TIME_DIGIT_1", resourceCulture);
            }
        }
        
        public static string MSG_TIME_DIGIT_2 {
            get {
                return ResourceManager.GetString("MSG_TIME_DIGIT_2", resourceCulture);
            }
        }
        
        public static string MSG_TIMEINDEX_DIALOG_EMPTY {
            get {
                return ResourceManager.GetString("MSG_TIMEINDEX_DIALOG_EMPTY", resourceCulture);
            }
        }
        
        public static string MSG_TIMEINDEX_DIALOG_NUMERIC {
            get {
                return ResourceManager.GetString("MSG_TIMEINDEX_DIALOG_NUMERIC", resourceCulture);
            }
        }
        
        public static string MSG_TIMEINDEX_DIALOG_SECOND_MINUTENUMERIC {
            get {
                return ResourceManager.GetString("MSG_TIMEINDEX_DIALOG_SECOND_MINUTENUMERIC", resourceCulture);
            }
        }
        
        public static string MSG_TIMEINDEX_DIALOG_TIME {
            get {
                return ResourceManager.GetString("MSG_TIMEINDEX_DIALOG_TIME", resourceCulture);
            }
        }
        
        public static string MSG_TIMEINDEX_DIALOG_TITLE {
            get {
                return ResourceManager.GetString("MSG_TIMEINDEX_DIALOG_TITLE", resourceCulture);
            }
        }
        
        public static string MSG_TIMEINDEX_SET_ERROR {
            get {
                return ResourceManager.GetString("MSG_TIMEINDEX_SET_ERROR", resourceCulture);
            }
        }
        
        public static string MSG_TIMELINE_MAGNIFICATION {
            get {
                return ResourceManager.GetString("MSG_TIMELINE_MAGNIFICATION", resourceCulture);
            }
        }
        
        public static string MSG_TIMELINE_WINDOW_NO_CAPTURE_COMMAND {
            get {
                return ResourceManager.GetString("MSG_TIMELINE_WINDOW_NO_CAPTURE_COMMAND", resourceCulture);
            }
        }
        
        public static string MSG_TIMELINE_WINDOW_NO_CAPTURE_SELECTION {
            get {
                return ResourceManager.GetString("MSG_TIMELINE_WINDOW_NO_CAPTURE_SELECTION", resourceCulture);
            }
        }
        
        public static string MSG_TIMELINE_WINDOW_NO_PAGE_COMMAND {
            get {
                return ResourceManager.GetString("MSG_TIMELINE_WINDOW_NO_PAGE_COMMAND", resourceCulture);
            }
        }
        
        public static string MSG_TIMELINE_WINDOW_NO_PAGE_SELECTION {
            get {
                return ResourceManager.GetString("MSG_TIMELINE_WINDOW_NO_PAGE_SELECTION", resourceCulture);
            }
        }
        
        public static string MSG_URL {
            get {
                return ResourceManager.GetString("MSG_URL", resourceCulture);
            }
        }
        
        public static string MSG_URL_DIALOG_HTTP {
            get {
                return ResourceManager.GetString("MSG_URL_DIALOG_HTTP", resourceCulture);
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
        
        public static System.Drawing.Icon OEM_DA {
            get {
                object obj = ResourceManager.GetObject("OEM_DA", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static string SLIDE_TITLE_SCREEN_CAPTURE {
            get {
                return ResourceManager.GetString("SLIDE_TITLE_SCREEN_CAPTURE", resourceCulture);
            }
        }
        
        public static string STATUS_COMMAND_DELETED_TIME {
            get {
                return ResourceManager.GetString("STATUS_COMMAND_DELETED_TIME", resourceCulture);
            }
        }
        
        public static string STATUS_COMMAND_DISABLE_TIME {
            get {
                return ResourceManager.GetString("STATUS_COMMAND_DISABLE_TIME", resourceCulture);
            }
        }
        
        public static string STATUS_COMMAND_INVISIBLE_PAGE {
            get {
                return ResourceManager.GetString("STATUS_COMMAND_INVISIBLE_PAGE", resourceCulture);
            }
        }
        
        public static string STATUS_COMMAND_ISABLE_IN_SELECTED_MODE {
            get {
                return ResourceManager.GetString("STATUS_COMMAND_ISABLE_IN_SELECTED_MODE", resourceCulture);
            }
        }
        
        public static string STATUS_COMMAND_OVER_TIME {
            get {
                return ResourceManager.GetString("STATUS_COMMAND_OVER_TIME", resourceCulture);
            }
        }
        
        public static string STATUS_COMMAND_PAGE_ID_CONFLICTIONG {
            get {
                return ResourceManager.GetString("STATUS_COMMAND_PAGE_ID_CONFLICTIONG", resourceCulture);
            }
        }
        
        public static string STATUS_COMMAND_UNKNOWN {
            get {
                return ResourceManager.GetString("STATUS_COMMAND_UNKNOWN", resourceCulture);
            }
        }
        
        public static string TAB_APPLICATION_SETTING {
            get {
                return ResourceManager.GetString("TAB_APPLICATION_SETTING", resourceCulture);
            }
        }
        
        public static string TAB_CAPTION {
            get {
                return ResourceManager.GetString("TAB_CAPTION", resourceCulture);
            }
        }
        
        public static string TAB_DETAIL {
            get {
                return ResourceManager.GetString("TAB_DETAIL", resourceCulture);
            }
        }
        
        public static string TAB_EXPORT {
            get {
                return ResourceManager.GetString("TAB_EXPORT", resourceCulture);
            }
        }
        
        public static string TAB_NARRATION {
            get {
                return ResourceManager.GetString("TAB_NARRATION", resourceCulture);
            }
        }
        
        public static string TAB_SCREEN_CAPTURE {
            get {
                return ResourceManager.GetString("TAB_SCREEN_CAPTURE", resourceCulture);
            }
        }
        
        public static string TAB_SCRIPT {
            get {
                return ResourceManager.GetString("TAB_SCRIPT", resourceCulture);
            }
        }
        
        public static string TAB_TIME_INDEX {
            get {
                return ResourceManager.GetString("TAB_TIME_INDEX", resourceCulture);
            }
        }
        
        public static string TAB_TTS {
            get {
                return ResourceManager.GetString("TAB_TTS", resourceCulture);
            }
        }
        
        public static string TIME_CODE_FORMAT_DECI_SEC {
            get {
                return ResourceManager.GetString("TIME_CODE_FORMAT_DECI_SEC", resourceCulture);
            }
        }
        
        public static string TIMELINE_AUDIO_OUTPUT {
            get {
                return ResourceManager.GetString("TIMELINE_AUDIO_OUTPUT", resourceCulture);
            }
        }
        
        public static string TIMELINE_AUDIO_OUTPUT_OFF {
            get {
                return ResourceManager.GetString("TIMELINE_AUDIO_OUTPUT_OFF", resourceCulture);
            }
        }
        
        public static string TIMELINE_THUMBNAIL_AUDIO {
            get {
                return ResourceManager.GetString("TIMELINE_THUMBNAIL_AUDIO", resourceCulture);
            }
        }
        
        public static string TIMELINE_THUMBNAIL_NARRATION {
            get {
                return ResourceManager.GetString("TIMELINE_THUMBNAIL_NARRATION", resourceCulture);
            }
        }
        
        public static string TIMELINE_VIDEO_OUTPUT {
            get {
                return ResourceManager.GetString("TIMELINE_VIDEO_OUTPUT", resourceCulture);
            }
        }
        
        public static string TIMELINE_VIDEO_OUTPUT_OFF {
            get {
                return ResourceManager.GetString("TIMELINE_VIDEO_OUTPUT_OFF", resourceCulture);
            }
        }
        
        public static string TITLE_AUTHOR_START {
            get {
                return ResourceManager.GetString("TITLE_AUTHOR_START", resourceCulture);
            }
        }
        
        public static string TITLE_CAPTION_SETTING {
            get {
                return ResourceManager.GetString("TITLE_CAPTION_SETTING", resourceCulture);
            }
        }
        
        public static string TITLE_CAPTURE_CHANGE {
            get {
                return ResourceManager.GetString("TITLE_CAPTURE_CHANGE", resourceCulture);
            }
        }
        
        public static string TITLE_CONTENTS_EDIT {
            get {
                return ResourceManager.GetString("TITLE_CONTENTS_EDIT", resourceCulture);
            }
        }
        
        public static string TITLE_DAF_SAVE {
            get {
                return ResourceManager.GetString("TITLE_DAF_SAVE", resourceCulture);
            }
        }
        
        public static string TITLE_DOCUMENT_IMPORT {
            get {
                return ResourceManager.GetString("TITLE_DOCUMENT_IMPORT", resourceCulture);
            }
        }
        
        public static string TITLE_MAIN {
            get {
                return ResourceManager.GetString("TITLE_MAIN", resourceCulture);
            }
        }
        
        public static string TITLE_MAIN_WINDOW {
            get {
                return ResourceManager.GetString("TITLE_MAIN_WINDOW", resourceCulture);
            }
        }
        
        public static string TITLE_MAIN_WINDOW_NOT_SAVED {
            get {
                return ResourceManager.GetString("TITLE_MAIN_WINDOW_NOT_SAVED", resourceCulture);
            }
        }
        
        public static string TITLE_MSG {
            get {
                return ResourceManager.GetString("TITLE_MSG", resourceCulture);
            }
        }
        
        public static string TITLE_NARRATION_SETTING {
            get {
                return ResourceManager.GetString("TITLE_NARRATION_SETTING", resourceCulture);
            }
        }
        
        public static string TITLE_NARRATION_TALKER_SETTING {
            get {
                return ResourceManager.GetString("TITLE_NARRATION_TALKER_SETTING", resourceCulture);
            }
        }
        
        public static string TITLE_OPTION_SETTING {
            get {
                return ResourceManager.GetString("TITLE_OPTION_SETTING", resourceCulture);
            }
        }
        
        public static string TITLE_OUTPUT_CONTENTS_TYPE {
            get {
                return ResourceManager.GetString("TITLE_OUTPUT_CONTENTS_TYPE", resourceCulture);
            }
        }
        
        public static string TITLE_PROJECT_SAVE {
            get {
                return ResourceManager.GetString("TITLE_PROJECT_SAVE", resourceCulture);
            }
        }
        
        public static string TITLE_SAVE_CAPTURE_SOURCE {
            get {
                return ResourceManager.GetString("TITLE_SAVE_CAPTURE_SOURCE", resourceCulture);
            }
        }
        
        public static string TITLE_SCREEN_CAPTURE {
            get {
                return ResourceManager.GetString("TITLE_SCREEN_CAPTURE", resourceCulture);
            }
        }
        
        public static string TITLE_SCREEN_IMPORT {
            get {
                return ResourceManager.GetString("TITLE_SCREEN_IMPORT", resourceCulture);
            }
        }
        
        public static string TITLE_SCRIPT_COMMAND {
            get {
                return ResourceManager.GetString("TITLE_SCRIPT_COMMAND", resourceCulture);
            }
        }
        
        public static string TITLE_SCRIPT_LOAD {
            get {
                return ResourceManager.GetString("TITLE_SCRIPT_LOAD", resourceCulture);
            }
        }
        
        public static string TITLE_SCRIPT_OFFSET {
            get {
                return ResourceManager.GetString("TITLE_SCRIPT_OFFSET", resourceCulture);
            }
        }
        
        public static string TITLE_SCRIPT_SAVE {
            get {
                return ResourceManager.GetString("TITLE_SCRIPT_SAVE", resourceCulture);
            }
        }
        
        public static string TITLE_SLIDE_CAPTURE_SETTING {
            get {
                return ResourceManager.GetString("TITLE_SLIDE_CAPTURE_SETTING", resourceCulture);
            }
        }
        
        public static string TITLE_SLIDE_PAGE_SETTING {
            get {
                return ResourceManager.GetString("TITLE_SLIDE_PAGE_SETTING", resourceCulture);
            }
        }
        
        public static string TITLE_SOURCE_DIVIDE_SETTING {
            get {
                return ResourceManager.GetString("TITLE_SOURCE_DIVIDE_SETTING", resourceCulture);
            }
        }
        
        public static string TITLE_SOURCE_VIDEO_IMPORT {
            get {
                return ResourceManager.GetString("TITLE_SOURCE_VIDEO_IMPORT", resourceCulture);
            }
        }
        
        public static string TITLE_TAG_SETTING {
            get {
                return ResourceManager.GetString("TITLE_TAG_SETTING", resourceCulture);
            }
        }
        
        public static string TITLE_TIME_INDEX_SETTING {
            get {
                return ResourceManager.GetString("TITLE_TIME_INDEX_SETTING", resourceCulture);
            }
        }
        
        public static string TITLE_URL {
            get {
                return ResourceManager.GetString("TITLE_URL", resourceCulture);
            }
        }
        
        public static string TITLE_VERSION_INFO {
            get {
                return ResourceManager.GetString("TITLE_VERSION_INFO", resourceCulture);
            }
        }
        
        public static string TOOLTIP_APPLICATION_EXIT {
            get {
                return ResourceManager.GetString("TOOLTIP_APPLICATION_EXIT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_ARCHIVE_EXPORT {
            get {
                return ResourceManager.GetString("TOOLTIP_ARCHIVE_EXPORT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_AUDIO_DEVICE_SELECT {
            get {
                return ResourceManager.GetString("TOOLTIP_AUDIO_DEVICE_SELECT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_AUDIO_OUTPUT {
            get {
                return ResourceManager.GetString("TOOLTIP_AUDIO_OUTPUT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_BACKGROUND {
            get {
                return ResourceManager.GetString("TOOLTIP_BACKGROUND", resourceCulture);
            }
        }
        
        public static string TOOLTIP_BLUE_POINTER {
            get {
                return ResourceManager.GetString("TOOLTIP_BLUE_POINTER", resourceCulture);
            }
        }
        
        public static string TOOLTIP_BLUE_POINTER_USE {
            get {
                return ResourceManager.GetString("TOOLTIP_BLUE_POINTER_USE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CAPTION_ADD {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTION_ADD", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CAPTION_END_HOUR {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTION_END_HOUR", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CAPTION_END_MINUTE {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTION_END_MINUTE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CAPTION_END_SECOND {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTION_END_SECOND", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CAPTION_START_HOUR {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTION_START_HOUR", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CAPTION_START_MINUTE {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTION_START_MINUTE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CAPTION_START_SECOND {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTION_START_SECOND", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CAPTURE_ADD {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTURE_ADD", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CAPTURE_COMMAND_END_HOUR {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTURE_COMMAND_END_HOUR", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CAPTURE_COMMAND_END_MINUTE {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTURE_COMMAND_END_MINUTE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CAPTURE_COMMAND_END_ONE_TENSH_SECOND {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTURE_COMMAND_END_ONE_TENSH_SECOND", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CAPTURE_COMMAND_END_SECOND {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTURE_COMMAND_END_SECOND", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CAPTURE_COMMAND_START_HOUR {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTURE_COMMAND_START_HOUR", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CAPTURE_COMMAND_START_MINUTE {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTURE_COMMAND_START_MINUTE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CAPTURE_COMMAND_START_ONE_TENSH_SECOND {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTURE_COMMAND_START_ONE_TENSH_SECOND", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CAPTURE_COMMAND_START_SECOND {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTURE_COMMAND_START_SECOND", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CAPTURE_START {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTURE_START", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CAPTURE_STOP {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTURE_STOP", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CAPTURE_THUMBNAIL {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTURE_THUMBNAIL", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CAPTURE_TITLE {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTURE_TITLE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CAPTURE_VIDEO_IMPORT_CLOSE {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTURE_VIDEO_IMPORT_CLOSE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CAPTURE_VIDEO_PLAY {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTURE_VIDEO_PLAY", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CHANGE_APPLY_CLOSE {
            get {
                return ResourceManager.GetString("TOOLTIP_CHANGE_APPLY_CLOSE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CHANGE_APPLY_NEXT_CAPTURE {
            get {
                return ResourceManager.GetString("TOOLTIP_CHANGE_APPLY_NEXT_CAPTURE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CHANGE_APPLY_NEXT_PAGE {
            get {
                return ResourceManager.GetString("TOOLTIP_CHANGE_APPLY_NEXT_PAGE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CHANGE_APPLY_PREV_CAPTURE {
            get {
                return ResourceManager.GetString("TOOLTIP_CHANGE_APPLY_PREV_CAPTURE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CHANGE_APPLY_PREV_PAGE {
            get {
                return ResourceManager.GetString("TOOLTIP_CHANGE_APPLY_PREV_PAGE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CHANGE_DESTRUCT_CLOSE {
            get {
                return ResourceManager.GetString("TOOLTIP_CHANGE_DESTRUCT_CLOSE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CHARACTER_SIZE {
            get {
                return ResourceManager.GetString("TOOLTIP_CHARACTER_SIZE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_COMMAND_EXECUTE_TIME_HOUR {
            get {
                return ResourceManager.GetString("TOOLTIP_COMMAND_EXECUTE_TIME_HOUR", resourceCulture);
            }
        }
        
        public static string TOOLTIP_COMMAND_EXECUTE_TIME_MINUTE {
            get {
                return ResourceManager.GetString("TOOLTIP_COMMAND_EXECUTE_TIME_MINUTE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_COMMAND_EXECUTE_TIME_ONE_TENTH_SECOND {
            get {
                return ResourceManager.GetString("TOOLTIP_COMMAND_EXECUTE_TIME_ONE_TENTH_SECOND", resourceCulture);
            }
        }
        
        public static string TOOLTIP_COMMAND_EXECUTE_TIME_SECOND {
            get {
                return ResourceManager.GetString("TOOLTIP_COMMAND_EXECUTE_TIME_SECOND", resourceCulture);
            }
        }
        
        public static string TOOLTIP_COMMAND_TYPE {
            get {
                return ResourceManager.GetString("TOOLTIP_COMMAND_TYPE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTENTS_ATTRIBUTE1 {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_ATTRIBUTE1", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTENTS_ATTRIBUTE10 {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_ATTRIBUTE10", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTENTS_ATTRIBUTE2 {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_ATTRIBUTE2", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTENTS_ATTRIBUTE3 {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_ATTRIBUTE3", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTENTS_ATTRIBUTE4 {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_ATTRIBUTE4", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTENTS_ATTRIBUTE5 {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_ATTRIBUTE5", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTENTS_ATTRIBUTE6 {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_ATTRIBUTE6", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTENTS_ATTRIBUTE7 {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_ATTRIBUTE7", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTENTS_ATTRIBUTE8 {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_ATTRIBUTE8", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTENTS_ATTRIBUTE9 {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_ATTRIBUTE9", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTENTS_AUTHOR {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_AUTHOR", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTENTS_COPYRIGHT {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_COPYRIGHT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTENTS_CREATE_EDIT_MODE_START {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_CREATE_EDIT_MODE_START", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTENTS_CREATE_PREVIEW_MODE_START {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_CREATE_PREVIEW_MODE_START", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTENTS_CREATE_RECORD_MODE_START {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_CREATE_RECORD_MODE_START", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTENTS_DESCRIPTION {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTENTS_EDIT_START {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_EDIT_START", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTENTS_KEYWORD {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_KEYWORD", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTENTS_TITLE {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_TITLE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CURRENT_TIME_DIVIDE_CLOSE {
            get {
                return ResourceManager.GetString("TOOLTIP_CURRENT_TIME_DIVIDE_CLOSE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_DEFAULT_SETTING_REVERT {
            get {
                return ResourceManager.GetString("TOOLTIP_DEFAULT_SETTING_REVERT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_DISPLAY_MAGNIFICATION_SELECT {
            get {
                return ResourceManager.GetString("TOOLTIP_DISPLAY_MAGNIFICATION_SELECT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_DOCUMENT_CONTENTS_CREATE {
            get {
                return ResourceManager.GetString("TOOLTIP_DOCUMENT_CONTENTS_CREATE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_DURATION_DISPLAY {
            get {
                return ResourceManager.GetString("TOOLTIP_DURATION_DISPLAY", resourceCulture);
            }
        }
        
        public static string TOOLTIP_EDIT {
            get {
                return ResourceManager.GetString("TOOLTIP_EDIT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_EDIT_MODE_CHANGE {
            get {
                return ResourceManager.GetString("TOOLTIP_EDIT_MODE_CHANGE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_ENCORDER_OUTPUT_QUALITY {
            get {
                return ResourceManager.GetString("TOOLTIP_ENCORDER_OUTPUT_QUALITY", resourceCulture);
            }
        }
        
        public static string TOOLTIP_END_CAPTION_HOUR {
            get {
                return ResourceManager.GetString("TOOLTIP_END_CAPTION_HOUR", resourceCulture);
            }
        }
        
        public static string TOOLTIP_END_CAPTION_MINUTE {
            get {
                return ResourceManager.GetString("TOOLTIP_END_CAPTION_MINUTE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_END_CAPTION_ONE_TENTH_SECOND {
            get {
                return ResourceManager.GetString("TOOLTIP_END_CAPTION_ONE_TENTH_SECOND", resourceCulture);
            }
        }
        
        public static string TOOLTIP_END_CAPTION_SECOND {
            get {
                return ResourceManager.GetString("TOOLTIP_END_CAPTION_SECOND", resourceCulture);
            }
        }
        
        public static string TOOLTIP_EXIST_CONTENTS_OPEN {
            get {
                return ResourceManager.GetString("TOOLTIP_EXIST_CONTENTS_OPEN", resourceCulture);
            }
        }
        
        public static string TOOLTIP_EXIT {
            get {
                return ResourceManager.GetString("TOOLTIP_EXIT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_EXPORT {
            get {
                return ResourceManager.GetString("TOOLTIP_EXPORT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_FILE_DRAG_AND_DROP {
            get {
                return ResourceManager.GetString("TOOLTIP_FILE_DRAG_AND_DROP", resourceCulture);
            }
        }
        
        public static string TOOLTIP_FILE_SELECT_DIALOG_ADD {
            get {
                return ResourceManager.GetString("TOOLTIP_FILE_SELECT_DIALOG_ADD", resourceCulture);
            }
        }
        
        public static string TOOLTIP_GREEN_POINTER {
            get {
                return ResourceManager.GetString("TOOLTIP_GREEN_POINTER", resourceCulture);
            }
        }
        
        public static string TOOLTIP_GREEN_POINTER_USE {
            get {
                return ResourceManager.GetString("TOOLTIP_GREEN_POINTER_USE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_ICON_DISPLAY {
            get {
                return ResourceManager.GetString("TOOLTIP_ICON_DISPLAY", resourceCulture);
            }
        }
        
        public static string TOOLTIP_IMPORT_CANCEL_CLOSE {
            get {
                return ResourceManager.GetString("TOOLTIP_IMPORT_CANCEL_CLOSE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_IMPORT_EXECUTE_CLOSE {
            get {
                return ResourceManager.GetString("TOOLTIP_IMPORT_EXECUTE_CLOSE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_IMPORT_SKIP {
            get {
                return ResourceManager.GetString("TOOLTIP_IMPORT_SKIP", resourceCulture);
            }
        }
        
        public static string TOOLTIP_INDEX_ADD {
            get {
                return ResourceManager.GetString("TOOLTIP_INDEX_ADD", resourceCulture);
            }
        }
        
        public static string TOOLTIP_INPUT_APPLY_CLOSE {
            get {
                return ResourceManager.GetString("TOOLTIP_INPUT_APPLY_CLOSE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_INPUT_DESTRUCT_CLOSE {
            get {
                return ResourceManager.GetString("TOOLTIP_INPUT_DESTRUCT_CLOSE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_LAYER_ADD {
            get {
                return ResourceManager.GetString("TOOLTIP_LAYER_ADD", resourceCulture);
            }
        }
        
        public static string TOOLTIP_LAYER_DELETE {
            get {
                return ResourceManager.GetString("TOOLTIP_LAYER_DELETE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_LAYER_LOWER {
            get {
                return ResourceManager.GetString("TOOLTIP_LAYER_LOWER", resourceCulture);
            }
        }
        
        public static string TOOLTIP_LAYER_NARRATION_IMPORT {
            get {
                return ResourceManager.GetString("TOOLTIP_LAYER_NARRATION_IMPORT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_LAYER_SOURCE_DIVESION {
            get {
                return ResourceManager.GetString("TOOLTIP_LAYER_SOURCE_DIVESION", resourceCulture);
            }
        }
        
        public static string TOOLTIP_LAYER_SOURCE_IMPORT {
            get {
                return ResourceManager.GetString("TOOLTIP_LAYER_SOURCE_IMPORT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_LAYER_UPPER {
            get {
                return ResourceManager.GetString("TOOLTIP_LAYER_UPPER", resourceCulture);
            }
        }
        
        public static string TOOLTIP_LIST_DISPLAY {
            get {
                return ResourceManager.GetString("TOOLTIP_LIST_DISPLAY", resourceCulture);
            }
        }
        
        public static string TOOLTIP_META_EDIT {
            get {
                return ResourceManager.GetString("TOOLTIP_META_EDIT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_NARRATION_BATCH_CANCEL {
            get {
                return ResourceManager.GetString("TOOLTIP_NARRATION_BATCH_CANCEL", resourceCulture);
            }
        }
        
        public static string TOOLTIP_NARRATION_BATCH_OK {
            get {
                return ResourceManager.GetString("TOOLTIP_NARRATION_BATCH_OK", resourceCulture);
            }
        }
        
        public static string TOOLTIP_NARRATION_FULL_COMMENT {
            get {
                return ResourceManager.GetString("TOOLTIP_NARRATION_FULL_COMMENT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_NEW {
            get {
                return ResourceManager.GetString("TOOLTIP_NEW", resourceCulture);
            }
        }
        
        public static string TOOLTIP_NEW_CONTENTS_CREATE {
            get {
                return ResourceManager.GetString("TOOLTIP_NEW_CONTENTS_CREATE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_NEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_NEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_NO_DIVIDE_CLOSE {
            get {
                return ResourceManager.GetString("TOOLTIP_NO_DIVIDE_CLOSE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_NONE_POINTER {
            get {
                return ResourceManager.GetString("TOOLTIP_NONE_POINTER", resourceCulture);
            }
        }
        
        public static string TOOLTIP_OUTPUT_AUDIO {
            get {
                return ResourceManager.GetString("TOOLTIP_OUTPUT_AUDIO", resourceCulture);
            }
        }
        
        public static string TOOLTIP_OUTPUT_VIDEO {
            get {
                return ResourceManager.GetString("TOOLTIP_OUTPUT_VIDEO", resourceCulture);
            }
        }
        
        public static string TOOLTIP_PAGE_ADD {
            get {
                return ResourceManager.GetString("TOOLTIP_PAGE_ADD", resourceCulture);
            }
        }
        
        public static string TOOLTIP_PAGE_BELONG_TO_FILE {
            get {
                return ResourceManager.GetString("TOOLTIP_PAGE_BELONG_TO_FILE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_PAGE_THUMBNAIL {
            get {
                return ResourceManager.GetString("TOOLTIP_PAGE_THUMBNAIL", resourceCulture);
            }
        }
        
        public static string TOOLTIP_PAGE_TITLE {
            get {
                return ResourceManager.GetString("TOOLTIP_PAGE_TITLE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_PAUSE {
            get {
                return ResourceManager.GetString("TOOLTIP_PAUSE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_PITCH {
            get {
                return ResourceManager.GetString("TOOLTIP_PITCH", resourceCulture);
            }
        }
        
        public static string TOOLTIP_PLAY {
            get {
                return ResourceManager.GetString("TOOLTIP_PLAY", resourceCulture);
            }
        }
        
        public static string TOOLTIP_PLAY_PAUSE {
            get {
                return ResourceManager.GetString("TOOLTIP_PLAY_PAUSE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_PLAYER_FIRST {
            get {
                return ResourceManager.GetString("TOOLTIP_PLAYER_FIRST", resourceCulture);
            }
        }
        
        public static string TOOLTIP_PLAYER_LAST {
            get {
                return ResourceManager.GetString("TOOLTIP_PLAYER_LAST", resourceCulture);
            }
        }
        
        public static string TOOLTIP_PLAYER_MUTE {
            get {
                return ResourceManager.GetString("TOOLTIP_PLAYER_MUTE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_PLAYER_PLAY {
            get {
                return ResourceManager.GetString("TOOLTIP_PLAYER_PLAY", resourceCulture);
            }
        }
        
        public static string TOOLTIP_PLAYER_SEEKBAR {
            get {
                return ResourceManager.GetString("TOOLTIP_PLAYER_SEEKBAR", resourceCulture);
            }
        }
        
        public static string TOOLTIP_PLAYER_STOP {
            get {
                return ResourceManager.GetString("TOOLTIP_PLAYER_STOP", resourceCulture);
            }
        }
        
        public static string TOOLTIP_PLAYER_VOLUME {
            get {
                return ResourceManager.GetString("TOOLTIP_PLAYER_VOLUME", resourceCulture);
            }
        }
        
        public static string TOOLTIP_POINTER_ADD {
            get {
                return ResourceManager.GetString("TOOLTIP_POINTER_ADD", resourceCulture);
            }
        }
        
        public static string TOOLTIP_POINTER_COLOR {
            get {
                return ResourceManager.GetString("TOOLTIP_POINTER_COLOR", resourceCulture);
            }
        }
        
        public static string TOOLTIP_POINTER_NONE {
            get {
                return ResourceManager.GetString("TOOLTIP_POINTER_NONE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_PREVIEW {
            get {
                return ResourceManager.GetString("TOOLTIP_PREVIEW", resourceCulture);
            }
        }
        
        public static string TOOLTIP_PREVIEW_MODE_CHANGE {
            get {
                return ResourceManager.GetString("TOOLTIP_PREVIEW_MODE_CHANGE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_RANGE {
            get {
                return ResourceManager.GetString("TOOLTIP_RANGE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_RECORD {
            get {
                return ResourceManager.GetString("TOOLTIP_RECORD", resourceCulture);
            }
        }
        
        public static string TOOLTIP_RECORD_MODE_CHANGE {
            get {
                return ResourceManager.GetString("TOOLTIP_RECORD_MODE_CHANGE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_RED_POINTER {
            get {
                return ResourceManager.GetString("TOOLTIP_RED_POINTER", resourceCulture);
            }
        }
        
        public static string TOOLTIP_RED_POINTER_USE {
            get {
                return ResourceManager.GetString("TOOLTIP_RED_POINTER_USE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_REDO {
            get {
                return ResourceManager.GetString("TOOLTIP_REDO", resourceCulture);
            }
        }
        
        public static string TOOLTIP_REFERENCE_BUTTON_PATH_SELECT {
            get {
                return ResourceManager.GetString("TOOLTIP_REFERENCE_BUTTON_PATH_SELECT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_RELATION_CAPTURE {
            get {
                return ResourceManager.GetString("TOOLTIP_RELATION_CAPTURE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_RELATION_PAGE {
            get {
                return ResourceManager.GetString("TOOLTIP_RELATION_PAGE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_RETURN_SETTING_DATA {
            get {
                return ResourceManager.GetString("TOOLTIP_RETURN_SETTING_DATA", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SAVE_SETTING_DATA {
            get {
                return ResourceManager.GetString("TOOLTIP_SAVE_SETTING_DATA", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SCREEN_CAPTURE_CANCEL_CLOSE {
            get {
                return ResourceManager.GetString("TOOLTIP_SCREEN_CAPTURE_CANCEL_CLOSE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SEARCH_USE_KEYWORD {
            get {
                return ResourceManager.GetString("TOOLTIP_SEARCH_USE_KEYWORD", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SELECT_AUDIO_DEVICE {
            get {
                return ResourceManager.GetString("TOOLTIP_SELECT_AUDIO_DEVICE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SELECT_AUDIO_DEVIDE_SETTING {
            get {
                return ResourceManager.GetString("TOOLTIP_SELECT_AUDIO_DEVIDE_SETTING", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SELECT_ITEM_DELETE {
            get {
                return ResourceManager.GetString("TOOLTIP_SELECT_ITEM_DELETE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SELECT_VIDEO_INFORMATION {
            get {
                return ResourceManager.GetString("TOOLTIP_SELECT_VIDEO_INFORMATION", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SELECT_VIDEO_THUMBNAIL {
            get {
                return ResourceManager.GetString("TOOLTIP_SELECT_VIDEO_THUMBNAIL", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SLIDE_SYNC_COMMENT {
            get {
                return ResourceManager.GetString("TOOLTIP_SLIDE_SYNC_COMMENT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SLIDE_URL_ADD {
            get {
                return ResourceManager.GetString("TOOLTIP_SLIDE_URL_ADD", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SLIDE_VIDEO_CONTENTS_CREATE {
            get {
                return ResourceManager.GetString("TOOLTIP_SLIDE_VIDEO_CONTENTS_CREATE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SOUND_SEARCH_BOTH_SELECT {
            get {
                return ResourceManager.GetString("TOOLTIP_SOUND_SEARCH_BOTH_SELECT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SOUND_SEARCH_ENGLISH_SELECT {
            get {
                return ResourceManager.GetString("TOOLTIP_SOUND_SEARCH_ENGLISH_SELECT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SOUND_SEARCH_JAPANESE_SELECT {
            get {
                return ResourceManager.GetString("TOOLTIP_SOUND_SEARCH_JAPANESE_SELECT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SOURCE_IMPORT {
            get {
                return ResourceManager.GetString("TOOLTIP_SOURCE_IMPORT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_START_CAPTION_HOUR {
            get {
                return ResourceManager.GetString("TOOLTIP_START_CAPTION_HOUR", resourceCulture);
            }
        }
        
        public static string TOOLTIP_START_CAPTION_MINUTE {
            get {
                return ResourceManager.GetString("TOOLTIP_START_CAPTION_MINUTE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_START_CAPTION_ONE_TENTH_SECOND {
            get {
                return ResourceManager.GetString("TOOLTIP_START_CAPTION_ONE_TENTH_SECOND", resourceCulture);
            }
        }
        
        public static string TOOLTIP_START_CAPTION_SECOND {
            get {
                return ResourceManager.GetString("TOOLTIP_START_CAPTION_SECOND", resourceCulture);
            }
        }
        
        public static string TOOLTIP_STOP {
            get {
                return ResourceManager.GetString("TOOLTIP_STOP", resourceCulture);
            }
        }
        
        public static string TOOLTIP_TAB_CAPTION {
            get {
                return ResourceManager.GetString("TOOLTIP_TAB_CAPTION", resourceCulture);
            }
        }
        
        public static string TOOLTIP_TAB_NARRATION {
            get {
                return ResourceManager.GetString("TOOLTIP_TAB_NARRATION", resourceCulture);
            }
        }
        
        public static string TOOLTIP_TAB_SCRIPT {
            get {
                return ResourceManager.GetString("TOOLTIP_TAB_SCRIPT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_TAB_TIMEINDEX {
            get {
                return ResourceManager.GetString("TOOLTIP_TAB_TIMEINDEX", resourceCulture);
            }
        }
        
        public static string TOOLTIP_TAG_ADD {
            get {
                return ResourceManager.GetString("TOOLTIP_TAG_ADD", resourceCulture);
            }
        }
        
        public static string TOOLTIP_TALK_SPEED {
            get {
                return ResourceManager.GetString("TOOLTIP_TALK_SPEED", resourceCulture);
            }
        }
        
        public static string TOOLTIP_TALKER_NAME {
            get {
                return ResourceManager.GetString("TOOLTIP_TALKER_NAME", resourceCulture);
            }
        }
        
        public static string TOOLTIP_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_TEXT_LIMIT {
            get {
                return ResourceManager.GetString("TOOLTIP_TEXT_LIMIT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_THUMBNAIL_DISPLAY {
            get {
                return ResourceManager.GetString("TOOLTIP_THUMBNAIL_DISPLAY", resourceCulture);
            }
        }
        
        public static string TOOLTIP_TIME_INDEX_HOUR {
            get {
                return ResourceManager.GetString("TOOLTIP_TIME_INDEX_HOUR", resourceCulture);
            }
        }
        
        public static string TOOLTIP_TIME_INDEX_MINUTE {
            get {
                return ResourceManager.GetString("TOOLTIP_TIME_INDEX_MINUTE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_TIME_INDEX_ONE_TENTH_SECOND {
            get {
                return ResourceManager.GetString("TOOLTIP_TIME_INDEX_ONE_TENTH_SECOND", resourceCulture);
            }
        }
        
        public static string TOOLTIP_TIME_INDEX_SECOND {
            get {
                return ResourceManager.GetString("TOOLTIP_TIME_INDEX_SECOND", resourceCulture);
            }
        }
        
        public static string TOOLTIP_TIME_INDEX_TITLE {
            get {
                return ResourceManager.GetString("TOOLTIP_TIME_INDEX_TITLE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_UNDO {
            get {
                return ResourceManager.GetString("TOOLTIP_UNDO", resourceCulture);
            }
        }
        
        public static string TOOLTIP_URL_INFORMATION {
            get {
                return ResourceManager.GetString("TOOLTIP_URL_INFORMATION", resourceCulture);
            }
        }
        
        public static string TOOLTIP_VIDEO_CONTENTS_CREATE {
            get {
                return ResourceManager.GetString("TOOLTIP_VIDEO_CONTENTS_CREATE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_VIDEO_OUTPUT {
            get {
                return ResourceManager.GetString("TOOLTIP_VIDEO_OUTPUT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_VOLUME {
            get {
                return ResourceManager.GetString("TOOLTIP_VOLUME", resourceCulture);
            }
        }
        
        public static string TRACE_FORMAT {
            get {
                return ResourceManager.GetString("TRACE_FORMAT", resourceCulture);
            }
        }
        
        public static string VERSION_TEXT_VIEWER_FILE {
            get {
                return ResourceManager.GetString("VERSION_TEXT_VIEWER_FILE", resourceCulture);
            }
        }
        
        public static string MSG_CON_CUT_OVER_TEXT {
            get {
                return ResourceManager.GetString("MSG_CON_CUT_OVER_TEXT", resourceCulture);
            }
        }
        
        public static string MSG_EX_INVALID_NARRATION_TEXT {
            get {
                return ResourceManager.GetString("MSG_EX_INVALID_NARRATION_TEXT", resourceCulture);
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
        
        public static string LABEL_HOTKEY_D {
            get {
                return ResourceManager.GetString("LABEL_HOTKEY_D", resourceCulture);
            }
        }
        
        public static string LABEL_HOTKEY_E {
            get {
                return ResourceManager.GetString("LABEL_HOTKEY_E", resourceCulture);
            }
        }
        
        public static string LABEL_HOTKEY_G {
            get {
                return ResourceManager.GetString("LABEL_HOTKEY_G", resourceCulture);
            }
        }
        
        public static string LABEL_HOTKEY_H {
            get {
                return ResourceManager.GetString("LABEL_HOTKEY_H", resourceCulture);
            }
        }
        
        public static string LABEL_HOTKEY_M {
            get {
                return ResourceManager.GetString("LABEL_HOTKEY_M", resourceCulture);
            }
        }
        
        public static string LABEL_HOTKEY_N {
            get {
                return ResourceManager.GetString("LABEL_HOTKEY_N", resourceCulture);
            }
        }
        
        public static string LABEL_HOTKEY_P {
            get {
                return ResourceManager.GetString("LABEL_HOTKEY_P", resourceCulture);
            }
        }
        
        public static string LABEL_HOTKEY_R {
            get {
                return ResourceManager.GetString("LABEL_HOTKEY_R", resourceCulture);
            }
        }
        
        public static string LABEL_HOTKEY_S {
            get {
                return ResourceManager.GetString("LABEL_HOTKEY_S", resourceCulture);
            }
        }
        
        public static string LABEL_HOTKEY_T {
            get {
                return ResourceManager.GetString("LABEL_HOTKEY_T", resourceCulture);
            }
        }
        
        public static string LABEL_HOTKEY_U {
            get {
                return ResourceManager.GetString("LABEL_HOTKEY_U", resourceCulture);
            }
        }
        
        public static string LABEL_HOTKEY_V {
            get {
                return ResourceManager.GetString("LABEL_HOTKEY_V", resourceCulture);
            }
        }
        
        public static string LABEL_HOTKEY_W {
            get {
                return ResourceManager.GetString("LABEL_HOTKEY_W", resourceCulture);
            }
        }
        
        public static string MSG_CUT_SOURCE_CONFIRMATION1 {
            get {
                return ResourceManager.GetString("MSG_CUT_SOURCE_CONFIRMATION1", resourceCulture);
            }
        }
        
        public static string MSG_CUT_SOURCE_CONFIRMATION2 {
            get {
                return ResourceManager.GetString("MSG_CUT_SOURCE_CONFIRMATION2", resourceCulture);
            }
        }
        
        public static string MSG_CUT_SOURCE_CONFIRMATION3 {
            get {
                return ResourceManager.GetString("MSG_CUT_SOURCE_CONFIRMATION3", resourceCulture);
            }
        }
        
        public static string MSG_CHANGE_NARRATION_CONFIRMATION1 {
            get {
                return ResourceManager.GetString("MSG_CHANGE_NARRATION_CONFIRMATION1", resourceCulture);
            }
        }
        
        public static string MSG_CHANGE_NARRATION_CONFIRMATION2 {
            get {
                return ResourceManager.GetString("MSG_CHANGE_NARRATION_CONFIRMATION2", resourceCulture);
            }
        }
        
        public static string MSG_CHANGE_NARRATION_CONFIRMATION3 {
            get {
                return ResourceManager.GetString("MSG_CHANGE_NARRATION_CONFIRMATION3", resourceCulture);
            }
        }
    }
}
