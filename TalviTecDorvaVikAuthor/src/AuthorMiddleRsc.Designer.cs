namespace TalviTec.DorvaVik.Author {
    using System;
    
    
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class AuthorMiddleRsc {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal AuthorMiddleRsc() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("TalviTec.DorvaVik.Author.AuthorMiddleRsc", typeof(AuthorMiddleRsc).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   help.pdf に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string FILE_NAME_HELP {
            get {
                return ResourceManager.GetString("FILE_NAME_HELP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ファイルを書き込めませんでした。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_EX_FILE_NOT_WRITTEN {
            get {
                return ResourceManager.GetString("MSG_EX_FILE_NOT_WRITTEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ナレーションに発声できない文字または正しくない無音時間の指定が含まれています。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_EX_INVALID_BREAK_TIME {
            get {
                return ResourceManager.GetString("MSG_EX_INVALID_BREAK_TIME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Female,Female,Male に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TTS_TALKER_LIST_GENDER {
            get {
                return ResourceManager.GetString("TTS_TALKER_LIST_GENDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   akari_16,en_female,en_male に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TTS_TALKER_LIST_KEY {
            get {
                return ResourceManager.GetString("TTS_TALKER_LIST_KEY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ja-JP,en-US,en-US に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TTS_TALKER_LIST_LANGUAGE {
            get {
                return ResourceManager.GetString("TTS_TALKER_LIST_LANGUAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   あかり,英語（女性）,英語（男性） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TTS_TALKER_LIST_PREV {
            get {
                return ResourceManager.GetString("TTS_TALKER_LIST_PREV", resourceCulture);
            }
        }
    }
}
