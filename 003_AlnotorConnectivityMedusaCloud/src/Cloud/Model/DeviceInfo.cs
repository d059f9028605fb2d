/*
 * Holds a device id, a new-device flag and a status: Registering, Ready or Updated.
 */
namespace Alnotor.Connectivity.MedusaCloud.Cloud.Model
{
	public class DeviceInfo
	{
		public string DeviceId { get; set; }
		public bool IsNew { get; set; }

		public enum DeviceStatus
		{
			Registering, 
			Ready, 
			Updated
		}

		public DeviceStatus Status { get; set; }
	}
}
