/*
 * Groups a public key string, a session key string and raw bytes.
 */
namespace Alnotor.Connectivity.MedusaCloud.Cloud.Model
{
	public class KeyInfo
	{
		public string PublicKey { get; set; }
		public string SessionKey { get; set; }
		public byte[] Enc { get; set; }

	}
}
