/*
 * DocumentDescription is a summary of a warehouse document: identity, owner, state flags, dates,
 * barcode, priority and a set of expandable field values. An instance is built in one of three
 * ways: from a Document (header values are copied, then the non-null field values), from XML
 * through the schema constructor, or by Clone. WriteObjectData writes the same attribute names
 * that the XML constructor reads, plus a "Fields" node, so the two must be changed together.
 * AutoAppointed has no storage of its own and is the inverse of distributeByBarcode, so the two
 * properties always hold opposite values.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.ComponentModel.DataAnnotations;

using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

using Alnotor.Collections;

using Alnotor.Parsing;
using System.Globalization;

namespace Alnotor.Warehouse
{
	[EntityType(EntityTypeCode.DocumentDescription)] 
	[EntityBind("Alnotor.Warehouse.DocumentDescription")]			
	[Guid("33411B48-EF60-4691-BAF3-8AE9F1F84E8E")]
	public class DocumentDescription : Expandable, IXmlSelfSerializable
	{
		private string id,
			name,
			appointment,
			userId,
			userName;

		private DateTime createDate;
		private string documentTypeName;
		private bool modified,
			inProcess,
			finished;
		private string warehouseId;

		private string barcode;
		private int priority;
		private string description;

		private bool distributeByBarcode;
		private bool serverHosted;

		public DocumentDescription() : base() {  }
		/// <summary>
		/// Copies the header values, then the field values. AutoAppointed is assigned through its
		/// setter, so distributeByBarcode ends up as the negation of doc.AutoAppointed.
		/// NotOpenedYet is not copied and stays false.
		/// </summary>
		public DocumentDescription(Document doc)
		{
			this.id = doc.Id;
			this.barcode = doc.Barcode;
			this.name = doc.Name;
			this.appointment = doc.Appointment;
			this.userId = doc.UserId;
			this.userName = doc.UserName;
			this.createDate = doc.CreateDate;
			this.documentTypeName = doc.DocumentTypeName;
			this.modified = doc.Modified;
			this.ModifiedDate = doc.ModifiedDate;
			this.inProcess = doc.InProcess;
			this.finished = doc.Finished;
			this.FinishedDate = doc.FinishedDate;
			this.warehouseId = doc.WarehouseId;
			this.priority = doc.Priority;
			this.AutoAppointed = doc.AutoAppointed;
			this.priority = doc.Priority;
			this.serverHosted = doc.ServerHosted;
			this.description = doc.Description;
			FillExpandableFields(doc);
		}

		/// <summary>
		/// Fields is cleared first, so a repeated call replaces the previous values instead of
		/// adding to them. A field whose value is null in the document is left out, so it is absent
		/// here rather than present with a null value.
		/// </summary>
		public void FillExpandableFields(Document doc)
		{
			// Заполняем поля значениями из полей документа			
			Fields.Clear();
			foreach (FieldValue fv in doc.Fields)
				if (fv.Value != null)
				{
					Fields.Add(fv);
				}
		}


		[Primary]
		public string Id
		{
			get { return id; }
			set
			{
				// The comparison only skips assigning an equal value. No change flag or event is
				// raised, and the other setters in this class follow the same pattern.
				if (id != value)
				{
					id = value;
				}
			}
		}

        public string Name
		{
			get { return name; }
			set
			{
				if (name != value)
				{
					name = value;
				}
			}
		}

		public string Appointment
		{
			get { return appointment; }
			set
			{
				if (appointment != value)
				{
					appointment = value;
				}
			}
		}

		public string UserId
		{
			get { return userId; }
			set
			{
				if (userId != value)
				{
					userId = value;
				}
			}
		}

		public string UserName
		{
			get { return userName; }
			set
			{
				if (userName != value)
				{
					userName = value;
				}
			}
		}

		public DateTime CreateDate
		{
			get { return createDate; }
			set
			{
				if (createDate != value)
				{
					createDate = value;
				}
			}
		}

		public bool CreatedOnPDA
		{
			// Returns true only when the description is not server-hosted and Id starts with
			// "new_". For example, Id "new_5" gives true when serverHosted is false and false when
			// it is true; a null or empty Id gives false.
			get
			{
				// Эвристика - значения, созданные самим ТСД не должны конфликтовать в режиме сервера со значениями в документе.
				// Компактные решения делаем так, чтобы их перезаписывать не требовалось.
                if (!serverHosted && !string.IsNullOrEmpty(Id) && Id.StartsWith("new_"))
					return true;
				else
					return false;
			}
		}

		// Поля, которые храним, но не меняем.
		public DateTime ModifiedDate { get; set; }
		public DateTime FinishedDate { get; set; }

		public string DocumentTypeName
		{
			get { return documentTypeName; }
			set
			{
				if (documentTypeName != value)
				{
					documentTypeName = value;
				}
			}
		}

		public bool Modified
		{
			get { return modified; }
			set
			{
				if (modified != value)
				{
					modified = value;
				}
			}
		}

		/// <summary>
		/// The Document constructor, Clone and the XML read/write never set this field, so every
		/// new instance starts with it false until it is assigned directly.
		/// </summary>
		private bool notOpenedYet;

		/// <summary>
		/// A document the terminal has not opened yet: the desktop synchronizer marks the descriptions of the documents it
		/// sends (joined from 115's copy).
		/// </summary>
		public bool NotOpenedYet
		{
			get { return notOpenedYet; }
			set { notOpenedYet = value; }
		}

		public bool InProcess
		{
			get { return inProcess; }
			set
			{
				if (inProcess != value)
				{
					inProcess = value;
				}
			}
		}

		public bool Finished
		{
			get { return finished; }
			set
			{
				if (finished != value)
				{
					finished = value;
				}
			}
		}

		public string WarehouseId
		{
			get { return warehouseId; }
			set
			{
				if (warehouseId != value)
				{
					warehouseId = value;
				}
			}
		}

		public string Barcode
		{
			get { return barcode; }
			set
			{
				if (barcode != value)
				{
					barcode = value;
				}
			}
		}

		public int Priority
		{
			get { return priority; }
			set
			{
				if (priority != value)
				{
					priority = value;
				}
			}
		}

		public string Description
		{
			get { return description; }
			set
			{
				if (description != value)
				{
					description = value;
				}
			}
		}

		public bool DistributeByBarcode
		{
			get { return distributeByBarcode; }
			set
			{
				if (distributeByBarcode != value)
				{
					distributeByBarcode = value;
				}
			}
		}

		/// <summary>
		/// Setting AutoAppointed to true clears DistributeByBarcode, and setting it to false sets
		/// it. Reading it gives !distributeByBarcode.
		/// </summary>
		[XmlSerializable]
		public bool AutoAppointed
		{
			get
			{
				return !distributeByBarcode;
			}
			set
			{
				distributeByBarcode = !value;
			}
		}

		/// <summary>
		/// This is a plain setter with no change check. Its value decides CreatedOnPDA.
		/// </summary>
		public bool ServerHosted
		{
			get { return serverHosted; }
			set { serverHosted = value; }
		}


		/// <summary>
		/// Header values are copied straight into the clone's backing fields. Field values are
		/// written by FieldName through the Fields indexer rather than by adding this instance's
		/// FieldValue objects. NotOpenedYet is not carried over.
		/// </summary>
		public DocumentDescription Clone()
		{
			DocumentDescription c = new DocumentDescription();
			c.id = Id;
			c.barcode = Barcode;
			c.name = Name;
			c.appointment = Appointment;
			c.userId = UserId;
			c.userName = UserName;
			c.createDate = CreateDate;
			c.documentTypeName = DocumentTypeName;
			c.modified = Modified;
			c.ModifiedDate = ModifiedDate;
			c.inProcess = InProcess;
			c.finished = Finished;
			c.FinishedDate = FinishedDate;
			c.warehouseId = WarehouseId;
			c.priority = Priority;
			c.distributeByBarcode = DistributeByBarcode;
			c.priority = Priority;
			c.serverHosted = ServerHosted;
			c.description = Description;
			foreach (FieldValue fv in this.Fields)
			{
				c.Fields[fv.FieldName] = fv.Value;
			}
			return c;
		}

		#region IXmlSelfSerializable Members

		/// <summary>
		/// Each attribute is read by the same name that WriteObjectData uses. Dates and booleans go
		/// through Convertion, and priority goes through Convert.ToInt32.
		/// </summary>
		public DocumentDescription(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			this.barcode = formater.ReadAttribute(schema, "barcode", false);
			this.createDate = (DateTime)Convertion.Convert(formater.ReadAttribute(schema, "createDate", false), typeof(DateTime));
			this.description = formater.ReadAttribute(schema, "description", false);
			this.distributeByBarcode = Convertion.ToBoolean(formater.ReadAttribute(schema, "distributeByBarcode", false));
			this.documentTypeName = formater.ReadAttribute(schema, "documentTypeName", false);
			this.finished = Convertion.ToBoolean(formater.ReadAttribute(schema, "finished", false));
			this.FinishedDate = (DateTime)Convertion.Convert(formater.ReadAttribute(schema, "finishedDate", false), typeof(DateTime));
			this.id = formater.ReadAttribute(schema, "id", false);
			this.inProcess = Convertion.ToBoolean(formater.ReadAttribute(schema, "inProcess", false));
			this.modified = Convertion.ToBoolean(formater.ReadAttribute(schema, "modified", false));
			this.ModifiedDate = (DateTime)Convertion.Convert(formater.ReadAttribute(schema, "modifiedDate", false), typeof(DateTime));
			this.name = formater.ReadAttribute(schema, "name", false);
			// Convert.ToInt32 on a string gives 0 for null and throws FormatException for text
			// that is not an integer.
			this.priority = Convert.ToInt32(formater.ReadAttribute(schema, "priority", false));
			this.serverHosted = Convertion.ToBoolean(formater.ReadAttribute(schema, "serverHosted", false));
			this.appointment = formater.ReadAttribute(schema, "appointment", false);
			this.userId = formater.ReadAttribute(schema, "userId", false);
			this.userName = formater.ReadAttribute(schema, "userName", false);
			this.warehouseId = formater.ReadAttribute(schema, "warehouseId", false);
			try
			{
				// Any exception while reading the node is swallowed. If the node does not yield a
				// FieldValueCollection, the "as" cast gives null; in both cases the check below
				// installs an empty collection, so fields is never null after this constructor.
				this.fields = formater.ReadNode(this, schema, "Fields", false) as FieldValueCollection;
			}
			catch 
			{
			}
			if (this.fields == null)
			{
				this.fields = new FieldValueCollection();
			}
		}

		/// <summary>
		/// The attribute names must stay identical to the ones the XML constructor reads.
		/// AutoAppointed and NotOpenedYet are not written as separate attributes; AutoAppointed is
		/// recovered from distributeByBarcode on read.
		/// </summary>
		void IXmlSelfSerializable.WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			formater.WriteAttribute(schema, "barcode", this.barcode, false);
			formater.WriteAttribute(schema, "createDate", this.createDate, false);
			formater.WriteAttribute(schema, "description", this.description, false);
			formater.WriteAttribute(schema, "distributeByBarcode", this.distributeByBarcode, false);
			formater.WriteAttribute(schema, "documentTypeName", this.documentTypeName, false);
			formater.WriteAttribute(schema, "finished", this.finished, false);
			formater.WriteAttribute(schema, "finishedDate", this.FinishedDate, false);
			formater.WriteAttribute(schema, "id", this.id, false);
			formater.WriteAttribute(schema, "inProcess", this.inProcess, false);
			formater.WriteAttribute(schema, "modified", this.modified, false);
			formater.WriteAttribute(schema, "modifiedDate", this.ModifiedDate, false);
			formater.WriteAttribute(schema, "name", this.name, false);
			formater.WriteAttribute(schema, "priority", this.priority, false);
			formater.WriteAttribute(schema, "serverHosted", this.serverHosted, false);
			formater.WriteAttribute(schema, "appointment", this.appointment, false);
			formater.WriteAttribute(schema, "userId", this.userId, false);
			formater.WriteAttribute(schema, "userName", this.userName, false);
			formater.WriteAttribute(schema, "warehouseId", this.warehouseId, false);

			formater.WriteNode(schema, "Fields", fields, false);
		}

		#endregion
		
        /// <summary>
        /// Joins description, barcode, warehouse, type name, creation date, user name and name,
        /// each followed by a space, then adds each field value with a leading space. A null string
        /// adds nothing, but its separator still appears: a null description with barcode "123"
        /// gives text beginning " 123 ". The creation date uses the invariant culture, so the text
        /// is the same on every locale.
        /// </summary>
        public override string ToString()
        {
			string all =
				this.description + " " +
				this.barcode + " " +
				this.warehouseId + " " +
				this.documentTypeName + " " +
		        this.CreateDate.ToString(CultureInfo.InvariantCulture) + " " +
		        this.userName + " " +
		        this.name + " ";

        	// Each field is appended through its own string conversion, so after the trailing
        	// space of name each field value is preceded by two spaces.
        	if (fields != null)
        	{
				foreach (Object fv in fields)
				{
					all += " " + fv;
				}
			}
			return all;
        }
	}

}
