using System;

namespace MelleVia
{
    // Members of RfidReader that its own lookup code (LookupTags, LookupTagsBegin_Impl, LookupTagsEnd) and IRfidReader
    // call and the drivers (035, 037, 040, 071, 102, 106) and VirtualRfidReader override, written from those calls:
    // the hardware steps of an inventory, and Reconnect. A reader that does not override a step has nothing to do in it.
    public abstract partial class RfidReader
    {
        /// <summary>Sets the reader up for an inventory with InternalLookupParams.</summary>
        protected virtual void HardwarePrepareLookupInternal()
        {
        }

        /// <summary>Starts the inventory; async is true for LookupTagsBegin, false for a LookupTags that waits.</summary>
        protected virtual void HardwareLookupTagsBegin(bool async, uint password)
        {
        }

        /// <summary>The tags a waiting LookupTags gathered.</summary>
        protected virtual RfidTagCollection HardwareLookupCollectTags(int dueTime)
        {
            return new RfidTagCollection();
        }

        protected virtual void HardwareStopInventory()
        {
        }

        /// <summary>
        /// Writes hex data at a byte offset of a bank of the tag with this TID (NxpChip sets a chip's EPC bank size so);
        /// readers that can do it override it (106's Motorola reader).
        /// </summary>
        public virtual void WriteHexDataForTID(string tagId, RfidTag.TID_BANK tid, RfidBankId bankId, uint accessPassword, string hexData, int byteOffset, bool _lock)
        {
            throw new NotSupportedException();
        }

        /// <summary>Connects a reader that lost its link again; true when it is connected.</summary>
        public virtual bool Reconnect()
        {
            return IsConnected;
        }

        /// <summary>The tags stored on the reader's server; only a remote reader has them.</summary>
        public virtual RfidTagCollection GetStoredTags(string afterTagNumber, string maxTagCount, string commandId, string antennaId,
            DateTime lowDate, DateTime highDate)
        {
            return new RfidTagCollection();
        }
    }
}
