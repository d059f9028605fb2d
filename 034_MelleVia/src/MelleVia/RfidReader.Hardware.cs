using System;
using System.Collections.Generic;

namespace MelleVia
{
    // Members of RfidReader that its own lookup code (LookupTags, LookupTagsBegin_Impl, LookupTagsEnd) and IRfidReader
    // call and the drivers (035, 037, 040, 071, 102, 106) and VirtualRfidReader override, written from those calls:
    // the hardware steps of an inventory, Reconnect, the drivers' table of when each tag was last reported, and the
    // LookupTags form that 040 calls for its ReadTIDs/ReadUSERs, and 106's conversion of hex text, and what 035 overrides. A reader that does not override a step has nothing to do in it.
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

        /// <summary>When each tag (by its hash) was last reported; the drivers clear it when they gather tags.</summary>
        protected readonly Dictionary<int, DateTime> _dictTime = new Dictionary<int, DateTime>();

        public RfidTagCollection LookupTags(int readTime, uint password, bool fReadTids, bool fReadUsers)
        {
            return LookupTags(readTime, password, fReadTids, fReadUsers, false);
        }

        /// <summary>The bytes of a hex text.</summary>
        protected static byte[] StringToByteArray(string hex)
        {
            return HexString.GetBytes(hex);
        }

        /// <summary>Whether the reader takes a new configuration at any time; 035's Dorvator readers do not.</summary>
        public virtual bool AlwaysSupportSetConfiguration
        {
            get { return true; }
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

        /// <summary>Writes data at a word of a bank of the tag with this id (055's server reader), as WriteHexDataForTID.</summary>
        public void WriteTag(string tagId, RfidBankId bankId, int wordStart, byte[] data)
        {
            WriteHexDataForTID(tagId, null, bankId, 0, HexString.GetString(data), wordStart * 2, false);
        }
    }
}
