/*
 * Declares a dispatch-only COM interface whose single method, SetLocale, takes a language string
 * under a fixed DispId.
 */
using System;
using System.Runtime.InteropServices;

namespace AddIn
{
    [Guid("0AF2D067-0448-48C8-BB5D-465ADFFF8E51")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICSharpComDriver1C
    {
        [DispId(1013)]
        void SetLocale(string language);
    }
}
