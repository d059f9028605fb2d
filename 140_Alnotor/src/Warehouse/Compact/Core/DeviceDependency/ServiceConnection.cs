using System;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Alnotor.Warehouse.Compact.Core.DeviceDependency
{
    /// <summary>
    /// Android ServiceConnection.
    /// </summary>
    public class ServiceConnection : Java.Lang.Object, IServiceConnection
    {
        private readonly ISharpServiceConnection _sharpServiceConnection;

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="T:Alnotor.Warehouse.Compact.Core.DeviceDependency.ServiceConnection"/> class.
        /// </summary>
        /// <param name="sharpServiceConnection">Sharp service connection.</param>
        public ServiceConnection(ISharpServiceConnection sharpServiceConnection)
        {
            _sharpServiceConnection = sharpServiceConnection;
        }

        /// <summary>
        /// Вызывается, когда соединение с сервисом было успешно установлено.
        /// </summary>
        /// <param name="name">Экземпляр подключенного сервиса.</param>
        /// <param name="service">Подключенный сервис.</param>
        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            // With a null target the callbacks are ignored rather than throwing.
            _sharpServiceConnection?.OnServiceConnected(name, service);
        }

        /// <summary>
        /// Вызывается, когда соединение было закрыто для объекта службы
        /// Обычно это бывает, когда процесс службы заброшен.
        /// </summary>
        /// <param name="name">Имя компонента сервиса, который был разобран.</param>
        public void OnServiceDisconnected(ComponentName name)
        {
            _sharpServiceConnection?.OnServiceDisconnected(name);
        }
    }
}
