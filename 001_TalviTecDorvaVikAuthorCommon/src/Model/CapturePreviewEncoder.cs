/*
 * Starts a live camera preview inside a WPF window. The constructor runs Initialize, which calls
 * CoInitialize and then Init on the capture layer, selects the video capture device whose name
 * matches the given name, binds the window's native handle and starts capture. Dispose reverses
 * the setup by calling Shutdown and then CoUninitialize. If any setup step throws, the constructor
 * calls Dispose before rethrowing, so the caller never receives an instance.
 */
using TalviTec.DorvaVik.Author.DafConvert.MediaFoundation.Common;
using TalviTec.DorvaVik.AuthorCommon.Properties;
using TalviTec.DorvaVik.Framework;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;

namespace TalviTec.DorvaVik.AuthorCommon.Model
{
    /// <summary>
    /// 撮影プレビュー用クラス
    /// </summary>
    public class CapturePreviewEncoder : IDisposable
    {
        public CapturePreviewEncoder(String videoDeviceName, Window previewWin)
        {
            try
            {
                // On any exception, Dispose runs Shutdown and CoUninitialize before the bare throw
                // rethrows the original exception with its stack trace intact.
                Initialize(videoDeviceName, previewWin);
            }
            catch
            {
                this.Dispose();
                throw;
            }
        }

        /// <summary>
        /// 撮影プレビュー解放
        /// </summary>
        public void Dispose()
        {
            // Shutdown runs before CoUninitialize, which is the reverse of the
            // CoInitialize-then-Init order in Initialize.
            CaptureHandler.Shutdown();
            CaptureHandler.CoUninitialize();
        }

        /// <summary>
        /// 撮影プレビューを開始する
        /// </summary>
        /// <param name="videoDeviceName">ビデオデバイス名</param>
        /// <param name="previewWin">プレビュー用WPF Window</param>
        private void Initialize(String videoDeviceName, Window previewWin)
        {
            // COM・MF初期化
            CaptureHandler.CoInitialize(IntPtr.Zero);
            CaptureHandler.Init();

            // 使用デバイス選択
            List<Device> devices = DeviceHandler.GetCaptureDeviceList(DeviceType.VideoCaptureDevice);
            // Only an empty device list is an error. If the list is not empty but no name matches,
            // SetDevice is never called and setup continues.
            if (devices.Count == 0)
            {
                throw new MdApplicationException(Resources.NO_DEVICE_FOUND);
            }

            for (int i = 0; i < devices.Count; i++)
            {
                // The first device whose name equals videoDeviceName is selected, and the loop
                // stops there.
                if (devices[i].szDeviceName.Equals(videoDeviceName))
                {
                    DeviceHandler.SetDevice(devices[i]);
                    break;
                }
            }

            // プレビュー先ウィンドウハンドル取得
            IntPtr hwnd = new WindowInteropHelper(previewWin).Handle;

            // プレビュー先ウィンドウハンドルとデバイス情報をメソッドに指定
            CaptureHandler.SetWindow(hwnd, DisplayMode.DM_ASPECT_RATIO);

            // プレビュー開始
            CaptureHandler.Start();
        }
    }
}
