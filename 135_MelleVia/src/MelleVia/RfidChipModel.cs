using System;
using MelleVia.BinaryCoding;

namespace MelleVia
{
    /// <summary>
    /// Description of the chip
    /// </summary>
    public class RfidChipModel
    {
        internal RfidChipModel(RfidChipManufacturer manufacturer, uint tmn, bool xtid, string displayName, uint reservedBankSize, uint epcuiiBankSize, uint tidBankSize, uint userBankSize)
        {
            if (manufacturer == null)
                throw new ArgumentNullException("manufacturer");

            if (string.IsNullOrEmpty(displayName))
                throw new ArgumentNullException("displayName");

            // -1 means variable-length EPC writing is not supported until a subclass or caller
            // sets a size.
            WritingVariableEPCBankSize = -1;

            Manufacturer = manufacturer;
            TMN = tmn;

            // The MDID depends on whether the chip has an extended TID, and GetSgtinSerial
            // compares against it.
            MDID = xtid ? manufacturer.MDIDwithXTID : manufacturer.MDIDnoXTID;

            DisplayName = displayName;
            ReservedBankSize = reservedBankSize;
            EpcUiiBankSize = epcuiiBankSize;
            TidBankSize = (int)tidBankSize;
            UserBankSize = userBankSize;

            // Each constructed model is offered to the RfidChipModels registry.
            RfidChipModels.OptionalAdd(this);
        }

        /// <summary>
        /// Public constructors describe chips of unknown manufacturer with TMN 0 and no extended
        /// TID.
        /// </summary>
        public RfidChipModel(string displayName, uint reservedBankSize, uint epcuiiBankSize, uint tidBankSize, uint userBankSize)
            : this(RfidChipManufacturers.Unknown, 0, false, displayName, reservedBankSize, epcuiiBankSize, tidBankSize, userBankSize)
        {

        } // RfidChipModel()

        public RfidChipModel(string displayName, uint reservedBankSize, uint epcuiiBankSize, uint tidBankSize)
            : this(RfidChipManufacturers.Unknown, 0, false, displayName, reservedBankSize, epcuiiBankSize, tidBankSize, 0)
        {

        } // RfidChipModel()

        /// <summary>
        /// Omitted sizes default to 64 for TID and RESERVED and 0 for USER.
        /// </summary>
        public RfidChipModel(string displayName, uint reservedBankSize, uint epcuiiBankSize)
            : this(RfidChipManufacturers.Unknown, 0, false, displayName, reservedBankSize, epcuiiBankSize, 64, 0)
        {

        } // RfidChipModel()

        public RfidChipModel(string displayName, uint epcuiiBankSize)
            : this(RfidChipManufacturers.Unknown, 0, false, displayName, 64, epcuiiBankSize, 64, 0)
        {

        } // RfidChipModel()

        /// <summary>
        /// Chip manufacturer
        /// </summary>
        public RfidChipManufacturer Manufacturer { get; private set; }

        /// <summary>
        /// MDID value
        /// </summary>
        public uint MDID { get; private set; }

        /// <summary>
        /// TMN value
        /// </summary>
        public uint TMN { get; private set; }

        public string DisplayName { get; private set; }

        /// <summary>
        /// Size of the bank RESERVED in bits
        /// </summary>
        public uint ReservedBankSize { get; private set; }

        /// <summary>
        /// Size of the bank EPC in bits
        /// </summary>
        public uint EpcUiiBankSize { get; private set; }

        /// <summary>
        /// Size of the bank TID in bits
        /// </summary>
        public int TidBankSize { get; private set; }

        /// <summary>
        /// Size of the user bank USER in bits
        /// </summary>
        public uint UserBankSize { get; private set; }

        /// <summary>
        /// Check that the identifier will fit in the tag
        /// </summary>
        /// <param name="oi"></param>
        public void ThrowIfDataTooBig(ObjectIdentity oi)
        {

            // A null identity or bank means nothing to check, so no exception is thrown.
            if (oi == null) return;
            ThrowIfDataTooBig(new RfidTag.EPCUII_BANK(oi).BinaryString, RfidBankId.EPC);
        } // ThrowIfDataTooBig()

        /// <summary>
        /// Checking bank content
        /// </summary>
        /// <param name="bank01"></param>
        public void ThrowIfDataTooBig(RfidTag.EPCUII_BANK bank01)
        {

            if (bank01 == null) return;
            ThrowIfDataTooBig(bank01.BinaryString, RfidBankId.EPC);
        } // ThrowIfDataTooBig()

        /// <summary>
        /// Check content for the specified bank
        /// </summary>
        /// <param name="hex"></param>
        /// <param name="bankId"></param>
        public void ThrowIfDataTooBig(string hex, RfidBankId bankId)
        {

            if (hex == null) return;
            // Bytes are counted as hex characters halved and rounded up, e.g. 25 characters need
            // 13 bytes.
            var hwStore = (hex.Length + 1) / 2;
            var hwBank = GetBankMaxSize(bankId);
            // The bank maximum is in bits and is compared after flooring to whole bytes.
            if (hwStore > hwBank.InBytesFloor())
                throw new ArgumentException(string.Format(
                    SR.Data_are_out_of_memory_bank, hex, hwBank, bankId, DisplayName)
                    );
        } // ThrowIfDataTooBig()


        /// <summary>
        /// Chip supports SGTIN serialization
        /// </summary>
        public virtual bool SupportsMcsSerialization { get { return false; } }

        /// <summary>
        /// MCS Header field
        /// </summary>
        public virtual ulong McsHeader { get { return 0; } } // Specific to the merchandise identifier class (example sgtin "48" '0110', sgln "44" '0100')

        /// <summary>
        /// Extended header MCS
        /// </summary>
        protected virtual ulong ExtendedMcsHeader { get { return 0; } }

        /// <summary>
        /// Serial number from the bank, if serial numbering supports
        /// </summary>
        /// <param name="hex">Content bank tid</param>
        /// <returns>Zero if there is no support or error</returns>
        public ulong GetSgtinSerial(string hex)
        {

            Alnotor.Core.ThrowHelper.ArgumentNull.NotNull("hex", hex);
            // Unsupported chips return 0 before the hex is even parsed.
            if (!SupportsMcsSerialization) return 0;
            var binary = new BitStream(hex);

            // Checking the bank (the identification of the chip)
            var idclass = binary[0, 8]; var mdid = (uint)binary[8, 12];
            // The first 8 TID bits must be 0xE2 and the next 12 must equal this model's MDID,
            // otherwise the TID belongs to another chip.
            if (idclass != 0xE2 || mdid != MDID)
                throw new NotSupportedException("Incorrect tid value for current chip");
            // TidBankSize is in bits, matching the stream length.
            if (binary.Length < TidBankSize)
                throw new ArgumentException("Tid value too short");

            // Serial number
            var serial = GetSelfSerializationSerialNumber(binary);

            // Header combined with the serial number
            return ((McsHeader << 35) | (serial & 0xFFFFFFFFFUL));
        } // GetSgtinSerial()

        public virtual string GetSerialNumber(BitStream bits)
        {
            return null;
        }

        /// <summary>
        /// Serial number from the bank, if self-numbering supports
        /// </summary>
        /// <param name="bits">Content bank tid</param>
        /// <returns>Zero if there is no support or error</returns>
        protected virtual ulong GetSelfSerializationSerialNumber(BitStream bits)
        {
            // Models that report SupportsMcsSerialization must override this, or GetSgtinSerial
            // throws here.
            throw new NotSupportedException();
        } // GetSelfSerializationSerialNumber()

        /// <summary>
        /// Gets the bank size (if it is not defined as nullable, values are handled as 0).
        /// </summary>
        /// <param name="bankid">The id.</param>
        /// <returns></returns>
        public uint GetBankSize(RfidBankId bankid)
        {

            switch (bankid)
            {
                case RfidBankId.EPC: return EpcUiiBankSize;
                case RfidBankId.RESERVED: return ReservedBankSize;
                case RfidBankId.TID: return (uint)TidBankSize;
                case RfidBankId.USER: return UserBankSize;
                // RfidBankId.None and any other value are rejected.
                default: throw new ArgumentException("bankid");
            }
        } // GetBankSize()

        /// <summary>
        /// Gets the maximum size of the bank. Specially defined for EPC Bank.
        /// </summary>
        /// <param name="bankid">The id.</param>
        /// <returns></returns>
        public virtual int GetBankMaxSize(RfidBankId bankid)
        {
            // Subclasses may report a larger size, typically for the EPC bank; ThrowIfDataTooBig
            // checks against this value.
            return (int)GetBankSize(bankid);
        }

        /// <summary>
        /// Tag supports writing variable-length EPC bank (default = -1 - not support).
        /// Otherwise the value of the maximum size
        /// </summary>
        public virtual int WritingVariableEPCBankSize { get; set; }

        /// <summary>
        /// Generates the initial setting for EPC. If not necessary - returns null.
        /// If necessary support variable-length - is set WritingVariableEPCBankSize
        /// </summary>
        /// <returns></returns>
        public virtual RfidCommandWriteParam CreateEPCInitializationWriteParam() { return null; }

        /// <summary>
        /// Name
        /// </summary>
        public override string ToString()
        {
            return DisplayName;
        }
    }
}
