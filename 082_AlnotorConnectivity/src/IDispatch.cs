/*
 * Declares a managed view of the COM IDispatch interface and a fixed 16-byte argument block for
 * its Invoke call, so managed code can call COM objects by dispatch id through the runtime's
 * interop layer.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Alnotor.Connectivity
{
    [StructLayout(LayoutKind.Explicit, Size = 16)]
    public struct DISPPARAMS
    {

        [FieldOffset(0)]
        private object rgvarg;

        [FieldOffset(8)]
        private int rgdispidNamedArgs;

        [FieldOffset(12)]
        private uint cArgs;

        [FieldOffset(12)]
        private uint cNamedArgs;
    }

    /// <summary>
    /// The GUID is the standard IDispatch interface id. With ComImport and InterfaceIsIUnknown, the
    /// runtime calls these four methods by vtable slot in the order they are declared, so their
    /// order must stay as it is.
    /// </summary>
    [Guid("00020400-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport()]
    public interface IDispatch
    {
        /// <summary>
        /// PreserveSig makes each method return the raw HRESULT as an int instead of throwing on
        /// failure, so callers must check the returned value.
        /// </summary>
        [PreserveSig]
        int GetTypeInfoCount(out uint pctinfo);

        [PreserveSig]
        int GetTypeInfo(
            uint nInfo,
            int lcid,
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.TypeToTypeInfoMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
            out System.Type type);

        [PreserveSig]
        int GetIDsOfNames(
            int riid,
            string[] rgszNames,
            uint cNames,
            int lcid,
            out long rgDispId);

        [PreserveSig]
        int Invoke(
            long dispIdMember,
            int riid,
            int lcid,
            int wFlags,
            DISPPARAMS[] pDispParams,
            ref object pVarResult,
            System.IntPtr pExcepInfo,
            out uint puArgErr);
    }
}
