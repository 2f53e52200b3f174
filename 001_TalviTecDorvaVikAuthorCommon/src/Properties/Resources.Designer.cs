namespace TalviTec.DorvaVik.AuthorCommon.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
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
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TalviTec.DorvaVik.AuthorCommon.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの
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
        ///   「追加」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string BUTTON_ADD {
            get {
                return ResourceManager.GetString("BUTTON_ADD", resourceCulture);
            }
        }
        /// <summary>
        ///   「取消」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string BUTTON_CANCEL {
            get {
                return ResourceManager.GetString("BUTTON_CANCEL", resourceCulture);
            }
        }
        /// <summary>
        ///   「削除」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string BUTTON_DELETE {
            get {
                return ResourceManager.GetString("BUTTON_DELETE", resourceCulture);
            }
        }
        /// <summary>
        ///   「ファイル参照」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string BUTTON_FILE_IMPORT {
            get {
                return ResourceManager.GetString("BUTTON_FILE_IMPORT", resourceCulture);
            }
        }
        /// <summary>
        ///   「実行」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string BUTTON_IMPORT_START {
            get {
                return ResourceManager.GetString("BUTTON_IMPORT_START", resourceCulture);
            }
        }
        /// <summary>
        ///   「OK」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string BUTTON_OK {
            get {
                return ResourceManager.GetString("BUTTON_OK", resourceCulture);
            }
        }
        /// <summary>
        ///   「動作確認」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string BUTTON_PREVIEW {
            get {
                return ResourceManager.GetString("BUTTON_PREVIEW", resourceCulture);
            }
        }
        /// <summary>
        ///   「登録」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string BUTTON_URL_ADD {
            get {
                return ResourceManager.GetString("BUTTON_URL_ADD", resourceCulture);
            }
        }
        /// <summary>
        ///   「ファイル」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string DATAGRID_FILE_NAME {
            get {
                return ResourceManager.GetString("DATAGRID_FILE_NAME", resourceCulture);
            }
        }
        /// <summary>
        ///   「無効なURLなので表示できません。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string EX_PAGE_BROWSER_CONTROL_INVALID_URL {
            get {
                return ResourceManager.GetString("EX_PAGE_BROWSER_CONTROL_INVALID_URL", resourceCulture);
            }
        }
        /// <summary>
        ///   「PowerPointファイル(*.pptx;*.pptm;*.ppsx;*.ppsm;*.potx;*.potm)|*.pptx;*.pptm;*.ppsx;*.ppsm;*.potx;*.potm|旧PowerPointファイル(*.ppt;*.pps;*.pot)|*.ppt;*.pps;*.pot|全てのファイル(*.*)|*.*」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string FILTER_SLIDE_IMPORT {
            get {
                return ResourceManager.GetString("FILTER_SLIDE_IMPORT", resourceCulture);
            }
        }
        /// <summary>
        ///   「属性１」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_ATTRIBUTE1 {
            get {
                return ResourceManager.GetString("LABEL_ATTRIBUTE1", resourceCulture);
            }
        }
        /// <summary>
        ///   「属性１０」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_ATTRIBUTE10 {
            get {
                return ResourceManager.GetString("LABEL_ATTRIBUTE10", resourceCulture);
            }
        }
        /// <summary>
        ///   「属性２」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_ATTRIBUTE2 {
            get {
                return ResourceManager.GetString("LABEL_ATTRIBUTE2", resourceCulture);
            }
        }
        /// <summary>
        ///   「属性３」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_ATTRIBUTE3 {
            get {
                return ResourceManager.GetString("LABEL_ATTRIBUTE3", resourceCulture);
            }
        }
        /// <summary>
        ///   「属性４」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_ATTRIBUTE4 {
            get {
                return ResourceManager.GetString("LABEL_ATTRIBUTE4", resourceCulture);
            }
        }
        /// <summary>
        ///   「属性５」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_ATTRIBUTE5 {
            get {
                return ResourceManager.GetString("LABEL_ATTRIBUTE5", resourceCulture);
            }
        }
        /// <summary>
        ///   「属性６」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_ATTRIBUTE6 {
            get {
                return ResourceManager.GetString("LABEL_ATTRIBUTE6", resourceCulture);
            }
        }
        /// <summary>
        ///   「属性７」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_ATTRIBUTE7 {
            get {
                return ResourceManager.GetString("LABEL_ATTRIBUTE7", resourceCulture);
            }
        }
        /// <summary>
        ///   「属性８」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_ATTRIBUTE8 {
            get {
                return ResourceManager.GetString("LABEL_ATTRIBUTE8", resourceCulture);
            }
        }
        /// <summary>
        ///   「属性９」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_ATTRIBUTE9 {
            get {
                return ResourceManager.GetString("LABEL_ATTRIBUTE9", resourceCulture);
            }
        }
        /// <summary>
        ///   「作成者」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_AUTHOR {
            get {
                return ResourceManager.GetString("LABEL_AUTHOR", resourceCulture);
            }
        }
        /// <summary>
        ///   「所要時間」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_CAPTURE_DURATION {
            get {
                return ResourceManager.GetString("LABEL_CAPTURE_DURATION", resourceCulture);
            }
        }
        /// <summary>
        ///   「実行」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_CAPTURE_EXECUTE {
            get {
                return ResourceManager.GetString("LABEL_CAPTURE_EXECUTE", resourceCulture);
            }
        }
        /// <summary>
        ///   「コメント」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_COMMENT {
            get {
                return ResourceManager.GetString("LABEL_COMMENT", resourceCulture);
            }
        }
        /// <summary>
        ///   「著作権情報」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_COPYRIGHT {
            get {
                return ResourceManager.GetString("LABEL_COPYRIGHT", resourceCulture);
            }
        }
        /// <summary>
        ///   「説明」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_DESCRIPTION {
            get {
                return ResourceManager.GetString("LABEL_DESCRIPTION", resourceCulture);
            }
        }
        /// <summary>
        ///   「取り込みリスト」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_IMPORT_LIST {
            get {
                return ResourceManager.GetString("LABEL_IMPORT_LIST", resourceCulture);
            }
        }
        /// <summary>
        ///   「キーワード」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_KEYWORD {
            get {
                return ResourceManager.GetString("LABEL_KEYWORD", resourceCulture);
            }
        }
        /// <summary>
        ///   「数値」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_NUMERICAL {
            get {
                return ResourceManager.GetString("LABEL_NUMERICAL", resourceCulture);
            }
        }
        /// <summary>
        ///   「取り込み属性」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_OPTION_ATTRIBUTE {
            get {
                return ResourceManager.GetString("LABEL_OPTION_ATTRIBUTE", resourceCulture);
            }
        }
        /// <summary>
        ///   「取り込み属性用の数値を入力して下さい。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_OPTION_EXPLANATION {
            get {
                return ResourceManager.GetString("LABEL_OPTION_EXPLANATION", resourceCulture);
            }
        }
        /// <summary>
        ///   「プロファイル１」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_PROFILE_1 {
            get {
                return ResourceManager.GetString("LABEL_PROFILE_1", resourceCulture);
            }
        }
        /// <summary>
        ///   「プロファイル２」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_PROFILE_2 {
            get {
                return ResourceManager.GetString("LABEL_PROFILE_2", resourceCulture);
            }
        }
        /// <summary>
        ///   「プロファイル３」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_PROFILE_3 {
            get {
                return ResourceManager.GetString("LABEL_PROFILE_3", resourceCulture);
            }
        }
        /// <summary>
        ///   「※項目」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_REQUIRED_INPUT {
            get {
                return ResourceManager.GetString("LABEL_REQUIRED_INPUT", resourceCulture);
            }
        }
        /// <summary>
        ///   「タイトル」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_TITLE {
            get {
                return ResourceManager.GetString("LABEL_TITLE", resourceCulture);
            }
        }
        /// <summary>
        ///   「内容を書庫に書き出せませんでした。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ARCHIVE_EXPORT {
            get {
                return ResourceManager.GetString("MSG_ARCHIVE_EXPORT", resourceCulture);
            }
        }
        /// <summary>
        ///   「キャプチャー内容を確認して下さい。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_CAPTURE_INIT {
            get {
                return ResourceManager.GetString("MSG_CAPTURE_INIT", resourceCulture);
            }
        }
        /// <summary>
        ///   「キャプチャーを一時停止しています…」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_CAPTURE_PAUSE {
            get {
                return ResourceManager.GetString("MSG_CAPTURE_PAUSE", resourceCulture);
            }
        }
        /// <summary>
        ///   「キャプチャーを停止しています…」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_CAPTURE_STOP {
            get {
                return ResourceManager.GetString("MSG_CAPTURE_STOP", resourceCulture);
            }
        }
        /// <summary>
        ///   「キャプチャー内容を更新しますか?」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_CAPTURE_UPDATE_CONFIRMATION {
            get {
                return ResourceManager.GetString("MSG_CAPTURE_UPDATE_CONFIRMATION", resourceCulture);
            }
        }
        /// <summary>
        ///   「編集中の内容は破棄されます。よろしいですか?」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_CLOSE_CONFIRMATION {
            get {
                return ResourceManager.GetString("MSG_CLOSE_CONFIRMATION", resourceCulture);
            }
        }
        /// <summary>
        ///   「属性には数値を指定して下さい。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_METADATA_DIALOG_NUMERIC {
            get {
                return ResourceManager.GetString("MSG_METADATA_DIALOG_NUMERIC", resourceCulture);
            }
        }
        /// <summary>
        ///   「内容を保存しますか?」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_METADATA_DIALOG_TITLE {
            get {
                return ResourceManager.GetString("MSG_METADATA_DIALOG_TITLE", resourceCulture);
            }
        }
        /// <summary>
        ///   「取り込んだ静止画を動画化するソフトウエアです。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_SCREEN_CAPTURE {
            get {
                return ResourceManager.GetString("MSG_SCREEN_CAPTURE", resourceCulture);
            }
        }
        /// <summary>
        ///   「キャプチャーソフト[{0}]の起動に失敗しました。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_SCREEN_CAPTURE_DIALOG_ERROR {
            get {
                return ResourceManager.GetString("MSG_SCREEN_CAPTURE_DIALOG_ERROR", resourceCulture);
            }
        }
        /// <summary>
        ///   「取り込んだ静止画を動画化するソフトウエアが動作しています。内容を保存するにはこのソフトウエアを閉じて下さい。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_SCREENCAPTURE_DIALOG_STOP {
            get {
                return ResourceManager.GetString("MSG_SCREENCAPTURE_DIALOG_STOP", resourceCulture);
            }
        }
        /// <summary>
        ///   「キャプチャー内容をＰＰＴファイルにインポートすることが可能です。
        ///PowerPointファイルの場合はコンバートされます。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_SLIDE_IMPORT {
            get {
                return ResourceManager.GetString("MSG_SLIDE_IMPORT", resourceCulture);
            }
        }
        /// <summary>
        ///   「{0}件の取り込みに成功しました」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_SLIDE_IMPORT_STATE {
            get {
                return ResourceManager.GetString("MSG_SLIDE_IMPORT_STATE", resourceCulture);
            }
        }
        /// <summary>
        ///   「画像のインポートなどを実施しています......
        ///終了まで少々時間がかかります。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_SOME_SECOND_PROCESS {
            get {
                return ResourceManager.GetString("MSG_SOME_SECOND_PROCESS", resourceCulture);
            }
        }
        /// <summary>
        ///   「アドレスを入力して下さい。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_URL {
            get {
                return ResourceManager.GetString("MSG_URL", resourceCulture);
            }
        }
        /// <summary>
        ///   「http://で始まるアドレスを入力して下さい。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_URL_DIALOG_HTTP {
            get {
                return ResourceManager.GetString("MSG_URL_DIALOG_HTTP", resourceCulture);
            }
        }
        /// <summary>
        ///   「キャプチャーデバイスがありません。確認して下さい。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string NO_DEVICE_FOUND {
            get {
                return ResourceManager.GetString("NO_DEVICE_FOUND", resourceCulture);
            }
        }
        /// <summary>
        ///   「キャプチャー」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string SLIDE_TITLE_SCREEN_CAPTURE {
            get {
                return ResourceManager.GetString("SLIDE_TITLE_SCREEN_CAPTURE", resourceCulture);
            }
        }
        /// <summary>
        ///   「HTTP」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TEXTBOX_HTTP {
            get {
                return ResourceManager.GetString("TEXTBOX_HTTP", resourceCulture);
            }
        }
        /// <summary>
        ///   「メタ情報設定」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TITLE_META_SETTING {
            get {
                return ResourceManager.GetString("TITLE_META_SETTING", resourceCulture);
            }
        }
        /// <summary>
        ///   「確認」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TITLE_MSG {
            get {
                return ResourceManager.GetString("TITLE_MSG", resourceCulture);
            }
        }
        /// <summary>
        ///   「スライド取り込み」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TITLE_SCREEN_CAPTURE {
            get {
                return ResourceManager.GetString("TITLE_SCREEN_CAPTURE", resourceCulture);
            }
        }
        /// <summary>
        ///   「スライド取り込み」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TITLE_SLIDE_IMPORT {
            get {
                return ResourceManager.GetString("TITLE_SLIDE_IMPORT", resourceCulture);
            }
        }
        /// <summary>
        ///   「ブラウザ」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TITLE_URL {
            get {
                return ResourceManager.GetString("TITLE_URL", resourceCulture);
            }
        }
        /// <summary>
        ///   「プレビュー」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TITLE_VIDEO_PLAY {
            get {
                return ResourceManager.GetString("TITLE_VIDEO_PLAY", resourceCulture);
            }
        }
        /// <summary>
        ///   「キャプチャー開始」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_CAPTURE_START {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTURE_START", resourceCulture);
            }
        }
        /// <summary>
        ///   「キャプチャー終了」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_CAPTURE_STOP {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTURE_STOP", resourceCulture);
            }
        }
        /// <summary>
        ///   「動画入力操作を終了する。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_CAPTURE_VIDEO_IMPORT_CLOSE {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTURE_VIDEO_IMPORT_CLOSE", resourceCulture);
            }
        }
        /// <summary>
        ///   「動画の再生を開始する。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_CAPTURE_VIDEO_PLAY {
            get {
                return ResourceManager.GetString("TOOLTIP_CAPTURE_VIDEO_PLAY", resourceCulture);
            }
        }
        /// <summary>
        ///   「スライド変更を適用して処理を終了する。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_CHANGE_APPLY_CLOSE {
            get {
                return ResourceManager.GetString("TOOLTIP_CHANGE_APPLY_CLOSE", resourceCulture);
            }
        }
        /// <summary>
        ///   「次のページを表示する」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_CHANGE_APPLY_NEXT_PAGE {
            get {
                return ResourceManager.GetString("TOOLTIP_CHANGE_APPLY_NEXT_PAGE", resourceCulture);
            }
        }
        /// <summary>
        ///   「前のページを表示する」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_CHANGE_APPLY_PREV_PAGE {
            get {
                return ResourceManager.GetString("TOOLTIP_CHANGE_APPLY_PREV_PAGE", resourceCulture);
            }
        }
        /// <summary>
        ///   「スライド変更を破棄して処理を終了する。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_CHANGE_DESTRUCT_CLOSE {
            get {
                return ResourceManager.GetString("TOOLTIP_CHANGE_DESTRUCT_CLOSE", resourceCulture);
            }
        }
        /// <summary>
        ///   「属性１を入力する」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_CONTENTS_ATTRIBUTE1 {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_ATTRIBUTE1", resourceCulture);
            }
        }
        /// <summary>
        ///   「属性１０を入力する」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_CONTENTS_ATTRIBUTE10 {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_ATTRIBUTE10", resourceCulture);
            }
        }
        /// <summary>
        ///   「属性２を入力する」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_CONTENTS_ATTRIBUTE2 {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_ATTRIBUTE2", resourceCulture);
            }
        }
        /// <summary>
        ///   「属性３を入力する」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_CONTENTS_ATTRIBUTE3 {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_ATTRIBUTE3", resourceCulture);
            }
        }
        /// <summary>
        ///   「属性４を入力する」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_CONTENTS_ATTRIBUTE4 {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_ATTRIBUTE4", resourceCulture);
            }
        }
        /// <summary>
        ///   「属性５を入力する」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_CONTENTS_ATTRIBUTE5 {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_ATTRIBUTE5", resourceCulture);
            }
        }
        /// <summary>
        ///   「属性６を入力する」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_CONTENTS_ATTRIBUTE6 {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_ATTRIBUTE6", resourceCulture);
            }
        }
        /// <summary>
        ///   「属性７を入力する」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_CONTENTS_ATTRIBUTE7 {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_ATTRIBUTE7", resourceCulture);
            }
        }
        /// <summary>
        ///   「属性８を入力する」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_CONTENTS_ATTRIBUTE8 {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_ATTRIBUTE8", resourceCulture);
            }
        }
        /// <summary>
        ///   「属性９を入力する」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_CONTENTS_ATTRIBUTE9 {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_ATTRIBUTE9", resourceCulture);
            }
        }
        /// <summary>
        ///   「このコンテンツの作成者を入力する」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_CONTENTS_AUTHOR {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_AUTHOR", resourceCulture);
            }
        }
        /// <summary>
        ///   「著作権情報を入力する」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_CONTENTS_COPYRIGHT {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_COPYRIGHT", resourceCulture);
            }
        }
        /// <summary>
        ///   「説明を入力する」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_CONTENTS_DESCRIPTION {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_DESCRIPTION", resourceCulture);
            }
        }
        /// <summary>
        ///   「キーワードを入力する」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_CONTENTS_KEYWORD {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_KEYWORD", resourceCulture);
            }
        }
        /// <summary>
        ///   「コンテンツのタイトルを入力する」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_CONTENTS_TITLE {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTENTS_TITLE", resourceCulture);
            }
        }
        /// <summary>
        ///   「注意：一つのコンテンツで上限２００ズームテキストが可能です。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_FILE_DRAG_AND_DROP {
            get {
                return ResourceManager.GetString("TOOLTIP_FILE_DRAG_AND_DROP", resourceCulture);
            }
        }
        /// <summary>
        ///   「入力リストに選択したファイルを追加する」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_FILE_SELECT_DIALOG_ADD {
            get {
                return ResourceManager.GetString("TOOLTIP_FILE_SELECT_DIALOG_ADD", resourceCulture);
            }
        }
        /// <summary>
        ///   「スライドの取り込み操作を終了する。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_IMPORT_CANCEL_CLOSE {
            get {
                return ResourceManager.GetString("TOOLTIP_IMPORT_CANCEL_CLOSE", resourceCulture);
            }
        }
        /// <summary>
        ///   「スライド取り込みを実行して処理を終了する。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_IMPORT_EXECUTE_CLOSE {
            get {
                return ResourceManager.GetString("TOOLTIP_IMPORT_EXECUTE_CLOSE", resourceCulture);
            }
        }
        /// <summary>
        ///   「入力情報を適用して処理を終了する。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_INPUT_APPLY_CLOSE {
            get {
                return ResourceManager.GetString("TOOLTIP_INPUT_APPLY_CLOSE", resourceCulture);
            }
        }
        /// <summary>
        ///   「入力情報を破棄して処理を終了する。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_INPUT_DESTRUCT_CLOSE {
            get {
                return ResourceManager.GetString("TOOLTIP_INPUT_DESTRUCT_CLOSE", resourceCulture);
            }
        }
        /// <summary>
        ///   「先頭へ移動」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_PLAYER_FIRST {
            get {
                return ResourceManager.GetString("TOOLTIP_PLAYER_FIRST", resourceCulture);
            }
        }
        /// <summary>
        ///   「最終へ移動」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_PLAYER_LAST {
            get {
                return ResourceManager.GetString("TOOLTIP_PLAYER_LAST", resourceCulture);
            }
        }
        /// <summary>
        ///   「音量ミュート」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_PLAYER_MUTE {
            get {
                return ResourceManager.GetString("TOOLTIP_PLAYER_MUTE", resourceCulture);
            }
        }
        /// <summary>
        ///   「再開」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_PLAYER_PLAY {
            get {
                return ResourceManager.GetString("TOOLTIP_PLAYER_PLAY", resourceCulture);
            }
        }
        /// <summary>
        ///   「シークバー」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_PLAYER_SEEKBAR {
            get {
                return ResourceManager.GetString("TOOLTIP_PLAYER_SEEKBAR", resourceCulture);
            }
        }
        /// <summary>
        ///   「一時停止」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_PLAYER_STOP {
            get {
                return ResourceManager.GetString("TOOLTIP_PLAYER_STOP", resourceCulture);
            }
        }
        /// <summary>
        ///   「音量調節」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_PLAYER_VOLUME {
            get {
                return ResourceManager.GetString("TOOLTIP_PLAYER_VOLUME", resourceCulture);
            }
        }
        /// <summary>
        ///   「スクリーンキャプチャー操作を終了する。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_SCREEN_CAPTURE_CANCEL_CLOSE {
            get {
                return ResourceManager.GetString("TOOLTIP_SCREEN_CAPTURE_CANCEL_CLOSE", resourceCulture);
            }
        }
        /// <summary>
        ///   「取り込みリストから選択した項目を削除する」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_SELECT_ITEM_DELETE {
            get {
                return ResourceManager.GetString("TOOLTIP_SELECT_ITEM_DELETE", resourceCulture);
            }
        }
        /// <summary>
        ///   「入力リストに選択したアドレスを追加する」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_SLIDE_URL_ADD {
            get {
                return ResourceManager.GetString("TOOLTIP_SLIDE_URL_ADD", resourceCulture);
            }
        }
        /// <summary>
        ///   「動画の再生操作を終了する。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_VIDEO_PAUSE {
            get {
                return ResourceManager.GetString("TOOLTIP_VIDEO_PAUSE", resourceCulture);
            }
        }
        /// <summary>
        ///   「シーク位置変更」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_VIDEO_SEEKVAR {
            get {
                return ResourceManager.GetString("TOOLTIP_VIDEO_SEEKVAR", resourceCulture);
            }
        }
        /// <summary>
        ///   「停止」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_VIDEO_STOP {
            get {
                return ResourceManager.GetString("TOOLTIP_VIDEO_STOP", resourceCulture);
            }
        }
        /// <summary>
        ///   「音量調整」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_VIDEO_VOLUME {
            get {
                return ResourceManager.GetString("TOOLTIP_VIDEO_VOLUME", resourceCulture);
            }
        }
        /// <summary>
        ///   「A」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_HOTKEY_A {
            get {
                return ResourceManager.GetString("LABEL_HOTKEY_A", resourceCulture);
            }
        }
        /// <summary>
        ///   「D」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_HOTKEY_D {
            get {
                return ResourceManager.GetString("LABEL_HOTKEY_D", resourceCulture);
            }
        }
        /// <summary>
        ///   「G」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_HOTKEY_G {
            get {
                return ResourceManager.GetString("LABEL_HOTKEY_G", resourceCulture);
            }
        }
        /// <summary>
        ///   「T」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_HOTKEY_T {
            get {
                return ResourceManager.GetString("LABEL_HOTKEY_T", resourceCulture);
            }
        }
        /// <summary>
        ///   「W」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_HOTKEY_W {
            get {
                return ResourceManager.GetString("LABEL_HOTKEY_W", resourceCulture);
            }
        }
        /// <summary>
        ///   「[yyyy/MM/dd(ddd) HH:mm:ss]」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string DATETIME_FORMAT {
            get {
                return ResourceManager.GetString("DATETIME_FORMAT", resourceCulture);
            }
        }
    }
}
