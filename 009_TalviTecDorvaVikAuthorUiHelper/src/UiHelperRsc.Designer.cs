namespace TalviTec.DorvaVik.Author.UiHelper {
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
    internal class UiHelperRsc {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UiHelperRsc() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TalviTec.DorvaVik.Author.UiHelper.UiHelperRsc", typeof(UiHelperRsc).Assembly);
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
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   x のようなローカライズされた文字列を検索します。
        /// </summary>
        internal static string COMMAND_STACK_COUNT {
            get {
                return ResourceManager.GetString("COMMAND_STACK_COUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   同期スクリプトファイルのロードに失敗しました。 のようなローカライズされた文字列を検索します。
        /// </summary>
        internal static string EX_LOAD_SYNC_COMMAND_SCRIPT_FILE {
            get {
                return ResourceManager.GetString("EX_LOAD_SYNC_COMMAND_SCRIPT_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   同期スクリプトファイルの保存に失敗しました。 のようなローカライズされた文字列を検索します。
        /// </summary>
        internal static string EX_SAVE_SYNC_COMMAND_SCRIPT_FILE {
            get {
                return ResourceManager.GetString("EX_SAVE_SYNC_COMMAND_SCRIPT_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ビデオファイルの保存に失敗しました。 のようなローカライズされた文字列を検索します。
        /// </summary>
        internal static string EX_SAVE_VIDEO_FILE {
            get {
                return ResourceManager.GetString("EX_SAVE_VIDEO_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アンドゥに失敗しました。プロジェクトファイルを破棄して、もう一度やり直してください。 のようなローカライズされた文字列を検索します。
        /// </summary>
        internal static string EX_UNDO_FAILURE {
            get {
                return ResourceManager.GetString("EX_UNDO_FAILURE", resourceCulture);
            }
        }
    }
}
