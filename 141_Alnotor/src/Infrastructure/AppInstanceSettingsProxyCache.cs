using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Alnotor.Common;
using Alnotor.DataCollection.Xml;
using MultiLang;

namespace Alnotor.Infrastructure
{
    /// <summary>
    /// Класс кеширования настроек со стороны сервера
    /// </summary>
    [ComVisible(false)]
    internal class AppInstanceSettingsProxyCache : IAppInstanceSettingsProxyCache
    {
        /// <summary>
        /// Server settings cache keyed by name. All access goes under a lock on _cache, so it may
        /// be shared between threads.
        /// </summary>
        readonly XmlSerializer _serializer;
        readonly Dictionary<string, SettingsValueNode> _cache = new Dictionary<string, SettingsValueNode>();

        /// <summary>
        /// Создает новый экземпляр класса AppInstanceSettingsProxyCache
        /// </summary>
        public AppInstanceSettingsProxyCache()
        {
            _serializer = new XmlSerializer();

            // Registers the node type under its full name so that XML from the server resolves to
            // SettingsValueNode.
            _serializer.TypeProvider.Add(typeof(SettingsValueNode), "Alnotor.Common.SettingsValueNode");
        }

        #region IAppInstanceSettingsProxyCache Members

        /// <summary>
        /// Возвращает значение из кеша настроек по имени. Если такого имени в кеше нет,
        /// обращается к серверу и забирает оттуда значени.
        /// </summary>
        /// <param name="name">Имя запрашивуемого значения</param>
        /// <returns>Значение запрашивуемой настройки</returns>
        public object GetValue(string name, DataStorage server)
        {
            SettingsValueNode node = GetSetting(name, server);
            if (node == null)
                return null;
            return node.Value;
        }

        /// <summary>
        /// Возвращает значение из кеша настроек по имени. Если такого имени в кеше нет,
        /// обращается к серверу и забирает оттуда значени.
        /// </summary>
        /// <param name="name">Имя запрашивуемого значения</param>
        /// <returns>Значение запрашивуемой настройки</returns>
        public SettingsValueNode GetSetting(string name, DataStorage ds)
        {
            // The remote fetch runs inside the lock, so concurrent reads of other names wait on
            // the server call.
            lock (_cache)
            {
                if (!_cache.ContainsKey(name))
                {
                    SettingsValueNode node = this.GetRemote(name, ds);

                    // Misses and fetch errors are not cached, so every later call goes to the
                    // server again.
                    if (node == null)
                        return null;

                    _cache.Add(name, node);
                }

                return _cache[name];
            }
        }

        /// <summary>
        /// Удаляет элемент данных в кэше и в базе данных по указанному имени.
        /// Параметры:
        /// name: Имя элемента данных.
        /// server: Ссылка на объект, описывающий подключение к базе данных.
        /// </summary>
        public void RemoveValue(string name, DataStorage server)
        {
            lock (_cache)
            {
                if (_cache.ContainsKey(name))
                    _cache.Remove(name);

                // The server delete runs even when the name was not cached. Errors there are only
                // logged.
                RemoveRemote(name, server);
            }
        }

        /// <summary>
        /// Сбрасывает информацию в кеше
        /// </summary>
        public void Reset()
        {
            lock (_cache)
                _cache.Clear();
        }

        /// <summary>
        /// Сохраняет настройки из кеша на сервере
        /// </summary>
        public void Save(DataStorage server)
        {
            lock (_cache)
            {
                // Sends every cached node, read or changed alike. Nothing is sent when the cache
                // is empty. Server errors in StoreToRemote are not caught here.
                if (_cache.Values != null && _cache.Values.Count > 0)
                    StoreToRemote(_cache.Values, server);
            }
        }


        /// <summary>
        /// Задает значение конфигурации по имени.
        /// При сохранении значения используется XmlSerializer для работы с объектом. Он должен уметь сериализоваться/десериализоваться.
        /// </summary>
        /// <param name="name">Имя конфигурации</param>
        public void SetValue(string name, object value)
        {
            lock (_cache)
            {
                // Only changes the cache. Values reach the server only through Save.
                if (_cache.ContainsKey(name))
                {
                    _cache[name].Value = value;
                }
                else
                {
                    var node = new SettingsValueNode(name, value);
                    _cache.Add(name, node);
                }
            }
        }

        /// <summary>
        /// Сброс настроек на сервере в состояние по умолчанию
        /// </summary>
        public void ResetToDefault(bool onlyDefault, DataStorage server)
        {
            lock (_cache)
            {
                // The cache is cleared before the server reset so that later reads fetch fresh
                // values. An exception from the server call propagates here.
                _cache.Clear();
                server.ResetCustomAppInstanceSettingsToDefault(onlyDefault);
            }
        }
        #endregion

        #region Remote

        SettingsValueNode GetRemote(string name, DataStorage server)
        {
            try
            {
                var xml = server.GetCustomAppInstanceSettingsValue(name);
                if (string.IsNullOrEmpty(xml))
                    return null;

                // An empty reply and a non-node reply both give null.
                return _serializer.Deserialize(xml) as SettingsValueNode;
            }
            catch (Exception e)
            {
                Log.Write(TR.Translate("AXsLnw-100", "Error getting SettingsValueNode field from server. Field name:") + name, e);
                return null;
            }
        }

        void RemoveRemote(string name, DataStorage server)
        {
            try
            {
                server.RemoveCustomAppInstanceSettingsValue(name);
            }
            catch (Exception e)
            {
                Log.Write(TR.Translate("AXsLoA-101", "Error deleting the setting from server. Setting name:") + name, e);
            }
        }

        void ResetToDefaultRemote(bool onlyDefault, DataStorage server)
        {
            try
            {
                server.ResetCustomAppInstanceSettingsToDefault(onlyDefault);
            }
            catch (Exception e)
            {
                Log.Write(TR.Translate("AXsLoQ-102", "Error restoring default settings"), e);
            }
        }

        void StoreToRemote(ICollection<SettingsValueNode> nodes, DataStorage server)
        {
            var settingsList = new SettingsValueList(nodes);
            var xml = _serializer.Serialize(settingsList);

            // The partial list is sent first and then committed. A false commit is only logged,
            // not thrown.
            server.SetCustomAppInstanceSettingsPartialList(xml);
            var saved = server.SaveCustomAppInstanceSettingsChanges();
            if (!saved)
            {
                Log.Write(TR.Translate("AXsLow-103", "Error saving settings on server (SaveCustomAppInstanceSettingsChanges = false)."));
            }
        }

        #endregion
    }
}
