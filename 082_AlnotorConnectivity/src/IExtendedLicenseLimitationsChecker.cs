/*
 * Declares a check that applies extended license limits to one warehouse device, given its
 * licensing information.
 */
using Alnotor.Warehouse;
using Alnotor.Licensing;

namespace Alnotor.Connectivity
{
    public interface IExtendedLicenseLimitationsChecker
    {
        void CheckExtendedLicenseLimitations(Alnotor.Warehouse.DeviceInfo device, Alnotor.Licensing.LicensingInfo licInfo);
    }
}
