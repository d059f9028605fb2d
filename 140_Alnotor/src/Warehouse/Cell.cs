/*
 * Represents a storage cell with a barcode, a name, an upper-case copy of that name, a
 * description, an Id and a list of classificator ids. Its string fields are saved and restored
 * through ISerializable. Id falls back to the barcode when no explicit id is set. Only non-null
 * strings are written, and the private constructor restores whichever of them are present.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using Alnotor.Common;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
	#region class Cell

	[Guid("26779760-344d-45c8-b148-2127d3763fa2")]
	[Intellisense(true)]
	public class Cell : Expandable, ISerializable
	{
		[Intellisense(false)]
		public Cell()
		{
		}

		#region Serialization constructor

		/// <summary>
		/// Copies the entries into a Hashtable and assigns only the keys that are present. It
		/// bypasses the setters, so no hooks run. nameUC is taken as stored rather than recomputed
		/// from name, and id keeps its initializer when absent.
		/// </summary>
		private Cell(SerializationInfo info, StreamingContext context)
		{
			Hashtable table = new Hashtable();
			SerializationInfoEnumerator e = info.GetEnumerator();
			while(e.MoveNext())
			{
				 table.Add(e.Name, e.Value);
			}


			if(table.Contains("barcode"))
			{
				this.barcode = Convertion.Convert(table["barcode"], typeof(String)) as String;
			}
			if(table.Contains("name"))
			{
				this.name = Convertion.Convert(table["name"], typeof(String)) as String;
			}
			if(table.Contains("nameUC"))
			{
				this.nameUC = Convertion.Convert(table["nameUC"], typeof(String)) as String;
			}
			if(table.Contains("description"))
			{
				this.description = Convertion.Convert(table["description"], typeof(String)) as String;
			}
			if(table.Contains("id"))
			{
				this.id = Convertion.Convert(table["id"], typeof(String)) as String;
			}
		}
		#endregion //Serialization constructor

		#region Properties
		#region Barcode Property

		
		///<summary>Штрихкод ячейки.</summary>
		[LocalizedName("Barcode", "ru-RU")]
		[LocalizedName("Barcode")]
		[Summary("Штрихкод ячейки.")]
		[Primary]
		public String Barcode
		{
			get
			{
				return this.barcode;
			}
			set
			{
				if(this.barcode != value)
				{
					this.barcode = value;
					this.OnBarcodeChanged();
				}
			}
		}
		
		protected virtual void OnBarcodeChanged()
		{
		}
		#endregion	//Barcode Property

		#region Name Property

		
		///<summary>Наименование ячейки.</summary>
		[LocalizedName("Name", "ru-RU")]
		[LocalizedName("Name")]
		[Summary("Наименование ячейки.")]
		public String Name
		{
			get
			{
				return this.name;
			}
			set
			{
				if(this.name != value)
				{
					this.name = value;
					// Keeps nameUC in step with name using the current culture's ToUpper. For
					// example, "shelf a1" gives "SHELF A1", and null gives null.
					this.nameUC = value != null ? value.ToUpper() : null;
					this.OnNameChanged();
				}
			}
		}

		protected virtual void OnNameChanged()
		{
		}
		#endregion	//Name Property

		#region Description Property

		
		///<summary>Описание ячейки.</summary>
		[LocalizedName("Description", "ru-RU")]
		[LocalizedName("Description")]
		[Summary("Описание ячейки.")]
		public String Description
		{
			get
			{
				return this.description;
			}
			set
			{
				if(this.description != value)
				{
					this.description = value;
					this.OnDescriptionChanged();
				}
			}
		}

		protected virtual void OnDescriptionChanged()
		{
		}
		#endregion	//Description Property

		#region Id Property


		///<summary>Идентификатор ячейки.</summary>
		[LocalizedName("Id", "ru-RU")]
		[LocalizedName("Id")]
		[Summary("Идентификатор ячейки.")]
		public String Id
		{
			get
			{
				// Examples: with id empty and barcode 123, this returns 123. With id A7 it returns
				// A7 whatever the barcode is. With both null or empty it returns null. The setter
				// stores id as given, so after setting Id to null, reading it can return the
				// barcode.
				if (!string.IsNullOrEmpty(id))
					return id;

				if (!string.IsNullOrEmpty(barcode))
					return barcode;

				return null;
			}
			set
			{
				if (this.id != value)
				{
					this.id = value;
					this.onIdChanged();
				}
			}
		}

		private void onIdChanged()
		{

		}
		#endregion //Id
		#endregion //Properties

		#region Fields

		private String barcode = null;
		private String id = "";
		private String nameUC;
		private String name = null;
		private String description = null;

		#endregion

		/// <summary>
		/// Same instance for the cell's whole lifetime. GetObjectData does not write it and the
		/// serialization constructor does not restore it.
		/// </summary>
		private StringCollection classificatorIds = new StringCollection();

		/// <summary> The ids of the cell's classificators (ClassificatorCondition). </summary>
		public StringCollection ClassificatorIds
		{
			get { return classificatorIds; }
		}
		[Intellisense(false)]
		public override string ToString()
		{
			// Returns Name as is, which may be null.
			return this.Name;
		}

		#region ISerializable Members

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Null fields are skipped, so the serialization constructor's Contains checks leave
			// them at their defaults. An empty id is still written, because only null is tested.
			if (this.barcode != null)
				info.AddValue("barcode", this.barcode);
			if (this.name != null)
				info.AddValue("name", this.name);
			if (this.nameUC != null)
				info.AddValue("nameUC", this.nameUC);
			if (this.description != null)
				info.AddValue("description", this.description);
			if (this.id != null)
				info.AddValue("id", this.id);
		}

		#endregion
	}



	#endregion //class Cell
}
