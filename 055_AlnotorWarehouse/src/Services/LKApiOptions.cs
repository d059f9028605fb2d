namespace Alnotor.Warehouse.Services
{
    /// <summary>
    /// Settings of the personal-account service that IConnectedDevicesManagementService reports to.
    /// </summary>
    public class LKApiOptions
    {
    }
}
