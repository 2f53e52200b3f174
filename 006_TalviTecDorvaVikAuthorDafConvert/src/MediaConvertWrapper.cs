/*
 * Reads media properties from a file through a native converter library. GetMediaInfo initializes
 * COM on the calling thread and opens a native session. It then asks the library to fill a
 * KFMediaInfo for the given path and closes the session in a finally block. Failures surface as
 * exceptions rather than return codes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace TalviTec.DorvaVik.Author.DafConvert
{

    [ExcludeFromCodeCoverage]
    public class MediaConvertWrapper
    {
        internal static class NativeMethods
        {
            private const string VIDEOCONVERTERDLL_FILENAME = "VideoConverterDLLExport.dll";

            // COMの初期化
            [DllImport("ole32.dll", CallingConvention = CallingConvention.StdCall)]
            internal static extern int CoInitialize(IntPtr pvReserved);

            // COMのリソース解放
            [DllImport("ole32.dll", CallingConvention = CallingConvention.StdCall)]
            internal static extern int CoUninitialize();

            // メディア関連のエラー情報をシステムメッセージボックスに表示する
            [DllImport(VIDEOCONVERTERDLL_FILENAME)]
            internal static extern int ShowError();

            // 入力メディアから情報を取り出す
            [DllImport(VIDEOCONVERTERDLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
            internal static extern int GetMediaInfo(
                  [MarshalAs(UnmanagedType.LPWStr)]string filePath,
                  [MarshalAs(UnmanagedType.Struct)]ref KFMediaInfo info);

            // クラスの生成
            [DllImport(VIDEOCONVERTERDLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
            internal static extern int CreatSession(int iID = 0);

            // クラスの終了
            [DllImport(VIDEOCONVERTERDLL_FILENAME, CallingConvention = CallingConvention.Cdecl)]
            internal static extern int CloseSession(int iID = 0);
        }

        public static KFMediaInfo GetMediaInfo(string targetMediaFile)
        {
            // The CoInitialize result is ignored, so the lookup goes ahead even when COM
            // initialization reports an error.
            NativeMethods.CoInitialize(IntPtr.Zero);
            return GetMediaInfoNoInit(targetMediaFile);
        }
        /// <summary>
        /// The finally block calls CloseSession even when CreatSession itself failed. A creation
        /// failure throws a plain Exception whose message contains the native code. A read failure
        /// throws DafConvertException instead.
        /// </summary>
        private static KFMediaInfo GetMediaInfoNoInit(string targetMediaFile)
        {
            try
            {
                int ret = 0;
                ret = NativeMethods.CreatSession();
                if (ret < 0)
                {
                    throw new Exception(string.Format("セッションの作成に失敗しました[{0}]", ret));
                }

                var info = new KFMediaInfo();

                // The native side fills the default-constructed info in place. The value is
                // returned only when the result is non-negative.
                ret = NativeMethods.GetMediaInfo(targetMediaFile, ref info);
                if (ret < 0)
                {
                    throw new DafConvertException(Properties.DafConvertResource.EX_MEDIA_CHECK);
                }
                return info;
            }
            finally
            {
                NativeMethods.CloseSession();
            }
        }
    }
}
