 /*
  * Bit flags for an inventory request, stored in a short so they can be combined with OR; for
  * example, ReadRSSI | ContinuousAcquisition gives 0x0005.
  */
 using System;

namespace Alnotor.Compact.Core.DatalogicDLRBT001
{
    [Flags]
    enum InventoryFlags : short
    {
        ReadRSSI = 0x0001,
        Framed = 0x0002,
        ContinuousAcquisition = 0x0004,
        CompactData = 0x0008,
        TIDReading = 0x0010,
        EventTrigger = 0x0020,
        ReadXPCBits = 0x0040
    }
}
