/*
 * Exposes the XTID fields to COM through IDispatch. These are presence flags for the extended
 * header and memory segments, flags for optional command support, the maximum EPC size, a reserved
 * byte and the serial number as a string. Every member can be read and written.
 */
using System;
using System.Runtime.InteropServices;

namespace MelleVia
{
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch),
    Guid("1C662A88-6665-4d35-B86C-3D18E3A575EF")]
    public interface IXTID_FIELD
    {
        [DispId(100)]
        bool BlockWriteAndBlockEraseSegmentPresent { get; set; }
        [DispId(101)]
        bool ExtendedHeaderPresent { get; set; }
        [DispId(102)]
        bool OptionalCommand_AccessSupported { get; set; }
        [DispId(103)]
        bool OptionalCommand_AutoUMISupport { get; set; }
        [DispId(104)]
        int OptionalCommand_MaxEPCSizeSupported { get; set; }
        [DispId(105)]
        bool OptionalCommand_RecomSupport { get; set; }
        [DispId(106)]
        bool OptionalCommand_SeparateLockbitsSupported { get; set; }
        [DispId(107)]
        byte ReservedForFutureUse { get; set; }
        [DispId(108)]
        string SerialNumber { get; set; }
        [DispId(109)]
        bool UserMemoryAndBlockPermalockSegmentPresent { get; set; }
    }
}
