/*
 * Carries a bank and a bit range, with an optional alias, for a mapped member. The shorter
 * constructors leave the alias null, and the bank-only constructor uses -1 for both offset and
 * length.
 */
namespace MelleVia
{
    using System;
    using MelleVia.ISO;

    /// <summary>
    /// Marks a field or a property mapped onto a RFID memory bank.
    /// </summary>
    internal class RfidFieldAttribute : Attribute
    {
        public RfidFieldAttribute(string alias, RfidBankId bankId, int offset, int length)
        {
            this.Alias = alias;
            this.BankId = bankId;
            this.Offset = offset;
            this.Length = length;
        }

        public RfidFieldAttribute(RfidBankId bankId, int offset, int length) : this(null, bankId, offset, length)
        {
        }

        public RfidFieldAttribute(RfidBankId bankId) : this(null, bankId, RfidField.UndefinedOffset, RfidField.UndefinedLength)
        {
        }

        /// <summary>
        /// Gets the alias.
        /// </summary>
        public string Alias { get; private set; }

        public RfidBankId BankId { get; private set; } 
        public int Offset { get; private set; } 
        public int Length { get; private set; }
        /// <summary>
        /// Builds a new range from Offset and Length on each access, so -1 values pass through
        /// unchanged.
        /// </summary>
        public MemoryBankBitRange Range { get { return new MemoryBankBitRange(this.Offset, this.Length); } }
    }
}
