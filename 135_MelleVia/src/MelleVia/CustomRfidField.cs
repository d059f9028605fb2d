/*
 * Converts field values to and from bits in an RFID memory bank and maps named fields onto tag
 * data. The extension methods on CustomRfidFieldConvertion write a value into a BitStream or read
 * one back, choosing numeric, hex or text coding from the conversion kind. CustomRfidField sends
 * its own Encode and Decode through those methods, passing its LengthInBits. It reads and writes
 * values by NameAs through IExpandable or the tag's ExtendedFields. When it has no name, it cuts a
 * slice from the bank's string content. ToString renders the field as a text expression, showing
 * bound offset or length expressions in braces.
 */
using System;
using System.Text;
using System.Linq;
using Alnotor.Warehouse;
using MelleVia.ISO.MemoryBank;

namespace MelleVia
{
    /// <summary>
    /// A short method of conversion type of data in the bank RFID
    /// </summary>
    public static class CustomRfidFieldConvertionExtensions
    {
        /// <summary>
        /// Fixed-width variant: Int always occupies 64 bits and UInt 32 bits, whatever width the
        /// field declares.
        /// </summary>
        public static void Encode(this CustomRfidFieldConvertion fieldConvertion, BitStream stream, object value)
        {

            switch (fieldConvertion)
            {
                case CustomRfidFieldConvertion.Int:
                    // The value keeps only its low 32 bits, which are then zero-extended, so -1 is
                    // written as 4294967295 in a 64-bit slot.
                    stream.Write((long)(uint)Convert.ToInt64(value), 64);
                    return;
                case CustomRfidFieldConvertion.UInt:
                    // Convert.ToUInt32 throws OverflowException for negative values or values
                    // above uint.MaxValue.
                    stream.Write((long)Convert.ToUInt32(value), 32);
                    return;
                case CustomRfidFieldConvertion.Hex:
                    // An IBinaryEncodable supplies its own bits and a string is written as hex.
                    // Any other type throws NotSupportedException.
                    if (value is IBinaryEncodable) stream.Write((value as IBinaryEncodable).Encode());
                    else if (value is string) stream.WriteHex(value as string);
                    else throw new NotSupportedException();
                    return;
                case CustomRfidFieldConvertion.ANSI:
                    ISO.MemoryBank.BinaryCoding.WriteANSIString(stream, Convert.ToString(value));
                    return;
                case CustomRfidFieldConvertion.ASCII:
                    ISO.MemoryBank.BinaryCoding.WriteASCIIString(stream, Convert.ToString(value));
                    return;
            } // switch
        } // Encode()

        /// <summary>
        /// Only the Int and UInt cases use lengthInBits; the Hex, ANSI and ASCII cases write the
        /// whole value, whatever its length.
        /// </summary>
        public static void Encode(this CustomRfidFieldConvertion fieldConvertion, BitStream stream, object value, int lengthInBits)
        {

            switch (fieldConvertion)
            {
                case CustomRfidFieldConvertion.Int:
                    stream.Write((long)(uint)Convert.ToInt64(value), lengthInBits);
                    return;
                case CustomRfidFieldConvertion.UInt:
                    stream.Write((long)Convert.ToUInt32(value), lengthInBits);
                    return;
                case CustomRfidFieldConvertion.Hex:
                    if (value is IBinaryEncodable) stream.Write((value as IBinaryEncodable).Encode());
                    else if (value is string) stream.WriteHex(value as string);
                    else throw new NotSupportedException();
                    return;
                case CustomRfidFieldConvertion.ANSI:
                    ISO.MemoryBank.BinaryCoding.WriteANSIString(stream, Convert.ToString(value));
                    return;
                case CustomRfidFieldConvertion.ASCII:
                    ISO.MemoryBank.BinaryCoding.WriteASCIIString(stream, Convert.ToString(value));
                    return;
            } // switch
        } // Encode()

        public static object Decode(this CustomRfidFieldConvertion fieldConvertion, BitStream stream, int lengthInBits)
        {

            var len = lengthInBits;
            // A zero or negative length reads the rest of the stream, so a Length of 96 with
            // ReadOffset 32 reads 64 bits.
            if (lengthInBits <= 0) len = stream.Length - stream.ReadOffset; // until the end
            switch (fieldConvertion)
            {
                // Int and UInt read the same raw bits, with no sign handling.
                case CustomRfidFieldConvertion.Int: return stream.Read(len);
                case CustomRfidFieldConvertion.UInt: return stream.Read(len);
                case CustomRfidFieldConvertion.Hex: return stream.ReadHex(len);
                case CustomRfidFieldConvertion.ANSI: return ISO.MemoryBank.BinaryCoding.ReadANSIString(stream, len);
                case CustomRfidFieldConvertion.ASCII: return ISO.MemoryBank.BinaryCoding.ReadASCIIString(stream, len);
            } // switch
            // Reached for any conversion value not listed above.
            throw new ArgumentException();
        } // Decode()
    } // class CustomRfidFieldConvertionExtensions


    /// <summary>
    /// Marks where a field lives in a bank. The bank-only constructor stores -1 for both Offset and
    /// Length, and Range is built from those values on every call.
    /// </summary>
    internal class RfidFieldAttribute : Attribute
    {
        public RfidFieldAttribute(string alias, RfidBankId bankId, int offset, int length)
        {

            Alias = alias; BankId = bankId; Offset = offset; Length = length;
        }

        public RfidFieldAttribute(RfidBankId bankId, int offset, int length)
            : this(null, bankId, offset, length) { }

        public RfidFieldAttribute(RfidBankId bankId)
            : this(null, bankId, -1, -1) { }


        public string Alias { get; private set; }
        public RfidBankId BankId { get; private set; }
        public int Offset { get; private set; }
        public int Length { get; private set; }

        public MemoryBankBitRange Range { get { return new MemoryBankBitRange(Offset, Length); } }
    } // class RfidFieldAttribute


    /// <summary>
    /// Object on tap with tags
    /// </summary>
    public class CustomRfidField : RfidField
    {

        /// <summary>
        /// Internal call from CustomRfidFieldParser (.NameAs() fluent syntax)
        /// </summary>
        /// <param name="nameAs"></param>
        internal CustomRfidField(string nameAs) : this(nameAs, RfidBankId.EPC, 0, 0, CustomRfidFieldConvertion.Default)
        {
        }

        /// <summary>
        /// Internal call from CustomRfidFieldParser
        /// </summary>
        /// <param name="nameAs"></param>
        /// <param name="bankId"></param>
        /// <param name="fromBit"></param>
        /// <param name="lengthInBits"></param>
        /// <param name="convertion"></param>
        internal CustomRfidField(string nameAs, RfidBankId bankId, uint fromBit, uint lengthInBits
            , CustomRfidFieldConvertion convertion)
            : base(bankId, (int)fromBit, (int)lengthInBits)
        {

            // The base receives fromBit and lengthInBits cast to int, so values above int.MaxValue
            // become negative.
            NameAs = nameAs; Convertion = convertion;
        }

        /// <summary>
        /// Object key, if <c>string.Empty</c> null, returned external data
        /// </summary>
        public string NameAs { get; private set; }

        /// <summary>
        /// Method of converting data to read-write
        /// </summary>
        public CustomRfidFieldConvertion Convertion { get; set; }

        /// <summary>
        /// Settings for the memory bank object
        /// </summary>
        public BindingCollection Bindings { get { return bindings; } }
        /// <summary>
        /// ToString looks up the "LengthInBits" and "FromBit" bindings here to print expressions
        /// instead of fixed numbers.
        /// </summary>
        private BindingCollection bindings = new BindingCollection();

        public override void Encode(BitStream stream, object value)
        {

            // Passing LengthInBits makes numeric values fill exactly the field's declared width.
            Convertion.Encode(stream, value, LengthInBits);
        } // Encode()

        public override object Decode(BitStream stream)
        {

            // A LengthInBits of 0 makes Decode read to the end of the stream.
            return Convertion.Decode(stream, LengthInBits);
        } // Decode()

        public override object GetValue(RfidTag tag)
        {
            // A field without a name has no stored value, so it returns a slice of the raw bank
            // string instead.
            if (string.IsNullOrEmpty(NameAs))
            {
                return GetValueEmptyName(tag);
            }

            // IExpandable takes precedence over ExtendedFields. A name missing from ExtendedFields
            // yields null.
            var aexp = tag as IExpandable;
            if (aexp != null) return aexp.GetField(NameAs);

            object value;
            if (tag.ExtendedFields.TryGetValue(NameAs, out value))
                return value;

            return null;
        }

        /// <summary>
        /// Returns the segment of the bank (if you do not need to <c>NameAs</c> object)
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        private object GetValueEmptyName(RfidTag tag)
        {
            // Offsets and lengths are in bits, and the bank string is cut at two characters per
            // byte. For example, offset 64 and length 32 on a 24-character bank give Substring(16,
            // 8).
            var offset = OffsetInBits;
            var lenght = LengthInBits;
            var bank = string.Empty;

            // Get contents of the bank
            switch(BankId)
            {
                case RfidBankId.EPC:
                    // An EPC field starting at bit 32 is read from TagId instead. Its offset is
                    // reset to 0 and its length shortened by 32 bits, so 32 and 128 become 0 and
                    // 96, which is 24 characters.
                    if (OffsetInBits == 32)
                    {
                        offset = 0;
                        lenght = lenght - 32;
                        bank = tag.TagId;
                    }
                    else if (tag.EPCUIIBANK != null)
                    {
                        bank = tag.EPCUIIBANK.BinaryString;
                    }
                    break;
                case RfidBankId.TID:
                    if (tag.TID != null)
                    {
                        bank = tag.TID.BinaryString;
                    }
                    break;
                // Banks other than EPC and TID yield null rather than an empty string.
                default:
                    return null;
            }

            // Begin
            if (!string.IsNullOrEmpty(bank))
            {
                var len = 0;

                if (offset > 0)
                {
                    // The start is clamped to bank.Length - 1, so Substring never starts past the
                    // end.
                    len = Math.Min((offset / 8) * 2, bank.Length - 1);
                }

                // With no positive length, the slice runs to the end of the string.
                var len2 = Math.Max(bank.Length - len, 0);
                if (lenght > 0)
                {
                    // The length is clamped to the characters left after the start.
                    len2 = Math.Min((lenght / 8)*2, bank.Length - (len));
                }

                bank = bank.Substring(len, len2);
            }

            // An empty string comes back when the bank object is null or has no content.
            return bank;
        }

        public override void SetValue(RfidTag tag, object value)
        {

            // Unnamed fields are ignored on write, because their value comes straight from the
            // bank.
            if (!string.IsNullOrEmpty(NameAs))
            {
                var aexp = tag as IExpandable;
                if (aexp != null) aexp.SetField(NameAs, value);
                else tag.ExtendedFields[NameAs] = value;
            }
        } // SetValue()

        /// <summary>
        /// Produces text such as "sn = (uint)TID(32,48)". A bound offset or length appears as
        /// {expression}, and a missing length appears as *.
        /// </summary>
        public override string ToString()
        {

            var builder = new StringBuilder();
            if (!string.IsNullOrEmpty(NameAs))
            {
                builder.Append(NameAs).Append(" = ");
                // A conversion whose numeric value is 0 is left out of the text.
                if ((int)Convertion != 0)
                    builder.Append('(').Append(Convertion.ToString().ToLower()).Append(')');
            }

            // A null lookup means the value is fixed and printed as a number.
            var lenLookup = Bindings["LengthInBits"];
            var offLookup = Bindings["FromBit"];
            // A bank of None is shown as "tagid".
            var bankName = (BankId == RfidBankId.None) ? "tagid" : BankId.ToString();

            if (LengthInBits == 0 && lenLookup == null)
            {
                if (OffsetInBits == 0 && offLookup == null)
                    builder.Append(bankName);

                else if (offLookup == null)
                    builder.Append(bankName)
                        .Append('(')
                        .Append(OffsetInBits)
                        .Append(",*)");

                else builder.Append(bankName)
                        .Append("({").Append(offLookup.Expression)
                        .Append("},*)");

            }

            else if (lenLookup == null && offLookup == null)
                builder.Append(bankName)
                    .Append('(')
                    .Append(OffsetInBits)
                    .Append(',')
                    .Append(LengthInBits)
                    .Append(')');

            else if (lenLookup == null)
                builder.Append(bankName)
                    .Append("({").Append(offLookup.Expression)
                    .Append("},").Append(LengthInBits)
                    .Append(')');

            else if (offLookup == null)
                builder.Append(bankName)
                    .Append('(').Append(OffsetInBits)
                    .Append(",{").Append(lenLookup.Expression)
                    .Append("})");

            else builder.Append(bankName)
                    .Append("({").Append(offLookup.Expression)
                    .Append("},{").Append(lenLookup.Expression)
                    .Append("})");


            while (char.IsWhiteSpace((char)builder[builder.Length - 1])) builder.Length -= 1;
            // The bank name is always appended, so the builder is never empty when the
            // trailing-whitespace trim above runs.
            return builder.ToString();
        } // ToString()
    } // class CustomRfidField
}
