using System;
using System.Runtime.InteropServices;
using MelleVia.BinaryCoding;
using MelleVia.RfidCommands;

namespace MelleVia
{
    /// <summary>
    /// Reports why a tag lookup stopped: its time ran out, it was halted, or an exception ended it.
    /// </summary>
    public enum LookupTagsEndType
    {
        TimeElapsed,
        Halted,
        Exception,
        // What RfidReader reports while a lookup still runs
        NotEnded
    }


    public delegate void ReaderFoundEventHandler(RfidReader reader);

    public delegate void RfidFailEventHandler(object sender, RfidFailEventArgs e);

    /// <summary>
    /// Delegate to custom decoding in derived class for DECODER-tagged
    /// properties. Called in DecodeMemoryBank method of derived class.
    /// </summary>
    /// <param name="bits">Input data - bit stream for decoding a value.</param>
    /// <returns>Decoded value. Use your classes instances, simple types or declare a structure.</returns>
    public delegate object RfidFieldCustomDecodeHandler(BitStream bits);

    /// <summary>
    /// Custom encode method.
    /// </summary>
    /// <param name="bits">Output bit stream.</param>
    /// <param name="value">Value to encode into a stream.</param>
    public delegate void RfidFieldCustomEncodeHandler(BitStream bits, object value);


    /// <summary>
    /// Hidden from COM, so only .NET callers can subscribe with this delegate.
    /// </summary>
    [ComVisible(false)]
    public delegate void RfidReaderStatusChangedInternal(RfidReader reader);

    /// <summary>
    /// Also hidden from COM. It passes only the reader URL, not the reader object.
    /// </summary>
    [ComVisible(false)]
    public delegate void RfidReaderStatusChanged(String readerUrl);


    public delegate void RfidTagButtonEventHandler(object sender, RfidButtonEventArgs e);




    /// <summary>
    /// String keys that COM clients use to name banks, EPC schemes, data kinds and chip models.
    /// Clients match these exact lowercase values, so changing any of them breaks existing callers.
    /// </summary>
    public static class RfidTerms
    {
        /// <summary>
        ///  COM variable for getting unique tag id.In Alnotor .Net  API this property moved to RfidTag class.
        /// </summary>
        public const string TagId = "tagid";

        #region Memory banks

        /// <summary>
        /// COM variable for manipulating EPC memory bank. Use other terms to select EPC type.
        /// </summary>
        public const string EPC_BANK = "epcbank";
        /// <summary>
        /// COM variable for manipulating TID memory bank.
        /// </summary>
        public const string TID_BANK = "tid";
        /// <summary>
        /// COM variable for manipulating USER memory bank.
        /// </summary>
        public const string USER_BANK = "user";
        /// <summary>
        /// COM variable for manipulating Reserved memory bank.
        /// </summary>
        public const string RESERVED_BANK = "reserved";

        #endregion Memory banks

        #region EPC URI

        /// <summary>
        /// COM variable for manipulating EPC Uri where no specified tag type (e.g. SGTIN, Sgln and so on). 
        /// Used in background to set or get Uri for specific EPC type. 
        /// See RfidClassAPI help and EpcScheme enumeration.
        /// </summary>
        public const string EPC = "epc";
        /// <summary>
        /// COM variable for manipulating SGTIN EPC Uri. 
        /// </summary>
        public const string SGTIN = "sgtin";
        /// <summary>
        /// COM variable for manipulating SSCC EPC Uri.
        /// </summary>
        public const string SSCC = "sscc";
        /// <summary>
        /// COM variable for manipulating GDTI
        /// </summary>
        public const string GDTI = "gdti";
        /// <summary>
        /// COM variable for manipulating GIAI
        /// </summary>
        public const string GIAI = "giai";
        /// <summary>
        /// COM variable for manipulating UII
        /// </summary>
        public const string UII = "uii";
        /// <summary>
        /// COM variable for manipulating ANSI
        /// </summary>
        public const string ANSI = "ansi";
        /// <summary>
        /// COM variable for manipulating DI
        /// </summary>
        public const string DI = "di";
        #endregion EPC URI

        /// <summary>
        /// COM variable for manipulating Asset Tag Id
        /// </summary>
        public const string Asset = "asset";

        /// <summary>
        /// COM variable for manipulating library item data
        /// </summary>
        public const string Lib = "lib";

        #region Aero products terms

        /// <summary>
        /// First model of Aero.
        /// </summary>
        public const string Default96 = "default96";

        /// <summary>
        /// Model of Aero that supports read of tags with more than 96 bits EPC.
        /// </summary>
        public const string Default224 = "default224";

        /// <summary>
        /// First generation Monza Impinj-based model.
        /// </summary>
        public const string Monza3 = "monza3";

        /// <summary>
        /// Second generation Monza Impinj-based model.
        /// </summary>
        public const string Monza4D = "monza4d";

        /// <summary>
        /// Second generation Monza Impinj-based model.
        /// </summary>
        public const string Monza4E = "monza4e";

        /// <summary>
        /// Second generation Monza Impinj-based model.
        /// </summary>
        public const string Monza4QT = "monza4qt";

        /// <summary>
        /// Second generation Monza Impinj-based model.
        /// </summary>
        public const string Monza4i = "monza4i";


        /// <summary>
        /// NXP Higgs 3 based model
        /// </summary>
        public const string Higgs3 = "higgs3";

        /// <summary>
        /// Chip-model term for the Higgs 4 based model, in the same style as Higgs3.
        /// </summary>
        public const string Higgs4 = "higgs4";
        #endregion Aero products terms

    }

    public delegate void RfidWriteEventHandler(object sender, RfidWriteEventArgs e);


}
