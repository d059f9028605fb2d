namespace Alnotor.DataCollection
{	
	/// <summary>
	/// EntityTypeCode.
	/// </summary>
	public enum EntityTypeCode
	{
		/// <summary>
		/// Default - in this case it is auto detected at serializing
		/// </summary>
		Default = 0,
		/// <summary>
		/// Simple
		/// </summary>
		Simple = 1,
		/// <summary>
		/// Complex
		/// </summary>
		Complex,
		/// <summary>
		/// Collection
		/// </summary>
		Collection,
		/// <summary>
		/// Reference
		/// </summary>
		Reference,
		/// <summary>
		/// Dialog
		/// </summary>
		Dialog,
		/// <summary>
		/// BusinessProcess
		/// </summary>
		BusinessProcess,
		/// <summary>
		/// Icon (the Alnotor.Infrastructure/Warehouse classes use it)
		/// </summary>
		Icon,
		/// <summary>
		/// Application
		/// </summary>
		Application,
		// Kinds the Alnotor.Warehouse model marks its entities with; the serializer treats them as Default
		ActionCollection,
		ApplicationSpecific,
		ApplicationSpecificCollection,
		Book,
		BusinessObject,
		CashRegister,
		Catalog,
		ChangeCollection,
		Class,
		Data,
		DataCollection,
		DataSet,
		DataSetInfoCollection,
		Document,
		DocumentCollection,
		DocumentDescription,
		DocumentItemCollection,
		DocumentTable,
		DocumentTableInfo,
		DocumentTables,
		Documents,
		Entity,
		EntityArrayList,
		EntityCollection,
		EntityProvider,
		EntitySchema,
		ExecutionAction,
		List,
		ListItem,
		Object,
		Other,
		PackingRuleCollection,
		ProductDirectory,
		Record,
		StaticCollection,
		Structure,
		Unknown,
		XmlCollection,
		XmlObject,
		Regular,
		ApplicationCommonEntity,
		User,
		Element,
		BusinessObjectsUnsupp,
		// Kinds 140's client model (Alnotor.Compact.Core) marks its entities with
		Array, Barcodes, BaseEntity, CellCollection, Container, ContainerCollection, Containers, DataRow,
		DocumentItem, DocumentItem_GUID, DocumentTableInfoCollection, DocumentType, DocumentTypeCollection,
		EnumMember, Enumerable, Expandable, ExtendedObject, FieldInfo, Filer, Interface, Item, Lines,
		PrimitiveTypesCollection, SimpleObject, Static, StaticObject, Table, TableCollection,
		VersatileEntity, Specific, Directory, Aggregate,
		// 140's BarcodeEncodingCollection (the CE scanners' settings)
		BarcodeEncoding,
		// 140's CheckMarkResultCollection, a list of the marking check's rows
		CheckMarkResultCollection = Collection,
		// Kinds the data server (114) marks its entities with
		None,
		// 114's ServerEvents, a book of static members read and written by type (ReadSingletonData(name, typeof(ServerEvents))): a Reference
		ServerEvent = Reference,
		// 055's ProductsBookAsync, a book of static members written by type (Serialize(typeof(ProductsBookAsync))): a Reference
		ParsedDataCollection = Reference,
		// 055's Authorization, CashRegistersBook, DeviceStorage, PalletsBook and 140's UnitsBook, ProductsVersionBook:
		// books of static members read and written by type (ReadSingletonData(name, typeof(...))): References too
		Singleton = Reference,
		SingletonObject = Reference,
		// 055's PrintersBook, a book of static members read and written by type (ReadSingletonData(name, typeof(PrintersBook))): a Reference too
		DocumentsInformation = Reference,
		// 140's client Environment, a book of static members read and written by type (Environment.Update): a Reference too
		Environment = Reference,
		// 140's client ClassificatorsBook and PalletsBook, books of static members read and written by type (ReadSingletonData(name, typeof(...))): References too
		ClassificatorsBook = Reference,
		SingletonData = Reference
	}
}
