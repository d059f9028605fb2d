/*
 * Maps a named property path on the tag to a fixed or open bit range in a bank, with optional
 * custom encode and decode delegates and with filter conditions inherited from a parent field.
 * Encode tries, in order, the custom delegate, object-identity values, self-encoding values, and
 * then raw hex or integer bits for fixed ranges. Decode uses the custom delegate or reads
 * LengthInBits bits. GetValue and SetValue resolve FieldPath against the tag's runtime type, while
 * the ANSI subclass instead reads and writes one relative OID in the tag's ANSI UII.
 */
namespace MelleVia
{
    using System;
    using System.Linq;
    using System.Text;
    using MelleVia.ISO;

    public class KnownRfidField : RfidField
    {
        public KnownRfidField(string fieldPath, RfidBankId bankId, int fromBit, int lengthInBits, params RfidCommandWhereParam[] where) : this(null, fieldPath, bankId, fromBit, lengthInBits, null, null, where)
        {
        }

        /// <summary>A field from fromBit to the end of its bank (a negative length, as RfidField reads it).</summary>
        public KnownRfidField(string fieldPath, RfidBankId bankId, int fromBit) : this(fieldPath, bankId, fromBit, -1)
        {
        }

        /// <summary>
        /// Open-ended child field: a length of -1 leaves IsFixed false, so fixed-range encoding is
        /// skipped.
        /// </summary>
        public KnownRfidField(KnownRfidField parent, string fieldPath, RfidBankId bankId, int fromBit) : this(parent, fieldPath, bankId, fromBit, -1)
        {
        }

        public KnownRfidField(KnownRfidField parent, string fieldPath, RfidBankId bankId, int fromBit, int lengthInBits, params RfidCommandWhereParam[] where)
            : this(parent, fieldPath, bankId, fromBit, lengthInBits, null, null, where)
        {
        }

        private RfidFieldCustomEncodeHandler customEncode;
        private RfidFieldCustomDecodeHandler customDecode;
        /// <summary>
        /// Every other constructor ends here. A null or empty path throws, and the field's own
        /// conditions come before its parent's in Where.
        /// </summary>
        public KnownRfidField(KnownRfidField parent, string fieldPath, RfidBankId bankId, int fromBit, int lengthInBits, RfidFieldCustomEncodeHandler encode, RfidFieldCustomDecodeHandler decode, params RfidCommandWhereParam[] where) : base(bankId, fromBit, lengthInBits)
        {
            if (string.IsNullOrEmpty(fieldPath))
            {
                throw new ArgumentException("fieldPath");
            }

            this.Parent = parent;
            this.FieldPath = fieldPath;
            this._where.AddRange(where);

            this.customEncode = encode;
            this.customDecode = decode;

            if (parent != null)
            {
                this._where.AddRange(parent._where);
            }
        }

        public KnownRfidField Parent { get; private set; }
        public string FieldPath { get; private set; }

        public override void Encode(BitStream stream, object value)
        {
            if (this.customEncode != null)
            {
                this.customEncode(stream, value);
            }
            else if (value is ObjectIdentity)
            {
                // this true exclusively for EPCUII
                stream.Write(new RfidTag.EPCUII_BANK(value as ObjectIdentity).Encode());
            }
            else if (value is IBinaryEncodable)
            {
                // the value knows how to encode itself
                stream.Write((value as IBinaryEncodable).Encode());
            }
            else if (this.IsFixed)
            {
                // Here OffsetInBits and LengthInBits are both non-negative; an unfixed field whose
                // value matched none of the earlier cases writes nothing.
                if (value is string)
                {
                    stream.Write(HexString.GetBytes(value as string));
                }
                else if (value != null && value.GetType().IsPrimitive)
                {
                    // A ulong keeps its bits; other primitives pass through Int64, so -1 becomes
                    // all ones. Example: LengthInBits 48 and 0x123456789ABC write 0x1234 in 16
                    // bits, then 0x56789ABC in 32 bits.
                    ulong bits = value is ulong ? (ulong)value : unchecked((ulong)Convert.ToInt64(value));
                    if (this.LengthInBits > 32)
                    {
                        stream.Write((uint)(bits >> 32), this.LengthInBits - 32);
                        stream.Write((uint)bits, 32);
                    }
                    else
                    {
                        stream.Write((uint)bits, this.LengthInBits);
                    }
                }
                else
                {
                    throw new NotSupportedException();
                }
            }
        }

        public override object Decode(BitStream stream)
        {
            if (this.customDecode != null)
            {
                return this.customDecode(stream);
            }

            return stream.Read(this.LengthInBits);
        }

        public override object GetValue(RfidTag tag)
        {
            // Resolving the dotted path is delegated to GetPath on the tag's type; SetPath below
            // is its write counterpart.
            return tag.GetType().GetPath(this.FieldPath, tag);
        }

        public override void SetValue(RfidTag tag, object value)
        {
            tag.GetType().SetPath(this.FieldPath, tag, value);
        }

        private RfidCommandParamCollection<RfidCommandReadParam> readBeforeWrites = new RfidCommandParamCollection<RfidCommandReadParam>();
        public RfidCommandParamCollection<RfidCommandReadParam> ReadBeforeWrites { get { return this.readBeforeWrites; } }
        
        private RfidCommandParamCollection<RfidCommandWhereParam> _where = new RfidCommandParamCollection<RfidCommandWhereParam>();
        public RfidCommandParamCollection<RfidCommandWhereParam> Where { get { return this._where; } }

        /// <summary>
        /// Resolves each condition that was created by name to its known field, then copies over
        /// any parent condition not already present, judged by RfidCommandWhereParam.Equals.
        /// </summary>
        internal void LateBindWheres()
        {
            foreach (RfidCommandWhereParam parameter in this._where)
            {
                parameter.LateBindName();
            }

            if (this.Parent != null)
            {
                foreach (RfidCommandWhereParam parameter in this.Parent._where)
                {
                    if (!this._where.Contains(parameter))
                    {
                        this._where.Add(parameter);
                    }
                }
            }
        }

        public override string ToString()
        {
            return this.FieldPath;
        }
    }

    internal class KnownAnsiRfidField : KnownRfidField
    {
        private RelativeOid oid;
        /// <summary>
        /// Spans the EPC bank from the UII offset to its end (length -1) under the Uii parent, with
        /// the path "uii." followed by the OID's name.
        /// </summary>
        public KnownAnsiRfidField(RelativeOid oid) : base(KnownRfidFields.Uii, "uii." + oid.Name, RfidBankId.EPC, RfidTag.EPCUII_BANK.EpcUiiOffset, -1)
        {
            this.oid = oid;
        }

        public override object GetValue(RfidTag tag)
        {
            // tag.UII must be an AnsiUii, or the cast throws InvalidCastException; the indexer
            // selects the value for this OID.
            return ((ANSI.AnsiUii)tag.UII)[oid];
        }

        public override void SetValue(RfidTag tag, object value)
        {
            ((ANSI.AnsiUii)tag.UII)[oid] = Convert.ToString(value);
        }
    }
}
