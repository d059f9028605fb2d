using System;
using System.Collections;
using System.Collections.Generic;

using Alnotor.Warehouse;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Структура для хранения в Cache, содержит уникальный идентификатор и список объектов
    /// </summary>
    class ServerCollectionNode
    {
        private string _guid;
        private object _context;
        private IList _list;
        private DateTime _lastAccess;

        public ServerCollectionNode(string guid,IList list)
        {
            _guid = guid;
            _list = list;
            // A new node counts as accessed at creation.
            UpdateAccess();
        }

        /// <summary>
        /// Возвращает уникальный идентификатор коллекции
        /// </summary>
        public string CollectionGuid 
        {
            get
            {
                return _guid;
            }
        }

        /// <summary>
        /// Контекстные данные, обрабатываются в StoreCollection
        /// </summary>
        public object Context
        {
            get
            {
                return _context;
            }
            set
            {
                _context = value;
            }
        }


        /// <summary>
        /// Возвращает коллекцию
        /// </summary>
        public IList List
        {
            get
            {
                return _list;
            }
        }

        /// <summary>
        /// Время последнего обращения, используется для контроля срока жизни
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
