using Alnotor.Warehouse;

namespace Alnotor.DataCollection.RemoteTerminal
{
    /// <summary>
    /// The desktop's side of calls to the data server's DataStorage (ConnectorWrapper).
    /// </summary>
    public static class DataStorageDynamicProxy
    {
        /// <summary>
        /// The DeviceInfo this desktop sends: the machine hardware id with a "CP-" prefix, as ServerExchangeHelper
        /// sends it, and the machine's name.
        /// </summary>
        public static DeviceInfo BuildDeviceInfo()
        {
            DeviceInfo deviceInfo = new DeviceInfo();
            deviceInfo.DeviceId = "CP-" + Alnotor.WinMachineHardwareId.Value();
            deviceInfo.DeviceName = System.Environment.MachineName;
            return deviceInfo;
        }
    }
}
