/*
 * Probes a module's licence check by calling it with an empty system list: a normal return means
 * no check is required, and any exception means one is.
 */
namespace Alnotor.Connectivity
{
    using System.Collections.Generic;

    public static class ConnectorLicensingExtension
    {
        public static bool IsLicenseLimitationsCheckRequired(this IConnectivityBase connector)
        {
            try
            {
                connector.CheckLicenseLimitations(new List<Alnotor.Licensing.LicenseExternalSystem>());
                return false;
            }
            catch
            {
                return true;
            }
        }
    }
}
