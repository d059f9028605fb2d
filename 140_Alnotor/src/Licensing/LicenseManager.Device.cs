using System.Collections.Generic;
using Alnotor.Infrastructure;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Licensing
{
    public sealed partial class LicenseManager
    {
        /// <summary>
        /// This device's terminal licence (CommonDevice's id) among the licences of the app instance's licence folder,
        /// the program's folder when none is given, when the licence's field is on; null when there is none (no
        /// licence: the caller's demo behaviour). In no part; written from its callers (the RFID readers'
        /// CheckRfidLicense, the EDO security centre), on the client, where the device is known.
        /// </summary>
        public static DeviceLicensingInfo FindLicensedDevice(AppInstance appInstance, string fieldName, DocumentType docType)
        {
            var folders = new[] { appInstance == null ? PathConfiguration.MainPath : appInstance.Folders.LicenseFolder };
            string deviceId = DeviceIdHelper.CleanDeviceId(CommonDevice.GetDeviceId());
            return GetLicensedDevices(folders, null, DeviceType.Terminal)
                .Find(d => DeviceIdHelper.CleanDeviceId(d.DeviceId) == deviceId && d.GetBoolField(fieldName));
        }

        /// <summary>This terminal's licence in the program's folder (or the application's licence folder), or null; 122's
        /// BRI RFID reader asks it for its RFID option.</summary>
        public static LicensingInfo GetLicense(AppInstance appInstance)
        {
            var folders = new[] { appInstance == null ? PathConfiguration.MainPath : appInstance.Folders.LicenseFolder };
            List<LicensingInfo> licenses = CheckLicense(folders, CommonDevice.GetDeviceId(), appInstance);
            return licenses != null && licenses.Count > 0 ? licenses[0] : null;
        }
    }
}
