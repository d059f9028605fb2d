/*
 * Describes one RFID chip model: its manufacturer, TMN and MDID codes, and the sizes of its four
 * memory banks. It checks data and TID values against those sizes. Every model built is passed to
 * RfidChipModels.OptionalAdd. The public constructors fill in an unknown manufacturer, TMN 0 and
 * default bank sizes. Size checks go through the virtual GetBankMaxSize. Serial extraction goes
 * through the virtual SupportsMcsSerialization, McsHeader and GetSelfSerializationSerialNumber.
 * This lets subclasses widen limits or add chip-specific serial logic, while the base class
 * returns 0 for serials.
 */
namespace MelleVia
{
    #region Using Directives

    using System;
    using System.Runtime.InteropServices;
    using System.Text;
    using MelleVia.BinaryCoding;
    using Alnotor.Core;

    #endregion

    [ComVisible(true)]
    [Guid("7761CC96-F50C-4c97-9F6D-25632F4F32C0")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("MelleVia.RfidChipModel")]
    public class RfidChipModel : MarshalByRefObject, IRfidChipModel
    {
        internal RfidChipModel( RfidChipManufacturer manufacturer, uint tmn, bool xtid, string displayName, uint reservedBankSize, uint epcuiiBankSize, uint tidBankSize, uint userBankSize)
        {
            if (manufacturer == null)
                throw new ArgumentNullException("manufacturer");
            if (string.IsNullOrEmpty(displayName))
                throw new ArgumentNullException("displayName");

            WritingVariableEPCBankSize = -1;

            this.Manufacturer = manufacturer;
            this.TMN = (int)tmn;
            // A chip with an extended TID reports a different MDID, so the code is taken from the
            // manufacturer according to the xtid flag.
            this.MDID = xtid ? manufacturer.MDIDwithXTID : manufacturer.MDIDnoXTID;
            this.DisplayName = displayName;
            this.ReservedBankSize = (int)reservedBankSize;
            this.EpcUiiBankSize = (int)epcuiiBankSize;
            this.TidBankSize = (int)tidBankSize;
            this.UserBankSize = (int)userBankSize;

            RfidChipModels.OptionalAdd(this);
        }

        public RfidChipModel(string displayName, uint reservedBankSize, uint epcuiiBankSize, uint tidBankSize, uint userBankSize)
            : this(RfidChipManufacturers.Unknown, 0, false, displayName, reservedBankSize, epcuiiBankSize, tidBankSize, userBankSize)
        {
        }

        public RfidChipModel(string displayName, uint reservedBankSize, uint epcuiiBankSize, uint tidBankSize)
            : this(RfidChipManufacturers.Unknown, 0, false, displayName, reservedBankSize, epcuiiBankSize, tidBankSize, 0)
        {
        }

        /// <summary>
        /// This shorter constructor and the one below fill a TID bank size of 64 and a user bank
        /// size of 0.
        /// </summary>
        public RfidChipModel(string displayName, uint reservedBankSize, uint epcuiiBankSize)
            : this(RfidChipManufacturers.Unknown, 0, false, displayName, reservedBankSize, epcuiiBankSize, 64, 0)
        {
        }

        /// <summary>
        /// This one also assumes a reserved bank size of 64.
        /// </summary>
        public RfidChipModel(string displayName, uint epcuiiBankSize)
            : this(RfidChipManufacturers.Unknown, 0, false, displayName, 64, epcuiiBankSize, 64, 0)
        {
        }


        #region IRfidChipModel Members

        public RfidChipManufacturer Manufacturer
        {
            get;
            private set;
        }

        public int MDID
        {
            get;
            private set;
        }

        public int TMN
        {
            get;
            private set;
        }

        public string DisplayName
        {
            get;
            private set;
        }

        public int ReservedBankSize
        {
            get;
            private set;
        }

        public int EpcUiiBankSize
        {
            get;
            private set;
        }

        public int TidBankSize
        {
            get;
            private set;
        }

        public int UserBankSize
        {
            get;
            private set;
        }

        /// <summary>
        /// Можно ли установить для такой метки произвольное значение кода ЕРС, хранимое методом <see cref="RfidTag.GetRawTid"/> в случае использования индивидуализации.
        /// </summary>
        public virtual bool SupportsMcsSerialization { get { return false; } }

        /// <summary>
        /// The base header is zero, so a subclass must override it for GetSgtinSerial to set
        /// anything above the serial bits.
        /// </summary>
        protected virtual ulong McsHeader { get { return 0x0; } }
        protected virtual ulong ExtendedMcsHeader { get { return 0x0; } }

        public void ThrowIfDataTooBig(ObjectIdentity oi)
        {
            if (oi == null)
                return;
            // A null identity means there is nothing to check. Otherwise it is encoded into an EPC
            // bank image, and that image's binary string is checked against the EPC limit.
            ThrowIfDataTooBig(new RfidTag.EPCUII_BANK(oi).BinaryString, RfidBankId.EPC);
        }

        public void ThrowIfDataTooBig(RfidTag.EPCUII_BANK bank01)
        {
            if (bank01 == null)
                return;
            ThrowIfDataTooBig(bank01.BinaryString, RfidBankId.EPC);
        }

        public void ThrowIfDataTooBig(string hex, RfidBankId bankId)
        {
            if (hex == null)
                return;
            // Counts bytes and rounds up an odd digit. For example, a 25-digit hex string gives
            // (25 + 1) / 2 = 13, which must not exceed the bank limit after InBytesFloor converts
            // it.
            int bits = (hex.Length + 1) / 2;
            // Uses the overridable maximum rather than the nominal bank size, so subclasses can
            // accept more data.
            int maxBits = GetBankMaxSize(bankId);
            if (bits > maxBits.InBytesFloor())
            {
                throw new ArgumentException(string.Format(SR.Data_are_out_of_memory_bank, hex, maxBits, bankId, DisplayName ));
            }
        }

        public ulong GetSgtinSerial(string hex)
        {
            ThrowHelper.ArgumentNull.NotNull("hex", hex);
            // Models without self-serialization return 0 before the TID is parsed at all.
            if (!SupportsMcsSerialization)
                return 0;
            BitStream a = new BitStream(hex);
            long h = a[00, 08];
            long o = a[08, 12];
            // The first field must equal 0xE2 and the second must equal this model's MDID. Any
            // other TID is rejected as not belonging to this chip.
            if (h != 0xE2 || o != MDID)
                throw new System.NotSupportedException("Incorrect tid value for current chip");

            // Compares the stream length with TidBankSize, so a truncated read fails before serial
            // extraction.
            if (a.Length < this.TidBankSize)
                throw new ArgumentException("Tid value too short");

            var serial = GetSelfSerializationSerialNumber(a);
            // Keeps the low 36 bits of the chip serial and ORs in McsHeader shifted left by 35.
            // With the base header of 0, the result is just serial & 0xFFFFFFFFF.
            return (this.McsHeader << 35) | (serial & ((1ul << 36) - 1));
        }

        public string GetSgtinSerialString(string hex)
        {
            return GetSgtinSerial(hex).ToString();
        }

        public virtual string GetSerialNumber(BitStream bits)
        {
            return null;
        }

        /// <summary>
        /// This is reached from GetSgtinSerial only when SupportsMcsSerialization is true, so a
        /// subclass that enables serialization must override it.
        /// </summary>
        protected virtual ulong GetSelfSerializationSerialNumber(BitStream bits)
        {
            // стандартная сериализация для алгоритмов вычисления которых не существует или по TID_protocol которые не соответствуют
            throw new System.NotSupportedException();
        }

        public int GetBankSize(RfidBankId bankid)
        {
            switch (bankid)
            {
                case RfidBankId.EPC:
                    return this.EpcUiiBankSize;
                case RfidBankId.RESERVED:
                    return this.ReservedBankSize;
                case RfidBankId.TID:
                    return this.TidBankSize;
                case RfidBankId.USER:
                    return this.UserBankSize;
                default:
                    // Any value outside the four banks is rejected.
                    throw new ArgumentException("bankid");
            }
        }

        /// <summary>
        /// Defaults to the nominal size. Overrides raise the limit that ThrowIfDataTooBig enforces.
        /// </summary>
        public virtual int GetBankMaxSize(RfidBankId bankid)
        {
            return this.GetBankSize(bankid);
        }

        #endregion

        public override string ToString()
        {
            return this.DisplayName;
        }

        public virtual int WritingVariableEPCBankSize
        {
            get;
            set;
        }

        /// <summary>
        /// Writes the codes in hex without padding; for example, TMN 412 appears as 0x19C.
        /// </summary>
        public virtual string GetExtendedDescription()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(this.DisplayName);
            sb.Append(" Man=");
            sb.Append(this.Manufacturer.Name);
            sb.Append(", TMN=0x");
            sb.Append(this.TMN.ToString("X"));
            sb.Append(", MDID=0x");
            sb.Append(this.MDID.ToString("X"));
            sb.Append(", EPC size=");
            sb.Append(this.EpcUiiBankSize);
            sb.Append(", TID size=");
            sb.Append(this.TidBankSize);
            sb.Append(", USER size=");
            sb.Append(this.UserBankSize);
            sb.Append(", RESERVED size=");
            sb.Append(this.ReservedBankSize);

            return sb.ToString();
        }

        /// <summary>
        /// Does nothing in the base class. Subclasses may override it to prepare a tag before its
        /// EPC is written.
        /// </summary>
        [ComVisible(false)]
        public virtual void InitTagForWriteEPC(string tagId, RfidTag.TID_BANK tid, RfidReader reader, int accessPassword)
        {

        }
    }
}
