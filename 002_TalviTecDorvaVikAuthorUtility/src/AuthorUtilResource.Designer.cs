namespace TalviTec.DorvaVik.Author.Utility {
    using System;
    
    
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AuthorUtilResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal AuthorUtilResource() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("TalviTec.DorvaVik.Author.Utility.AuthorUtilResource", typeof(AuthorUtilResource).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   現在の error.log に一致するローカライズされた文字列を検索します。
        /// </summary>
        internal static string FILE_NAME_ERROR_LOG {
            get {
                return ResourceManager.GetString("FILE_NAME_ERROR_LOG", resourceCulture);
            }
        }
    }
}
