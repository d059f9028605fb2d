/*
 * Accepts a server certificate only when the reported problem code is zero, meaning the platform
 * found no validation problem.
 */
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Alnotor.Warehouse
{
	internal class DefaultCertificatePolicy : ICertificatePolicy
	{
		public DefaultCertificatePolicy()
		{ }

		public bool CheckValidationResult(ServicePoint sp, X509Certificate cert, WebRequest req, int problem)
		{
			return problem == 0;
		}
	}
}
