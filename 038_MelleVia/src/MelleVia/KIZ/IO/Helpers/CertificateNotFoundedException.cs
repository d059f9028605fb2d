/*
 * Thrown when no certificate was found or chosen.
 */
namespace MelleVia.KIZ.IO.Helpers
{
	public class CertificateNotFoundedException : System.Exception
	{
		public CertificateNotFoundedException(string message):base(message)
		{
		}
	}
}
