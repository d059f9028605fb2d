/*
 * Exposes a GDTI to COM clients through IDispatch as its document type number and its string form.
 */
using System;
using System.Runtime.InteropServices;

namespace MelleVia.EPCglobal_GS1
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), GuidAttribute("894EAC55-3F76-471d-A9B0-632D19084ABC")]
    public interface IGdti
    {
        [DispId(3000)]
        int DocumentType { get; }

        [DispId(3001)]
        String ToString();
    }
}
