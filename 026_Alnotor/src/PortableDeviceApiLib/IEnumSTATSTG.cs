/*
 * COM import of the standard IEnumSTATSTG storage-element enumerator, declared with IUnknown
 * layout so calls go through vtable slots in declaration order. RemoteNext receives a single
 * tagSTATSTG per call, with pceltFetched telling whether one was actually returned.
 */
namespace PortableDeviceApiLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComVisible(false), Guid("0000000D-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComImport]
    public interface IEnumSTATSTG
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RemoteNext([In] uint celt, [Out] out tagSTATSTG rgelt, [Out] out uint pceltFetched);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Skip([In] uint celt);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Reset();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Clone([MarshalAs(UnmanagedType.Interface)] out IEnumSTATSTG ppenum);
    }
}
