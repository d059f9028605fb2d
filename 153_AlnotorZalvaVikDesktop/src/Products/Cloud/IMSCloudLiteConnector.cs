using System.Collections.Generic;
using System.ComponentModel;

namespace Alnotor.ZalvaVik.Desktop.Products.Cloud
{
    public interface IMSCloudLiteConnector : INotifyPropertyChanged
    {
        string ConnectionUrl { get; set; }
        string Token { get; set; }
        string PublicKey { get; set; }
        string SessionKey { get; set; }

        bool IsConnected { get; set; }

        void LoadSettings();
        void Save();

        /// <summary>
        /// Returns the server settings learned while checking the cloud connection.
        /// </summary>
        MSCloudLiteServerSettings CheckCloudConnection();

        /// <summary> Начинает опрашивать облако о новых регистрациях устройств.
        /// По очереди вызывает функцию RegisterDevice в новых регистрациях, чтобы работала кнопка "Разрешить". </summary>
        /// <param name="withTimer"> При withTimer==false только получает список новых регистраций.</param>
        void Connect(bool withTimer);

        /// <summary> Отключиться от облака.</summary>
        void Disconnect();



        /// <inheritdoc cref="IMSCloudLiteProcessor.ConnectedDevices"/>
        ICollection<MSCloudLiteDeviceInfo> ConnectedDevices { get; }

        /// <inheritdoc cref="IMSCloudLiteProcessor.NewDevices"/>
        ICollection<MSCloudLiteDeviceInfo> NewDevices { get; }

        /// <inheritdoc cref="IMSCloudLiteProcessor.GetNewDevices"/>
        ICollection<MSCloudLiteDeviceInfo> GetNewDevices();

        /// <summary> Регистрирует указанные устройства на облаке </summary>
        void Register(IEnumerable<MSCloudLiteDeviceInfo> list);

        /// <summary> Удаляет регистрацию указанных устройств </summary>
        void UnRegister(IEnumerable<MSCloudLiteDeviceInfo> list);

        /// <summary>
        /// Register data is read, set and cleared by the same dataId key.
        /// </summary>
        string GetRegisterData(string dataId);
        /// <summary>
        /// Reports through its bool result whether the data was stored.
        /// </summary>
        bool SetRegisterData(string dataId, string registerData);
        bool ClearRegisterData(string dataId);
    }
}
