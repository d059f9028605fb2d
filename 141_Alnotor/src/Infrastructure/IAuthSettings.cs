namespace Alnotor.Infrastructure
{
	/// <summary>
	/// The authorization settings of a database's server as the data service reads them (implemented by
	/// AppInstanceServer; written from the calls in 114's AuthenticationController).
	/// </summary>
	public interface IAuthSettings
	{
		bool DeviceAuth { get; }
		bool UseAuth();
		bool UseDeviceAuthOnly();
	}
}
