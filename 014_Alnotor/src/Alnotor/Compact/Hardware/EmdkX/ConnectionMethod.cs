/*
 * How a scanner is reached; Emdk is 0, the default.
 */
namespace Alnotor.Compact.Hardware.EmdkX
{
    enum ConnectionMethod
    {
        Emdk,
        DataWedge,
        None
    }
}
