/*
 * Compression mode passed to Base.Initialize, which stores it.
 */
namespace Alnotor.Warehouse.Compact.Network
{
    public enum Compression : int
    {
        None = 0,
        IfSupported = 1,
        ForceUse = 2
    }
}
