/*
 * Represents one row of named field values, inheriting the fields storage, and carries a Uid that
 * the constructor creates. SetField converts a value to the type declared in the table's field
 * definition. That definition is found through the row's table, then the document's type, then the
 * environment-wide tables, and it is cached once found. The string indexer stores values and
 * raises OnDataModified. Serialization writes primitive, DateTime and decimal values as attributes
 * prefixed with their type name, strings as plain attributes, and other values as child nodes. The
 * private constructor reads them back the same way.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
	[DataCollection.EntityTypeAttribute(DataCollection.EntityTypeCode.Object)]
	#region ComVisible attributes
	[Guid("F6F22621-96F9-465c-A45D-DE8596ECF9E6")]
	[ComVisible(true)]
	[ProgId("Alnotor.Warehouse.Row")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	#endregion
	[DataCollection.EntityBindAttribute("Alnotor.Warehouse.Row")]
	public class Row : Expandable, IXmlSelfSerializable
	{
		/// <summary>
		/// Lists the type names accepted as prefixes on "Type_name" attributes when a row is read.
		/// It is built with the default constructor, which allows duplicates.
		/// </summary>
		private static StringCollection TypesForField;

		static Row()
		{
			// предопределенный список типов, которые используются для добавления полей.
			TypesForField = new StringCollection();
			TypesForField.Add(typeof(Boolean).Name);
			TypesForField.Add(typeof(Int32).Name);
			TypesForField.Add(typeof(Int64).Name);
			TypesForField.Add(typeof(Double).Name);
			TypesForField.Add(typeof(DateTime).Name);
			TypesForField.Add(typeof(Decimal).Name);
			TypesForField.Add(typeof(Single).Name);
			TypesForField.Add(typeof(Byte).Name);
			TypesForField.Add(typeof(SByte).Name);
			TypesForField.Add(typeof(Int16).Name);
			TypesForField.Add(typeof(UInt16).Name);
			TypesForField.Add(typeof(UInt32).Name);
			TypesForField.Add(typeof(UInt64).Name);
			TypesForField.Add(typeof(Char).Name);
		}


		public Row()
		{
			CreateGuid();
		}

		public static Row CreateRowWithUid()
		{
			Row row = new Row();
			// The constructor already set the uid, so this call leaves it unchanged.
			row.CreateGuid();
			return row;
		}

		#region Table Info

		private DocumentTable documentTable;
		private DocumentTableInfo tableInfo = null;

		internal void InternalSetDocumentTableInfo(DocumentTableInfo tableInfo)
		{
			// The first assignment wins. A definition set here also stops the lookup in
			// GetAssociatedFieldInfo.
			if (this.tableInfo == null)
				this.tableInfo = tableInfo;
		}

		#endregion

		#region ISpecialFieldsRepresentator Members

		public override void SetField(string fieldName, object value)
		{
			// Any casing of "Uid" sets the identifier directly. It skips type conversion and the
			// OnDataModified event.
			if (string.Compare(fieldName, "Uid", true) == 0)
			{
				Uid = Convert.ToString(value);
				return;
			}

			FieldInfo fi = GetAssociatedFieldInfo(fieldName, true);
			if (fi != null)
			{
				Type newType = FieldInfo.GetTypeFromTypeCode(fi.FieldType);

				if (newType != null)
					try
					{
						value = DataCollection.Convertion.Convert(value, newType);
					}
					catch (Exception e)
					{
						// Wraps the conversion error in a message that names the field, the target
						// type and the value.
						throw new Exception(
							string.Format(MultiLang.TR.Translate("AZ6qXQ-126", "Failed to execute {0}= ({1})'{2}'"),
											fieldName, newType.Name, value),
							e);
					}
			}

			if (fi != null)
			{
				FieldValue remFv = null;

				// The value is stored under the definition's FieldName, and any entry found under
				// the definition's Uni is removed first. This way the value is not kept under two
				// names.
				fieldName = fi.FieldName;

				remFv = Fields.FindByFieldName(fi.Uni);
				if (remFv != null)
					Fields.Remove(remFv);
			}

			// Goes through the indexer, so OnDataModified can fire.
			this[fieldName] = value;
		}

		public override FieldInfo GetAssociatedFieldInfo(string fieldName)
		{
			return GetAssociatedFieldInfo(fieldName, false);
		}

		private FieldInfo GetAssociatedFieldInfo(string fieldName, bool toModify)
		{
			if (string.Compare(fieldName, "Uid", true) == 0)
			{
				return new FieldInfo()
				{
					FieldName = fieldName,
					FieldType = Type.GetTypeCode(typeof(String)).ToString()
				};
			}

			// The search runs only while no definition is cached. It tries the document type's
			// table of the same name first, then the environment-wide table. A failed search is
			// tried again on the next call.
			if (tableInfo == null && Environment.Current != null && DocumentTable != null)
			{
				if (DocumentTable.Document != null)
				{
					var documentType = Environment.Current.DocumentTypes.FindByName(DocumentTable.Document.DocumentTypeName);
					if (documentType != null)
						tableInfo = documentType.Tables.FindByName(DocumentTable.Name);
				}

				if (tableInfo == null)
					tableInfo = Environment.Current.Tables.FindByName(DocumentTable.Name);
			}

			if (tableInfo != null)
			{
				FieldInfo fi = tableInfo.Fields.FindByFieldName(fieldName);
				if (fi != null)
					return fi;
			}

			// For reads, it falls back to the base lookup. For SetField, it returns null, so the
			// value is stored without conversion.
			if (!toModify)
				return base.GetAssociatedFieldInfo(fieldName);

			return null;
		}
	
		#endregion

		#region public string Uid

		private string uid = "";
		public string Uid
		{
			get { return uid; }
			protected set { uid = value; }
		}

		[ComVisible(false)]
		public void InternalSetUid(string uidvalue)
		{
			uid = uidvalue;
		}

		[ComVisible(false)]
		internal void CreateGuid()
		{
			// An existing uid is kept, and a new GUID is created only when uid is empty.
			if(string.IsNullOrEmpty(uid))
				uid = System.Guid.NewGuid().ToString();
		}

		#endregion

		public DocumentTable DocumentTable
		{
			get { return documentTable; }
		}

		internal void InternalSetDocumentTable(DocumentTable documentTable)
		{
			this.documentTable = documentTable;
		}

		[ComVisible(false)]
		public delegate void OnDataModifiedEventHandler(Row row, string fieldName, object oldValue, object newValue);

		public event OnDataModifiedEventHandler OnDataModified;

		public object this[string name]
		{
			get
			{
				return fields[name];
			}
			set
			{
				object oldValue = fields[name];
				fields[name] = value;

				// The comparison is by reference on object. Setting a boxed 5 over an earlier
				// boxed 5 still raises the event, because the two boxes differ.
				if (OnDataModified != null && oldValue != value)
					OnDataModified(this, name, oldValue, value);
			}
		}

		private int _originalIndex;
		[ComVisible(false)]
		public int OriginalIndex
		{
			get { return _originalIndex; }
			set { _originalIndex = value; }
		}

		#region Alnotor.DataCollection.Xml.IXmlSelfSerializable

		/// <summary>
		/// Does not chain to Row(), so no GUID is created. The uid stays "" unless a "uid"
		/// attribute is present.
		/// </summary>
		private Row(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			string fieldName = "";
			string fieldValue = "";

			while (formater.ReadAttribute(out fieldName, out fieldValue))
			{
				if(fieldName == "uid")
				{
					uid = fieldValue;
					continue;
				}
				FieldValue field = new FieldValue();

				int separator = fieldName.IndexOf('_');
				// For example, "Int32_Qty" with "5" becomes an int field named Qty, while
				// "my_name" has no listed prefix and stays a string field named "my_name".
				if (separator == -1) // значит обычная string строка
				{
					field.FieldName = fieldName;
					field.Value = fieldValue;

					fields.Add(field);
					continue;
				}

				string sType, sName;

				sType = fieldName.Substring(0, separator);
				sName = "";

				Type type = null;
				if (TypesForField.Contains(sType))
					type = formater.TypeProvider.GetType(sType);

				if (type == null)
				{ // не нашли указанный формат, значит будет string строка 
					type = typeof(String);
					sName = fieldName;
				}
				else
					sName = fieldName.Substring(separator + 1);

				object newValue = DataCollection.Convertion.Convert(fieldValue, type);
				// If conversion returns null, the raw attribute text is kept.
				if (newValue == null)
					newValue = fieldValue;

				field.FieldName = sName;
				field.Value = newValue;

				fields.Add(field);
			}

			object oldValue = null;
			while (formater.ReadNode(this, schema, out fieldName, out oldValue))
			{
				// Child nodes whose values are null are skipped.
				if (oldValue == null)
					continue;

				FieldValue field = new FieldValue();
				field.FieldName = fieldName;
				field.Value = oldValue;

				fields.Add(field);
			}
		}

		void IXmlSelfSerializable.WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			if (!string.IsNullOrEmpty(uid))
				formater.WriteAttribute(schema, "uid", uid, false);

			var noTypeFields = new FieldValueCollection();

			foreach (FieldValue item in fields)
			{
				// Null values are never written, so they do not survive a write and read back.
				if (item.Value == null)
					continue;

				Type fieldType = item.Value.GetType();

				// An Int32 field Qty is written as the attribute "Int32_Qty", which the reading
				// constructor splits back into type and name.
				if (fieldType.IsPrimitive || fieldType == typeof(DateTime) || fieldType == typeof (decimal))
				{
					// примитивные типы кладем с типом
					string attrName = fieldType.Name + "_" + item.FieldName;
					formater.WriteAttribute(schema, attrName, item.Value, false);
				}
				else
					if (fieldType == typeof(string))
					{
						// A string field whose name begins with a listed prefix, such as
						// "Int32_x", is read back as a converted Int32 field named x.
						formater.WriteAttribute(schema, item.FieldName, item.Value);
					}
					else
					{	// непримитивные нелязя класть, так как нет возможности их распознать на входе.
						// показывать ошибку - тоже не вариант, так как бывают случаи, когда подзаписи добавлены в Row, например при выборе поставщика
						noTypeFields.Add(item);
					}
			}

			// кладем все непримитивные типы без атрибутов
			foreach (FieldValue item in noTypeFields)
				formater.WriteNode(schema, item.FieldName, item.Value);
		}

		#endregion

		public override string ToString()
		{
			var strings = new List<string>(fields.Count);
			foreach (FieldValue field in fields)
				strings.Add(field.Value + "");

			return string.Join("; ", strings.ToArray());
		}

		public override int GetHashCode()
		{
			// Sums each value's hash times 17, with null counting as -1. Because it is a sum,
			// field order does not change the result, and overflow wraps in the default unchecked
			// context.
			int result = 0;
			foreach (FieldValue field in Fields)
				result += (field.Value == null ? -1 : field.Value.GetHashCode()) * 17;
			return result;
		}
	}
}
