/*
 * Accepts a server certificate only when the reported problem code is zero, rejecting any
 * certificate with a validation problem.
 */
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Alnotor.Warehouse.Compact
{
    class DefaultCertificatePolicy : ICertificatePolicy
    {
        public DefaultCertificatePolicy()
        {
        }

        public bool CheckValidationResult(ServicePoint sp, X509Certificate cert, WebRequest req, int problem)
        {
            return problem == 0;
        }
    }
}
