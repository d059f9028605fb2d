/*
 * Wraps one settable string, Data, with no validation or other logic.
 */
namespace Alnotor.Connectivity.MedusaCloud.Cloud.Model
{
	public class BarcodeData
	{
		public string Data { get; set; }
	}
}
