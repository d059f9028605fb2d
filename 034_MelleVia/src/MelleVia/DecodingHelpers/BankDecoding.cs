/*
 * Names the input formats and decoding methods for tag memory banks and declares the decoder
 * contract. Decode(string) returns a collection of result nodes, and Decode(string,
 * BankDecodingMethod) returns one node for the chosen method.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MelleVia.DecodingHelpers
{
    public enum BankDecodingDataType
    {
        HexString = 1,
        BinString = 2,
        Uri = 3,
    }

    public enum BankDecodingMethod
    {
        EpcFullBank = 1,
        EpcPCTagId = 2,
        EpcTagIdGS1 = 3,
        EpcTagIdIso = 4,
        TID = 5,
    }

    /// <summary>
    /// The whole decoder interface is hidden from COM.
    /// </summary>
    [ComVisible(false)]
    public interface IBankDecodeingHelper
    {
        ICollection<BankDecodingResultNode> Decode(string data);
        BankDecodingResultNode Decode(string data, BankDecodingMethod decMethod);
        BankDecodingResultNode DecodeEPCFull(string data);
        BankDecodingResultNode DecodeEPCTagIdPC(string data);
        BankDecodingResultNode DecodeEPCTagIdGs1ISO(string data, bool isEpc);
        BankDecodingResultNode DecodeTID(string data);
    }
}
