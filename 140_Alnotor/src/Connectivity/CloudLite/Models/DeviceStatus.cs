/*
 * Values 0 to 4 follow declaration order, so the default is Registering, not Unknown.
 */
namespace Alnotor.Connectivity.CloudLite.Models
{
    public enum DeviceStatus
    {
        Registering,

        PartiallyRegistered,

        Ready,

        Updated,

        Unknown
    }
}
