using System;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Менеджер работы со складами. Все операции по работе со списком или справочником складов следует выполнять через него.
    /// Он же следит, чтобы в программе был создан только один объект службы работы со складами (т.е. реализован паттерн Singleton)
    /// </summary>
    public class LocationManager : ILocationManager
    {
        /// <summary>
        /// Created lazily by Instance. The private constructor leaves that getter as the only way
        /// to get an object.
        /// </summary>
        private static ILocationManager _instance;

        /// <summary>
        /// Экземпляр объекта, который занимается всеми операциями по работе со списком/справочником складов. Мы позволяем создавать только один такой экземпляр за все время выполнения программы
        /// </summary>
        public static ILocationManager Instance
        {
            get
            {
                // The first read creates the manager, and every later read returns the same
                // object.
                if (_instance == null)
                    _instance = new LocationManager();

                return _instance;
            }
        }

        private LocationManager()
        {
        }

        /// <summary>
        /// Коллекция складов, взятая из базы.
        /// </summary>
        public LocationCollection Locations
        {
            get
            {
                // Every read builds a new collection over the database, so the caller owns the
                // result and should dispose it.
                return new LocationCollection(true);
            }
        }

        /// <returns>Найденный по штрихкоду склад. Если не найден - null.</returns>
        /// <param name="barcode">Штрихкод склада.</param>
        /// <param name="ignoreNotSelectable">Должна ли функция игнорировать, что найденный по штрихкоду элемент не является выбираемым</param>
        public Location FindByBarcode(string barcode, bool ignoreNotSelectable)
        {
            // Each lookup opens its own collection and disposes it when the call returns. Nothing
            // is held between calls.
            using (LocationCollection locations = new LocationCollection(true))
            {
                // The search is limited to the location of the active session's document, or uses
                // an empty parent id when there is none.
                return locations.FindByBarcode(GetCurrentParentId(), barcode, ignoreNotSelectable);
            }
        }

        /// <returns>Список всех найденных по штрихкоду складов.</returns>
        /// <param name="barcode">Штрихкод склада.</param>
        /// <param name="ignoreNotSelectable">Должна ли функция игнорировать, что найденные по штрихкоду элемент не является выбираемым</param>
        public LocationCollection FindAllByBarcode(string barcode, bool ignoreNotSelectable)
        {
            using (LocationCollection locations = new LocationCollection(true))
            {
                return locations.FindAllByBarcode(GetCurrentParentId(), barcode, ignoreNotSelectable);
            }
        }

        public Location FindById(string id)
        {
            using (LocationCollection locations = new LocationCollection(true))
            {
                return locations.FindById(id);
            }                      
        }

        public int Count
        {
            get
            {
                // Each read opens the collection again, so repeated reads query the database every
                // time.
                using (LocationCollection locations = new LocationCollection(true))
                {
                    return locations.Count;
                }                
            }
        }

        public string LocalVersion
        {
            get
            {
                // The location file is opened read-only here. The version is only read, never
                // written.
                using (Alnotor.Warehouse.SQLite.SQLiteFile lFile = Alnotor.Warehouse.SQLite.SQLiteFile.GetLocationFile(PathConfiguration.DatabaseDataPath, Alnotor.Warehouse.SQLite.SQLiteFile.OpenType.ReadOnly))
                {
                    // A missing file yields an empty version string instead of opening the tables.
                    if (!lFile.FileExists)
                        return "";

                    return lFile.Locations.Version;
                }                
            }
        }

        /// <summary>
        /// Получает проиндексированную коллекцию, в которой ключ - идентификатор, а значения - объекты из справочника.
        /// Для первого склада в списке Key=PARENT_ID+FirstParentLocationId
        /// </summary>
        /// <param name="firstParentLocationId"></param>
        /// <returns></returns>
        public LocationCollection GetParentLocations(string firstParentLocationId)
        {
            using (LocationCollection locations = new LocationCollection(true))
            {
                return locations.GetParentLocations(firstParentLocationId);
            }
        }

        /// <summary>
        /// Получает в обратном порядке иерархический список всех родителей, для склада с идентификатором первый в списке - ROOT
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public System.Collections.Generic.List<string> GetInDepthIdListByIdInDB(string id)
        {
            using (LocationCollection locations = new LocationCollection(true))
            {
                return locations.GetInDepthIdListByIdInDB(id);
            }
        }

        /// <summary>
        /// Возвращает любой из корневых элементов, или null, если приходится работать с плоским складом, который не лежит под корнем
        /// </summary>
        /// <returns></returns>
        public Location FindAnyRootWarehouse()
        {
            using (LocationCollection locations = new LocationCollection(true))
            {
                return locations.FindAnyRootWarehouse();
            }                                            
        }

        private string GetCurrentParentId()
        {
            // An empty string is returned only when there is no active session or it has no
            // document. Otherwise the document's LocationId is passed on as it is, including null.
            string curParentId = "";
            if (Alnotor.Warehouse.Compact.ActionSession.ActiveSession != null &&
                Alnotor.Warehouse.Compact.ActionSession.ActiveSession.Document != null)
                curParentId = Alnotor.Warehouse.Compact.ActionSession.ActiveSession.Document.LocationId;
            return curParentId;            
        }
    }//end LocationManager
}//end namespace
