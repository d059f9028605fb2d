/*
 * Declares the COM Global Interface Table interface. Registering an object returns an Int32
 * cookie, which later fetches the interface back or revokes the registration.
 */
using System;
using System.Runtime.InteropServices;

namespace System.Runtime.InteropServices
{
    [ComImport]
    [Guid("00000146-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IGlobalInterfaceTable
    {
        Int32 RegisterInterfaceInGlobal([MarshalAs(UnmanagedType.IUnknown)]Object pUnk, [In]ref Guid riid);

        void RevokeInterfaceFromGlobal(Int32 dwCookie);

        [return: MarshalAs(UnmanagedType.IUnknown)]
        Object GetInterfaceFromGlobal(Int32 dwCookie, [In]ref Guid riid);
    }
}
