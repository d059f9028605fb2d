/*
 * Command handler: a bool result is checked, an object[] is replied.
 */
namespace Alnotor.Warehouse.Compact.Network
{
    public delegate object MessageCallback(object[] objParams);
}
