namespace MelleVia
{
    using System;

    /// <summary>
    /// Abstract Rfid value cast type.
    /// </summary>
    public abstract class RfidField
    {
        /// <summary>
        /// An offset that is not defined.
        /// </summary>
        public const int UndefinedOffset = -1;

        /// <summary>
        /// A length that is not defined.
        /// </summary>
        public const int UndefinedLength = -1;

        protected RfidField(RfidBankId bankId, int offsetInBits, int lengthInBits)
        {
            this.BankId = bankId;
            this.OffsetInBits = offsetInBits;
            this.LengthInBits = lengthInBits;
        }

        /// <summary>
        /// Gets or sets a identifer of bank the field belongs to.
        /// </summary>
        public RfidBankId BankId { get; set; }

        /// <summary>
        /// Gets the relative field's priority.
        /// </summary>
        public virtual int Priority { get { return 0; } }

        /// <summary>
        /// Gets value indicating whether this fields value is readonly.
        /// </summary>
        public virtual bool Readonly { get { return false; } }

        /// <summary>
        /// Gets or sets the bit offset where the field starts at.
        /// </summary>
        public int OffsetInBits { get; set; }

        /// <summary>
        /// Gets or sets the bit length of this field.
        /// </summary>
        public int LengthInBits { get; set; }

        /// <summary>
        /// Gets a bit offset where this field stops at.
        /// </summary>
        public int ToBit { get { return this.OffsetInBits + this.LengthInBits; } }

        /// <summary>
        /// Gets the memory bank bit range for this field.
        /// </summary>
        /// <returns>Range in bits in the memory bank this field spans onto.</returns>
        public MemoryBankBitRange GetRange()
        {
            return new MemoryBankBitRange(this.OffsetInBits, this.LengthInBits);
        }

        /// <summary>
        /// Gets the memory bank bit range for this field, applying the memory bank's defaults.
        /// </summary>
        public MemoryBankBitRange GetRange(RfidChipModel forChipModel)
        {
            // A field with no bank spans any range.
            if (this.BankId == RfidBankId.None)
            {
                return MemoryBankBitRange.Any;
            }

            if (forChipModel == null)
            {
                return this.GetRange();
            }

            int offset;
            // An offset of zero or below falls back to the bank default: the UII start for EPC, 0
            // elsewhere.
            if (this.OffsetInBits > 0)
            {
                offset = this.OffsetInBits;
            }
            else if (this.BankId == RfidBankId.EPC)
            {
                offset = RfidTag.EPCUII_BANK.EpcUiiOffset;
            }
            else
            {
                offset = 0;
            }

            int length;
            // A negative length means the rest of the bank, e.g. a 512-bit user bank at offset 32
            // gives 480 bits.
            if (this.LengthInBits >= 0)
            {
                length = this.LengthInBits;
            }
            else if (this.BankId == RfidBankId.EPC)
            {
                length = forChipModel.EpcUiiBankSize - offset;
            }
            else if (this.BankId == RfidBankId.RFU)
            {
                length = forChipModel.ReservedBankSize - offset;
            }
            else if (this.BankId == RfidBankId.TID)
            {
                length = forChipModel.TidBankSize - offset;
            }
            else if (this.BankId == RfidBankId.USER)
            {
                length = forChipModel.UserBankSize - offset;
            }
            else
            {
                // Any other bank id has no known size.
                throw new ArgumentException();
            }

            return new MemoryBankBitRange(offset, length);
        }

        /// <summary>
        /// Gets or sets a value indicating whether to read the full memory bank or not.
        /// </summary>
        public bool ReadFullBank
        {
            get { return this.OffsetInBits == -1; }
            set
            {
                if (value)
                {
                    this.OffsetInBits = -1;
                }
                else if (this.OffsetInBits == -1)
                {
                    this.OffsetInBits = 0;
                }
            }
        }

        /// <summary>
        /// Gets value indicating whether this field has a defined offset and length.
        /// </summary>
        public bool IsFixed { get { return this.OffsetInBits >= 0 && this.LengthInBits >= 0; } }

        public abstract void Encode(BitStream stream, object value);
        public abstract object Decode(BitStream stream);
        public abstract object GetValue(RfidTag tag);
        public abstract void SetValue(RfidTag tag, object value);

        public void DecodeInto(RfidBankData data, RfidTag intoTag)
        {
            if (data == null || data.BankId != this.BankId)
            {
                return;
            }

            // The field offset is made relative to the start of the bank data that was read.
            int localOffset = this.OffsetInBits - data.MemoryRange.Offset;
            // A relative offset of exactly -1 is treated as undefined and nothing is decoded.
            if (localOffset == RfidField.UndefinedOffset)
            {
                return;
            }

            object value = this.Decode(new BitStream(data.Data), localOffset - this.OffsetInBits);
            this.SetValue(intoTag, value);
        }

        public byte[] Encode(object value)
        {
            BitStream s = new BitStream();
            this.Encode(s, value);
            return s.ToBytesArray();
        }

        public void Encode(BitStream array, object value, int offset)
        {
            // Writes start at the field offset plus the caller's extra offset.
            array.WriteOffset = this.OffsetInBits + offset;
            this.Encode(array, value);
        }

        public void Encode(byte[] array, object value, int offset)
        {
            this.Encode(new BitStream(array), value, offset);
        }

        public object Decode(string hex)
        {
            return this.Decode(new BitStream(hex), 0);
        }

        public object Decode(byte[] array)
        {
            return this.Decode(new BitStream(array), 0);
        }

        public object Decode(BitStream array, int offset)
        {
            // Reads start at the field offset plus the caller's extra offset.
            array.ReadOffset = this.OffsetInBits + offset;
            return this.Decode(array);
        }
    }
}
