/*
 * Declares ISO identifiers for tag data: AFI codes, root OIDs, and COM interfaces. The interfaces
 * cover a library item, a unique item identifier with its AFI, and a type of usage given as class
 * and usage codes with their names.
 */
using System;
using MelleVia.DecodingHelpers;
using System.Runtime.InteropServices;

namespace MelleVia.ISO
{
    /// <summary>
    /// Afi is backed by short and names only four codes. Any other AFI value casts to an unnamed
    /// member.
    /// </summary>
    public enum Afi : short
    {
        Unknown = 0,
        InStock = 7,
        Baggage = 193,
        LibraryItem = 194,
    }

    /// <summary>
    /// Numbered 1 to 6 without gaps, with Undefined at 0 as the default.
    /// </summary>
    public enum RootOid
    {
        Undefined = 0,
        ISO15961 = 1,
        ISO28560 = 2,
        EANUCC = 3,
        ANSI_MH10_8_2 = 4,
        ANSI_MH10_8_2_Optimised = 5,
        // The product's own unformatted user memory (USER_BANK)
        ALNOTOR = 6,
    }

    /// <summary>
    /// Unlike IUii, this interface sets no DispIds, so its dispatch ids come from the runtime's
    /// automatic assignment.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch),
    Guid("55B93D44-3B88-4172-874C-2A9C4F8277A1")]
    public interface ILibraryItem
    {
        String ISIL { get; set; }
        String PrimaryItemIdentifier { get; set; }
        uint SetIndex { get; set; }
        uint SetSize { get; set; }
        String ShelfLocation { get; set; }
        String Title { get; set; }
        RfidTag.USER_BANK ToUSER_BANK();
    }

    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch),
    Guid("F000E419-F098-4ff6-9787-DC6E2AC0AAB3")]
    public interface IUii
    {
        [DispId(100)]
        Afi AFI { get; set; }
        [DispId(101)]
        Boolean Equals(Object obj);
        [DispId(102)]
        int GetHashCode();
        [DispId(103)]
        string GetTypeName();
        [DispId(104)]
        String Value { get; }
    }

    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), 
    Guid("05DF8A6D-ADA0-4215-9DE9-1CA2983A206E")]
    public interface ITypeOfUsage
    {
        int ClassCode { get; }
        String ClassName { get; }
        int UsageCode { get; }
        String UsageDescription { get; }
    }

}
