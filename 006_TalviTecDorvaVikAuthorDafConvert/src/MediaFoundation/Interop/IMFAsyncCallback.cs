using System;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.InteropServices;

namespace TalviTec.DorvaVik.Author.DafConvert.MediaFoundation.Interop
{
    /// <summary>
    /// COM interface: method order and GUID must match the native vtable. PreserveSig returns the
    /// HRESULT instead of throwing.
    /// </summary>
    [Guid("a27003cf-2354-4f2a-8d6a-ab7cff15437e"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    internal interface IMFAsyncCallback
    {
        /// <summary>
        /// Provides a queue identifier and flags that indicate wheter an asynchronous operation will be able to complete synchronously.
        /// </summary>
        /// <param name="pdwFlags">Receives a bitwise OR of zero or more flags defined in the MFASYNC_FLAGS enumeration.</param>
        /// <param name="pdwQueue">Receives an MF_TASK identifier (see MFASYNCRESULT structure) that specifies the work queue identifier of the work queue that contains the created Media Foundation asynchronous object.</param>
        /// <returns>If the method succeeds, it returns S_OK. If it fails, it returns an error code.</returns>
        [PreserveSig]
        Int32 GetParameters([Out] out UInt32 pdwFlags, [Out] out UInt32 pdwQueue);

        /// <summary>
        /// Provides results to the callback.
        /// </summary>
        /// <param name="pAsyncResult">Pointer to the IMFAsyncResult interface. The caller must implement this interface.</param>
        /// <returns>If the method succeeds, it returns S_OK. If it fails, it returns an error code. The following error codes have special meanings.</returns>
        [PreserveSig]
        Int32 Invoke([In, MarshalAs(UnmanagedType.Interface)] IMFAsyncResult pAsyncResult);
    }
}
