namespace TalviTec.DorvaVik.Author.DafConvert {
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
    internal class DafConvertRsc {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DafConvertRsc() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TalviTec.DorvaVik.Author.DafConvert.DafConvertRsc", typeof(DafConvertRsc).Assembly);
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
        ///   指定に一致する型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MS_AUDIO_BIT_PER_SAMPLE {
            get {
                return ResourceManager.GetString("MS_AUDIO_BIT_PER_SAMPLE", resourceCulture);
            }
        }

        /// <summary>
        ///   指定に一致する型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MS_AUDIO_BITRATE {
            get {
                return ResourceManager.GetString("MS_AUDIO_BITRATE", resourceCulture);
            }
        }

        /// <summary>
        ///   指定に一致する型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MS_AUDIO_CHANNEL {
            get {
                return ResourceManager.GetString("MS_AUDIO_CHANNEL", resourceCulture);
            }
        }

        /// <summary>
        ///   指定に一致する型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MS_AUDIO_CODEC {
            get {
                return ResourceManager.GetString("MS_AUDIO_CODEC", resourceCulture);
            }
        }

        /// <summary>
        ///   指定に一致する型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MS_AUDIO_SAMPLE_RATE {
            get {
                return ResourceManager.GetString("MS_AUDIO_SAMPLE_RATE", resourceCulture);
            }
        }

        /// <summary>
        ///   指定に一致する型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MS_DEVICE {
            get {
                return ResourceManager.GetString("MS_DEVICE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   指定に一致する型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MS_FAIL {
            get {
                return ResourceManager.GetString("MS_FAIL", resourceCulture);
            }
        }

        /// <summary>
        ///   指定に一致する型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MS_FILE_ACCESS_DENIED {
            get {
                return ResourceManager.GetString("MS_FILE_ACCESS_DENIED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   指定に一致する型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MS_FILE_NOT_EXIST {
            get {
                return ResourceManager.GetString("MS_FILE_NOT_EXIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   指定に一致する型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MS_INVALID_ARG {
            get {
                return ResourceManager.GetString("MS_INVALID_ARG", resourceCulture);
            }
        }

        /// <summary>
        ///   指定に一致する型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MS_MEDIA_FORMAT_NOT_SUPPORTED {
            get {
                return ResourceManager.GetString("MS_MEDIA_FORMAT_NOT_SUPPORTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   指定に一致する型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MS_OUT_OF_MEMORY {
            get {
                return ResourceManager.GetString("MS_OUT_OF_MEMORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   指定に一致する型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MS_TIME_OUT {
            get {
                return ResourceManager.GetString("MS_TIME_OUT", resourceCulture);
            }
        }

        /// <summary>
        ///   指定に一致する型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MS_UNEXPECTED {
            get {
                return ResourceManager.GetString("MS_UNEXPECTED", resourceCulture);
            }
        }

        /// <summary>
        ///   指定に一致する型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MS_VIDEO_ASPECT_RATIO {
            get {
                return ResourceManager.GetString("MS_VIDEO_ASPECT_RATIO", resourceCulture);
            }
        }

        /// <summary>
        ///   指定に一致する型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MS_VIDEO_BITRATE {
            get {
                return ResourceManager.GetString("MS_VIDEO_BITRATE", resourceCulture);
            }
        }

        /// <summary>
        ///   指定に一致する型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MS_VIDEO_CODEC {
            get {
                return ResourceManager.GetString("MS_VIDEO_CODEC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   指定に一致する型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MS_VIDEO_FRAME_RATE {
            get {
                return ResourceManager.GetString("MS_VIDEO_FRAME_RATE", resourceCulture);
            }
        }

        /// <summary>
        ///   指定に一致する型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MS_VIDEO_RESOLUTION {
            get {
                return ResourceManager.GetString("MS_VIDEO_RESOLUTION", resourceCulture);
            }
        }

        /// <summary>
        ///   指定に一致する型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MS_DEVICE_LOST {
            get {
                return ResourceManager.GetString("MS_DEVICE_LOST", resourceCulture);
            }
        }
    }
}
