using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;

namespace Alnotor.ZalvaVik.Desktop.Products.Cloud
{
    /// <summary>
    /// A device of the Internet exchange service: its id and whether it waits for registration, as the MDLP
    /// connection's DeviceInfo. Written from its callers (MSCloudLiteConnectorHelper.GetDevices, the device pages).
    /// </summary>
    public class MSCloudLiteDeviceInfo : MDLP.DeviceInfo
    {
    }

    /// <summary>
    /// What the connection check learns from the service (MSCloudLiteConnectorHelper.CheckConnection): the token and
    /// public key of the MDLP connection's ServerSettings.
    /// </summary>
    public class MSCloudLiteServerSettings : MDLP.ServerSettings
    {
    }

    /// <summary>
    /// State the cloud pages of one wizard run share, and the connector they talk through.
    /// Written from its callers.
    /// </summary>
    public static class MSCloudLiteConnectionSettings
    {
        public static bool IsMSCloudLiteConnectionError { get; set; }
        public static bool NotFirst { get; set; }
        public static string DeviceCode { get; set; } = string.Empty;

        private static IMSCloudLiteConnector connector;

        /// <summary>
        /// The connector of the current database; createNew drops the one an earlier page made.
        /// </summary>
        public static IMSCloudLiteConnector GetConnector(Window owner, bool createNew)
        {
            if (connector == null || createNew)
                connector = new MSCloudLiteConnector();
            return connector;
        }

        /// <summary>
        /// The "available gate" option: the connector settings of the database carry a connection URL.
        /// </summary>
        public static bool IsAvailableGateOptionSet()
        {
            return !string.IsNullOrEmpty(MSCloudLiteConnectorHelper.GetSafeStringFromSettings(MSCloudLiteConnectorHelper.GetSettings(), "ConnectionUrl"));
        }

        public static bool IsGateOptionAbsent()
        {
            return !MSCloudLiteConnectorHelper.HasConnector;
        }

        /// <summary>
        /// The database has the Internet exchange connector, switched on.
        /// </summary>
        public static bool IsExchangeViaInternetActivated()
        {
            var settings = MSCloudLiteConnectorHelper.GetSettings();
            return settings.ContainsKey("Enabled") && settings["Enabled"] is bool enabled && enabled;
        }

        /// <summary>
        /// Keeps the personal-account user the binding page signed in, beside the database settings.
        /// </summary>
        public static void SaveAlnotorUserInfoFile(string userId, string email, string token, string userName)
        {
            var path = Path.Combine(App.Instance.Folder, "AlnotorUserInfo.txt");
            File.WriteAllLines(path, new[] { userId, email, token, userName });
        }
    }

    /// <summary>
    /// The IMSCloudLiteConnector the pages use: each call goes through the database's Internet exchange
    /// connector on the data server (MSCloudLiteConnectorHelper). Written from its callers.
    /// </summary>
    public class MSCloudLiteConnector : IMSCloudLiteConnector
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string ConnectionUrl { get; set; }
        public string Token { get; set; }
        public string PublicKey { get; set; }
        public string SessionKey { get; set; }

        private bool isConnected;
        public bool IsConnected
        {
            get { return isConnected; }
            set { isConnected = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsConnected))); }
        }

        public void LoadSettings()
        {
            var settings = MSCloudLiteConnectorHelper.GetSettings();
            ConnectionUrl = MSCloudLiteConnectorHelper.GetSafeStringFromSettings(settings, "ConnectionUrl");
            SessionKey = MSCloudLiteConnectorHelper.GetSafeStringFromSettings(settings, "SessionKey");
        }

        public void Save()
        {
            MSCloudLiteConnectorHelper.SetSettings(new Dictionary<string, object> { { "ConnectionUrl", ConnectionUrl }, { "SessionKey", SessionKey } });
        }

        public MSCloudLiteServerSettings CheckCloudConnection()
        {
            return MSCloudLiteConnectorHelper.CheckConnection(ConnectionUrl);
        }

        private readonly List<MSCloudLiteDeviceInfo> connectedDevices = new List<MSCloudLiteDeviceInfo>();
        private readonly List<MSCloudLiteDeviceInfo> newDevices = new List<MSCloudLiteDeviceInfo>();

        public void Connect(bool withTimer)
        {
            var server = CheckCloudConnection();
            Token = server.Token;
            PublicKey = server.PublicKey;
            if (string.IsNullOrEmpty(SessionKey))
                SessionKey = Guid.NewGuid().ToString("N");
            GetNewDevices();
            IsConnected = true;
        }

        public void Disconnect()
        {
            IsConnected = false;
        }

        public ICollection<MSCloudLiteDeviceInfo> ConnectedDevices { get { return connectedDevices; } }
        public ICollection<MSCloudLiteDeviceInfo> NewDevices { get { return newDevices; } }

        public ICollection<MSCloudLiteDeviceInfo> GetNewDevices()
        {
            var devices = MSCloudLiteConnectorHelper.GetDevices(ConnectionUrl, SessionKey);
            connectedDevices.Clear();
            connectedDevices.AddRange(devices.Where(d => !d.IsNew));
            newDevices.Clear();
            newDevices.AddRange(devices.Where(d => d.IsNew));
            return newDevices;
        }

        public void Register(IEnumerable<MSCloudLiteDeviceInfo> list)
        {
            foreach (var device in list)
                MSCloudLiteConnectorHelper.Register(ConnectionUrl, SessionKey, device.DeviceId);
        }

        public void UnRegister(IEnumerable<MSCloudLiteDeviceInfo> list)
        {
            foreach (var device in list)
                MSCloudLiteConnectorHelper.UnRegister(ConnectionUrl, device.DeviceId);
        }

        public string GetRegisterData(string dataId)
        {
            return MSCloudLiteConnectorHelper.GetRegisterData(ConnectionUrl, dataId);
        }

        public bool SetRegisterData(string dataId, string registerData)
        {
            MSCloudLiteConnectorHelper.SetRegisterData(ConnectionUrl, dataId, registerData);
            return true;
        }

        public bool ClearRegisterData(string dataId)
        {
            MSCloudLiteConnectorHelper.ClearRegisterData(ConnectionUrl, dataId);
            return true;
        }
    }
}
