/*
 * Read-only view of the server's IP blocking settings, together with the enum of responses used
 * when a request is refused.
 */
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.DataService.Authorization.IPFilter
{
    /// <summary>
    /// Тип действия при блокировке
    /// </summary>
    public enum DenyActionType
    {
        /// <summary>
        /// Прервать запрос
        /// </summary>
        Abort = 0,
        /// <summary>
        /// Неавторизован
        /// Статус 401
        /// </summary>
        Unauthorized = 401,
        /// <summary>
        /// Запрещен
        /// Статус 403
        /// </summary>
        Forbidden = 403,
        /// <summary>
        /// Не найден
        /// Статус 404
        /// </summary>
        NotFound = 404
    }

    /// <summary>
    /// Each property reads the wrapped server settings on every call, so changes there are seen
    /// without rebuilding this object.
    /// </summary>
    public class IPFilterSettings
    {
        private Infrastructure.AppInstanceServer _settings;

        public IPFilterSettings(Infrastructure.AppInstanceServer settings)
        {
            this._settings = settings;
            // DenyAction has no setter, so it stays Forbidden for the life of the object.
            this.DenyAction = DenyActionType.Forbidden;
        }

        public int DenyOnOneIPCount
        {
            get
            {
                return _settings.BlockIPDenyOnOneIPCount;
            }
        }

        /// <summary>
        /// Used in IPCounterStorage as the sliding expiration, in milliseconds, of a new
        /// per-address counter.
        /// </summary>
        public int DenyOnOneIPTime
        {
            get
            {
                return _settings.BlockIPDenyOnOneIPTime;
            }
        }

        public int DenyOnDiffIPCount
        {
            get
            {
                return _settings.BlockIPDenyOnDiffIPCount;
            }
        }
        /// <summary>
        /// Milliseconds added to the current time to give each counted attempt its absolute expiry.
        /// </summary>
        public int DenyOnDiffIPTime
        {
            get
            {
                return _settings.BlockIPDenyOnDiffIPTime;
            }
        }
        public DenyActionType DenyAction { get; }

        public bool IsEnabled
        {
            get
            {
                return _settings.BlockIPEnabled;
            }
        }

        public bool IsForwarder { get { return _settings.IsIPForwarderOrProxy; } }

    }
}
