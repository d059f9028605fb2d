/*
 * Holds warehouse locations either in memory or as a view over the SQLite Locations table, with
 * lookups that can also go to the server. In memory, inserts and removes keep two indexes in step
 * with the list. One is a tree keyed by parent id (empty string for roots) that maps child ids to
 * locations; the other is a flat id dictionary. The barcode search, id search and ancestor walk
 * read these indexes. When the collection is SQL-sourced, searches go through HYDBUtils.Search
 * with a local-database delegate, a server delegate and IsLocalStorageEmpty, and the arguments are
 * packed into an object array that small adapter methods unpack. A remote proxy collection queries
 * the server directly. The overrides tell the base class how to build rows, result collections and
 * the table metadata provider.
 */
using System;
using System.Collections.Generic;
using Alnotor.DataCollection;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.HYDB;
using Alnotor.Warehouse.SQLite;

namespace Alnotor.Warehouse
{
    [EntityType(EntityTypeCode.Collection)]
    [Intellisense(true)]
    public class LocationCollection : SQLiteQueryableCollection<Location>
    {
        /// <summary>
        /// Maps parent id to a map of location id to location. Roots are filed under the empty
        /// string because a null ParentId is normalized. Filled only for in-memory collections.
        /// </summary>
        private Dictionary<string, Dictionary<string, Location>> _locationTree = new Dictionary<string, Dictionary<string, Location>>();
        /// <summary>
        /// Maps location id to location for the in-memory FindById and the ancestor walk. Filled
        /// only for in-memory collections.
        /// </summary>
        private Dictionary<string, Location> _locationIdDict = new Dictionary<string, Location>();


        [Intellisense(false)]
        public LocationCollection() : base(false) { }

        public LocationCollection(bool isSQLSource) : base(isSQLSource) { }

        public LocationCollection(SQLiteQueryData query) : base(query) { }

        public LocationCollection GetAllChilds(string parentId)
        {
            // Runs the LocatedIn query for the given parent against this collection's table, in a
            // temporary session built from the active one. The result is null if SelectLines
            // returns something other than a LocationCollection.
            ActionSessionTemp actionSessionTemp = new ActionSessionTemp(ActionSession.ActiveSession);
            DocumentQuery docQuery = new DocumentQuery();
            docQuery.From = TableName;
            // The boolean formats as "False", so parentId "W1" gives Item.LocatedIn("W1", False).
            docQuery.WhereExpression = string.Format("Item.LocatedIn(\"{0}\", {1})", parentId, false);
            return SelectLines(actionSessionTemp, docQuery) as LocationCollection;
        }

        public Location FindAnyRootWarehouse()
        {
            ActionSessionTemp actionSessionTemp = new ActionSessionTemp(ActionSession.ActiveSession);
            DocumentQuery docQuery = new DocumentQuery();
            docQuery.From = TableName;
            // A root warehouse is a location with an empty ParentId that is marked NotSelectable.
            // The first such row is returned.
            docQuery.WhereExpression = "Item.ParentId == \"\" && Item.NotSelectable == 1";
            return SelectLine(actionSessionTemp, docQuery) as Location;
        }

        public Location FindByBarcode(string parentId, string barcode, bool ignoreNotSelectable)
        {
            // Templates are always enabled here. Returns the first match, or null when nothing
            // matches.
            LocationCollection collection = FindByBarcode(parentId, barcode, true, ignoreNotSelectable);
            return collection.Count > 0 ? collection[0] as Location : null;
        }

        public LocationCollection FindAllByBarcode(string parentId, string barcode, bool ignoreNotSelectable)
        {
            return FindByBarcode(parentId, barcode, true, ignoreNotSelectable);
        }

        public Location FindById(string id)
        {
            // A remote proxy asks only the server, an in-memory collection uses the id dictionary,
            // and otherwise HYDB chooses between the database and the server.
            if (IsRemoteProxyCollection)
            {
                return FindByIdOnServer(id);
            }

            if (!_isSQLSource)
            {
                return FindByIdInMemory(id);
            }
            
            return HYDBUtils.Instance.Search(HYDBSettings, FindByIdInDB, FindByIdOnServer, IsLocalStorageEmpty, id);
        }

        public LocationCollection GetParentLocations(string firstParentLocationId)
        {
            if (IsRemoteProxyCollection)
            {
                // Ancestor lookup is not available on a remote proxy collection and throws.
                throw new NotImplementedException();
            }

            if (!_isSQLSource)
            {
                return GetParentLocationsInMemory(firstParentLocationId);
            }
            
            return HYDBUtils.Instance.Search(HYDBSettings, GetParentLocationsInDB, GetParentLocationsOnServer, IsLocalStorageEmpty, firstParentLocationId);
        }

        #region override
        protected override void OnInsertComplete(int index, object value)
        {
            // The base runs first. SQL-sourced collections skip the indexes. A second location
            // with the same Id under the same parent overwrites the index entries, while the list
            // keeps both.
            base.OnInsertComplete(index, value);
            if (_isSQLSource)
                return;

            Location loc = value as Location;
            if (loc == null)
                return;

            string parentId = loc.ParentId == null ? string.Empty : loc.ParentId;
            Dictionary<string, Location> objectsInParent = null;
            if (!_locationTree.TryGetValue(parentId, out objectsInParent))
            {
                objectsInParent = new Dictionary<string, Location>();
                _locationTree[parentId] = objectsInParent;
            }
            objectsInParent[loc.Id] = loc;
            _locationIdDict[loc.Id] = loc;
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            base.OnRemoveComplete(index, value);
            Location loc = value as Location;
            if (loc == null)
                return;

            string parentId = loc.ParentId == null ? string.Empty : loc.ParentId;
            Dictionary<string, Location> objectsInParent = null;
            // Drops a parent bucket once it is empty, so the tree holds only parents that still
            // have children.
            if (_locationTree.TryGetValue(parentId, out objectsInParent))
            {
                objectsInParent.Remove(loc.Id);
                if (objectsInParent.Count == 0)
                {
                    _locationTree.Remove(parentId);
                }
            }
            _locationIdDict.Remove(loc.Id);
        }

        protected override ISQLiteQuerySupportProvider CreateMetaProvider()
        {
            DocumentTableInfo table = SQLiteTableLocations.GetLocationTableInfo();
            // Opens the location data file under the database data path in read-only mode. Its
            // Locations table is wrapped with the layout from SQLiteTableLocations.
            SQLiteFile dataFile = SQLiteFile.GetLocationFile(PathConfiguration.DatabaseDataPath, SQLiteFile.OpenType.ReadOnly);
            return new SQLiteMetaProviderForTable(TableName, dataFile.Locations, table);
        }

        protected override QueryableCollectionBase<Location> CreateModelCollection()
        {
            // The factory overloads let the base class create result collections of this type. The
            // parameterless one is in-memory; the others follow the given flag or query.
            return new LocationCollection();
        }

        protected override string TableName { get { return "Locations"; } }

        /// <summary>
        /// HYDB settings are looked up by the table name "Locations".
        /// </summary>
        protected override HYDBSettings HYDBSettings { get { return HYDBSettings.GetSettings(TableName); } }

        protected override Location CreateModelObject(IList<SQLiteFieldValue> fieldValues)
        {
            Location result = SQLiteTableLocations.CreateLocationBySQLiteValues(fieldValues);
            // Id is empty only when both the stored id and the barcode are empty, and such rows
            // get a fresh GUID so every materialized location has an Id.
            if (string.IsNullOrEmpty(result.Id))
            {
                result.Id = Guid.NewGuid().ToString();
            }
            return result;
        }

        protected override SQLiteQueryableCollection<Location> CreateModelCollection(SQLiteQueryData query)
        {
            return new LocationCollection(query);
        }

        protected override SQLiteQueryableCollection<Location> CreateModelCollection(bool isSQLSource)
        {
            return new LocationCollection(isSQLSource);
        }

        protected override SQLiteQueryableCollection<Location> GetAllTemplatedRecords()
        {
			// In memory, a template is a location with IsTemplate set and NotSelectable clear. The
			// database variant is delegated to the table.
			if (!_isSQLSource)
			{
				return FindAllTemplatesInMemory();
			}
            return FindAllTemplatesInDB();
        }

        protected override IEnumerable<string> GetObjectTemplatedFields()
        {
            // Id, Barcode and Name are the fields reported as templated for locations.
            return new List<string>() { "Id", "Barcode", "Name" };
        }
        #endregion

        private LocationCollection FindAllTemplatesInDB()
        {
            return LocationTable.GetAllTemplates();
        }

		private LocationCollection FindAllTemplatesInMemory()
		{
			LocationCollection locations = new LocationCollection();
			foreach (Location location in this)
			{
				if (location.IsTemplate && !location.NotSelectable)
				{
					locations.Add(location);
				}
			}
			return locations;
		}

        #region Search
        /// <summary>
        /// The adapters unpack the object array that HYDBUtils.Search forwards. The index order
        /// matches the arguments given to Search.
        /// </summary>
        private Location FindByIdOnServer(object[] searchArgs)
        {
            return FindByIdOnServer(searchArgs[0] as string);
        }

        private Location FindByIdInDB(object[] searchArgs)
        {
            return FindByIdInDB(searchArgs[0] as string);
        }

        private LocationCollection GetParentLocationsOnServer(object[] searchArgs)
        {
            return new LocationCollection();
        }

        private LocationCollection GetParentLocationsInDB(object[] searchArgs)
        {
            return LocationTable.GetParentLocations(searchArgs[0] as string);
        }

        /// <summary>
        /// Returns the ids of the database ancestor chain in the order the table returns them.
        /// </summary>
        public List<string> GetInDepthIdListByIdInDB(string id)
        {
            LocationCollection collection = LocationTable.GetParentLocations(id);
            List<string> list = new List<string>();
            foreach (Location location in collection)
            {
                list.Add(location.Id);
            }
            return list;
        }

        /// <summary>
        /// Walks up ParentId links through the id dictionary and stops at an empty id or at an id
        /// not in this collection. With Shelf→Aisle→Warehouse, starting from "Aisle" yields [Aisle,
        /// Warehouse].
        /// </summary>
        public LocationCollection GetParentLocationsInMemory(string firstParentLocationId)
        {
            LocationCollection result = new LocationCollection();
            string currentId = firstParentLocationId;
            while (true)
            {
                if (string.IsNullOrEmpty(currentId))
                {
                    break;
                }
                Location currentParentLoc = null;
                if (!_locationIdDict.TryGetValue(currentId, out currentParentLoc))
                {
                    break;
                }

                result.Add(currentParentLoc);
                currentId = currentParentLoc.ParentId;
            }
            return result;
        }

        /// <summary>
        /// The in-memory path takes no ignoreNotSelectable flag, and the server path takes neither
        /// flag.
        /// </summary>
        private LocationCollection FindByBarcode(string parentId, string barcode, bool useTemplates, bool ignoreNotSelectable)
        {
            if (IsRemoteProxyCollection)
            {
                return FindByBarcodeOnServer(parentId, barcode);
            }

            if (!_isSQLSource)
            {
                return FindByBarcodeOnDeviceInMemory(parentId, barcode, useTemplates);
            }

            // Arguments are passed in the order FindByBarcodeOnDevice unpacks them: parentId,
            // barcode, useTemplates, ignoreNotSelectable.
            return HYDBUtils.Instance.Search(HYDBSettings, FindByBarcodeOnDevice, FindByBarcodeOnServer, IsLocalStorageEmpty, parentId, barcode, useTemplates, ignoreNotSelectable);
        }

        private LocationCollection FindByBarcodeOnServer(object[] searchArgs)
        {
            return FindByBarcodeOnServer(searchArgs[0] as string, searchArgs[1] as string);
        }

        private LocationCollection FindByBarcodeOnDevice(object[] searchArgs)
        {
            return FindByBarcodeOnDevice(searchArgs[0] as string, searchArgs[1] as string, (bool)searchArgs[2], (bool)searchArgs[3]);
        }

        private LocationCollection FindByBarcodeOnServer(string parentId, string barcode)
        {
            LocationCollection result = new LocationCollection();

            // The server is asked only when server search is available and the app is online.
            // Otherwise, or when the reply is not a LocationCollection, the result is an empty
            // collection.
            if (MainApp.GetOne().ServerSearchAvailable && MainApp.Online)
            {
                LocationCollection locationsIdentity = DataExchanging.GetCellByIdentity(barcode, parentId) as LocationCollection;
                if (locationsIdentity != null)
                {
                    return locationsIdentity;
                }
            }
            return result;
        }

        private LocationCollection FindByBarcodeOnDevice(string parentId, string barcode, bool useTemplates, bool ignoreNotSelectable)
        {

            if (_isSQLSource)
            {
                return FindByBarcodeOnDeviceInDB(parentId, barcode, useTemplates, ignoreNotSelectable);
            }
            return FindByBarcodeOnDeviceInMemory(parentId, barcode, useTemplates);
        }

        private LocationCollection FindByBarcodeOnDeviceInDB(string parentId, string barcode, bool useTemplates, bool ignoreNotSelectable)
        {
            // Returns an empty collection without querying when local storage is empty or this
            // collection reports no items.
            if (IsLocalStorageEmpty() || Count <= 0)
            {
                return new LocationCollection();
            }
            return LocationTable.FindByBarcode(parentId, barcode, useTemplates, ignoreNotSelectable);
        }

        /// <summary>
        /// Depth-first search below parentId, where null means the roots. A child matches by
        /// Barcode or Id; with templates on, its Barcode is also tried as a template with its Name
        /// as the pattern, which yields a new location. The search recurses into every child
        /// whether or not it matched, so nested matches are all collected. With root W and child S
        /// with barcode "S1", searching "S1" from null checks W, then W's bucket, and adds S.
        /// </summary>
        private LocationCollection FindByBarcodeOnDeviceInMemory(string parentId, string barcode, bool useTemplates)
        {
            if (Count <= 0)
            {
                return new LocationCollection();
            }

            Dictionary<string, Location> objectsInParent = null;
            if (!_locationTree.TryGetValue(parentId ?? string.Empty, out objectsInParent))
            {
                return new LocationCollection();
            }

            LocationCollection result = new LocationCollection();
            foreach (var locationPair in objectsInParent)
            {
                var currentLocation = locationPair.Value;
                if (currentLocation.Barcode == barcode || currentLocation.Id == barcode)
                {
                    result.Add(currentLocation);
                }
                else if (useTemplates)
                {
                    Location checkBarcodeTemplate = Location.CheckBarcodeTemplate(currentLocation.Barcode, currentLocation.Name, barcode);
                    if (checkBarcodeTemplate != null)
                    {
                        result.Add(checkBarcodeTemplate);
                    }
                }

                LocationCollection childsResult = FindByBarcodeOnDeviceInMemory(currentLocation.Id, barcode, useTemplates);
                result.AddRange(childsResult);
            }
            return result;
        }

        private Location FindByIdInMemory(string id)
        {
            Location loc = null;
            // A null id makes TryGetValue throw ArgumentNullException.
            if (_locationIdDict.TryGetValue(id, out loc))
            {
                return loc;
            }
            return null;
        }

        private Location FindByIdInDB(string id)
        {
            // Returns null without querying when local storage is empty.
            if (IsLocalStorageEmpty())
            {
                return null;
            }
            return LocationTable.FindById(id);
        }

        private Location FindByIdOnServer(string id)
        {
            Location loc = null;
            // Uses the same online gate as the server barcode search, passing an empty string as
            // the second argument.
            if (MainApp.GetOne().ServerSearchAvailable && MainApp.Online)
            {
                loc = DataExchanging.GetCellById(id, "") as Location;
            }
            return loc;
        }
        #endregion

        /// <summary>
        /// The SQLite table behind the metadata provider. It is null if the file's Locations is not
        /// a SQLiteTableLocations.
        /// </summary>
        private SQLiteTableLocations LocationTable => _metaInfo.File.Locations as SQLiteTableLocations;
    }
}
