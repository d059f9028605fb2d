/*
 * Lists reader process modes; Unknown is first, so it is the default value.
 */
namespace MelleVia
{
    public enum ImpinjProcessMode
    {
        Unknown,
        AsyncInventory,
        SyncInventory,
        SyncSingleTagRead,
        SyncSingleTagWrite,
    }
}
