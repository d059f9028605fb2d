/*
 * Declares a service set up with LKApiOptions that sends info for one device or for a collection
 * of devices.
 */
namespace Alnotor.Warehouse.Services
{

    public interface IConnectedDevicesManagementService
    {
        void Initialize(LKApiOptions lkApiOptions);
        void SendConnectedDeviceInfo(DeviceInfo di);
        void SendAlreadyConnectedDevicesInfo(DeviceInfoCollection deviceInfos);
    }
}
