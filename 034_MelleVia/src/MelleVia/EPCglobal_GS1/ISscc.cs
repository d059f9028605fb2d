/*
 * Exposes an SSCC to COM through IDispatch with its extension and string form.
 */
using System;
using System.Runtime.InteropServices;

namespace MelleVia.EPCglobal_GS1
{
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch),
    Guid("D7EBEEE2-4BA3-4eb3-B79C-FB48388C05EC")]
    public interface ISscc
    {
        [DispId(5000), ComVisible(false)]
        ulong Extension { get; }

        [DispId(5001)]
        String ToString();

        /// <summary>
        /// Extension is a ulong hidden from COM, so COM clients read the extension through this
        /// string instead.
        /// </summary>
        [DispId(5000)]
        String ExtensionValue { get; }
    }
}
