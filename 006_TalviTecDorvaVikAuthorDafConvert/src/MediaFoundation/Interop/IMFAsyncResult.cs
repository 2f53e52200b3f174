using System;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.InteropServices;

namespace TalviTec.DorvaVik.Author.DafConvert.MediaFoundation.Interop
{
    /// <summary>
    /// The IMFAsyncResult interface is exposed by the Media Foundation platform as the base interface for a result object.
    /// </summary>
    [Guid("ac6b7889-0740-4d51-8619-905994a55cc6"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    internal interface IMFAsyncResult
    {
        /// <summary>
        /// Returns the object that was specified as the state parameter to the method that began the asynchronous call.
        /// </summary>
        /// <param name="ppunkState">Receives a pointer to the object's IUnknown interface. The caller must release the pointer.</param>
        void GetState([Out, MarshalAs(UnmanagedType.IUnknown)] out Object ppunkState);

        /// <summary>
        /// Returns the status of the overall operation.
        /// </summary>
        /// <returns>If the method succeeds, it returns zero or a success code (see Return Value).</returns>
        [PreserveSig]
        Int32 GetStatus(); // an S_OK return value means async completed synchronously

        /// <summary>
        /// Specifies the status value to return from the IMFAsyncResult::GetStatus method.
        /// </summary>
        /// <param name="hrStatus">The status value. This value is an HRESULT.</param>
        void SetStatus([In, MarshalAs(UnmanagedType.Error)] Int32 hrStatus);

        /// <summary>
        /// Returns the initiating object of the asynchronous operation.
        /// </summary>
        /// <param name="ppObject">Receives an interface pointer to the initiating object's IUnknown interface. The caller must release the pointer.</param>
        void GetObject([Out, MarshalAs(UnmanagedType.IUnknown)] out Object ppObject);
    }
}
