using System;

using Alnotor.Warehouse;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Структура для хранения уникального идентификатора коллекции и информации о ней в кэше
    /// </summary>
    class OnlineCollectionNode
    {
        private string _guid;
        private ServerCollectionInfo _info;
        private ServerCollectionRequest _request;
        private DateTime _lastAccess;

        public OnlineCollectionNode(string guid, ServerCollectionInfo info)
        {
            _guid = guid;
            _info = info;
            // A new node counts as accessed at creation.
            UpdateAccess();
        }

        /// <summary>
        /// Уникальный идентификатор
        /// </summary>
        public string CollectionGuid
        {
            get
            {
                return _guid;
            }
        }

        /// <summary>
        /// Информация о коллекции
        /// </summary>
        public ServerCollectionInfo CollectionInfo
        {
            get
            {
                return _info;
            }
        }

        /// <summary>
        /// Запрос для получения данных
        /// </summary>
        public ServerCollectionRequest Requst 
        {
            get
            {
                return _request;
            }
            set
            {
                _request = value;
            }
        }

        /// <summary>
        /// Время последнего обращения, используется для контроля времени жизни
        /// </summary>
        public DateTime LastAccess
        {
            get
            {
                return _lastAccess;
            }
            set
            {
                _lastAccess = value;
            }
        }

        /// <summary>
        /// Обновляет время последнего обращения
        /// </summary>
        public void UpdateAccess()
        {
            _lastAccess = DateTime.Now;
        }
    }

}
