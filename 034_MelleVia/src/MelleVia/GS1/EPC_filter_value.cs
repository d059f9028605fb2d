/*
 * Lists the EPC schemes as short values and declares the COM contract of a filter value, which
 * pairs a byte value with its scheme, type and display name.
 */
using System;
using System.Runtime.InteropServices;

namespace MelleVia.GS1
{
    /// <summary>
    /// Unknown is 0, so an unset scheme reads as Unknown. GLN is an alias of SGLN, not a new
    /// scheme, so both names give 3.
    /// </summary>
    public enum EpcScheme : short
    {
        Unknown = 0,
        SGTIN = 1,
        SSCC = 2,
        SGLN = 3,
        GRAI = 4,
        GIAI = 5,
        GSRN = 6,
        GDTI = 7,
        GID = 8,
        USDOD = 9,
        // EPCSchemeHelper's name for the location scheme
        GLN = SGLN,
    }
}

namespace MelleVia.EPCglobal_GS1
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch),
    Guid("5AD2C4B8-AA41-4b2a-BCA0-A49F5B13459B")]
    public interface IEpcFilterValue
    {
        [DispId(6000)]
        String DisplayName { get; }
        [DispId(6001)]
        GS1.EpcScheme EpcScheme { get; }
        [DispId(6002)]
        String Type { get; }
        [DispId(6003)]
        byte Value { get; }
    }
}
