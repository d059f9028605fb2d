/*
 * Supplies the id that ClientAuthenticate sends in each request's DeviceId header.
 */
namespace Alnotor.Compact.Common
{
    public interface IDeviceIdSource
    {
        string GetDeviceId();
    }
}
