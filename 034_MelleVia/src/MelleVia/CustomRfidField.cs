/*
 * Describes a free-form tag field by bank, bit offset, bit length and conversion mode, and moves
 * its value between a bit stream and the tag's named extra values. Encode and Decode switch on the
 * conversion to choose integer, hex or string coding. SetValue and GetValue keep the decoded value
 * in the tag's ExtendedFields under NameAs. ToString renders the field back as text of the form
 * name = (conversion)BANK(offset,length), printing a binding expression in braces wherever a bound
 * offset or length takes the place of a fixed number.
 */
namespace MelleVia
{
    using System;
    using System.Text;
    using static MelleVia.ISO.MemoryBank;
    using Alnotor.Execution.Bindings;

    /// <summary>
    /// Defines a RFID tag field of non-described format.
    /// </summary>
    public class CustomRfidField : RfidField
    {
        /// <summary>
        /// Covers the EPC bank with no conversion: offset and length are both zero, so decoding
        /// reads to the end of the stream.
        /// </summary>
        internal CustomRfidField(string nameAs) : this(nameAs, RfidBankId.EPC, 0, 0, CustomRfidFieldConvertion.Default)
        {
        }

        internal CustomRfidField(string nameAs, RfidBankId bankId, uint fromBit, uint lengthInBits, CustomRfidFieldConvertion convertion) : base(bankId, (int)fromBit, (int)lengthInBits)
        {
            this.NameAs = nameAs;
            this.Convertion = convertion;
        }

        /// <summary>
        /// Gets the name of this custom field in a separate namespace. When null or empty string the field value is not stored on decode.
        /// </summary>
        public string NameAs { get; private set; }

        /// <summary>
        /// Gets or sets convertion method to encode/decode field value according to.
        /// </summary>
        public CustomRfidFieldConvertion Convertion { get; set; }

        /// <summary>
        /// ToString looks bindings up by the keys "LengthInBits" and "FromBit"; a bound entry
        /// prints its expression instead of the fixed number.
        /// </summary>
        private BindingCollection bindings = new BindingCollection();

        /// <summary>
        /// Returns a set of bindings (write operations only).
        /// </summary>
        public BindingCollection Bindings { get { return this.bindings; } }

        public override void Encode(BitStream stream, object value)
        {
            switch (this.Convertion)
            {
                case CustomRfidFieldConvertion.Int:
                    // The value passes through Int64 and is cut to its low 32 bits, so -1 becomes
                    // 0xFFFFFFFF before LengthInBits bits of it are written.
                    stream.Write((uint)Convert.ToInt64(value), this.LengthInBits);
                    break;

                case CustomRfidFieldConvertion.UInt:
                    stream.Write(Convert.ToUInt32(value), this.LengthInBits);
                    break;

                // Hex ignores LengthInBits: the whole encoded byte array or hex string is written,
                // and any other value type throws NotSupportedException.
                case CustomRfidFieldConvertion.Hex:
                    // force as hex
                    if (value is IBinaryEncodable)
                    {
                        stream.Write((value as IBinaryEncodable).Encode());
                    }
                    else if (value is string)
                    {
                        stream.WriteHex(value as string);
                    }
                    else
                    {
                        throw new NotSupportedException();
                    }

                    break;

                case CustomRfidFieldConvertion.ANSI:
                    ISO.MemoryBank.BinaryCoding.WriteANSIString(stream, Convert.ToString(value));
                    break;

                case CustomRfidFieldConvertion.ASCII:
                    ISO.MemoryBank.BinaryCoding.WriteASCIIString(stream, Convert.ToString(value));
                    break;
            }
        }

        public override object Decode(BitStream stream)
        {
            // The default conversion falls through to an ArgumentException on decode, while on
            // encode it writes nothing. A zero length is open, as ToString prints it: the field
            // takes every bit left in the stream.
            int lengthInBits = this.LengthInBits == 0 ? stream.Length - stream.ReadOffset : this.LengthInBits;
            // Reading starts at the stream's current ReadOffset; this method does not move the
            // stream to OffsetInBits itself.
            switch (this.Convertion)
            {
                case CustomRfidFieldConvertion.Hex:
                    return stream.ReadHex(lengthInBits);
                case CustomRfidFieldConvertion.Int:
                    // Int and UInt decode identically, through the same Read call.
                    return stream.Read(lengthInBits);
                case CustomRfidFieldConvertion.UInt:
                    return stream.Read(lengthInBits);
                case CustomRfidFieldConvertion.ANSI:
                    return ISO.MemoryBank.BinaryCoding.ReadANSIString(stream, lengthInBits);
                case CustomRfidFieldConvertion.ASCII:
                    return ISO.MemoryBank.BinaryCoding.ReadASCIIString(stream, lengthInBits);
            }

            throw new ArgumentException();
        }

        public override object GetValue(RfidTag tag)
        {
            object value;
            // A missing entry yields null rather than an exception.
            if (tag.ExtendedFields.TryGetValue(this.NameAs, out value))
            {
                return value;
            }

            return null;
        }

        public override void SetValue(RfidTag tag, object value)
        {
            if (!string.IsNullOrEmpty(this.NameAs))
            {
                // The indexer replaces any earlier value under the same name, so two fields
                // sharing a NameAs overwrite each other.
                tag.ExtendedFields[this.NameAs] = value;
            }
        }

        public override string ToString()
        {
            StringBuilder result = new StringBuilder();

            if (!string.IsNullOrEmpty(this.NameAs))
            {
                result.Append(this.NameAs).Append(" = ");

                // Default prints no parenthesised mode; any other mode prints its enum name in
                // lower case, for example (ascii).
                if (this.Convertion != CustomRfidFieldConvertion.Default)
                {
                    result.Append('(').Append(this.Convertion.ToString().ToLower()).Append(')');
                }
            }

            Binding lengthBinding = this.bindings["LengthInBits"];
            Binding offsetBinding = this.bindings["FromBit"];

            string bankIdString = this.BankId.ToString();

            // Example: NameAs "lot", Hex, USER bank, offset 16, length 32, no bindings gives "lot
            // = (hex)USER(16,32)"; with length 0 and offset 16 it gives "lot = (hex)USER(16,*)",
            // where * marks the open length.
            if (this.LengthInBits == 0 && lengthBinding == null)
            {
                if (this.OffsetInBits == 0 && offsetBinding == null)
                {
                    result.Append(bankIdString);
                }
                else if (offsetBinding == null)
                {
                    result.Append(bankIdString).Append('(').Append(this.OffsetInBits).Append(',').Append("*)");
                }
                else
                {
                    result.Append(bankIdString).Append('(').Append('{').Append(offsetBinding.Expression).Append("},").Append("*)");
                }
            }
            else if (lengthBinding == null && offsetBinding == null)
            {
                result.Append(bankIdString).Append('(').Append(this.OffsetInBits).Append(',').Append(this.LengthInBits).Append(')');
            }
            else if (lengthBinding == null)
            {
                result.Append(bankIdString).Append('(').Append('{').Append(offsetBinding.Expression).Append("},").Append(this.LengthInBits).Append(')');
            }
            else if (offsetBinding == null)
            {
                result.Append(bankIdString).Append('(').Append(this.OffsetInBits).Append(",{").Append(lengthBinding.Expression).Append("})");
            }
            else
            {
                result.Append(bankIdString).Append('(').Append('{').Append(offsetBinding.Expression).Append("},{").Append(lengthBinding.Expression).Append("})");
            }

            // Trims trailing whitespace; the builder is never empty here because a bank name was
            // always appended above.
            while (Char.IsWhiteSpace(result[result.Length - 1]))
            {
                result.Length--;
            }

            return result.ToString();
        }
    }
}
