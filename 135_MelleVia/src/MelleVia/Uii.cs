/*
 * Base for identifiers that can be encoded to bytes; it tracks validity and an error message, and
 * caches a hex form of the word-aligned encoding.
 */
using System;
using Alnotor;

namespace MelleVia
{
    public abstract class Uii: IBinaryEncodable
    {
        protected string errorString = null;
        private string binaryString = null;      

        /// <summary>
        /// Valid only when the flag is set and no error message exists.
        /// </summary>
        public bool IsValid { get { return isValid && errorString==null; } protected set { isValid = value; } }

        public string ErrorString { get { return errorString; } }
        public string BinaryString
        {
            get
            {
                if (errorString != null) return errorString;
                // Encoded only once; a failed encoding caches its bracketed message instead.
                if (binaryString == null)
                {
                    try { binaryString = HexString.GetString(Encode(true)); }
                    catch (Exception ex) { binaryString = "[" + ex.Message + "]"; }
                }
                return binaryString;
            }
        }

        private bool isValid = true;

        protected Uii() {}

        public byte[] Encode() { return Encode(false); }
        public abstract byte[] Encode(bool alignToWords);

        public abstract string GetTypeName();
    }
}
