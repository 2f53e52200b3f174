using System;
using System.Runtime.InteropServices;

namespace TalviTec.DorvaVik.Author.DafConvert.MediaFoundation.Common
{
    /// <summary>コールバック情報定義</summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void CallbackDelegate(EventCode ev, Int32 param);
}
