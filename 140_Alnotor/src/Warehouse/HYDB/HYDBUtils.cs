using System;
using System.Collections;

namespace Alnotor.Warehouse.HYDB {
    /// <summary>
    /// Утилиты HYDB
    /// </summary>
    public class HYDBUtils {
        private HYDBUtils() {}
        /// <summary>
        /// инстанс этого класса
        /// </summary>
        public static HYDBUtils Instance {
            get { return _instance; }
        }

        static HYDBUtils _instance = new HYDBUtils();

        /// <summary>
        /// Вызов поиска по порядку
        /// </summary>
        /// <param name="hydbSettings">настройки ведения</param>
        /// <param name="searchOnDevice">поисковая функция устройства</param>
        /// <param name="searchOnServer">поисковая функция сервера</param>
        /// <param name="isLocalSourceEmpty">источник устройства пуст</param>
        /// <param name="searchArgs">аргументы, которые нужно передать поисковикам при вызове</param>
        /// <returns>Полученная коллекция</returns>
        public T Search<T>(HYDBSettings hydbSettings,
                            Func<object[], T> searchOnDevice,
                            Func<object[], T> searchOnServer,
                            Func<bool> isLocalSourceEmpty,
                            object[] searchArgs) where T : class {
            T result = null;
            // An empty order means device first, then server only if the device result is null or
            // empty.
            if (hydbSettings.SearchOrder.Count == 0) {
                result = searchOnDevice.Invoke(searchArgs);
                if (CheckResultEmpty(result)) result = searchOnServer.Invoke(searchArgs);
            } else {
                foreach (var combinedMode in hydbSettings.SearchOrder.GetCombinedModes()) {
                    // Any combined mode that includes server or ERP goes through the server
                    // delegate; isLocalSourceEmpty is never called.
                    result = combinedMode.HasServerOrErp() ? searchOnServer.Invoke(searchArgs) : searchOnDevice.Invoke(searchArgs);
                    if (!CheckResultEmpty(result)) break;
                }
            }
            // If every mode gives an empty result, the last one is returned, which may be an empty
            // collection or null.
            return result;
        }

        private bool CheckResultEmpty(object result) {
            if (result == null) return true;

            var collection = result as CollectionBase;
            // Only CollectionBase results can count as empty; any other non-null object, including
            // empty generic lists, is taken as a hit.
            if (collection == null) return false;
            return collection.Count == 0;
        }
    }
}
