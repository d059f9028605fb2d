/*
 * Holds a user-defined classificator with name, barcode, type id and primary id strings, exposed
 * through attributes to the DataCollection entity layer and to COM. It serializes itself through
 * ISerializable, writing only non-null fields and reading back only those present, so a null field
 * comes back from a round trip as null. Each property setter calls an overridable change hook only
 * when the new value differs from the old one.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using Alnotor.DataCollection.Xml;

using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Классификатор объектов. Позволяет реализовать задание пользователем дополнительных свойств для объектов( продукт, ячейка, паллета)
	/// </summary>
	[
	LocalizedName("Classificator", ""),
	EntityType(EntityTypeCode.Class),
	Summary("Классификатор объектов. Позволяет реализовать задание пользователем дополнительных свойств для объектов( продукт, ячейка, паллета)", ""),
	EntityBind("Alnotor.Warehouse.Classificator"),
	Guid("8ffa05f9-9123-4c81-84bc-7c1f9cac4acb"), 
	ProgId("Alnotor.Warehouse.Classificator"),
	ClassInterface(ClassInterfaceType.AutoDual)
	]	
	public class Classificator : ISerializable
	{

		private string name;
		private string barcode;
		private string typeId;
		private string id;

		public Classificator()
		{
		}
		
		/// <summary>
		/// Every entry is gathered into a hashtable first, so fields can be picked by name in any
		/// order. A key absent from the data leaves its field null.
		/// </summary>
		private Classificator(SerializationInfo info, StreamingContext context)
		{
			Hashtable hash = new Hashtable();
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while(enumerator.MoveNext())
			{
				SerializationEntry item = enumerator.Current;
				hash.Add(item.Name, item.Value);
			}
			// Each value passes through Convertion.Convert to string. The as cast leaves the field
			// null when the result is not a string.
			if(hash.Contains("name")) this.name = Convertion.Convert(hash["name"], typeof(string)) as string;
			if(hash.Contains("barcode")) this.barcode = Convertion.Convert(hash["barcode"], typeof(string)) as string;
			if(hash.Contains("typeId")) this.typeId = Convertion.Convert(hash["typeId"], typeof(string)) as string;
			if(hash.Contains("id")) this.id = Convertion.Convert(hash["id"], typeof(string)) as string;
		}


		
		/// <summary>
		/// Имя классификатора.
		/// </summary>
		[
		LocalizedName("Name", ""),
		Summary("Имя классификатора.", "")
		]
		public string Name
		{
			get { return name; }
			set
			{
				// String inequality compares by value, so assigning an equal string raises no
				// change hook. Derived classes override the On*Changed methods to react.
				if(this.name != value)
				{
					this.name = value;
					OnNameChanged();
				}
			}
		}
		
		/// <summary>
		/// Внутренняя обработка изменения поля.
		/// </summary>
		protected virtual void OnNameChanged(){}
		
		/// <summary>
		/// Штрихкод классификатора.
		/// </summary>
		[
		LocalizedName("Barcode", ""),
		Summary("Штрихкод классификатора.", "")
		]
		public string Barcode
		{
			get { return barcode; }
			set
			{
				if(this.barcode != value)
				{
					this.barcode = value;
					OnBarcodeChanged();
				}
			}
		}
		
		/// <summary>
		/// Внутренняя обработка изменения поля.
		/// </summary>
		protected virtual void OnBarcodeChanged(){}
		
		/// <summary>
		/// Тип классификатора.
		/// </summary>
		[
		LocalizedName("TypeId", ""),
		Summary("Тип классификатора.", "")
		]
		public string TypeId
		{
			get { return typeId; }
			set
			{
				if(this.typeId != value)
				{
					this.typeId = value;
					OnTypeIdChanged();
				}
			}
		}
		
		/// <summary>
		/// Внутренняя обработка изменения поля.
		/// </summary>
		protected virtual void OnTypeIdChanged(){}
		
		/// <summary>
		/// Уникальный идентификатор классификатора.
		/// </summary>
		[
		LocalizedName("Id", ""),
		Summary("Уникальный идентификатор классификатора.", ""),
		Primary
		]
		public string Id
		{
			get { return id; }
			set
			{
				if(this.id != value)
				{
					this.id = value;
					OnIdChanged();
				}
			}
		}
		
		/// <summary>
		/// Внутренняя обработка изменения поля.
		/// </summary>
		protected virtual void OnIdChanged(){}

		/// <summary>
		/// Null fields are omitted rather than written, which the deserializing constructor matches
		/// by checking Contains before it reads.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if(this.name != null) info.AddValue("name", this.name);
			if(this.barcode != null) info.AddValue("barcode", this.barcode);
			if(this.typeId != null) info.AddValue("typeId", this.typeId);
			if(this.id != null) info.AddValue("id", this.id);
		}
	}
}
