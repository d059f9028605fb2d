using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Alnotor.DataCollection;
using System.ComponentModel;

namespace Alnotor.Warehouse {

	#region Warehouse

	/// <summary>
	/// A warehouse with its identity, storage reference and storage cells. Id is marked as the
	/// primary key. Id and Name call their change hooks only when the value actually differs.
	/// </summary>
	[Guid("49a88f56-b049-4fbe-90fa-9001a5b3e42e")]
	[EntityType(EntityTypeCode.EnumMember)]
	[EntityBind("Alnotor.Warehouse.Warehouse")]
	[LocalizedName("Warehouse", "ru-RU")]
	[LocalizedName("Warehouse")]
	[Intellisense(true)]
	public class Warehouse : ISerializable
	{
		/// <summary>
		/// Kept apart from Id. Read and written under the "storageid" key, and left out of the
		/// stream when null.
		/// </summary>
		private string _storageId;
		private string id;
		private string name;
		private CellCollection cells;

		/// <summary>-</summary>
		[Intellisense(false)]
		public Warehouse()
		{
		}

		/// <summary>
		/// Disposes the cells and drops the reference. The next read of Cells then builds a fresh,
		/// empty collection owned by this warehouse, so callers never see a disposed one.
		/// </summary>
		internal void DeinitCells()
		{
			if (this.cells != null)
			{
				this.cells.Dispose();
				this.cells = null;
			}
		}

		#region Serialization

		private Warehouse(SerializationInfo info, StreamingContext context)
		{
			// Every entry is copied into a table first so that each key can be tested for
			// presence. A stream without "id", "name" or "storageid" leaves that member null
			// instead of failing.
			Hashtable fields = new Hashtable();
			SerializationInfoEnumerator en = info.GetEnumerator();

			while (en.MoveNext())
			{
				SerializationEntry se = en.Current;
				fields.Add(se.Name, se.Value);
			}

			if (fields.Contains("id"))    this.id = Convertion.Convert(fields["id"], typeof(String)) as String;
			if (fields.Contains("name"))  this.name = Convertion.Convert(fields["name"], typeof(String)) as String;

			if (fields.Contains("storageid")) _storageId = Convertion.Convert(fields["storageid"], typeof(String)) as String;

			// The cell collection always exists after deserialization, even when the stream
			// carried no "cells" entry. Each cell is added one at a time so that it passes through
			// this warehouse's collection.
			this.cells = new CellCollection(this);
			if (fields.Contains("cells"))     foreach(Cell cell in fields["cells"] as IEnumerable) this.cells.Add(cell);
		}

		#endregion

		public string StorageId
		{
			get {return this._storageId;}
			set {this._storageId = value;}
		}

		[LocalizedName("Id", "ru-RU")]
		[LocalizedName("Id")]
		[Primary]
		public string Id 
		{ 
			get {return id;}
			set
			{
				if (this.id != value)
				{
					this.id = value;
					this.OnIdChanged();
				}
			}
		}

		/// <summary>-</summary>
		protected virtual void OnIdChanged()
		{
		}

		[LocalizedName("Name", "ru-RU")]
		[LocalizedName("Name")]
		public string Name 
		{ 
			get {return name;}
			set
			{
				if (this.name != value)
				{
					this.name = value;
					this.OnNameChanged();
				}
			}
		}

		/// <summary>-</summary>
		protected virtual void OnNameChanged()
		{
		}

		/// <summary>
		/// Built lazily on first read. This getter never returns null.
		/// </summary>
		[LocalizedName("Cells", "ru-RU")]
		[LocalizedName("Cells")] 
		[DefaultValue("code: new Alnotor.Warehouse.CellCollection(this)")]
		public CellCollection Cells
		{
			get 
			{
				if (this.cells == null)
					this.cells = new CellCollection(this);

				return cells;
			}
		}

		#region ISerializable Members

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Null id, name and storage id are simply omitted. The deserializing constructor
			// treats a missing key as null, so the round trip keeps them null.
			if (id != null)       info.AddValue("id", id);
			if (name != null)     info.AddValue("name", name);

			if (_storageId != null)     info.AddValue("storageid", _storageId);
			// Goes through the property rather than the field, so a cell collection is created if
			// needed and "cells" is always written.
			info.AddValue("cells", this.Cells);
		}
		#endregion

		/// <summary>
		/// Returns Name as it is, which is null for a warehouse that has no name yet.
		/// </summary>
		public override string ToString()
		{
			return this.Name;
		}
	}
	#endregion

	#region WarehouseCollection
	/// <summary>
	/// This class represents a collection of Warehouse objects
	/// </summary>
	[EntityType(EntityTypeCode.Collection)]
	[LocalizedName("Warehouse[]", "ru-RU")]
	[LocalizedName("Warehouse[]")]
	public class WarehouseCollection : CollectionBase, ISerializable
	{
		/// <summary>
		/// Starts as an empty string, not null, so a new collection has a defined version before
		/// one is assigned.
		/// </summary>
		string version = "";

		/// <summary>-</summary>
		public WarehouseCollection(){}

		/// <summary>
		/// Версия справочника (уникальность)
		/// </summary>
		public string Version
		{
			get { return this.version; }
			set { this.version = value; }
		}
		/// <summary>-</summary>
		public WarehouseCollection(ICollection collection)
		{
			// Every element is checked before any is added. A single invalid element therefore
			// throws and leaves the collection empty.
			if (collection == null) throw new ArgumentNullException("collection");
			foreach (var element in collection)
				OnValidate(element);
			InnerList.AddRange(collection);
		}

		/// <summary>-</summary>
		private WarehouseCollection(SerializationInfo info, StreamingContext context) 
		{
			// The keys "_items" and "_count" must match those written in GetObjectData. The stored
			// array is put straight into CollectionBase's private "list" field through reflection,
			// bypassing OnValidate.
			Array items = info.GetValue("_items", typeof(object)) as Array;
			int count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
			// Add values back to the collection
			// We only serialized the inner list so when we deserialize it back it only contains those values so all we need to do is re-assign those values to a new
			// array list.
			typeof(CollectionBase).GetField("list", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(this, new ArrayList(items));
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			// Serialize the inner list as we don't need anything else
			info.AddValue("_items", InnerList.ToArray());
			info.AddValue("_count", InnerList.Count);
		}

		/// <summary>-</summary>
		protected override void OnValidate(Object element) 
		{
			// Accepts Warehouse and any subclass of it. Null is always rejected, and the message
			// names the offending value.
			if (element == null || !typeof(Warehouse).IsAssignableFrom(element.GetType())) 
				throw new ArgumentException (
					this.GetType().ToString()+" cannot contain '"+(element == null ? "<null>" : element.ToString())+"'. It can only contain objects of "+
					typeof(Warehouse).FullName+" type");
			base.OnValidate(element);
		}

		/// <summary>-</summary>
		protected override void OnSet(int index, Object oldValue, Object newValue) 
		{
			// Any replacement through the IList indexer is refused. The typed indexer has no
			// setter, so entries can only be added or removed.
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Appends a Warehouse object to the end of the collection.
		/// </summary>
		/// <param name="warehouse">Warehouse to append</param>
		/// <returns>New index</returns>
		public int Add(Warehouse warehouse) 
		{
			return List.Add(warehouse);
		}

		/// <summary>
		/// Gets the 0-based position of a specified Warehouse object in the collection.
		/// </summary>
		/// <param name="warehouse">Warehouse whose position is to be determined</param>
		/// <returns>0-based index to the specified user present in the collection.
		/// If the specified object was not found then this property returns -1</returns>
		public int IndexOf(Warehouse warehouse) 
		{
			return List.IndexOf(warehouse);
		}

		/// <summary>
		/// Returns true of the collection contains the specified Warehouse object
		/// </summary>
		/// <param name="warehouse">Warehouse object to search for</param>
		/// <returns>true, if the object is present in the collection; false otherwise</returns>
		public bool Contains(Warehouse warehouse) 
		{
			return List.Contains(warehouse);
		}

		/// <summary>
		/// Removes the Warehouse object from the collection.
		/// If the specified object does not exist in the collection then ArgumentException is thrown.
		/// </summary>
		/// <param name="warehouse">Warehouse to be removed</param>
		public void Remove(Warehouse warehouse) 
		{
			List.Remove(warehouse);
		}
	
		/// <summary>
		/// Gets the Warehouse object at specified index.
		/// If the index is out of range, then IndexOutOfRangeException is thrown.
		/// </summary>
		public Warehouse this[int index] 
		{
			get { return List[index] as Warehouse; }
		}

		/// <summary>
		/// Поиск склада по идентификатору (null если не найдено)
		/// </summary>
		/// <param name="id">Идентификатор склада</param>
		/// <returns>Найденный склад или null</returns>
		public Warehouse FindById(string id) 
		{
			// Returns the first warehouse whose Id is equal under ordinal, case-sensitive string
			// equality. A null id matches a warehouse whose Id is null.
			if (this.Count == 0) return null;
			foreach (Warehouse item in this)
				if (item.Id == id) return item;
			return null; //not found
		}

		/// <summary>
		/// Поиск складов по имени склада (возвращает коллекцию, не индекс)
		/// </summary>
		/// <param name="name">Имя склада</param>
		/// <returns>Подколлекция склада</returns>
		public WarehouseCollection FindByName(string name) 
		{
			// Always returns a collection, never null, and it is empty when nothing matches. The
			// same instances are shared with this collection, not copied.
			if (this.Count == 0) return new WarehouseCollection();
			WarehouseCollection matches = new WarehouseCollection();
			foreach (Warehouse item in this)
				if (item.Name == name) matches.Add(item);
			return matches;
		}
	}
	#endregion

	/// <summary>-</summary>
	[Guid("98796D96-3957-43bf-80F7-69EEAAC607CC")]
	[EntityType(EntityTypeCode.EnumMember)]
	[EntityBind("Alnotor.Warehouse.Zebra")]
	[Summary("ККМ Zebra")]
	[LocalizedName("Zebra")]
	class ZebraCR : CashRegister {
		/// <summary>-</summary>
		public ZebraCR(){}
	}
}
