/*
 * Describes one storage cell of the warehouse, keyed by barcode, with an optional separate id, a
 * name and a description. Setting Name also stores an upper-case copy in nameUC, which is
 * serialized and restored with the other fields. Serialization follows the pattern used by
 * CashRegister: non-null fields are written by name, and the private constructor reads back
 * whichever names are present.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

using Alnotor.DataCollection;
using Alnotor.Collections;

namespace Alnotor.Warehouse
{
	[ProgId("Alnotor.Warehouse.Cell")]
    [Guid("26779760-344d-45c8-b148-2127d3763fa2")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [EntityType(EntityTypeCode.Entity)]
	[EntityBind("Alnotor.Warehouse.Cell")]
	[Summary("Ячейка склада", "")]
	public class Cell : Expandable, ISerializable
	{
		public Cell()
		{
		}

		/// <summary>
		/// Assigns fields directly, so nameUC is taken from the stored data rather than recomputed
		/// from name.
		/// </summary>
		private Cell(SerializationInfo info, StreamingContext context)
		{
			Hashtable table = new Hashtable();

			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				SerializationEntry entry = enumerator.Current;
				table.Add(entry.Name, entry.Value);
			}

			if (table.Contains("barcode"))
				this.barcode = Alnotor.DataCollection.Convertion.Convert(table["barcode"], typeof(string)) as string;
			if (table.Contains("name"))
				this.name = Alnotor.DataCollection.Convertion.Convert(table["name"], typeof(string)) as string;
			if (table.Contains("nameUC"))
				this.nameUC = Alnotor.DataCollection.Convertion.Convert(table["nameUC"], typeof(string)) as string;
			if (table.Contains("id"))
				this.id = Alnotor.DataCollection.Convertion.Convert(table["id"], typeof(string)) as string;
			if (table.Contains("description"))
				this.description = Alnotor.DataCollection.Convertion.Convert(table["description"], typeof(string)) as string;
		}

		private string barcode;
		[LocalizedName("Barcode", "ru-RU")]
		[LocalizedName("Barcode", "")]
		[Summary("Штрихкод ячейки. Может быть шаблонированным. Подробнее про применение шаблонов для ячеек, смотрите Руководство разработчика.", "")]
		[Primary]
		public string Barcode
		{
			get { return this.barcode; }
			set 
			{ 
				if (barcode != value)
				{
					barcode = value;
					OnBarcodeChanged();
				}
			}
		}
		protected virtual void OnBarcodeChanged()
		{
		}

		/// <summary>
		/// Starts as an empty string, not null. A new cell therefore writes an id entry when
		/// serialized, and Id falls back to the barcode until a non-empty id is set.
		/// </summary>
		private string id = "";
		[LocalizedName("ID", "ru-RU")]
		[LocalizedName("ID", "")]
		[Summary("Идентификатор ячейки.", "")]
		[System.ComponentModel.Browsable(false)]
		public string Id
		{
			// Example: with id "" and barcode "A-01" this returns "A-01"; with id "7" it returns
			// "7" whatever the barcode; when both are null or empty it returns null.
			get 
			{
				if (!string.IsNullOrEmpty(id))
				{
					return id;
				}
				else if (!string.IsNullOrEmpty(barcode))
				{
					return barcode;
				}

				return null;
			}
			set 
			{ 
				// Compares against the raw field, not the getter, so setting Id to the barcode
				// value still stores it when id is empty.
				if (id != value)
				{
					id = value;
					onIdChanged();
				}
			}
		}
		private void onIdChanged()
		{
		}


		private string nameUC;
		private string name;
		[LocalizedName("Name", "ru-RU")]
		[LocalizedName("Name", "")]
		[Summary("Наименование ячейки.", "")]
		public string Name
		{
			get { return this.name; }
			set 
			{ 
				if (name != value)
				{
					name = value;
					// ToUpper uses the current culture, so nameUC can differ between machines for
					// the same name.
					this.nameUC = value == null ? null : value.ToUpper();
					OnNameChanged();
				}
			}
		}
		protected virtual void OnNameChanged()
		{
		}

		private string description;
		[LocalizedName("Description", "ru-RU")]
		[LocalizedName("Description", "")]
		[Summary("Описание ячейки.", "")]
		public string Description
		{
			get { return this.description; }
			set 
			{ 
				if (description != value)
				{
					description = value;
					OnDescriptionChanged();
				}
			}
		}
		protected virtual void OnDescriptionChanged()
		{
		}

		#region ISerializable Members

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (this.barcode != null)
				info.AddValue("barcode", barcode);
			if (this.name != null)
				info.AddValue("name", name);
			if (this.nameUC != null)
				info.AddValue("nameUC", nameUC);
			if (this.description != null)
				info.AddValue("description", description);
			// Written last, but key order does not matter, because the constructor looks each name
			// up in a table.
			if (this.id != null)
				info.AddValue("id", id);
		}

		#endregion

		public override string ToString()
		{
			// Returns null for a cell with no name.
			return this.Name;
		}
	}
}
