namespace TalviTec.DorvaVik.Author.DafConvert.Properties {
    using System;
    
    
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DafConvertResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal DafConvertResource() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TalviTec.DorvaVik.Author.DafConvert.Properties.DafConvertResource", typeof(DafConvertResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、現在のスレッドのすべての
        ///   リソース ルックアップのカルチャをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   音声ソースの追加に失敗しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string AUDIO_ADD_FAILED {
            get {
                return ResourceManager.GetString("AUDIO_ADD_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   コールバック関数の設定に失敗しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string CALLBACK_FUNCTION_SETTING_FAILED {
            get {
                return ResourceManager.GetString("CALLBACK_FUNCTION_SETTING_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ConvertProcess.exe に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string CONVERT_EXE_NAME {
            get {
                return ResourceManager.GetString("CONVERT_EXE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   DafConvertEvent に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string EVENT_NAME {
            get {
                return ResourceManager.GetString("EVENT_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   DAFファイルの作成が中断されました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string EX_ABORT {
            get {
                return ResourceManager.GetString("EX_ABORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   DAFファイルの書き込みに失敗しました。({0}) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string EX_ARCHIVE {
            get {
                return ResourceManager.GetString("EX_ARCHIVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   バーコード画像の作成に失敗しました。({0}) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string EX_BARCODE {
            get {
                return ResourceManager.GetString("EX_BARCODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   クラスタの作成に失敗しました。({0}) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string EX_CLUSTER_CREATE {
            get {
                return ResourceManager.GetString("EX_CLUSTER_CREATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   DAFファイルの作成中にシステムエラーが発生しました。({0}) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string EX_DAF_CONVERT_SYSTEM {
            get {
                return ResourceManager.GetString("EX_DAF_CONVERT_SYSTEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   エンコードに失敗しました。({0}) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string EX_ENCODE {
            get {
                return ResourceManager.GetString("EX_ENCODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   DAFファイルの作成は既に実行中です。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string EX_EXCLUDE {
            get {
                return ResourceManager.GetString("EX_EXCLUDE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   プロジェクトファイルの展開に失敗しました。({0}) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string EX_EXTRACT_PROJECT {
            get {
                return ResourceManager.GetString("EX_EXTRACT_PROJECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   値は {0} から {1} の範囲で指定してください。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string EX_INVALID_PARAM_NUM_RANGE {
            get {
                return ResourceManager.GetString("EX_INVALID_PARAM_NUM_RANGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   プロジェクト情報ファイルが不正です。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string EX_INVALID_PROJECT_XML {
            get {
                return ResourceManager.GetString("EX_INVALID_PROJECT_XML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   作業フォルダが不正です。({0}) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string EX_INVALID_WORK_FOLDER {
            get {
                return ResourceManager.GetString("EX_INVALID_WORK_FOLDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   メディアファイルの情報を取得できませんでした。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string EX_MEDIA_CHECK {
            get {
                return ResourceManager.GetString("EX_MEDIA_CHECK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   メディアファイルを読み込めません。({0}) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string EX_MEDIA_CHECK_FILE_LOAD {
            get {
                return ResourceManager.GetString("EX_MEDIA_CHECK_FILE_LOAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   このプロジェクトからはDAFファイルを作成できません。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string EX_PROJECT_NOT_CONVERTABLE {
            get {
                return ResourceManager.GetString("EX_PROJECT_NOT_CONVERTABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   変換設定ファイルを読み込めません。({0}:{1}) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string EX_SETTING {
            get {
                return ResourceManager.GetString("EX_SETTING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   変換設定の値が不正です。({0}:{1}) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string EX_SETTING_INVALID {
            get {
                return ResourceManager.GetString("EX_SETTING_INVALID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   変換設定の項目がありません。({0}) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string EX_SETTING_NO_NODE {
            get {
                return ResourceManager.GetString("EX_SETTING_NO_NODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   静止画の切り出しに失敗しました。({0}) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string EX_SNAPSHOT {
            get {
                return ResourceManager.GetString("EX_SNAPSHOT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   音声インデックスの作成に失敗しました。({0}) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string EX_VOICE_CREATE {
            get {
                return ResourceManager.GetString("EX_VOICE_CREATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   mbase.xml に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FILENAME_MBASE {
            get {
                return ResourceManager.GetString("FILENAME_MBASE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   material.xml に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FILE_NAME_MATERIAL {
            get {
                return ResourceManager.GetString("FILE_NAME_MATERIAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   metadata.xml に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FILE_NAME_METADATA {
            get {
                return ResourceManager.GetString("FILE_NAME_METADATA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   sync.xml に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FILE_NAME_SYNC {
            get {
                return ResourceManager.GetString("FILE_NAME_SYNC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   timeindex.xml に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FILE_NAME_TIME_INDEX {
            get {
                return ResourceManager.GetString("FILE_NAME_TIME_INDEX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   voiceindex.xml に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FILE_NAME_VOICE_INDEX {
            get {
                return ResourceManager.GetString("FILE_NAME_VOICE_INDEX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   material に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FOLDER_NAME_MATERIAL {
            get {
                return ResourceManager.GetString("FOLDER_NAME_MATERIAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   mbase に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FOLDER_NAME_MBASE {
            get {
                return ResourceManager.GetString("FOLDER_NAME_MBASE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   metadata に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FOLDER_NAME_METADATA {
            get {
                return ResourceManager.GetString("FOLDER_NAME_METADATA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   sync に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FOLDER_NAME_SYNC {
            get {
                return ResourceManager.GetString("FOLDER_NAME_SYNC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   timeindex に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FOLDER_NAME_TIME_INDEX {
            get {
                return ResourceManager.GetString("FOLDER_NAME_TIME_INDEX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   voiceindex に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FOLDER_NAME_VOICE_INDEX {
            get {
                return ResourceManager.GetString("FOLDER_NAME_VOICE_INDEX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   変換セッションの作成に失敗しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MEDIAFOUNDATION_SESSION_FAILED {
            get {
                return ResourceManager.GetString("MEDIAFOUNDATION_SESSION_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   MP4変換に失敗しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MP4_CONVERT_FAILED {
            get {
                return ResourceManager.GetString("MP4_CONVERT_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   音声チャンネル数 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MP4_CONVERT_SETTING_AUDIOCHANNEL_FAILED {
            get {
                return ResourceManager.GetString("MP4_CONVERT_SETTING_AUDIOCHANNEL_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   音声コーデック に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MP4_CONVERT_SETTING_AUDIOCODEC_FAILED {
            get {
                return ResourceManager.GetString("MP4_CONVERT_SETTING_AUDIOCODEC_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   音声サンプルレート に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MP4_CONVERT_SETTING_AUDIOSAMPLERATE_FAILED {
            get {
                return ResourceManager.GetString("MP4_CONVERT_SETTING_AUDIOSAMPLERATE_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   MP4変換の設定に失敗しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MP4_CONVERT_SETTING_FAILED {
            get {
                return ResourceManager.GetString("MP4_CONVERT_SETTING_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フレームレート に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MP4_CONVERT_SETTING_FRAMERATE_FAILED {
            get {
                return ResourceManager.GetString("MP4_CONVERT_SETTING_FRAMERATE_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フレームサイズ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MP4_CONVERT_SETTING_FRAMESIZE_FAILED {
            get {
                return ResourceManager.GetString("MP4_CONVERT_SETTING_FRAMESIZE_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   キーフレーム間隔 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MP4_CONVERT_SETTING_KEYFRAMEINTERVAL_FAILED {
            get {
                return ResourceManager.GetString("MP4_CONVERT_SETTING_KEYFRAMEINTERVAL_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   音声ビットレート に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MP4_CONVERT_SETTING_SOUNDBITRATE_FAILED {
            get {
                return ResourceManager.GetString("MP4_CONVERT_SETTING_SOUNDBITRATE_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   映像ビットレート に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MP4_CONVERT_SETTING_VIDEOBITRATE_FAILED {
            get {
                return ResourceManager.GetString("MP4_CONVERT_SETTING_VIDEOBITRATE_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   映像コーデック に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MP4_CONVERT_SETTING_VIDEOCODEC_FAILED {
            get {
                return ResourceManager.GetString("MP4_CONVERT_SETTING_VIDEOCODEC_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   出力ファイルの設定に失敗しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string OUTPUT_MP4_SETTING_FAILED {
            get {
                return ResourceManager.GetString("OUTPUT_MP4_SETTING_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   project に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PROJECT_FOLDER_NAME {
            get {
                return ResourceManager.GetString("PROJECT_FOLDER_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   mangaColumn に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string SETTING_PARAM_NAME_MANGA_COLUMN {
            get {
                return ResourceManager.GetString("SETTING_PARAM_NAME_MANGA_COLUMN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   mangaRow に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string SETTING_PARAM_NAME_MANGA_ROW {
            get {
                return ResourceManager.GetString("SETTING_PARAM_NAME_MANGA_ROW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   sliderAppletWidth に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string SETTING_PARAM_NAME_SLIDER_APPLET_WIDTH {
            get {
                return ResourceManager.GetString("SETTING_PARAM_NAME_SLIDER_APPLET_WIDTH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   timeline.xml に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string TIMELINE_FILE_NAME {
            get {
                return ResourceManager.GetString("TIMELINE_FILE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   映像ソースの追加に失敗しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string VIDEO_ADD_FAILED {
            get {
                return ResourceManager.GetString("VIDEO_ADD_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   mangaColumn に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string XML_PARAM_NAME_MANGA_COLUMN {
            get {
                return ResourceManager.GetString("XML_PARAM_NAME_MANGA_COLUMN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   mangaRow に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string XML_PARAM_NAME_MANGA_ROW {
            get {
                return ResourceManager.GetString("XML_PARAM_NAME_MANGA_ROW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   profile に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string XML_PARAM_NAME_PROFILE {
            get {
                return ResourceManager.GetString("XML_PARAM_NAME_PROFILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   convertParameter に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string XML_PARAM_NAME_ROOT {
            get {
                return ResourceManager.GetString("XML_PARAM_NAME_ROOT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   sliderAppletWidth に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string XML_PARAM_NAME_SLIDER_APPLET_WIDTH {
            get {
                return ResourceManager.GetString("XML_PARAM_NAME_SLIDER_APPLET_WIDTH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   sliderImageWidth に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string XML_PARAM_NAME_SLIDER_IMAGE_WIDTH {
            get {
                return ResourceManager.GetString("XML_PARAM_NAME_SLIDER_IMAGE_WIDTH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   voice に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string XML_PARAM_NAME_VOICE {
            get {
                return ResourceManager.GetString("XML_PARAM_NAME_VOICE", resourceCulture);
            }
        }
    }
}
