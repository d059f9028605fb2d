/*
 * Declares the GS1 attribute bits and the COM contract of a decoded EPC. The contract covers its
 * scheme, filter value, company and reference parts, serial, URI and binary encodings, plus typed
 * views as SGTIN, SSCC or GDTI.
 */
using System;
using System.Runtime.InteropServices;

namespace MelleVia.GS1
{
    /// <summary>
    /// This is a Flags enum, so values combine by bitwise OR. Hazardous is bit 6 (0x40), and
    /// Unassigned (0) means no bit is set.
    /// </summary>
    [Flags]
    public enum AttributeBits : short
    {
        Unassigned = 0,
        Hazardous = 0x40
    }
}

namespace MelleVia.EPCglobal_GS1
{
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch),
    Guid("FCA1E3F3-D6F9-4654-8BF4-F6FAFE7E9867")]
    public interface IEpc
    {
        [DispId(1000)]
        GS1.AttributeBits AttributeBits { get; }
        /// <summary>
        /// Company and Reference are ulong and hidden from COM; COM clients use the string members
        /// CompanyPrefix and ReferenceValue instead.
        /// </summary>
        [DispId(1001), ComVisible(false)]
        ulong Company { get; }
        [DispId(1002)]
        byte[] Encode(bool alignToWords);
        [DispId(1003)]
        GS1.EpcScheme EpcScheme { get; }
        [DispId(1004)]
        GS1.EpcFilterValue FilterValue { get; }
        [DispId(1005)]
        GS1.Epc.Gdti GDTI { get; }
        [DispId(1006)]
        String GetTypeName();
        [DispId(1007), ComVisible(false)]
        ulong Reference { get; }
        [DispId(1008)]
        string Serial { get; set; }
        [DispId(1009)]
        GS1.Epc.Sgtin SGTIN { get; }
        [DispId(1010)]
        GS1.Epc.Sscc SSCC { get; }
        [DispId(1011)]
        String ToString();
        [DispId(1012)]
        string URI { get; }
        [DispId(1013)]
        string CompanyPrefix { get; }
        [DispId(1014)]
        string ReferenceValue { get; }

        #region Эта часть не показывается в документации

        [DispId(2000)]
        string BinaryString { get; }
        /// <summary>
        /// The parameterless Encode is hidden from COM, so COM clients call Encode(bool
        /// alignToWords).
        /// </summary>
        [ComVisible(false), DispId(2001)]
        Byte[] Encode();
        [DispId(2003)]
        string ErrorString { get; }
        [DispId(2005)]
        bool IsValid { get; }

        #endregion
    }
}
