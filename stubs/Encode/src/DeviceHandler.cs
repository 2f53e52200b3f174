// Stand-in for the native Media Foundation device list: the devices are CaptureDeviceViewer's
// ffmpeg test sources.
using System.Collections.Generic;
using System.Linq;
using TalviTec.DorvaVik.Author.Encode;

namespace TalviTec.DorvaVik.Author.DafConvert.MediaFoundation.Common
{
	/// <summary>
	/// キャプチャデバイス
	/// </summary>
	public static class DeviceHandler
	{
		/// <summary>SetDevice で選んだデバイス</summary>
		internal static Device SelectedDevice;

		public static List<Device> GetCaptureDeviceList(DeviceType deviceType)
		{
			var viewer = new CaptureDeviceViewer();
			string[] names = deviceType == DeviceType.AudioCaptureDevice ? viewer.GetAudioDeviceList() : viewer.GetVideoDeviceList();
			return names.Select(name => new Device { szDeviceName = name, szUniqueName = name, dtDeviceType = (int)deviceType }).ToList();
		}

		public static void SetDevice(Device device)
		{
			SelectedDevice = device;
		}
	}
}
