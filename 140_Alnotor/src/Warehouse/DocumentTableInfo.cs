/*
 * Describes one document table: its name, its field list, and how it is searched, both in memory
 * and as XML. The search settings are kept as one ordered list of data sources (Server, Erp,
 * Device). The ServerSide, ErpSide, DeviceSide and ServerTable setters add or remove sources in
 * that list, and their getters read it back. The XML constructor rebuilds the list from either a
 * stored searchOrder string or the older boolean attributes. WriteObjectData writes both forms.
 * DocumentTableInfoCollection keeps a list of these objects and a case-insensitive name index,
 * which its CollectionBase hooks keep in step with the list.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Each table's search configuration lives only in dataSearchOrder, so the side flags and the
	/// priority flags are views of that one list rather than separate state.
	/// </summary>
	[DataCollection.EntityType(DataCollection.EntityTypeCode.DocumentTableInfo)]
	[DataCollection.EntityBind("Alnotor.Warehouse.DocumentTableInfo")]
	public class DocumentTableInfo :
		DataCollection.Xml.IXmlSelfSerializable
	{
		public DocumentTableInfo()
		{
		}

        [DataCollection.Xml.XmlSerializable(DataCollection.Xml.XmlSerializationType.Attr)]
        public string FilePath { get; set; }

		private string name = "";

		/// <summary>
		/// The setter also overwrites the cached Uni value with the raw name, so Uni only falls
		/// back to transliteration when the name was set some other way, such as the XML
		/// constructor assigning the field directly.
		/// </summary>
		public string Name
		{
			get {return name;}
            set {name = value; _uni = value;}
		}

        private string _uni;
		public string Uni
		{
			// The transliteration is computed once and then cached in _uni until Name is set
			// again.
			get { if (_uni == null) _uni = Translit.GetBestTranslit(this.Name, null); return _uni; }
		}

		public bool OnlyLocal
		{ get; set; }

		/// <summary>
		/// Reading this requires the app to report server search as available, so it can be false
		/// even when Server is in the order list.
		/// </summary>
		public bool ServerTable
		{
			get
			{
                return ServerSide && Compact.MainApp.GetOne().ServerSearchAvailable;
			}
			set
			{
                // Setting true removes Device and appends Server and then Erp if they are missing,
                // giving for example [Server, Erp] from an empty list; setting false leaves only
                // Device out of these three.
                DeviceSide = !value;
                ServerSide = value;
                ErpSide = value;
			}
		}

        public bool ServerSide
        {
            get { return dataSearchOrder.Contains(DataSearchMode.Server); }
            set
            {
                if (value)
                    dataSearchOrder.AddIfNotExists(DataSearchMode.Server);
                else
                    dataSearchOrder.Remove(DataSearchMode.Server);
            }
        }

        public bool ErpSide
        {
            get { return dataSearchOrder.Contains(DataSearchMode.Erp); }
            set
            {
                if (value)
                    dataSearchOrder.AddIfNotExists(DataSearchMode.Erp);
                else
                    dataSearchOrder.Remove(DataSearchMode.Erp);
            }
        }

        public bool DeviceSide
        {
            get { return dataSearchOrder.Contains(DataSearchMode.Device); }
            set
            {
                if (value)
                    dataSearchOrder.AddIfNotExists(DataSearchMode.Device);
                else
                    dataSearchOrder.Remove(DataSearchMode.Device);
            }
        }

        /// <summary>
        /// True when the earlier of Server or Erp comes before Device. For example, [Device, Erp,
        /// Server] gives Server at 2, Erp at 1 and Device at 0; the earlier of Server and Erp is 1,
        /// which is not before 0, so the result is false.
        /// </summary>
        public bool ServerSearchPriority
        {
            get
            {
                int sp = dataSearchOrder.IndexOf(DataSearchMode.Server);
                int ep = dataSearchOrder.IndexOf(DataSearchMode.Erp);
                // With neither remote source in the list, device search wins by default.
                if (sp < 0 && ep < 0) return false;
                int dp = dataSearchOrder.IndexOf(DataSearchMode.Device);
                // A remote source with no Device entry counts as priority.
                if (dp < 0) return true;
                // Whichever remote source is missing takes the other's index, so the minimum below
                // picks the earliest source that is present.
                sp = (sp < 0) ? ep : sp;
                ep = (ep < 0) ? sp : ep;
                sp = (sp < ep) ? sp : ep;
                return sp < dp;
            }
            set
            {
                // The setter only reorders Server relative to Device through Swap and never adds
                // or removes entries.
                if (value && dataSearchOrder.IndexOf(DataSearchMode.Server) > dataSearchOrder.IndexOf(DataSearchMode.Device))
                    dataSearchOrder.Swap(DataSearchMode.Device, DataSearchMode.Server);
                else if (!value && dataSearchOrder.IndexOf(DataSearchMode.Server) < dataSearchOrder.IndexOf(DataSearchMode.Device))
                    dataSearchOrder.Swap(DataSearchMode.Server, DataSearchMode.Device);
            }
        }

		/// <summary>
		/// When the server side is unusable (offline or unavailable), the table is always treated
		/// as device-side.
		/// </summary>
		public bool DeviceSideTable
		{
			get 
			{
				return DeviceSide || !ServerSideTable;
			}
		}
		
		public bool ServerSideTable
		{
			get
			{
                // An order list with no Device entry, including an empty one, also counts as
                // server-side while online.
                return (Compact.MainApp.GetOne().ServerSearchAvailable && Compact.MainApp.Online) &&
                    (ServerSide || ErpSide || !DeviceSide);
			}
		}

		public bool DeviceSearchPriority
		{
			get 
			{
                return !ServerSearchPriority;
			}
		}

		/// <summary>
		/// The order of entries is the search order, and the side and priority properties above all
		/// read and write this list.
		/// </summary>
		private DataSearchModeCollection dataSearchOrder = new DataSearchModeCollection();

        public DataSearchModeCollection SearchOrder { get { return dataSearchOrder; } }

        private FieldInfoCollection fields = new FieldInfoCollection();

		public FieldInfoCollection Fields
		{
			get {return fields;}
		}

		private bool _isSQLTable = true;

		public bool IsSQLTable
		{
			get{return _isSQLTable;}
			set{_isSQLTable = value;}
		}
		
		private string _multiColumnSearchIndexList = null;

		public string MultiColumnSearchIndexList
		{
			get{return _multiColumnSearchIndexList;}
			set{_multiColumnSearchIndexList = value;}
		}

		private string _strMethod = null;

		public string Method
		{
			get{return _strMethod;}
			set{_strMethod = value;}
		}

		private bool autoExchangeDeviceOnUpdate = true;
		
		public bool AutoExchangeDeviceOnUpdate
		{
			get{return autoExchangeDeviceOnUpdate;}
			set{autoExchangeDeviceOnUpdate = value;}
		}

		/// <summary>
		/// MemberwiseClone is shallow, so the clone shares the same dataSearchOrder and fields
		/// collections as the original.
		/// </summary>
		public DocumentTableInfo Clone()
		{
			return this.MemberwiseClone() as DocumentTableInfo;
		}

		/// <summary>
		/// Reads attributes in a fixed order. A flag whose text is missing or not a valid boolean
		/// leaves that setting at its default rather than failing the load.
		/// </summary>
		public DocumentTableInfo(DataCollection.Xml.XmlSerializationSchema schema, DataCollection.Xml.XmlSerializationFormatter formater)
			: this()
		{
			this.name = formater.ReadAttribute(schema, "name");
            string searchOrder = "";
            bool deviceSide = false;
            bool serverSide = false;
            bool erpSide = false;
            bool deviceSearchPriority = false;
            // Becomes true only if at least one of serverSide, deviceSide or erpSide parses. That
            // decides whether the older serverTable attribute is consulted.
            bool valuesSet = false;
            {
                string s;

                s = formater.ReadAttribute(schema, "serverSide", false);
                if (!string.IsNullOrEmpty(s))
                {
                    try
                    {
                        serverSide = Convert.ToBoolean(s);
                        valuesSet = true;
                    }
                    catch
                    {
                    }
                }
                s = formater.ReadAttribute(schema, "deviceSide", false);
                if (!string.IsNullOrEmpty(s))
                {
                    try
                    {
                        deviceSide = Convert.ToBoolean(s);
                        valuesSet = true;
                    }
                    catch
                    {
                    }
                }
                s = formater.ReadAttribute(schema, "erpSide", false);
                if (!string.IsNullOrEmpty(s))
                {
                    try
                    {
                        erpSide = Convert.ToBoolean(s);
                        valuesSet = true;
                    }
                    catch
                    {
                    }
                }
                s = formater.ReadAttribute(schema, "onlyLocal", false);
                if (!string.IsNullOrEmpty(s))
                {
                    try
                    {
                        OnlyLocal = Convert.ToBoolean(s);
                    }
                    catch
                    {
                    }
                }
                // The serverSearchPriority attribute is stored in deviceSearchPriority. When true,
                // it later places Server ahead of Device.
                s = formater.ReadAttribute(schema, "serverSearchPriority", false);
                if (!string.IsNullOrEmpty(s))
                {
                    try
                    {
                        deviceSearchPriority = Convert.ToBoolean(s);
                    }
                    catch
                    {
                    }
                }
                searchOrder = formater.ReadAttribute(schema, "searchOrder", false);
                // With no explicit side flags, ServerTable defaults to true, giving [Server, Erp],
                // unless a serverTable attribute overrides it.
                if (!valuesSet)
                {
                    ServerTable = true;
                    s = formater.ReadAttribute(schema, "serverTable", false);
                    if (!string.IsNullOrEmpty(s))
                    {
                        try
                        {
                            ServerTable = Convert.ToBoolean(s);
                        }
                        catch
                        {
                        }
                    }
                }
            }

            {
                string s = formater.ReadAttribute(schema, "isSQLTable", false);
                if (!string.IsNullOrEmpty(s))
                {
                    try
                    {
                        this._isSQLTable = Convert.ToBoolean(s);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // A missing isSQLTable attribute yields false, even though a table built with
                    // the default constructor starts with true.
                    this._isSQLTable = false;
                }
            }

            {
				// Unlike isSQLTable, a missing attribute here keeps the field initializer's true.
				string s = formater.ReadAttribute(schema, "autoExchangeDeviceOnUpdate", false);
				if (!string.IsNullOrEmpty(s))
				{
					try
					{
						this.autoExchangeDeviceOnUpdate = Convert.ToBoolean(s);
					} catch
					{
					}
				}
			}

			this._multiColumnSearchIndexList = formater.ReadAttribute(schema, "multiColumnSearchIndexList", false);
			this._strMethod = formater.ReadAttribute(schema, "method", false);
			// A missing Fields node leaves an empty collection, so Fields is never null after
			// loading.
			fields = formater.ReadNode(this, schema, "Fields") as FieldInfoCollection;
			if (fields == null)
				fields = new FieldInfoCollection();
			// A stored searchOrder string wins over every boolean side attribute.
			if (!string.IsNullOrEmpty(searchOrder))
			{
				dataSearchOrder = DataSearchModeCollection.FromString(searchOrder);
				return;
			}
			// The order built by the ServerTable setter is kept only when a serverTable attribute
			// exists. Otherwise the list is cleared below, so an element with no side attributes
			// at all ends with an empty order.
			if (!valuesSet && !string.IsNullOrEmpty(formater.ReadAttribute(schema, "serverTable", false)))
				return;
			// Rebuilding from flags, for example deviceSide, serverSide and serverSearchPriority
			// all true with erpSide true, gives [Server, Device, Erp]. Without the priority flag
			// it gives [Device, Server, Erp].
			dataSearchOrder.Clear();
            if (deviceSide)
            {
                if (serverSide && deviceSearchPriority)
                {
                    dataSearchOrder.Add(DataSearchMode.Server);
                }
                dataSearchOrder.Add(DataSearchMode.Device);
            }
            if (serverSide)
                dataSearchOrder.AddIfNotExists(DataSearchMode.Server);
            if (erpSide)
                dataSearchOrder.Add(DataSearchMode.Erp);
		}

		/// <summary>
		/// Writes the derived booleans and, when non-empty, the searchOrder string as well. Because
		/// reading prefers searchOrder, the exact order survives a round trip, while the booleans
		/// still describe the sources.
		/// </summary>
		public void WriteObjectData(DataCollection.Xml.XmlSerializationSchema schema, DataCollection.Xml.XmlSerializationFormatter formater)
		{
			formater.WriteAttribute(schema, "name", name);
            formater.WriteAttribute(schema, "serverSide", ServerSide);
            formater.WriteAttribute(schema, "deviceSide", DeviceSide);
            formater.WriteAttribute(schema, "erpSide", ErpSide);
            formater.WriteAttribute(schema, "serverSearchPriority", ServerSearchPriority);
            // An empty order writes no searchOrder, so on reload the order is rebuilt from the
            // boolean attributes, all false, which yields an empty list again.
            if (SearchOrder.Count > 0)
    			formater.WriteAttribute(schema, "searchOrder", SearchOrder.ToString());
			formater.WriteAttribute(schema, "onlyLocal", OnlyLocal);
			formater.WriteAttribute(schema, "isSQLTable", _isSQLTable, true);
			formater.WriteAttribute(schema, "autoExchangeDeviceOnUpdate", this.autoExchangeDeviceOnUpdate);
			formater.WriteAttribute(schema, "multiColumnSearchIndexList", this._multiColumnSearchIndexList);
			formater.WriteAttribute(schema, "method", this._strMethod);
			formater.WriteNode(schema, "Fields", fields);
		}
	}

	/// <summary>
	/// Keeps items in CollectionBase order plus a dictionary keyed by the upper-cased Name for
	/// FindByName and Contains. Items with an empty name are stored in the list but are not
	/// indexed.
	/// </summary>
	[DataCollection.EntityType(DataCollection.EntityTypeCode.DocumentTableInfoCollection)]
	public class DocumentTableInfoCollection : CollectionBase, System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// Implements the constructor for create typed collection. 
		/// </summary>
		public DocumentTableInfoCollection()
		{
		}

		/// <summary>
		/// Constructor with parameter.
		/// </summary>
		/// <param name="collection">Д.б. в наличии.</param>
		public DocumentTableInfoCollection(System.Collections.ICollection collection)
		{
			if( collection == null )
				throw new ArgumentNullException("collection");
			
			// Items that are not DocumentTableInfo are skipped. Writing to InnerList bypasses
			// OnInsert, so AddItem is called explicitly to index each item.
			foreach (object o in collection)
			{
				DocumentTableInfo documentTableInfo = o as DocumentTableInfo;
				if (documentTableInfo != null)
				{
					AddItem(documentTableInfo);
					InnerList.Add(o);
				}
			}
		}
		private DocumentTableInfoCollection(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
		{
		}

		void System.Runtime.Serialization.ISerializable.GetObjectData(
			System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
		{
		}

		/// <summary>
		/// Кэширует объект.
		/// </summary>
		/// <param name="docTabInfo">Кэшируемый объект.</param>
		private void AddItem(DocumentTableInfo docTabInfo)
		{
			if (string.IsNullOrEmpty(docTabInfo.Name))
				return;

			string name = docTabInfo.Name.ToUpper();
			// The indexer assignment overwrites, so of two items whose names differ only in case,
			// the later one is the one found by name.
			_docTabInfoByName[name] = docTabInfo;
		}

		/// <summary>
		/// Убирает объект в кэша.
		/// </summary>
		/// <param name="docTabInfo">Удаляемый объект.</param>
		private void RemoveItemFromDictionary(DocumentTableInfo docTabInfo)
		{
			if (string.IsNullOrEmpty(docTabInfo.Name))
				return;

			string name = docTabInfo.Name.ToUpper();
			if (_docTabInfoByName.ContainsKey(name))
				_docTabInfoByName.Remove(name);
		}

		/// <summary>
		/// The name index is updated before the item enters the list. A value that is not a
		/// DocumentTableInfo is not indexed.
		/// </summary>
		protected override void OnInsert(int index, Object value)
		{
			DocumentTableInfo objectInst = value as DocumentTableInfo;

			if (objectInst != null)
			{
				AddItem(objectInst);
				base.OnInsert(index, value);
			}
		}
		
		/// <summary>
		/// Runs after the list is emptied, clearing the name index to match.
		/// </summary>
		protected override void OnClearComplete()
		{
			base.OnClearComplete();
			_docTabInfoByName.Clear();
		}

		/// <summary>
		/// Drops the name index entry for the removed item, keyed by its current upper-cased name.
		/// </summary>
		protected override void OnRemove(int index, object value)
		{
			base.OnRemove(index, value);

			DocumentTableInfo objectInst = value as DocumentTableInfo;

			if (objectInst != null)
			{
				RemoveItemFromDictionary(objectInst);
			}
		}

		/// <summary>
		/// Every replacement through the IList setter throws, so the index never has to handle an
		/// item being swapped in place.
		/// </summary>
		protected override void OnSet(int index, Object oldValue, Object newValue)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Добавляет объект в список и словарь.
		/// </summary>
		/// <param name="documentTableInfo">Добавляемый объект.</param>
		/// <returns>The index at which the value has been added.</returns>
		public int Add(DocumentTableInfo documentTableInfo)
		{
			return List.Add(documentTableInfo);
		}

		/// <summary>
		/// Ищет объект в списке объектов.
		/// </summary>
		/// <param name="documentTableInfo">Объект для поиска.</param>
		/// <returns>Индекс объекта. Если не найден - возвращает -1.</returns>
		public int IndexOf(DocumentTableInfo documentTableInfo)
		{
			return List.IndexOf(documentTableInfo);
		}

		/// <summary>
		/// Проверяет содержит ли данный объект объект в словаре.
		/// </summary>
		/// <param name="documentTableInfo">Объект для поиска.</param>
		/// <returns><b>true</b> - содержит объект, иначе - <b>false</b>.</returns>
		public bool Contains(DocumentTableInfo documentTableInfo)
		{
			// Matches by name only, so a different object with the same name, ignoring case,
			// reports true. A null argument throws when Name is read.
			if (string.IsNullOrEmpty(documentTableInfo.Name))
				return false;

			string name = documentTableInfo.Name.ToUpper();
			return _docTabInfoByName.ContainsKey(name);
		}

		/// <summary>
		/// Удадяет объект из списка и словаря.
		/// </summary>
		/// <param name="documentTableInfo">Удаляемый объект.</param>
		public void Remove(DocumentTableInfo documentTableInfo)
		{
			// List.Remove also raises OnRemove, which looks up the same name again, after this
			// call has already removed it.
			RemoveItemFromDictionary(documentTableInfo);
			List.Remove(documentTableInfo);
		}

		/// <summary>
		/// Indexer. Получает объект с указанным индексом из списка объектов.
		/// </summary>
		public DocumentTableInfo this[int index]
		{
			get
			{
				return List[index] as DocumentTableInfo;
			}
		}

		/// <summary>
		/// Возвращает оюъект в словаре объектов с указаным именем.
		/// </summary>
		/// <param name="name">Имя объекта для поиска.</param>
		/// <returns>Найденный объект.</returns>
		public DocumentTableInfo FindByName(string name)
		{
			// Null or empty names return null without a lookup. Otherwise the upper-cased key
			// makes "Orders" and "ORDERS" find the same entry.
			if (string.IsNullOrEmpty(name))
				return null;

			string nameUpper = name.ToUpper();
			if (_docTabInfoByName.ContainsKey(nameUpper))
				return _docTabInfoByName[nameUpper];
			return null;
		}
		public DocumentTableInfo FindByUni(string name)
		{
			return null;
		}
		
		/// <summary>
		/// Keys are Name.ToUpper() of indexed items, maintained only by AddItem,
		/// RemoveItemFromDictionary and OnClearComplete.
		/// </summary>
		private Dictionary<string, DocumentTableInfo> _docTabInfoByName = new Dictionary<string,DocumentTableInfo>();
	}
}
