using System;
using System.Runtime.InteropServices;

using MelleVia.GS1;

namespace MelleVia
{
    /// <summary>
    /// An interface to read the bank content TID chips.
    /// </summary>
    [Guid("04965137-2091-48d3-8847-E6AA0E6279C6")]
    [ComVisible(true)]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITID_BANK
    {
        /// <summary>
        /// Get the bank TID string
        /// </summary>
        [DispId(100)]
        string BinaryString
        {
            get;
        }

        /// <summary>
        /// Get chip model
        /// </summary>
        [DispId(101)]
        RfidChipModel ChipModel
        {
            get;
        }

        /// <summary>
        /// Tells whether the TID bank follows GS1 layout.
        /// </summary>
        [DispId(102)]
        bool ConformToGS1
        {
            get;
        }

        /// <summary>
        /// Works out ChipModel from the bank contents, so read ChipModel after this has run.
        /// </summary>
        [DispId(103)]
        void DetermineModel();

        /// <summary>
        /// Encode returns the bank as bytes, and EncodeToString returns it as text.
        /// </summary>
        [DispId(104)]
        byte[] Encode();

        [DispId(105)]
        string EncodeToString();

        [DispId(106)]
        bool Equals(object obj);

        [DispId(107)]
        int GetHashCode();

        /// <summary>
        /// The spelling of the name is part of the COM contract and stays as it is.
        /// </summary>
        [DispId(108)]
        bool IsEPGglobalCompliant
        {
            get;
        }

        /// <summary>
        /// Can I read my serial number tags?
        /// </summary>
        [DispId(109)]
        bool IsMcsSerializable
        {
            get;
        }

        /// <summary>
        /// Reader reads the serial number of the tag.
        /// </summary>
        [ComVisible(false)]
        [DispId(110)]
        UInt64 McsSerial
        {
            // A UInt64 is not passed over IDispatch here, so COM clients read McsSerialValue,
            // which has the later DispId 118.
            get;
        }

        [DispId(118)]
        string McsSerialValue
        {
            get;
        }

        /// <summary>
        /// MDID and TMN can be set, so a caller can change the chip identity without reading the
        /// tag again.
        /// </summary>
        [DispId(111)]
        short MDID
        {
            get;

            set;
        }

        /// <summary>
        /// Get the original bank TID in a binary stream
        /// </summary>
        [DispId(112)]
        RfidBankData OriginalData
        {
            get;
        }

        /// <summary>
        /// Obtain the serial number of the chip
        /// </summary>
        [DispId(113)]
        string SerialNumber
        {
            get;
        }

        [DispId(114)]
        short TMN
        {
            get;

            set;
        }

        [DispId(115)]
        string ToString();

        [DispId(116)]
        string Uri
        {
            get;
        }

        /// <summary>
        /// The XTID field has its own nested type inside TID_BANK.
        /// </summary>
        [DispId(117)]
        RfidTag.TID_BANK.XTID_FIELD XTID
        {
            get;
        }
    }
}
