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
    /// COM-visible dispatch interface of the library entry point; scripts bind by DispId, so
    /// existing ids must keep their numbers and new members need unused ids.
    /// </summary>
    [ComVisible(true)]
    [Guid("10A4701B-B7EF-41f1-B018-05536C02F77E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IApi
    {
        [DispId(100)]
        AfiValues_Accessor AFI { get; }

        [DispId(101)]
        LibraryItem CreateLibraryItem();

        /// <summary>
        /// Hidden from COM because dispatch cannot tell overloads apart; scripts reach this through
        /// CreateLibraryItemByUserBank (DispId 155) instead.
        /// </summary>
        [ComVisible(false)]
        [DispId(102)]
        LibraryItem CreateLibraryItem(RfidTag.USER_BANK bank);

        /// <summary>
        /// Hidden from COM so that scripts see only the string overload of CreateTag;
        /// CreateTagByObjectIdentity (DispId 156) exposes this form under its own name.
        /// </summary>
        [ComVisible(false)]
        [DispId(103)]
        RfidTag CreateTag(ObjectIdentity oi);

        [DispId(104)]
        RfidTag CreateTag(string tagId);

        [DispId(105)]
        RfidTagCollection CreateTagCollection();

        [DispId(106)]
        RfidTag.RESERVED_BANK DecodeReserved(string hex);

        [DispId(107)]
        RfidTag.TID_BANK DecodeTID(string hex);

        [DispId(108)]
        RfidTag.USER_BANK DecodeUSER(string hex);

        [DispId(109)]
        EpcFilterValues_Accessor EpcFilterValues { get; }

        /// <summary>
        /// The shorter EPCfromBarcode overloads are hidden from COM, so scripts must pass serial
        /// and filter value to the DispId 112 form.
        /// </summary>
        [ComVisible(false)]
        [DispId(110)]
        Epc EPCfromBarcode(string barcode);

        [ComVisible(false)]
        [DispId(111)]
        Epc EPCfromBarcode(string barcode, string serial);

        [DispId(112)]
        Epc EPCfromBarcode(string barcode, string serial, byte filterValue);

        [DispId(113)]
        Epc EPCfromEAN13(byte filterValue, string ean13, string serial);

        /// <summary>
        /// Unsigned 64-bit and 32-bit arguments do not map onto common script types, so this form
        /// stays managed-only and scripts use the string and int overload.
        /// </summary>
        [ComVisible(false)]
        [DispId(114)]
        Epc EPCfromGDTI(UInt64 company, UInt32 documentType, string documentSerial);

        [DispId(115)]
        Epc EPCfromGDTI(string company, int documentType, string documentSerial, byte filterValue);

        [DispId(116)]
        Epc EPCfromGIAI(string company, string assetReference);

        [DispId(117)]
        Epc EPCfromGRAI(string company, int assetType, string serial);

        /// <summary>
        /// Both unsigned SGTIN overloads are managed-only; the COM form takes the company as a
        /// string and adds a filter value.
        /// </summary>
        [ComVisible(false)]
        [DispId(118)]
        Epc EPCfromSGTIN(UInt64 company, UInt32 item);

        [ComVisible(false)]
        [DispId(119)]
        Epc EPCfromSGTIN(UInt64 company, UInt32 item, string serial);

        [DispId(120)]
        Epc EPCfromSGTIN(string company, int item, string serial, byte filterValue);

        /// <summary>
        /// Managed-only for the same unsigned-type reason; scripts pass company and extension as
        /// strings to the DispId 122 form.
        /// </summary>
        [ComVisible(false)]
        [DispId(121)]
        Epc EPCfromSSCC(UInt64 company, UInt64 extension);

        [DispId(122)]
        Epc EPCfromSSCC(string company, string extension, byte filterValue);

        [DispId(123)]
        Api.LibrariesApi_Accessor Libraries { get; }

        [DispId(124)]
        Uii UIIfromDI(string di, string value);

        /// <summary>
        /// Hidden from COM so that only the overload taking an explicit Afi is dispatched.
        /// </summary>
        [ComVisible(false)]
        [DispId(125)]
        Uii UIIfromISIL(string isil, string itemIdentifier);

        [DispId(126)]
        Uii UIIfromISIL(string isil, string itemIdentifier, Afi afi);

        [DispId(127)]
        RfidReader ConnectToReader(string url);

        [DispId(128)]
        RfidReader ConnectToReaderWithPassword(string url, string userName, string password);

        [DispId(129)]
        RfidReaderCollection CreateRfidReaderCollection();

        [DispId(130)]
        CultureInfo Culture { get; set; }

        [DispId(131)]
        bool DetailedLog { get; set; }

        [DispId(132)]
        void DisconnectAllReaders();

        [DispId(133)]
        int EanCompanyPrefix { get; set; }

        /// <summary>
        /// Exposed as a method, not a property, under the name Exception; it returns a string.
        /// </summary>
        [DispId(134)]
        string Exception();

        [DispId(135)]
        RfidTag FetchTag(string fetchQuery);

        /// <summary>
        /// The parameterless overload is hidden so that COM callers always supply a fetch query.
        /// </summary>
        [ComVisible(false)]
        [DispId(136)]
        RfidTag[] FetchTags();

        [DispId(137)]
        RfidTag[] FetchTags(string fetchQuery);

        [DispId(138)]
        RfidReader GetReader(string url);

        [DispId(139)]
        RfidReaderCollection LookupReaders();

        /// <summary>
        /// Not visible to COM, so its type need not be COM-marshalable.
        /// </summary>
        [ComVisible(false)]
        [DispId(140)]
        LookupTagParams LookupTagParams { get; }

        [DispId(141)]
        string Version { get; }

        [DispId(142)]
        VirtualModeProperties VirtualMode { get; }

        /// <summary>
        /// Named alias of CreateLibraryItem(USER_BANK) for COM callers, which cannot select among
        /// overloads.
        /// </summary>
        [DispId(155)]
        LibraryItem CreateLibraryItemByUserBank(RfidTag.USER_BANK bank);

        /// <summary>
        /// Named alias of CreateTag(ObjectIdentity) for COM callers.
        /// </summary>
        [DispId(156)]
        RfidTag CreateTagByObjectIdentity(ObjectIdentity oi);

        [DispId(157)]
        string RemoteReaderServerAddress { get; set; }

        [DispId(160)]
        RfidChipModel GetRfidChipModel(string chipModelName);

        // Server methods

        [DispId(170)]
        RfidObjectEventCollection RfidServerGetObjectEvents(string rfidReaderId, string eventCodes, DateTime from, DateTime to);

        [DispId(171)]
        void RfidServerRegisterObjects(RfidObjectInfoCollection infos, string transactionId);

        [DispId(172)]
        string RfidServerAddress { get; set; }

        // Constructions

        [DispId(201)]
        RfidTag CreateTagFromPCTagId(string pctagid);

        [DispId(202)]
        RfidObjectInfoCollection CreateRfidObjectInfoCollection();

        [DispId(203)]
        RfidObjectInfo CreateRfidObjectInfo();

        [DispId(204)]
        AnsiUii DecodeAnsiUII(string pctagid);

        [DispId(205)]
        string GetId11sFromPCTagId(string pctagid);

    }
}

namespace MelleVia
{
    [Guid("C03FE69A-9E5E-440c-A872-005172A5D942")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface ILibrariesApi_Accessor
    {
        [DispId(100)]
        Api.LibrariesApi_Accessor.TypesOfUsage_Accessor TypesOfUsage { get; }
    }
}
