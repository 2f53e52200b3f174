// Stand-in for the capture library's exception for a microphone that is no longer available.
using System;

namespace TalviTec.DorvaVik.Author.Encode
{
	/// <summary>
	/// マイクデバイスが使えない
	/// </summary>
	[Serializable]
	public class MicrophoneDeviceInvalidatedException : Exception
	{
		public MicrophoneDeviceInvalidatedException(string deviceName)
			: base(deviceName)
		{
		}
	}
}
