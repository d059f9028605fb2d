using System;

namespace MelleVia.Zebra.ENUMS
{
    /// <summary>
    /// Enum for PostMatchCriteria parameter of performTagInventory() method.
    /// </summary>
    public enum STATE
    {
        /// <summary>
        /// Inventory Tags in State A
        /// </summary>
        STATE_A = 0,
        /// <summary>
        /// Inventory Tags in State B
        /// </summary>
        STATE_B = 1,
        /// <summary>
        /// Inventory State A tags, then invert the session flag and 
        /// inventory those tags in State B
        /// </summary>
        AB_FLIP = 2
    }

    /// <summary>
    /// Selects how reader configuration is persisted or reset. Members have no explicit values, so
    /// they number from zero in declaration order and reordering changes them.
    /// </summary>
    public enum CHANGE_CONFIG_MODE
    {
        saveconfig,
        savecustomdefaults,
        restorecustomdefaults,
        restorefactorydefaults
    }

    /// <summary>
    /// Enum for PostMatchCriteria.Config parameter of performTagInventory() method.
    /// </summary>
    public enum ACTION
    {
        /// <summary>
        /// Inventory with A if <pre>matched</pre> then assert SL else deassert SL
        /// </summary>
        INV_A_NOT_INV_B_OR_ASRT_SL_NOT_DSRT_SL,
        /// <summary>
        /// Inventory with A if <pre>matched</pre> then assert SL
        /// </summary>
        INV_A_OR_ASRT_SL,
        /// <summary>
        /// Inventory with B if <pre>matched</pre> then assert SL
        /// </summary>
        NOT_INV_B_OR_NOT_DSRT_SL,
        /// <summary>
        /// if <pre>matched</pre> then inventory A, switch to B, 
        /// inventory with B, if <pre>matched</pre> switch to A, 
        /// and repeat until reader is stopped
        /// </summary>
        INV_A2BB2A_NOT_INV_A_OR_NEG_SL_NOT_ASRT_SL,
        /// <summary>
        /// Inventory with B if <pre>matched</pre> then inventory with A, 
        /// if <pre>matched</pre> then assert SL else deassert SL
        /// </summary>
        INV_B_NOT_INV_A_OR_DSRT_SL_NOT_ASRT_SL,
        /// <summary>
        /// Inventory with B if <pre>matched</pre> then deassert SL
        /// </summary>
        INV_B_OR_DSRT_SL,
        /// <summary>
        /// Inventory with A if <pre>matched</pre> then assert SL else inventory 
        /// with B if <pre>matched</pre> then assert SL
        /// </summary>
        NOT_INV_A_OR_NOT_ASRT_SL,
        /// <summary>
        /// if <pre>matched</pre> then inventory A, if not <pre>matched</pre> 
        /// then inventory with B, don’t switch A to B or B to A, keep inventory 
        /// with A and B until reader is stopped
        /// </summary>
        NOT_INV_A2BB2A_OR_NOT_NEG_SL
    }

    /// <summary>
    /// Enum for SelectCriteria.Criteria.Target parameter of performTagInventory() method.
    /// </summary>
    public enum TARGET
    {
        /// <summary>
        /// Members number from zero in declaration order, so S0 through S3 share their values with
        /// SESSION and SL_FLAG follows as 4.
        /// </summary>
        SESSION_S0,
        SESSION_S1,
        SESSION_S2,
        SESSION_S3,
        SL_FLAG
    }

    /// <summary>
    /// Enum for SelectCriteria.Criteria.Session parameter of performTagInventory() method.
    /// </summary>
    public enum SESSION
    {
        /// <summary>
        /// The same session names as TARGET with the same values, but without the SL flag, so a
        /// TARGET cast here is valid only below 4.
        /// </summary>
        SESSION_S0,
        SESSION_S1,
        SESSION_S2,
        SESSION_S3
    }

    /// <summary>
    /// Enum for SelectCriteria.Criteria.SLFLAG parameter of performTagInventory() method.
    /// </summary>
    public enum SL_FLAG
    {
        /// <summary>
        /// Values run from zero in declaration order and both of the first two members select all
        /// tags, so insert new members only at the end.
        /// </summary>
        SL_ALL,
        DUMMY_SL_ALL,
        SL_FLAG_DEASSERTED,
        SL_FLAG_ASSERTED
    }

    /// <summary>
    /// Trigger event identifier.
    /// </summary>
    public enum TRIGGER_ID
    {
        /// <summary>
        /// Press is zero and release is one, so a default TRIGGER_ID reads as a press.
        /// </summary>
        TRIGGER_PRESS,
        TRIGGER_RELEASE
    }
}
