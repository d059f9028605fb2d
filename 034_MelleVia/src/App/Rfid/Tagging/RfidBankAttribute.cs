/*
 * Attribute that stores a memory bank, an optional name and an offset/length pair, set only by its
 * constructors and read through getters; ToBitRange turns offset and length into a
 * MemoryBankBitRange.
 */
using System;
using MelleVia;

namespace App.Rfid.Tagging {
    internal class RfidBankAttribute : Attribute {
        private string name;
        private RfidBankId bank;
        private int offset;
        private int length;

        public RfidBankAttribute(string name, RfidBankId bank, int offset, int length) {
            SetName(name);
            SetBank(bank);
            SetOffset(offset);
            SetLength(length);
        }

        /// <summary>
        /// Chains to the four-argument constructor with a null name.
        /// </summary>
        public RfidBankAttribute(RfidBankId bank, int offset, int length) : this(null, bank, offset, length) {
        }

        /// <summary>
        /// Passes -1 for both offset and length, so ToBitRange then builds a MemoryBankBitRange
        /// from (-1, -1).
        /// </summary>
        public RfidBankAttribute(RfidBankId bank) : this(null, bank, -1, -1) {
        }

        public string GetName() {
            return name;
        }

        private void SetName(string value) {
            name = value;
        }

        public RfidBankId GetBank() {
            return bank;
        }

        private void SetBank(RfidBankId value) {
            bank = value;
        }

        public int GetOffset() {
            return offset;
        }

        private void SetOffset(int value) {
            offset = value;
        }

        public int GetLength() {
            return length;
        }

        private void SetLength(int value) {
            length = value;
        }

        /// <summary>
        /// Only offset and length, in that order, go into the range; name and bank are left out.
        /// </summary>
        public MemoryBankBitRange ToBitRange() {
            return new MemoryBankBitRange(GetOffset(), GetLength());
        }
    }
}
