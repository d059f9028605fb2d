/*
 * An error entity with id, name, barcode, fatal flag, ask-description flag and description. Each
 * setter stores the value and then calls its protected virtual On…Changed hook, but only when the
 * value actually differs. The hooks are empty here, so only subclasses react to changes.
 * Serialization is custom. GetObjectData leaves out null strings and always writes the two
 * booleans. The private constructor reads back whatever keys are present, so absent keys keep
 * their defaults of null or false.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Ошибка процесса обработки документа
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual), Guid("9a0b1e43-bc11-4a4d-82c5-4cd0bd5439b4")]
	[EntityBind("Alnotor.Warehouse.Error")]
	[EntityType(EntityTypeCode.Simple)]
    [ProgId("Alnotor.Warehouse.Error")]
	[Alnotor.Warehouse.Design.Designer("Alnotor.Warehouse.Design.ErrorDesigner, Alnotor.ZalvaVik.Design")]
	public class Error : Expandable, ISerializable
	{
		string id;
		string name;
		string barcode;
		bool fatal;
		bool askDescription;
		string description;

		public Error ()
		{
		}

		/// <summary>
		/// Deserialization constructor. For example, an Error written with a null name has no
		/// "name" entry, so name stays null after reading.
		/// </summary>
		Error (SerializationInfo info, StreamingContext context)
		{
			// The entries are copied into a Hashtable so that each expected key can be tested with
			// Contains before it is converted.
			Hashtable data = new Hashtable();
			foreach (SerializationEntry item in info)
				data.Add(item.Name, item.Value);

			if (data.Contains("id"))
				this.id = Convertion.Convert(data["id"], typeof(String)) as string;

			if (data.Contains("name"))
				this.name = Convertion.Convert(data["name"], typeof(String)) as string;

			if (data.Contains("barcode"))
				this.barcode = Convertion.Convert(data["barcode"], typeof(String)) as string;

			if (data.Contains("fatal"))
				this.fatal = (bool)Convertion.Convert(data["fatal"], typeof(bool));

			if (data.Contains("askDescription"))
				this.askDescription = (bool)Convertion.Convert(data["askDescription"], typeof(bool));

			if (data.Contains("description"))
				this.description = Convertion.Convert(data["description"], typeof(String)) as string;
		}

		/// <summary>
		/// Идентификатор ошибки.
		/// </summary>
		public string Id
		{
			get
			{
				return this.id;
			}
			set
			{
				// Strings compare by value, so assigning equal text or null over null does not
				// fire the hook.
				if (this.id != value)
				{
					this.id = value;
					OnIdChanged();
				}
			}
		}

		/// <summary>
		/// Runs after the field already holds the new value, so an override can read it through Id.
		/// </summary>
		protected virtual void OnIdChanged()
		{
		}

		/// <summary>
		/// Отображаемое имя ошибки.
		/// </summary>
		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				if (this.name != value)
				{
					this.name = value;
					OnNameChanged();
				}
			}
		}

		protected virtual void OnNameChanged()
		{
		}

		/// <summary>
		/// Штрихкод для выбора ошибки.
		/// </summary>
		public string Barcode
		{
			get
			{
				return this.barcode;
			}
			set
			{
				if (this.barcode != value)
				{
					this.barcode = value;
					OnBarcodeChanged();
				}
			}
		}

		protected virtual void OnBarcodeChanged()
		{
		}

		/// <summary>
		/// Свойство, указывающее, является ли ошибка фатальной для процесса обработки.
		/// Если true - ошибка фатальная, и при ее выборе обработка документа заканчивается.
		/// Если false -  после установки ошибки работа с документом продолжается.
		/// </summary>
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool Fatal
		{
			get
			{
				return this.fatal;
			}
			set
			{
				// Same rule as the string setters: the hook runs only on an actual change from
				// true to false or back.
				if (this.fatal != value)
				{
					this.fatal = value;
					OnFatalChanged();
				}
			}
		}

		protected virtual void OnFatalChanged()
		{
		}

		/// <summary>
		/// Свойство, указывающее запрашивать ли ввод описания у пользователя.
		/// Если true - ввод описания запрашивается, false - ошибка выбирается без дополнительного описания.
		/// </summary>
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool AskDescription
		{
			get
			{
				return this.askDescription;
			}
			set
			{
				if (this.askDescription != value)
				{
					this.askDescription = value;
					OnAskDescriptionChanged();
				}
			}
		}

		protected virtual void OnAskDescriptionChanged()
		{
		}

		/// <summary>
		/// Описание ошибки, введенное пользователем.
		/// </summary>
		public string Description
		{
			get
			{
				return this.description;
			}
			set
			{
				if (this.description != value)
				{
					this.description = value;
					OnDescriptionChanged();
				}
			}
		}

		protected virtual void OnDescriptionChanged()
		{
		}

		/// <summary>
		/// Strings that are null are skipped, and on reading they come back as null through the
		/// missing-key path.
		/// </summary>
		void ISerializable.GetObjectData (SerializationInfo info, StreamingContext context)
		{
			if (this.id != null)
				info.AddValue("id", this.id);

			if (this.name != null)
				info.AddValue("name", this.name);

			if (this.barcode != null)
				info.AddValue("barcode", this.barcode);

			// Always written, so a false value round-trips explicitly rather than relying on the
			// default.
			info.AddValue("fatal", this.fatal);
			info.AddValue("askDescription", this.askDescription);

			if (this.description != null)
				info.AddValue("description", this.description);
		}
	}
}
