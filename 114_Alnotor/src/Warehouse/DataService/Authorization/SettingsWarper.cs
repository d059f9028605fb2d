using Alnotor.Infrastructure;

namespace Alnotor.Warehouse.DataService.Authorization
{
    /// <summary>
    /// The authentication settings of this database's data service (written from HttpModuleAuthentication's use):
    /// each question is answered from the current settings of DataStorage.AppInstance; with no application
    /// instance no authentication is asked for.
    /// </summary>
    public class SettingsWarper : IAuthSettings
    {
        private static IAuthSettings Current
        {
            get
            {
                return DataStorage.AppInstance == null ? null : DataStorage.AppInstance.GetSettings().ServerSettings.DataService;
            }
        }

        public bool DeviceAuth
        {
            get { return Current != null && Current.DeviceAuth; }
        }

        public bool UseAuth()
        {
            return Current != null && Current.UseAuth();
        }

        public bool UseDeviceAuthOnly()
        {
            return Current != null && Current.UseDeviceAuthOnly();
        }
    }
}
