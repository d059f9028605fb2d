using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ComponentModel;

using Alnotor.Common.API;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Склад.
	/// </summary>
	[Guid("49a88f56-b049-4fbe-90fa-9001a5b3e42e")]
	[ProgId("Alnotor.Warehouse.Warehouse")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[EntityBind("Alnotor.Warehouse.Warehouse")]
	[EntityType(EntityTypeCode.Object)]
	[Summary("Склад", "")]
	[LocalizedName("Warehouse", "")]
	[LocalizedName("Warehouse", "ru-RU")]
	public class Warehouse : ISerializable
	{
		#region Fields and Properties

		private string _storageId;
		string id;
		string name;
		CellCollection cells = new CellCollection();

		public string StorageId
		{
			get { return _storageId; }
			set { _storageId = value; }
		}

		/// <summary>
		/// Уникальный идентификатор. Задается при создании объекта и не может быть изменен.
		/// </summary>
		[LocalizedName("Id", "")]
		[LocalizedName("Id", "ru-RU")]
		[Summary("Уникальный идентификатор склада.", "")]
		[Primary]
		public string Id
		{
			get
			{
				return id;
			}
			set
			{
				if (id != value)
				{
					id = value;
					OnIdChanged();
				}
			}
		}
		/// <summary>
		/// Вызывается при изменении значения свойства <see cref="Alnotor.Warehouse.Warehouse.Id"/>.
		/// </summary>
		protected virtual void OnIdChanged()
		{
		}

		/// <summary>
		/// Представляемое имя.
		/// </summary>
		[LocalizedName("Name", "")]
		[LocalizedName("Name", "ru-RU")]
		[Summary("Наименование склада.", "")]
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				if (name != value)
				{
					name = value;
					OnNameChanged();
				}
			}
		}
		/// <summary>
		/// Вызывается при изменении значения свойства <see cref="Alnotor.Warehouse.Warehouse.Name"/>.
		/// </summary>
		protected virtual void OnNameChanged()
		{
		}

		/// <summary>
		/// Содержимое объекта.
		/// </summary>
		[LocalizedName("Cells", "")]
		[LocalizedName("Cells", "ru-RU")]
		[Summary("Коллекция ячеек склада.", "")]
		[DefaultValue("code: new Alnotor.Warehouse.CellCollection()")]
		public CellCollection Cells
		{
			get
			{
				return cells;
			}
		}
		#endregion

		#region Constructors

		/// <summary>
		/// Создает экземпляр класса <see cref="Alnotor.Warehouse.Warehouse"/>.
		/// </summary>
		public Warehouse()
		{
		}
		#endregion

		#region ISerializable Members

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Null id and name are left out of the stream, and the deserializing constructor then
			// leaves those fields null.
			if (id != null) info.AddValue("id", id);
			if (name != null) info.AddValue("name", name);
			// StorageId is written when set, and the deserializing constructor reads "storageId"
			// if present.
			if (_storageId != null) info.AddValue("storageId", _storageId);
			info.AddValue("cells", cells);
		}

		#endregion

		#region desirialization

		private Warehouse(SerializationInfo info, StreamingContext context)
		{
			// Entries are copied into a table first so each optional key can be tested with
			// Contains instead of relying on GetValue throwing.
			Hashtable props = new Hashtable();
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				SerializationEntry entry = enumerator.Current;
				props.Add(entry.Name, entry.Value);
			}

			if (props.Contains("id")) this.id = Convertion.Convert(props["id"], typeof(string)) as string;
			if (props.Contains("name")) this.name = Convertion.Convert(props["name"], typeof(string)) as string;
			if (props.Contains("storageId")) this._storageId = Convertion.Convert(props["storageId"], typeof(string)) as string;

			// Cells are re-added one by one into a fresh collection so that CellCollection's own
			// insert handling runs for each cell.
			this.cells = new CellCollection();
			if (props.Contains("cells"))
			{
				IEnumerable cells = props["cells"] as IEnumerable;
				foreach (Cell cell in cells)
					this.cells.Add(cell);
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Выводит строковое представление склада.
		/// Возвращает значение свойства <see cref="Alnotor.Warehouse.Warehouse.Name"/>.
		/// </summary>
		/// <returns>Строковое представление склада.</returns>
		public override string ToString()
		{
			// Returns null when Name has not been set.
			return Name;
		}

		#endregion

	}
}
