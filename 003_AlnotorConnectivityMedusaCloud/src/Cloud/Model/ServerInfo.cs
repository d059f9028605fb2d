/*
 * Carries a device id plus client and server token strings.
 */
namespace Alnotor.Connectivity.MedusaCloud.Cloud.Model
{
	public class ServerInfo
	{
		public ServerInfo() { }
		public string ClientToken { get; set; }
		public string DeviceId { get; set; }
		public string ServerToken { get; set; }
	}
}
