/*
 * Declares the shared contracts of the RFID library: small enums for field conversions, GS1
 * application identifiers and ISO standards, interfaces for tag memory banks, chip models,
 * antennas and reader pins, and generic Func delegates. Most interfaces are exported to COM with a
 * fixed Guid and DispIds, so late-bound clients reach the implementing classes through IDispatch
 * by those IDs. Members marked ComVisible(false) stay .NET-only; in IRfidAntennaInfo they sit
 * beside string and plain bool members that COM can see. No logic lives here, so every behaviour
 * comes from the classes that implement these interfaces.
 */
using MelleVia;
using MelleVia.GS1;
using MelleVia.ISO;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Xml.Serialization;
using System.Linq.Expressions;
using System.Security.Cryptography.X509Certificates;
using System.IO.Ports;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Discovery;
using System.Web.Services.Protocols;
using System.Net.Sockets;
using MelleVia.ANSI;
using MelleVia.Server;
using System.Security.Cryptography;
using System.Diagnostics.Contracts;
using Alnotor.DataCollection;

namespace MelleVia
{
    /// <summary>
    /// Hidden from COM, so only .NET code can use this contract; COM-visible bank interfaces such
    /// as IEPCUII_BANK declare their own BinaryString with a DispId.
    /// </summary>
    [ComVisible(false)]
    public interface IBank
    {
        string BinaryString { get; }
    }

    /// <summary>
    /// The Guid is the interface identity registered for COM, and DispId 1000 is the ID callers use
    /// to invoke Encode; changing either breaks clients already bound to the old values.
    /// IDispatch-only means members are resolved at run time by DispId rather than through a
    /// vtable.
    /// </summary>
    [Guid("F2A51D6F-7743-4fd5-AA05-E1F4ADB18190")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IBinaryEncodable
    {
        [DispId(1000)]
        byte[] Encode();
    }

    /// <summary>
    /// Down is 0 and Up is 1, so a default-initialised ButtonState reads as Down.
    /// </summary>
    public enum ButtonState { Down, Up };

    /// <summary>
    /// Default is value 0, so an unset field of this type selects Default rather than any of the
    /// named conversions.
    /// </summary>
    public enum CustomRfidFieldConvertion
    {
        Default,
        /// <summary>
        /// hex
        /// </summary>
        Hex,
        Int,
        UInt,
        /// <summary>
        /// string
        /// </summary>
        ASCII,
        /// <summary>
        /// string
        /// </summary>
        ANSI
    }
}

namespace Alnotor.GS1
{
    /// <summary>
    /// Members carry explicit numbers that do not follow declaration order (AI01 is 72 while AI02
    /// is 16), so code that casts to int, compares or sorts must rely on these values, never on
    /// position. None is 0 and is therefore what an unassigned field holds.
    /// </summary>
    public enum ApplicationIndentifier
    {
        None = 0,

        AIx = 000001,

        AIy = 000002,

        /// <summary>
        /// Leading zeros in C# integer literals are plain decimal, not octal: 000072 on AI01 is 72
        /// and 002482 on AI310y is 2482.
        /// </summary>
        AI00 = 000008,
        AI01 = 000072,
        AI02 = 000016,

        AI11 = 000088,
        AI13 = 000104,
        AI30 = 000240,
        AI37 = 000296,

        AI10 = 000080,
        AI15 = 000120,
        AI17 = 000136,

        AI20 = 0000160,
        AI21 = 0000168,

        AI23x = 185,

        AI240 = 1920,

        AI250 = 2000,

        /// <summary>
        /// Net Weight
        /// </summary>
        AI310y = 002482,

        /// <summary>
        /// Logistic Weight
        /// </summary>
        AI330y = 2642,

        /// <summary>
        /// Length or first dimension
        /// </summary>
        AI311y = 002490,

        /// <summary>
        /// Width, diameter or second dimension
        /// </summary>
        AI312y = 002498,

        /// <summary>
        /// Depth, Thickness or Third Dimension
        /// </summary>
        AI313y = 002506,

        AI315y = 002522,

        /// <summary>
        /// Logistic length
        /// </summary>
        AI331y = 2650,

        /// <summary>
        /// Logistic width, diameter, or second dimension
        /// </summary>
        AI332y = 2658,

        /// <summary>
        /// Logistic depth, thickness, or third dimension 
        /// </summary>
        AI333y = 2666,

        /// <summary>
        /// A new member must not reuse an existing number, since a cast from int would then match
        /// two names and ToString would pick only one of them.
        /// </summary>
        AI8006 = 64048,

        /// <summary>
        /// Internal use
        /// </summary>
        AI90 = 720,

        /// <summary>
        /// Internal use
        /// </summary>
        AI91 = 728,

        /// <summary>
        /// Internal use
        /// </summary>
        AI92 = 92,

        /// <summary>
        /// Internal use
        /// </summary>
        AI93 = 93,

        /// <summary>
        /// Internal use
        /// </summary>
        AI94 = 94,

        /// <summary>
        /// Internal use
        /// </summary>
        AI95 = 95,

        /// <summary>
        /// Internal use
        /// </summary>
        AI96 = 96,

        /// <summary>
        /// Internal use
        /// </summary>
        AI97 = 97,

        /// <summary>
        /// Internal use
        /// </summary>
        AI98 = 98,

        /// <summary>
        /// Internal use
        /// </summary>
        AI99 = 99
    }
}

namespace Alnotor.ISO
{
    /// <summary>
    /// Undefined is 0, the default for an unset IsoStandard, so an unassigned field names neither
    /// standard.
    /// </summary>
    public enum IsoStandard
    {
        Undefined,

        ISO15961,

        ISO28560
    }
}

namespace MelleVia
{
    /// <summary>
    /// DispIds 100 through 113 are fixed per member; a new member must take a new number rather
    /// than renumbering, or late-bound clients would call the wrong member.
    /// </summary>
    [Guid("B525678F-C9E1-4e98-814F-84CABC38CCEF")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IEPCUII_BANK
    {
        [DispId(100)]
        string BinaryString { get; }

        [DispId(101)]
        Int16 CRC16 { get; }

        [DispId(102)]
        Epc EPC { get; set; }

        [DispId(103)]
        ObjectIdentity EPCUII { get; }

        /// <summary>
        /// Equals and ToString are redeclared so COM clients can reach them by DispId; an
        /// implementing class satisfies them with its overrides of the object methods or its own
        /// public methods.
        /// </summary>
        [DispId(104)]
        bool Equals(Object obj);

        [DispId(105)]
        string ErrorString { get; }

        [DispId(106)]
        bool IsEPGglobalCompliant { get; }

        [DispId(107)]
        bool IsISO15961Compliant { get; }

        [DispId(108)]
        bool IsValid { get; }

        [DispId(109)]
        RfidBankData OriginalData { get; }

        [DispId(110)]
        RfidTag.EPCUII_BANK.PC_FIELD PC { get; }

        [DispId(111)]
        string TagId { get; }

        [DispId(112)]
        string ToString();

        [DispId(113)]
        Uii UII { get; }
    }
}

namespace MelleVia
{
    /// <summary>
    /// DispIds here start at 2000, apart from the ranges used by the bank and chip interfaces.
    /// </summary>
    [Guid("C75F3DE4-717D-4a60-BB26-3961B130E4F5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IObjectIdentity
    {
        [DispId(2000)]
        string BinaryString { get; }

        /// <summary>
        /// With the parameterless Encode hidden, COM clients see only Encode(bool alignToWords)
        /// under DispId 2002 and must pass the flag; .NET callers still have both overloads.
        /// </summary>
        [ComVisible(false)]
        [DispId(2001)]
        byte[] Encode();

        [DispId(2002)]
        byte[] Encode(bool alignToWords);

        [DispId(2003)]
        string ErrorString { get; }

        [DispId(2004)]
        string GetTypeName();

        [DispId(2005)]
        bool IsValid { get; }
    }
    
    [Guid("0A377B27-87B5-48da-B57D-C0231B84156B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IRfidChipModel
    {
        [DispId(100)]
        string DisplayName { get; }

        [DispId(101)]
        Int32 EpcUiiBankSize { get; }

        [DispId(102)]
        Int32 GetBankMaxSize(RfidBankId bankid);

        [DispId(103)]
        Int32 GetBankSize(RfidBankId bankid);

        [DispId(104)]
        string GetSerialNumber(BitStream bits);

        /// <summary>
        /// The UInt64 result is hidden from COM; DispId 117 offers GetSgtinSerialString, which
        /// takes the same hex input and returns a string that COM callers can use.
        /// </summary>
        [ComVisible(false)]
        [DispId(105)]
        UInt64 GetSgtinSerial(string hex);

        [DispId(106)]
        RfidChipManufacturer Manufacturer { get; }

        [DispId(107)]
        int MDID { get; }

        [DispId(108)]
        int ReservedBankSize { get; }

        [DispId(109)]
        bool SupportsMcsSerialization { get; }

        /// <summary>
        /// Three overloads share the name ThrowIfDataTooBig but each has its own DispId (110, 111,
        /// 112), so dispatch tells them apart by ID. All return void, so their only outcome is
        /// whether they throw.
        /// </summary>
        [DispId(110)]
        void ThrowIfDataTooBig(ObjectIdentity oi);

        [DispId(111)]
        void ThrowIfDataTooBig(RfidTag.EPCUII_BANK bank01);

        [DispId(112)]
        void ThrowIfDataTooBig(string hex, RfidBankId bankId);

        [DispId(113)]
        Int32 TidBankSize { get; }

        [DispId(114)]
        int TMN { get; }

        [DispId(115)]
        string ToString();

        [DispId(116)]
        Int32 UserBankSize { get; }

        [DispId(117)]
        string GetSgtinSerialString(string hex);

        /// <summary>
        /// The only member with a setter, so a caller can change WritingVariableEPCBankSize while
        /// every other size is read-only through this interface.
        /// </summary>
        [DispId(118)]
        int WritingVariableEPCBankSize { get; set; }
    }

    [Guid("373EC131-8CCC-4567-85A8-214B001CE51D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IRfidAntennaInfo
    {
        /// <summary>
        /// The decimal and nullable bool members are hidden from COM, so COM clients read antenna
        /// state through DispIds 106 to 110, which return strings and non-nullable bools.
        /// Nullable&lt;bool&gt; is a generic type and cannot be exported to COM.
        /// </summary>
        [ComVisible(false)]
        [DispId(100)]
        decimal DeprecatedPowerProperty { get; }

        [ComVisible(false)]
        [DispId(101)]
        decimal Gain { get; }

        [DispId(102)]
        int Id { get; }

        [ComVisible(false)]
        [DispId(103)]
        bool? IsConnected { get; }

        [ComVisible(false)]
        [DispId(104)]
        bool? IsEnabled { get; }

        [ComVisible(false)]
        [DispId(105)]
        decimal TransmitPower { get; }

        [DispId(106)]
        string AntennaDeprecatedPowerProperty { get; }

        [DispId(107)]
        string AntennaGainValue { get; }

        [DispId(108)]
        bool IsAntennaConnected { get; }

        [DispId(109)]
        bool IsAntennaEnabled { get; }

        [DispId(110)]
        string AntennaTransmitPower { get; }
    }

    /// <summary>
    /// No InterfaceType is given, so COM sees a dual interface, and no DispIds are set, so the
    /// exporter assigns them. The members follow the shape of IList&lt;RfidAntennaInfo&gt; without
    /// generics, which COM cannot export.
    /// </summary>
    [Guid("1F9E6778-320B-471b-BBFA-A50158E02A73")]
    [ComVisible(true)]
    public interface IRfidAntennaInfoCollection
    {
        int IndexOf(RfidAntennaInfo item);

        void Insert(int index, RfidAntennaInfo item);

        void RemoveAt(int index);

        RfidAntennaInfo this[int index] { get; set; }

        void Add(RfidAntennaInfo item);

        void Clear();

        bool Contains(RfidAntennaInfo item);

        void CopyTo(RfidAntennaInfo[] array, int arrayIndex);

        int Count { get; }

        bool Remove(RfidAntennaInfo item);
    }

    [Guid("E531B9E4-EA39-4df2-B103-196492B7536F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IRESERVED_BANK
    {
        [DispId(100)]
        Int32 AccessPassword { get; set; }

        [DispId(101)]
        string BinaryString { get; }

        [DispId(102)]
        byte[] Encode();

        [DispId(103)]
        byte[] ExtededBytes { get; set; }

        /// <summary>
        /// GetHashCode is redeclared with DispId 104 so COM clients can call it; implementing
        /// classes satisfy it with their override of the object method.
        /// </summary>
        [DispId(104)]
        int GetHashCode();

        [DispId(105)]
        Int32 KillPassword { get; set; }

        [DispId(106)]
        RfidBankData OriginalData { get; }

        [DispId(107)]
        string ToString();
    }

    /// <summary>
    /// All three members are read-only, so a bank data value cannot be altered through this
    /// interface; OriginalHex is exposed beside the Data bytes.
    /// </summary>
    [Guid("16694DC1-2C01-4d2c-8686-5DE291E04A0C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IRfidBankData
    {
        [DispId(100)]
        RfidBankId BankId { get; }

        [DispId(101)]
        byte[] Data { get; }

        [DispId(102)]
        string OriginalHex { get; }
    }

    [Guid("90696EBC-34CB-49d0-A012-076101FA6C0A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IRfidChipManufacturer
    {
        [DispId(100)]
        int MDIDnoXTID { get; }

        [DispId(101)]
        int MDIDwithXTID { get; }

        [DispId(102)]
        string Name { get; }
    }

    [Guid("41B27C27-C6C4-4DBB-ADC1-5407FE27D373")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IRfidGPIInfo
    {
        [DispId(100)]
        bool Enable { get; }

        [DispId(101)]
        int Id { get; }
    }

    /// <summary>
    /// Unlike the antenna collection, the GPI and GPO collections offer only a read-only indexer,
    /// Count, Contains and CopyTo, so COM clients can inspect entries but not add or remove them.
    /// </summary>
    [Guid("20425A11-C3DC-4076-9D9F-57B2E28D9AC0")]
    [ComVisible(true)]
    public interface IRfidGPIInfoCollection
    {
        RfidGPIInfo this[int index] { get; }

        int Count { get; }

        bool Contains(RfidGPIInfo item);

        void CopyTo(RfidGPIInfo[] array, int arrayIndex);
    }

    [Guid("D4EC0BE1-CFF1-4b21-9DF6-014B2ED5D013")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IRfidGPOInfo
    {
        /// <summary>
        /// Enable has a setter here but only a getter on IRfidGPIInfo, so this interface allows the
        /// state to be changed while IRfidGPIInfo does not.
        /// </summary>
        [DispId(100)]
        bool Enable { get; set; }

        [DispId(101)]
        int Id { get; }
    }

    [Guid("8FFDB215-F22E-48d5-828C-381C83FFB1EE")]
    [ComVisible(true)]
    public interface IRfidGPOInfoCollection
    {
        RfidGPOInfo this[int index] { get; }

        int Count { get; }

        bool Contains(RfidGPOInfo item);

        void CopyTo(RfidGPOInfo[] array, int arrayIndex);
    }

    /// <summary>
    /// Hidden from COM; SetGPO takes a number and a bool directly instead of going through an
    /// IRfidGPOInfo entry.
    /// </summary>
    [ComVisible(false)]
    public interface IAntiTheftReaderFunctions
    {
        string ReaderPublicName { get; }

        void SetGPO(int gpoNumber, bool state);

        bool WasConnected { get; }
    }

    /// <summary>
    /// Each member returns GS1.EpcFilterValue, which resolves to MelleVia.GS1 because the interface
    /// sits in the MelleVia namespace.
    /// </summary>
    [Guid("143E21D3-61AA-4938-A944-87C5A1A4602A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IEpcFilterValues_Accessor
    {
        [DispId(100)]
        GS1.EpcFilterValue GDTI_AllOthers { get; }

        [DispId(101)]
        GS1.EpcFilterValue GDTI_Reserved { get; }

        [DispId(102)]
        GS1.EpcFilterValue SGTIN_AllOthers { get; }

        [DispId(103)]
        GS1.EpcFilterValue SGTIN_FullCaseForTransport { get; }

        [DispId(104)]
        GS1.EpcFilterValue SGTIN_PackTradeItemGrouping { get; }

        [DispId(105)]
        GS1.EpcFilterValue SGTIN_PointOfSaleTradeItem { get; }

        [DispId(106)]
        GS1.EpcFilterValue SGTIN_Reserved1 { get; }

        [DispId(107)]
        GS1.EpcFilterValue SGTIN_Reserved2 { get; }

        [DispId(108)]
        GS1.EpcFilterValue SGTIN_UnitInsideTradeItem { get; }

        [DispId(109)]
        GS1.EpcFilterValue SGTIN_UnitLoad { get; }

        [DispId(110)]
        GS1.EpcFilterValue SSCC_AllOthers { get; }

        [DispId(111)]
        GS1.EpcFilterValue SSCC_FullCaseForTransport { get; }

        [DispId(112)]
        GS1.EpcFilterValue SSCC_Reserved { get; }

        [DispId(113)]
        GS1.EpcFilterValue SSCC_UnitLoad { get; }
    }
}

namespace MelleVia
{
    /// <summary>
    /// Read-only accessors, each returning an Afi value through its own DispId.
    /// </summary>
    [Guid("35B12B32-055E-4e82-BC4B-41613365A350")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IAfiValues_Accessor
    {
        [DispId(100)]
        Afi Baggage { get; }

        [DispId(101)]
        Afi InStock { get; }

        [DispId(102)]
        Afi LibraryItem { get; }
    }

    [Guid("00727659-09D9-425b-833D-C4BC8E35D253")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IPC_FIELD
    {
        [DispId(100)]
        Afi AFI { get; set; }

        [DispId(101)]
        GS1.AttributeBits AttributeBits { get; set; }

        /// <summary>
        /// Unlike the byte[]-returning Encode members elsewhere here, this one returns nothing and
        /// takes the target BitStream and an int offset.
        /// </summary>
        [DispId(102)]
        void Encode(BitStream bits, int offset);

        [DispId(103)]
        bool EPCGlobalCompliant { get; set; }

        [DispId(104)]
        bool Equals(Object obj);

        [DispId(105)]
        int Length { get; }

        [DispId(106)]
        bool Toggle { get; set; }

        /// <summary>
        /// UMI is get-only while AFI, AttributeBits, EPCGlobalCompliant, Toggle and XI have
        /// setters, so UMI cannot be set through this interface.
        /// </summary>
        [DispId(107)]
        bool UMI { get; }

        [DispId(108)]
        bool XI { get; set; }
    }
}

namespace Alnotor.Core
{
    /// <summary>
    /// Custom Func delegates in Alnotor.Core. Importing both this namespace and System makes Func
    /// ambiguous, so such files must qualify the name.
    /// </summary>
    public delegate TResult Func<in T, out TResult>(T arg);

    /// <summary>
    /// Each arity is a separate delegate type; the in and out modifiers make them contravariant in
    /// the arguments and covariant in the result, as with System.Func.
    /// </summary>
    public delegate TResult Func<in T1, in T2, out TResult>(T1 arg1, T2 arg2);

    public delegate TResult Func<in T1, in T2, in T3, out TResult>(T1 arg1, T2 arg2, T3 arg3);

    /// <summary>
    /// The largest arity here is four, so a call with more arguments has no matching delegate in
    /// this namespace.
    /// </summary>
    public delegate TResult Func<in T1, in T2, in T3, in T4, out TResult>(T1 arg1, T2 arg2, T3 arg3, T4 arg4);
}
