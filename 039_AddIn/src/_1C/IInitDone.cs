/*
 * Declares an IUnknown-based COM interface with Init taking an IDispatch connection, a
 * parameterless Done, and GetInfo filling a by-reference SAFEARRAY of VARIANTs.
 */
using System;
using System.Runtime.InteropServices;

namespace _1C
{
    [Guid("AB634001-F13D-11d0-A459-004095E1DAEA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IInitDone
    {
        void Init([MarshalAs(UnmanagedType.IDispatch)] object pConnection);
        void Done();
        void GetInfo([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)]ref object[] pInfo);
    }
}
