/*
 * Public contract for a device that exposes its model name and a connection check.
 */
namespace MelleVia.Dorvator.Interfaces
{
	public interface IDorvatorDevice
    {
        string Model { get; }
        bool CheckDeviceConnection { get; }
    }
}
