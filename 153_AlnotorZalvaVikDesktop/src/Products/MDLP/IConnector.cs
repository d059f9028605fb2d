/*
 * Contract for a cloud server connection: credentials and connected state, loading and saving
 * settings, connecting and disconnecting, and registering or unregistering devices, plus get, set
 * and clear operations on register data addressed by a data id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Alnotor.ZalvaVik.Desktop.Products.MDLP
{
    /// <summary>
    /// Because it raises PropertyChanged, a bound view can redraw itself whenever any connector
    /// property changes.
    /// </summary>
    public interface IConnector : INotifyPropertyChanged
    {
        String ConnectionUrl { get; set; }
        String Token { get; set; }
        String PublicKey { get; set; }
        String SessionKey { get; set; }
        bool IsConnected { get; set; }
        void LoadSettings();
        void Save();
        ServerSettings CheckCloudConnection();
        void Connect(bool withTimer);
        void Disconnect();
        ICollection<DeviceInfo> ConnectedDevices { get; }
        ICollection<DeviceInfo> NewDevices { get; }
        ICollection<DeviceInfo> GetNewDevices();
        void Register(IEnumerable<DeviceInfo> list);
        void UnRegister(IEnumerable<DeviceInfo> list);

        String GetRegisterData(String dataId);
        Boolean SetRegisterData(String dataId, String registerData);
        Boolean ClearRegisterData(String dataId);
    }
}
