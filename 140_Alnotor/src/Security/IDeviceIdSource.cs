/*
 * Supplies a device identifier string through a single method.
 */
namespace Alnotor.Security
{
	public interface IDeviceIdSource
	{
		string GetDeviceId();
	}
}
