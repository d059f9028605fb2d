/*
 * Declares a COM-visible, late-bound (IDispatch) interface that extends ISgtin with a read-write
 * piece number, a total piece count and a read-only AI8006 string.
 */
using System;
using System.Runtime.InteropServices;

namespace MelleVia.EPCglobal_GS1
{
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.Guid("3ED72A21-A257-4283-AD20-F61A29AA19BC")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface IITIP : ISgtin
    {
        /// <summary>
        /// Fixed DispIds let COM clients bind these members by number.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0x1004)]
        int PieceNumber { get; set; }
        [System.Runtime.InteropServices.DispId(0x1005)]
        int TotalNumberOfPieces { get; set; }
        [System.Runtime.InteropServices.DispId(0x1006)]
        string AI8006 { get; }
    }
}
