namespace TalviTec.DorvaVik.Author.Ui {
    using System;
    
    
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class CommonUiResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CommonUiResource() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TalviTec.DorvaVik.Author.Ui.CommonUiResource", typeof(CommonUiResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの現在のスレッドの CurrentUICulture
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
        
        /// <summary>
        ///   現在の Resources.ArchiveImport.CaptureImageImportState に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string EX_CAPTURE_IMPORT_STATE {
            get {
                return ResourceManager.GetString("EX_CAPTURE_IMPORT_STATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の EX_CREATE_WAVE_STATE に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string EX_CREATE_WAVE_STATE {
            get {
                return ResourceManager.GetString("EX_CREATE_WAVE_STATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の EX_CREATE_WAVE_STATE_ABORT に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string EX_CREATE_WAVE_STATE_ABORT {
            get {
                return ResourceManager.GetString("EX_CREATE_WAVE_STATE_ABORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.DAFConvert.DAFConvertState に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string EX_DAF_CONVERT_STATE {
            get {
                return ResourceManager.GetString("EX_DAF_CONVERT_STATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.DAFConvert.DAFConvertState_Abort に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string EX_DAF_CONVERT_STATE_ABORT {
            get {
                return ResourceManager.GetString("EX_DAF_CONVERT_STATE_ABORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.DAFConvert.DAFConvertState_Exclude に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string EX_DAF_CONVERT_STATE_EXCLUDE {
            get {
                return ResourceManager.GetString("EX_DAF_CONVERT_STATE_EXCLUDE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.ProjectState.DAFOpenState に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string EX_DAF_OPEN_STATE {
            get {
                return ResourceManager.GetString("EX_DAF_OPEN_STATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.DocumentImport.DocumentImportState に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string EX_DOCUMENT_IMPORT_STATE {
            get {
                return ResourceManager.GetString("EX_DOCUMENT_IMPORT_STATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.Control.PageBrowserControl_InvalidPointerValue に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string EX_PAGE_BROWSER_CONTROL_INVALID_POINTER_VALUE {
            get {
                return ResourceManager.GetString("EX_PAGE_BROWSER_CONTROL_INVALID_POINTER_VALUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.Control.PageBrowserControl_InvalidUrl に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string EX_PAGE_BROWSER_CONTROL_INVALID_URL {
            get {
                return ResourceManager.GetString("EX_PAGE_BROWSER_CONTROL_INVALID_URL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.Control.PageBrowserControl_NoFrame に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string EX_PAGE_BROWSER_CONTROL_NO_FRAME {
            get {
                return ResourceManager.GetString("EX_PAGE_BROWSER_CONTROL_NO_FRAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.ProjectState.OpenState に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string EX_PROJECT_OPEN_STATE {
            get {
                return ResourceManager.GetString("EX_PROJECT_OPEN_STATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.ProjectState.SaveState に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string EX_PROJECT_SAVE_STATE {
            get {
                return ResourceManager.GetString("EX_PROJECT_SAVE_STATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の EX_SLIDE_IMPORT_STATE に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string EX_SLIDE_IMPORT_STATE {
            get {
                return ResourceManager.GetString("EX_SLIDE_IMPORT_STATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の EX_SOURCE_VIDEO_IMPORT_DIALOG に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string EX_SOURCE_VIDEO_IMPORT_DIALOG {
            get {
                return ResourceManager.GetString("EX_SOURCE_VIDEO_IMPORT_DIALOG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の EX_SOURCE_VIDEO_IMPORT_DIALOG_AUDIO_TRACK に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string EX_SOURCE_VIDEO_IMPORT_DIALOG_AUDIO_TRACK {
            get {
                return ResourceManager.GetString("EX_SOURCE_VIDEO_IMPORT_DIALOG_AUDIO_TRACK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の EX_SOURCE_VIDEO_IMPORT_DIALOG_FORMAT に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string EX_SOURCE_VIDEO_IMPORT_DIALOG_FORMAT {
            get {
                return ResourceManager.GetString("EX_SOURCE_VIDEO_IMPORT_DIALOG_FORMAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の EX_SOURCE_VIDEO_IMPORT_DIALOG_MEDIAINFO に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string EX_SOURCE_VIDEO_IMPORT_DIALOG_MEDIAINFO {
            get {
                return ResourceManager.GetString("EX_SOURCE_VIDEO_IMPORT_DIALOG_MEDIAINFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の EX_SOURCE_VIDEO_IMPORT_DIALOG_SNAPSHOT に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string EX_SOURCE_VIDEO_IMPORT_DIALOG_SNAPSHOT {
            get {
                return ResourceManager.GetString("EX_SOURCE_VIDEO_IMPORT_DIALOG_SNAPSHOT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の EX_SOURCE_VIDEO_IMPORT_DIALOG_VIDEO_TRACK に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string EX_SOURCE_VIDEO_IMPORT_DIALOG_VIDEO_TRACK {
            get {
                return ResourceManager.GetString("EX_SOURCE_VIDEO_IMPORT_DIALOG_VIDEO_TRACK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の FILE_NAME_URL_IMAGE に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string FILE_NAME_URL_IMAGE {
            get {
                return ResourceManager.GetString("FILE_NAME_URL_IMAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の FILTER_SLIDE_IMPORT に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string FILTER_SLIDE_IMPORT {
            get {
                return ResourceManager.GetString("FILTER_SLIDE_IMPORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の FOLDER_NAME_RESOURCE に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string FOLDER_NAME_RESOURCE {
            get {
                return ResourceManager.GetString("FOLDER_NAME_RESOURCE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.Script_Function.GetPointerPosition に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string FUNCTION_GET_POINTER_POSITION {
            get {
                return ResourceManager.GetString("FUNCTION_GET_POINTER_POSITION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.Script_Function.PlayAnimation に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string FUNCTION_PLAY_ANIMATION {
            get {
                return ResourceManager.GetString("FUNCTION_PLAY_ANIMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.Script_Function.SetEditModeFunction に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string FUNCTION_SET_EDIT_MODE {
            get {
                return ResourceManager.GetString("FUNCTION_SET_EDIT_MODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.Script_Function.SetPointerColor に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string FUNCTION_SET_POINTER_COLOR {
            get {
                return ResourceManager.GetString("FUNCTION_SET_POINTER_COLOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.Script_Function.SetPointerPosition に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string FUNCTION_SET_POINTER_POSITION {
            get {
                return ResourceManager.GetString("FUNCTION_SET_POINTER_POSITION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.Script_CommandType.LabelAnimation に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_COMMAND_TYPE_ANIMATION {
            get {
                return ResourceManager.GetString("LABEL_COMMAND_TYPE_ANIMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.Script_CommandType.LabelAnimation_Reset に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_COMMAND_TYPE_ANIMATION_RESET {
            get {
                return ResourceManager.GetString("LABEL_COMMAND_TYPE_ANIMATION_RESET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.Script_CommandType.LabelPage に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_COMMAND_TYPE_PAGE {
            get {
                return ResourceManager.GetString("LABEL_COMMAND_TYPE_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.Script_CommandType.LabelPointer に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_COMMAND_TYPE_POINTER {
            get {
                return ResourceManager.GetString("LABEL_COMMAND_TYPE_POINTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.Control.FileSelectControl_DefaultPath に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_FILE_SELECT_CONTROL_DEFAULT_PATH {
            get {
                return ResourceManager.GetString("LABEL_FILE_SELECT_CONTROL_DEFAULT_PATH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の LABEL_SCREEN_CAPTURE_STATUS_INIT に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_SCREEN_CAPTURE_STATUS_INIT {
            get {
                return ResourceManager.GetString("LABEL_SCREEN_CAPTURE_STATUS_INIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の LABEL_SCREEN_CAPTURE_STATUS_PAUSE に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_SCREEN_CAPTURE_STATUS_PAUSE {
            get {
                return ResourceManager.GetString("LABEL_SCREEN_CAPTURE_STATUS_PAUSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の LABEL_SCREEN_CAPTURE_STATUS_STOP に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_SCREEN_CAPTURE_STATUS_STOP {
            get {
                return ResourceManager.GetString("LABEL_SCREEN_CAPTURE_STATUS_STOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の MSG_CAPTURE_IMPORT_STATE に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_CAPTURE_IMPORT_STATE {
            get {
                return ResourceManager.GetString("MSG_CAPTURE_IMPORT_STATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.Dialog.CloseConfirmation に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_CLOSE_CONFIRMATION {
            get {
                return ResourceManager.GetString("MSG_CLOSE_CONFIRMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の MSG_CREATE_WAVE_STATE に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_CREATE_WAVE_STATE {
            get {
                return ResourceManager.GetString("MSG_CREATE_WAVE_STATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の MSG_CREATE_WAVE_STATE_IS_ABORT に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_CREATE_WAVE_STATE_IS_ABORT {
            get {
                return ResourceManager.GetString("MSG_CREATE_WAVE_STATE_IS_ABORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.DAFConvert.DAFConvertState に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_DAF_CONVERT_STATE {
            get {
                return ResourceManager.GetString("MSG_DAF_CONVERT_STATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.DAFConvert.DAFConvertState_Detail に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_DAF_CONVERT_STATE_DETAIL {
            get {
                return ResourceManager.GetString("MSG_DAF_CONVERT_STATE_DETAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.DAFConvert.DAFConvertState_IsAbort に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_DAF_CONVERT_STATE_IS_ABORT {
            get {
                return ResourceManager.GetString("MSG_DAF_CONVERT_STATE_IS_ABORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.ProjectState.DAFOpenState に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_DAF_OPEN_STATE {
            get {
                return ResourceManager.GetString("MSG_DAF_OPEN_STATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.DocumentImport.DocumentImportState に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_DOCUMENT_IMPORT_STATE {
            get {
                return ResourceManager.GetString("MSG_DOCUMENT_IMPORT_STATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の MSG_EX_NOT_SUPPORT_NARRATION に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_EX_NOT_SUPPORT_NARRATION {
            get {
                return ResourceManager.GetString("MSG_EX_NOT_SUPPORT_NARRATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.Metadata.EmptyMessage に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_METADATA_DIALOG_EMPTY {
            get {
                return ResourceManager.GetString("MSG_METADATA_DIALOG_EMPTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.Metadata.NumericMessage に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_METADATA_DIALOG_NUMERIC {
            get {
                return ResourceManager.GetString("MSG_METADATA_DIALOG_NUMERIC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.ProjectState.OpenState に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_PROJECT_OPEN_STATE {
            get {
                return ResourceManager.GetString("MSG_PROJECT_OPEN_STATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.ProjectState.SaveState に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_PROJECT_SAVE_STATE {
            get {
                return ResourceManager.GetString("MSG_PROJECT_SAVE_STATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.Dialog.ScreenCaptureError に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_SCREEN_CAPTURE_DIALOG_ERROR {
            get {
                return ResourceManager.GetString("MSG_SCREEN_CAPTURE_DIALOG_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.Dialog.ScreenCaptureStop に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_SCREENCAPTURE_DIALOG_STOP {
            get {
                return ResourceManager.GetString("MSG_SCREENCAPTURE_DIALOG_STOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の MSG_SLIDE_IMPORT_STATE に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_SLIDE_IMPORT_STATE {
            get {
                return ResourceManager.GetString("MSG_SLIDE_IMPORT_STATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO {
            get {
                return ResourceManager.GetString("MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO_MONO に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO_MONO {
            get {
                return ResourceManager.GetString("MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO_MONO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO_INFO_MPEG1 に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO_MPEG1 {
            get {
                return ResourceManager.GetString("MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO_MPEG1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO_STEREO に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO_STEREO {
            get {
                return ResourceManager.GetString("MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO_STEREO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO_WMV に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO_WMV {
            get {
                return ResourceManager.GetString("MSG_SOURCE_VIDEO_IMPORT_DIALOG_MEDIA_INFO_WMV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.TimeDigit.Hour に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_TIME_DIGIT_0 {
            get {
                return ResourceManager.GetString("MSG_TIME_DIGIT_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.TimeDigit.Minute に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_TIME_DIGIT_1 {
            get {
                return ResourceManager.GetString("MSG_TIME_DIGIT_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.TimeDigit.Second に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_TIME_DIGIT_2 {
            get {
                return ResourceManager.GetString("MSG_TIME_DIGIT_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.Dialog.URLAddDialogHttp に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_URL_DIALOG_HTTP {
            get {
                return ResourceManager.GetString("MSG_URL_DIALOG_HTTP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.Script.Functions に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string SCRIPT_FUNCTIONS {
            get {
                return ResourceManager.GetString("SCRIPT_FUNCTIONS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の SLIDE_TITLE_SCREEN_CAPTURE に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string SLIDE_TITLE_SCREEN_CAPTURE {
            get {
                return ResourceManager.GetString("SLIDE_TITLE_SCREEN_CAPTURE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の TITLE_SLIDE_IMPOERT に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string TITLE_SLIDE_IMPOERT {
            get {
                return ResourceManager.GetString("TITLE_SLIDE_IMPOERT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.Trace_Format に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string TRACE_FORMAT {
            get {
                return ResourceManager.GetString("TRACE_FORMAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在の Resources.TextViewerFile.Version に一致するローカライズされた文字列を検索します。
        /// </summary>
        public static string VERSION_TEXT_VIEWER_FILE {
            get {
                return ResourceManager.GetString("VERSION_TEXT_VIEWER_FILE", resourceCulture);
            }
        }
    }
}
