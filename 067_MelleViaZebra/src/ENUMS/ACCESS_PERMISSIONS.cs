namespace MelleVia.Zebra.ENUMS
{
    /// <summary>
    /// The numeric values are what EnumIntParam sends, so they must not be renumbered.
    /// </summary>
    public enum ACCESS_PERMISSIONS
    {
        ACCESSIBLE = 0, /*| No change in current access permission */
        PERM_ACCESSIBLE = 1, /*| Accessible always */
        SECURED_ACCESSIBLE = 2, /*| Accessible only when secured */
        ALWAYS_NOT_ACCESSIBLE = 3 /*| Not accessible forever */
    }
}
