/*
 * Holds a classificator directory entry made of four strings: name, barcode, type id and id, the
 * last marked as the primary key. Each property setter stores a new value only when it differs and
 * then calls a protected virtual hook that subclasses can override. Custom serialization writes
 * only the non-null fields, and the deserializing constructor reads back whichever of those keys
 * are present, so null fields survive a round trip as absent entries.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Предназначен для расширения свойств основных объектов, таких как:
	/// Товары, Документы, Склад, Единицы измерения, Упаковки.
	/// </summary>
	[EntityType(EntityTypeCode.Directory)]
	[EntityBind("Alnotor.Warehouse.Classificator")]
	[LocalizedName("Classificator", "")]
	[Guid("8ffa05f9-9123-4c81-84bc-7c1f9cac4acb")]
	public class Classificator : System.Runtime.Serialization.ISerializable
	{
		#region Constructors

		/// <summary>
		/// Конструктор объекта Classificator
		/// </summary>
		public Classificator()
		{
		}

		/// <summary>
		/// Copies every serialized entry into a hashtable so fields can be looked up by name; each
		/// value is passed through Convertion.Convert to a string, and a missing key leaves its
		/// field null.
		/// </summary>
		Classificator(System.Runtime.Serialization.SerializationInfo info,
						System.Runtime.Serialization.StreamingContext context)
		{
			System.Collections.Hashtable hash = new System.Collections.Hashtable();

			for (System.Runtime.Serialization.SerializationInfoEnumerator enumerator = info.GetEnumerator();
				enumerator.MoveNext();)
			{
				System.Runtime.Serialization.SerializationEntry entry = enumerator.Current;
				hash.Add(entry.Name, entry.Value);
			}

			if (hash.Contains("name"))
				name = Convertion.Convert(hash["name"], typeof(string)) as string;
			if (hash.Contains("barcode"))
				barcode = Convertion.Convert(hash["barcode"], typeof(string)) as string;
			if (hash.Contains("typeId"))
				typeId = Convertion.Convert(hash["typeId"], typeof(string)) as string;
			if (hash.Contains("id"))
				id = Convertion.Convert(hash["id"], typeof(string)) as string;
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Наименование классификатора.
		/// </summary>
		[LocalizedName("Name", "")]
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				// String inequality compares contents, so assigning an equal string does not call
				// the hook; the other three setters follow the same rule.
				if (name != value)
				{
					name = value;
					OnNameChanged();
				}
			}
		}

		/// <summary>
		/// Empty hook called after Name changes; subclasses override it to react.
		/// </summary>
		protected virtual void OnNameChanged()
		{
		}

		/// <summary>
		/// Штрихкод классификатора. 
		/// Используется для проверки вводимого оператором классификатора.
		/// </summary>
		[LocalizedName("Barcode", "")]
		public string Barcode
		{
			get
			{
				return barcode;
			}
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
		/// Id типа классификатора.
		/// </summary>
		[LocalizedName("TypeId", "")]
		public string TypeId
		{
			get
			{
				return typeId;
			}
			set
			{
				if (typeId != value)
				{
					typeId = value;
					OnTypeIdChanged();
				}
			}
		}

		protected virtual void OnTypeIdChanged()
		{
		}

		/// <summary>
		/// Id классификатора. Первичный ключ.
		/// </summary>
		[Primary, LocalizedName("Id", "")]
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

		protected virtual void OnIdChanged()
		{
		}

		#region private props

		private string name;
		private string barcode;
		private string typeId;
		private string id;

		#endregion

		#endregion

		#region ISerializable Members

		void System.Runtime.Serialization.ISerializable.
			GetObjectData(System.Runtime.Serialization.SerializationInfo info,
						System.Runtime.Serialization.StreamingContext context)
		{
			// Null fields are skipped, matching the constructor that treats a missing key as null.
			if (name != null)
				info.AddValue("name", name);
			if (barcode != null)
				info.AddValue("barcode", barcode);
			if (typeId != null)
				info.AddValue("typeId", typeId);
			if (id != null)
				info.AddValue("id", id);
		}

		#endregion

		#region object.ToString

		public override string ToString()
		{
			// Displays the name, falling back to the id when no name is set.
			return name != null ? name : id;
		}

		#endregion
	};

}
