using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using Alnotor.Warehouse;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Представляет тип ошибки.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("9a0b1e43-bc11-4a4d-82c5-4cd0bd5439b4")]
	[ProgId("Alnotor.Warehouse.Error")]
	
	
	[EntityBind("Alnotor.Warehouse.Error")]
	[EntityType(EntityTypeCode.XmlObject)]
	[LocalizedName("Error", "")]
	[Summary("Ошибка процесса обработки документа", "")]
	[Alnotor.Warehouse.Design.Designer("Alnotor.Warehouse.Design.ErrorDesigner, Alnotor.ZalvaVik.Design")] // joined from 115's copy: the designer's property grid takes this class's designer from it
	public class Error : Expandable, ISerializable
	{

		// Private fields
		
		private string id;
		
		private string name;
		
		private string barcode;
		
		private bool fatal;
		
		private bool askDescription;
		
		private string description;
		
		
		// Svalka methods
		
		public Error()
		{
		}

		
		/// <summary>
		/// Rebuilds the error from named entries. An entry that is absent leaves its field at the
		/// default: null for the strings and false for the flags.
		/// </summary>
		private Error(SerializationInfo info, StreamingContext context) 
		{
				// The entries are copied into a table first so that each field can be checked by
				// name, in any order.
				Hashtable _table = new Hashtable();
				
				foreach (SerializationEntry _current in info)
				{
					_table.Add(_current.Name, _current.Value);
				}
				if (_table.Contains("id"))
							id = Convertion.Convert(_table["id"], typeof(string)) as string;
					
				if (_table.Contains("name"))
							name = Convertion.Convert(_table["name"], typeof(string)) as string;
					
				if (_table.Contains("barcode"))
							barcode = Convertion.Convert(_table["barcode"], typeof(string)) as string;
					
				if (_table.Contains("fatal"))
							fatal = (bool)Convertion.Convert(_table["fatal"], typeof(bool));
					
				if (_table.Contains("askDescription"))
							askDescription = (bool)Convertion.Convert(_table["askDescription"], typeof(bool));
					
				if (_table.Contains("description"))
							description = Convertion.Convert(_table["description"], typeof(string)) as string;
					
		}

		// Public properties
		
		/// <summary>
		/// Идентификатор ошибки.
		/// </summary>
		[LocalizedName("Id", "")]
		[Summary("Идентификатор ошибки.", "")]
		public string Id
		{
			get { return id; }
			set
			{
				// The change hook runs only on a real change. Strings compare by value, and a null
				// to null assignment does not fire the hook.
				if (id != value)
				{
					id = value; OnIdChanged();
				}
			}
		}
		
		/// <summary>
		/// Fires when the Id has been changed.
		/// </summary>
		protected virtual void OnIdChanged()
		{
			
		}
		
		/// <summary>
		/// Отображаемое имя ошибки.
		/// </summary>
		[LocalizedName("Name", "")]
		[Summary("Отображаемое имя ошибки.", "")]
		public string Name
		{
			get { return name; }
			set
			{
				if (name != value)
				{
					name = value; OnNameChanged();
				}
			}
		}
		
		/// <summary>
		/// Fires when the Name has been changed.
		/// </summary>
		protected virtual void OnNameChanged()
		{
			
		}
		
		/// <summary>
		/// Штрихкод для выбора ошибки.
		/// </summary>
		[LocalizedName("Barcode", "")]
		[Summary("Штрихкод для выбора ошибки.", "")]
		public string Barcode
		{
			get { return barcode; }
			set
			{
				if (barcode != value)
				{
					barcode = value; OnBarcodeChanged();
				}
			}
		}
		
		/// <summary>
		/// Fires when the Barcode has been changed.
		/// </summary>
		protected virtual void OnBarcodeChanged()
		{
			
		}
		
		/// <summary>
		/// Свойство, указывающее, является ли ошибка фатальной для процесса обработки. 
		/// Если true - ошибка фатальная, и при ее выборе обработка документа заканчивается.
		/// Если false -  после установки ошибки работа с документом продолжается.
		/// </summary>
		[LocalizedName("Fatal", "")]
		[Summary("Свойство, указывающее, является ли ошибка фатальной для процесса обработки. Если true - ошибка фатальная, и при ее выборе обработка документа заканчивается. Если false -  после установки ошибки работа с документом продолжается.", "")]
		public bool Fatal
		{
			get { return fatal; }
			// When true, choosing this error ends the processing of the document.
			set
			{
				if (fatal != value)
				{
					fatal = value; OnFatalChanged();
				}
			}
		}
		
		/// <summary>
		/// Fires when the Fatal has been changed.
		/// </summary>
		protected virtual void OnFatalChanged()
		{
			
		}
		
		/// <summary>
		/// Свойство, указывающее запрашивать ли ввод описания у пользователя. 
		/// Если true - ввод описания запрашивается, false - ошибка выбирается без дополнительного описания.
		/// </summary>
		[LocalizedName("AskDescription", "")]
		[Summary("Свойство, указывающее запрашивать ли ввод описания у пользователя. Если true - ввод описания запрашивается, false - ошибка выбирается без дополнительного описания.", "")]
		public bool AskDescription
		{
			get { return askDescription; }
			set
			{
				if (askDescription != value)
				{
					askDescription = value; OnAskDescriptionChanged();
				}
			}
		}
		
		/// <summary>
		/// Fires when the AskDescription has been changed.
		/// </summary>
		protected virtual void OnAskDescriptionChanged()
		{
			
		}
		
		/// <summary>
		/// Описание ошибки, введенное пользователем.
		/// </summary>
		[LocalizedName("Description", "")]
		[Summary("Описание ошибки, введенное пользователем.", "")]
		public string Description
		{
			get { return description; }
			set
			{
				if (description != value)
				{
					description = value; OnDescriptionChanged();
				}
			}
		}
		
		/// <summary>
		/// Fires when the Description has been changed.
		/// </summary>
		protected virtual void OnDescriptionChanged()
		{
			
		}

		
		/// <summary>
		/// Null strings are not written, so on reading they stay null. Both flags are always
		/// written.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
				if (id != null) info.AddValue("id", id);
					
				if (name != null) info.AddValue("name", name);
					
				if (barcode != null) info.AddValue("barcode", barcode);
					
				info.AddValue("fatal", fatal);
						
				info.AddValue("askDescription", askDescription);
						
				if (description != null) info.AddValue("description", description);
					
		}
	}
}
