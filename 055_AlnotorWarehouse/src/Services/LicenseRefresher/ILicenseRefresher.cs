/*
 * Declares a refresher that is initialized with LicenseServerOptions and then asked to Refresh.
 */
namespace Alnotor.Warehouse.Services.LicenseRefresher
{

    public interface ILicenseRefresher
    {
        void Initialize(LicenseServerOptions licenseRefresherOptions);
        void Refresh();
    }
}
