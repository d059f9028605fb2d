/*
 * Decodes a unique item identifier from hex text, bytes or a bit stream: it reads a memory bank
 * and picks a concrete identifier type from the bank's data format. Identifiers are compared by
 * their text Value. Failures become an invalid identifier that carries the message, unless the
 * caller asks for exceptions.
 */
using System;
using Alnotor;

namespace MelleVia.ISO
{
    public abstract class IsoUii: Uii
    {
        public static IsoUii FromError(string error) { return new ErrorneousUii(error); }
        protected IsoUii(Afi afi) { AFI = afi; }

        public override string GetTypeName() { return "UII"; }

        [RfidField(RfidBankId.EPC, 24, 8)]
        public Afi AFI { get; set; }

        // Parsing, Factory
        public abstract string Value { get; }

        /// <summary>
        /// The shorter overloads default to AFI (Afi)0 and return an error identifier instead of
        /// throwing.
        /// </summary>
        public static IsoUii Decode(byte [] bytes) {return Decode(bytes, (Afi)0, false);}
        public static IsoUii Decode(string hexUII) {return Decode(hexUII, false);}
        public static IsoUii Decode(string hexUII, bool throwException){return Decode(hexUII, (Afi)0, throwException);}
        public static IsoUii Decode(string hexUII, Afi afi, bool throwException)
        {
            return Decode(HexString.GetBytes(hexUII), afi, throwException);
        }
        public static IsoUii Decode(byte[] bytes, Afi afi, bool throwException)
        {
            return Decode(new BitStream(bytes), afi, throwException);
        }
        public static IsoUii Decode(IBitStream stream, Afi afi, bool throwException)
        {
            try{
                var memBank = MemoryBank.Decode(stream);
                // An invalid memory bank ends decoding early with the bank's own error text.
                if (!memBank.IsValid) return FromError(memBank.ErrorString);
                if (memBank.DSFID.DataFormat == MemoryBank.BinaryCoding.DSFID.dataFormat.iso28560)
                    return LibraryUii.Decode(memBank, afi);
                if (memBank.DSFID.DataFormat == MemoryBank.BinaryCoding.DSFID.dataFormat.di)
                    return ANSI.AnsiUii.Decode(memBank, afi);
                // Any other data format throws, and inside this try that exception is caught like
                // every other error.
                throw new NotSupportedException();
            }catch(Exception ex) {
                if (throwException) throw;
                return FromError(ex.Message);
            }
        }

        public override bool Equals(object obj)
        {
            var uii = obj as IsoUii;
            if (uii == null) return base.Equals(obj);
            // Values that differ only in letter case are equal.
            return String.Equals(uii.Value, Value, StringComparison.InvariantCultureIgnoreCase);
        }

        public override int GetHashCode()
        {
            // Lowercasing keeps the hash in step with the case-insensitive Equals.
            return Value == null? 0 : Value.ToLower().GetHashCode();
        }

        private class ErrorneousUii: IsoUii
        {
            public ErrorneousUii(string error): base(Afi.Unknown)
            {
                // The message is wrapped in brackets, as Uii does for encoding errors, and IsValid
                // is also set to false.
                errorString = "[" + error + "]";
                IsValid = false;
            }

            public override string Value { get { return errorString; } }

            public override byte[] Encode(bool alignToWords) { return new byte[0]; }
        }
    }
}
