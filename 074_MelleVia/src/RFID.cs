using System;
using MelleVia;
namespace MelleVia
{
    /// <summary>
    /// RFID-engine's progress actions. Affects the tags' attribute (attribute on tag chip)
    /// </summary>
    internal enum RFID_18K6C_ACTION : UInt32
    {
        /// <summary>
        /// The first half of each name applies to matching tags and the second to non-matching
        /// ones. Values are the three-bit Gen2 Select Action codes, so keep them unchanged.
        /// </summary>
        ASLINVA_DSLINVB = 0x00,
        ASLINVA_NOTHING = 0x01,
        NOTHING_DSLINVB = 0x02,
        NSLINVS_NOTHING = 0x03,
        DSLINVB_ASLINVA = 0x04,
        DSLINVB_NOTHING = 0x05,
        NOTHING_ASLINVA = 0x06,
        NOTHING_NSLINVS = 0x07,
    }

    /// <summary>
    /// RFID-engine's action target. 
    /// </summary>
    internal enum RFID_18K6C_TARGET : UInt32
    {
        /// <summary>
        /// Values 0 to 3 pick a session's inventoried flag and 4 picks the SL flag, following the
        /// Gen2 Select Target encoding.
        /// </summary>
        INVENTORY_S0 = 0x00,
        INVENTORY_S1 = 0x01,
        INVENTORY_S2 = 0x02,
        INVENTORY_S3 = 0x03,
        SELECTED = 0x04,                       // Target SELECTED tag
    }

    /// <summary>
    /// RFID-engine's critria type for select, inventory
    /// </summary>
    internal enum RFID_CRITERIA_SELECT_TYPE : int
    {
        AllTags = 1,                  // All tags non depend on selection flag state
        UnselectedTags = 2,           // Only tags with selection flag of zero
        SelectedTags = 3,             // Only tags with selection flag of one
    }
}
