/*
 * Carries a single device id string, with no other fields or logic.
 */
namespace Alnotor.Connectivity.MedusaCloud.Cloud.Model
{
public class ServerRegInfo
{
	public string DeviceId { get; set; }

}
}
