namespace Alnotor.Warehouse.Services.LicenseRefresher
{
    /// <summary>
    /// Settings of the licence server that ILicenseRefresher renews the licence from.
    /// </summary>
    public class LicenseServerOptions
    {
    }
}
