/*
 * Exposes an SGTIN to COM through IDispatch. It provides GTIN, EAN-13 and EAN-8 forms as settable
 * strings, a read-only item number, and equality and string conversion under fixed DispIds.
 */
using System;
using System.Runtime.InteropServices;

namespace MelleVia.EPCglobal_GS1
{
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch),
    Guid("3ED72A21-A257-4283-AD20-F61A29AA19BB")]
    public interface ISgtin
    {
        [DispId(4000)]
        String EAN13 { get; set; }
        [DispId(4001)]
        String EAN8 { get; set; }
        [DispId(4002)]
        Boolean Equals(Object obj);
        [DispId(4003)]
        String GTIN { get; set; }
        [DispId(4004)]
        int ItemNumber { get; }
        [DispId(4005)]
        String ToString();
    }
}
