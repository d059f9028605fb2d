/*
 * Maps the scan engine's numeric symbology codes, display names and aliases to the application's
 * barcode types. One static table holds an entry per code, and two linear lookups search it: one
 * by barcode type and one by name or alias, ignoring case. Both return the first entry that
 * matches in table order, or null when nothing matches.
 */
using System;
using System.Collections.Generic;

namespace Alnotor.Compact.Hardware.Atol.SmartSlim;

internal static class InternalConstE3
{
    /// <summary>
    /// The codes run contiguously from 0 to 34, and each one is used as InternalCode by exactly one
    /// table entry, in the same order, so the entry at list index n has InternalCode n.
    /// </summary>
    public const int E3_SYM_DOTCODE            = 0;
    public const int E3_SYM_EAN13              = 1;
    public const int E3_SYM_EAN8               = 2;
    public const int E3_SYM_UPCA               = 3;
    public const int E3_SYM_UPCE               = 4;
    public const int E3_SYM_CODE11             = 5;
    public const int E3_SYM_CODE32             = 6;
    public const int E3_SYM_CODE39             = 7;
    public const int E3_SYM_CODE93             = 8;
    public const int E3_SYM_CODE128            = 9;
    public const int E3_SYM_PDF417             = 10;
    public const int E3_SYM_MICROPDF417        = 11;
    public const int E3_SYM_QRCODE             = 12;
    public const int E3_SYM_DATAMATRIX         = 13;
    public const int E3_SYM_CODABAR            = 14;
    public const int E3_SYM_AZTEC              = 15;
    /// <summary>
    /// GS1-128 has its own code, separate from Code 128 at 9, and maps to its own barcode type.
    /// </summary>
    public const int E3_SYM_GS1_128            = 16;
    /// <summary>
    /// The GS1 DataBar codes 17 to 19 each map to a separate DataBar barcode type, and their table
    /// entries are the ones that set no aliases.
    /// </summary>
    public const int E3_SYM_GS1                = 17;
    public const int E3_SYM_GS1_LIMITED        = 18;
    public const int E3_SYM_GS1_EXPANDED       = 19;
    public const int E3_SYM_TRIOPTIC           = 20;
    public const int E3_SYM_ITF25              = 21;
    public const int E3_SYM_MATRIX25           = 22;
    public const int E3_SYM_IATA25             = 23;
    public const int E3_SYM_INDUSTRIAL25       = 24;
    /// <summary>
    /// Codes 25 and 26 both map to BarcodeType.CodablockF, so a lookup by that type returns the
    /// entry for code 25, which comes first.
    /// </summary>
    public const int E3_SYM_CODABLOCK_F        = 25;
    public const int E3_SYM_CODABLOCK_A        = 26;
    public const int E3_SYM_MSI                = 27;
    public const int E3_SYM_COMPOSITE          = 28;
    public const int E3_SYM_TELEPEN            = 29;
    public const int E3_SYM_MAXICODE           = 30;
    public const int E3_SYM_HANXIN             = 31;
    /// <summary>
    /// Code 32's table entry is named "POSTAL" and maps to BarcodeType.Postnet, so a name lookup
    /// needs "POSTAL", not the constant's name.
    /// </summary>
    public const int E3_SYM_USPS_4_STATE       = 32;
    public const int E3_SYM_HK25               = 33;
    public const int E3_SYM_GRID_MATRIX        = 34;

    /// <summary>
    /// Entry order matters because both lookups return the first match. Names may contain spaces,
    /// such as "QR CODE", and only case is ignored, so "QRCODE" finds nothing, while aliases such
    /// as "CODE128" or "EAN13" give a second name for an entry.
    /// </summary>
    public static List<E3SymbologyInfo> Types = new()
    {
        new E3SymbologyInfo {Name = "DOTCODE",        Aliases = [],               InternalCode = E3_SYM_DOTCODE,
            BarcodeType = Alnotor.Barcoding.BarcodeType.Dotcode},
        new E3SymbologyInfo {Name = "EAN-13",         Aliases = ["EAN13"],        InternalCode = E3_SYM_EAN13,
            BarcodeType = Alnotor.Barcoding.BarcodeType.EAN13},
        new E3SymbologyInfo {Name = "EAN-8",          Aliases = ["EAN8"],         InternalCode = E3_SYM_EAN8,
            BarcodeType = Alnotor.Barcoding.BarcodeType.EAN8},
        new E3SymbologyInfo {Name = "UPC-A",          Aliases = ["UPCA"],         InternalCode = E3_SYM_UPCA,
            BarcodeType = Alnotor.Barcoding.BarcodeType.UPCA},
        new E3SymbologyInfo {Name = "UPC-E",          Aliases = ["UPCE"],         InternalCode = E3_SYM_UPCE,
            BarcodeType = Alnotor.Barcoding.BarcodeType.UPCE},
        new E3SymbologyInfo {Name = "C11",            Aliases = ["CODE11"],       InternalCode = E3_SYM_CODE11,
            BarcodeType = Alnotor.Barcoding.BarcodeType.Code11},
        new E3SymbologyInfo {Name = "C32",            Aliases = ["CODE32"],       InternalCode = E3_SYM_CODE32,
            BarcodeType = Alnotor.Barcoding.BarcodeType.Code32},
        new E3SymbologyInfo {Name = "C39",            Aliases = ["CODE39"],       InternalCode = E3_SYM_CODE39,
            BarcodeType = Alnotor.Barcoding.BarcodeType.Code39},
        new E3SymbologyInfo {Name = "C93",            Aliases = ["CODE93"],       InternalCode = E3_SYM_CODE93,
            BarcodeType = Alnotor.Barcoding.BarcodeType.Code93},
        new E3SymbologyInfo {Name = "C128",           Aliases = ["CODE128"],      InternalCode = E3_SYM_CODE128,
            BarcodeType = Alnotor.Barcoding.BarcodeType.Code128},
        new E3SymbologyInfo {Name = "PDF417",         Aliases = [],               InternalCode = E3_SYM_PDF417,
            BarcodeType = Alnotor.Barcoding.BarcodeType.PDF417},
        new E3SymbologyInfo {Name = "MICROPDF",       Aliases = [],               InternalCode = E3_SYM_MICROPDF417,
            BarcodeType = Alnotor.Barcoding.BarcodeType.MicroPDF417},
        new E3SymbologyInfo {Name = "QR CODE",        Aliases = [],               InternalCode = E3_SYM_QRCODE,
            BarcodeType = Alnotor.Barcoding.BarcodeType.QRCode},
        new E3SymbologyInfo {Name = "DATA MATRIX",    Aliases = [],               InternalCode = E3_SYM_DATAMATRIX,
            BarcodeType = Alnotor.Barcoding.BarcodeType.DataMatrix},
        new E3SymbologyInfo {Name = "Codabar",        Aliases = [],               InternalCode = E3_SYM_CODABAR,
            BarcodeType = Alnotor.Barcoding.BarcodeType.Codabar},
        new E3SymbologyInfo {Name = "AZTEC",          Aliases = [],               InternalCode = E3_SYM_AZTEC,
            BarcodeType = Alnotor.Barcoding.BarcodeType.Aztec},
        new E3SymbologyInfo {Name = "GS1 128",        Aliases = ["GS1-128"],      InternalCode = E3_SYM_GS1_128,
            BarcodeType = Alnotor.Barcoding.BarcodeType.GS1_128},
        new E3SymbologyInfo {Name = "GS1 DATABAR",                                InternalCode = E3_SYM_GS1,
            BarcodeType = Alnotor.Barcoding.BarcodeType.GS1DataBar},
        new E3SymbologyInfo {Name = "GS1 LIMITED",                                InternalCode = E3_SYM_GS1_LIMITED,
            BarcodeType = Alnotor.Barcoding.BarcodeType.GS1DataBarLimited},
        new E3SymbologyInfo {Name = "GS1 EXPANDED",                               InternalCode = E3_SYM_GS1_EXPANDED,
            BarcodeType = Alnotor.Barcoding.BarcodeType.GS1DataBarExpanded},
        new E3SymbologyInfo {Name = "TRIOPTIC",       Aliases = [],               InternalCode = E3_SYM_TRIOPTIC,
            BarcodeType = Alnotor.Barcoding.BarcodeType.Trioptic},
        new E3SymbologyInfo {Name = "I25",            Aliases = [],               InternalCode = E3_SYM_ITF25,
            BarcodeType = Alnotor.Barcoding.BarcodeType.Interleaved25},
        new E3SymbologyInfo {Name = "MATRIX 25",                                  InternalCode = E3_SYM_MATRIX25,
            BarcodeType = Alnotor.Barcoding.BarcodeType.Matrix25},
        new E3SymbologyInfo {Name = "IATA25",         Aliases = [],               InternalCode = E3_SYM_IATA25,
            BarcodeType = Alnotor.Barcoding.BarcodeType.IATA25},
        new E3SymbologyInfo {Name = "INDUSTRIAL25",   Aliases = [],               InternalCode = E3_SYM_INDUSTRIAL25,
            BarcodeType = Alnotor.Barcoding.BarcodeType.Industrial25},
        new E3SymbologyInfo {Name = "CODABLOCK F",    Aliases = [],               InternalCode = E3_SYM_CODABLOCK_F,
            BarcodeType = Alnotor.Barcoding.BarcodeType.CodablockF},
        new E3SymbologyInfo {Name = "CODABLOCK A",    Aliases = [],               InternalCode = E3_SYM_CODABLOCK_A,
            BarcodeType = Alnotor.Barcoding.BarcodeType.CodablockF},
        new E3SymbologyInfo {Name = "MSI",            Aliases = [],               InternalCode = E3_SYM_MSI,
            BarcodeType = Alnotor.Barcoding.BarcodeType.MSI},
        new E3SymbologyInfo {Name = "COMPOSITE",      Aliases = [],               InternalCode = E3_SYM_COMPOSITE,
            BarcodeType = Alnotor.Barcoding.BarcodeType.Composite},
        new E3SymbologyInfo {Name = "TELEPEN",        Aliases = [],               InternalCode = E3_SYM_TELEPEN,
            BarcodeType = Alnotor.Barcoding.BarcodeType.Telepen},
        new E3SymbologyInfo {Name = "MAXICODE",       Aliases = [],               InternalCode = E3_SYM_MAXICODE,
            BarcodeType = Alnotor.Barcoding.BarcodeType.Maxicode},
        new E3SymbologyInfo {Name = "HANXIN",         Aliases = [],               InternalCode = E3_SYM_HANXIN,
            BarcodeType = Alnotor.Barcoding.BarcodeType.HanXinCode},
        new E3SymbologyInfo {Name = "POSTAL",         Aliases = [],               InternalCode = E3_SYM_USPS_4_STATE,
            BarcodeType = Alnotor.Barcoding.BarcodeType.Postnet},
        new E3SymbologyInfo {Name = "HK25",           Aliases = [],               InternalCode = E3_SYM_HK25,
            BarcodeType = Alnotor.Barcoding.BarcodeType.HK25},
        new E3SymbologyInfo {Name = "GRID MATRIX",    Aliases = [],               InternalCode = E3_SYM_GRID_MATRIX,
            BarcodeType = Alnotor.Barcoding.BarcodeType.GridMatrix},
    };

    /// <summary>
    /// Compares barcode types in table order and returns the first entry; a type with no entry
    /// gives null, so callers must handle a missing symbology.
    /// </summary>
    public static E3SymbologyInfo GetInfoByBarcodeType(Alnotor.Barcoding.BarcodeType bt)
    {
        foreach (E3SymbologyInfo e in Types)
        {
            if (e.BarcodeType == bt)
                return e;
        }
        return null;
    }

    /// <summary>
    /// For each entry in turn, the name is checked first and then its aliases, with
    /// culture-sensitive comparison that ignores case. For example "c128" matches the name of code
    /// 9, "code128" matches its alias, and "GS1-128" matches the alias of code 16.
    /// </summary>
    public static E3SymbologyInfo GetInfoByName(String name)
    {
        foreach (E3SymbologyInfo e in Types)
        {
            if (string.Compare(e.Name, name, ignoreCase: true) == 0)
                return e;
            // Entries whose initializer sets no Aliases are handled by this null check, so only
            // their Name can match.
            if (e.Aliases != null)
            {
                foreach (String s in e.Aliases)
                {
                    if (string.Compare(s, name, ignoreCase: true) == 0)
                        return e;
                }
            }
        }
        // A null or unknown name reaches this point after every entry has been checked, and the
        // caller gets null.
        return null;
    }

}
