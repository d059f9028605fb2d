/*
 * Defines a serializable business object with four string properties (name, barcode, type id and
 * id), each backed by a private field. Every setter stores the value and calls its protected
 * virtual On...Changed hook only when the new value differs from the stored one; the hooks are
 * empty here. The private serialization constructor copies all SerializationInfo entries into a
 * hashtable, then converts each known key to a string through Convertion.Convert. A key that is
 * absent leaves its field null.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Alnotor.Warehouse
{
	[System.Runtime.InteropServices.ProgId("Alnotor.Warehouse.Classificator"), Summary("Классификатор объектов. Позволяет реализовать задание пользователем дополнительных свойств для объектов( продукт, ячейка, паллета)"), Guid("8ffa05f9-9123-4c81-84bc-7c1f9cac4acb"), ClassInterface(ClassInterfaceType.AutoDual), LocalizedName("Classificator"), EntityType(EntityTypeCode.Classificator), EntityBind("Alnotor.Warehouse.Classificator")]
	public class Classificator : BusinessObject
	{
		public Classificator(){}

		/// <summary>
		/// Entries are gathered into a table first so each field is looked up by key, whatever
		/// order the entries come in.
		/// </summary>
		private Classificator(SerializationInfo info, StreamingContext context)
		{
			Hashtable memberValues = new Hashtable();
			foreach (SerializationEntry element in info)
			{
				memberValues.Add(element.Name, element.Value);
			}

			// A value that Convertion.Convert turns into something other than a string becomes
			// null through the as cast.
			if (memberValues.Contains("name"))
				name = Convertion.Convert(memberValues["name"], typeof(String)) as String;
			if (memberValues.Contains("barcode"))
				barcode = Convertion.Convert(memberValues["barcode"], typeof(String)) as String;
			if (memberValues.Contains("typeId"))
				typeId = Convertion.Convert(memberValues["typeId"], typeof(String)) as String;
			if (memberValues.Contains("id"))
				id = Convertion.Convert(memberValues["id"], typeof(String)) as String;
		}

		private String name;
		/// <summary>
		/// Имя классификатора.
		/// </summary>
		[LocalizedName("Name")]
		[Summary("Имя классификатора.")]
		public String Name
		{
			get
			{
				return name;
			}
			set
			{
				// String inequality compares by value, so assigning an equal string, or null over
				// null, does not fire the hook.
				if (name != value)
				{
					name = value;
					OnNameChanged();
				}
			}
		}
		/// <summary>
		/// Empty hook for derived classes; it runs after the field already holds the new value.
		/// </summary>
		protected virtual void OnNameChanged(){}

		private String barcode;
		/// <summary>
		/// Штрихкод классификатора.
		/// </summary>
		[LocalizedName("Barcode")]
		[Summary("Штрихкод классификатора.")]
		public String Barcode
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
		protected virtual void OnBarcodeChanged(){}

		private String typeId;
		/// <summary>
		/// Тип классификатора.
		/// </summary>
		[LocalizedName("TypeId")]
		[Summary("Тип классификатора.")]
		[Browsable(false)]
		public String TypeId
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
		protected virtual void OnTypeIdChanged(){}

		private String id;
		/// <summary>
		/// Уникальный идентификатор классификатора.
		/// </summary>
		[LocalizedName("Id"), Primary]
		[Summary("Уникальный идентификатор классификатора.")]
		public String Id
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
		protected virtual void OnIdChanged(){}
	}
}
