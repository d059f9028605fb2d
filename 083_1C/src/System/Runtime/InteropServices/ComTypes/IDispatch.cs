/*
 * Declares the COM IDispatch interface for managed callers. Because it is a ComImport, the
 * declared order of its methods fixes their vtable slots after IUnknown, so reordering them would
 * call the wrong slots.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace System.Runtime.InteropServices.ComTypes
{
    // Define the IDispatch interface
    // Based on header file OAIDL.H
    [ComImport(),
    Guid("00020400-0000-0000-C000-000000000046"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IDispatch
    {
        Int32 GetTypeInfoCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        ITypeInfo GetTypeInfo(
            [In, MarshalAs(UnmanagedType.U4)] Int32 iTInfo,
            [In, MarshalAs(UnmanagedType.U4)] Int32 lcid);

        /// <summary>
        /// SizeParamIndex 2 points at cNames, so both rgszNames and rgDispId are marshalled with
        /// cNames elements. For example, two names yield two DISPIDs.
        /// </summary>
        void GetIDsOfNames(
            [In] ref Guid riid,
            [In, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr, SizeParamIndex = 2)]
            string[] rgszNames,
            [In, MarshalAs(UnmanagedType.U4)]
            Int32 cNames,
            [In, MarshalAs(UnmanagedType.U4)]
            Int32 lcid,
            [Out, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4, SizeParamIndex = 2)]
            Int32[] rgDispId );
    }
}
