/*
 * COM import of the Portable Devices enumerator of object ID strings; the runtime dispatches by
 * vtable slot, so member order must match the native interface, not names.
 */
namespace PortableDeviceApiLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, ComVisible(false), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("10ECE955-CF41-4728-BFA0-41EEDF1BBF19")]
    public interface IEnumPortableDeviceObjectIDs
    {
        /// <summary>
        /// The out parameter holds one string, so each call can return at most one ID; pcFetched is
        /// 0 once none remain.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Next([In] uint cObjects, [Out, MarshalAs(UnmanagedType.LPWStr)] out string pObjIDs, [In, Out] ref uint pcFetched);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Skip([In] uint cObjects);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Reset();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Clone([MarshalAs(UnmanagedType.Interface)] out IEnumPortableDeviceObjectIDs ppenum);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Cancel();
    }
}
