// Stand-in for the native Media Foundation camera preview: the preview of the selected device
// (one of CaptureDeviceViewer's ffmpeg test sources) is shown by ffplay in its own window, not
// inside the given window handle.
using System;
using System.Diagnostics;

namespace TalviTec.DorvaVik.Author.DafConvert.MediaFoundation.Common
{
	/// <summary>
	/// 撮影プレビュー
	/// </summary>
	public static class CaptureHandler
	{
		private static Process _preview;

		public static void CoInitialize(IntPtr reserved)
		{
		}

		public static void CoUninitialize()
		{
		}

		public static void Init()
		{
		}

		public static void SetWindow(IntPtr hwnd, DisplayMode displayMode)
		{
		}

		/// <summary>
		/// 選択したデバイスのプレビューを開始する
		/// </summary>
		public static void Start()
		{
			_preview = Process.Start("ffplay", "-v error -window_title preview -f lavfi -i " + DeviceHandler.SelectedDevice.szDeviceName);
		}

		/// <summary>
		/// プレビューを終える
		/// </summary>
		public static void Shutdown()
		{
			if (_preview != null)
			{
				if (!_preview.HasExited)
				{
					_preview.Kill();
				}
				_preview.Dispose();
				_preview = null;
			}
		}
	}
}
