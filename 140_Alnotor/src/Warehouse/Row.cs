using System;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.Common;
using System.Linq;
using System.Reflection;

using Alnotor.Diagnostics;


namespace Alnotor.Warehouse
{
	/// <summary>
	/// The document datarow.
	/// Contains document fields.
	/// </summary>
	[EntityType( EntityTypeCode.DataRow )]
	[EntityBind( "Alnotor.Warehouse.Row" )]
	[Intellisense( true )]
	public class Row : Expandable, IXmlSelfSerializable, IServerHostedItem
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Row"/> class.
		/// </summary>
		public Row()
		{
			// Every new row gets a unique UID, which Equals then compares ahead of the key fields.
			uid = Guid.NewGuid().ToString();
		}


        /// <summary>
        /// Type names allowed as the prefix of a typed XML attribute name.
        /// </summary>
        static StringCollection TypesForField;

        static Row()
        {
            TypesForField = new StringCollection();
            TypesForField.Add(typeof(bool).Name);
            TypesForField.Add(typeof(int).Name);
            TypesForField.Add(typeof(long).Name);
            TypesForField.Add(typeof(double).Name);
            TypesForField.Add(typeof(DateTime).Name);
            TypesForField.Add(typeof(decimal).Name);
            TypesForField.Add(typeof(float).Name);
            TypesForField.Add(typeof(byte).Name);
            TypesForField.Add(typeof(sbyte).Name);
            TypesForField.Add(typeof(short).Name);
            TypesForField.Add(typeof(ushort).Name);
            TypesForField.Add(typeof(uint).Name);
            TypesForField.Add(typeof(ulong).Name);
            TypesForField.Add(typeof(char).Name);
        }

		private Compact.ITable parentTable;

		/// <summary>
		/// Gets the parent compact table if rows is part of compact table
		/// </summary>
		[XmlSerializable( XmlSerializationType.Attribute )]
		public virtual Compact.ITable ParentTable
		{
			get
			{
				// An explicitly set table takes precedence over the one reached through the parent
				// collection.
				if (parentTable != null)
					return parentTable;
				if (ParentCollection != null)
					return ParentCollection.ParentTable;
				return null;
			}
		}
		/// <summary>
		/// internal function for fast setup of parent table inside table.
		/// no notification 
		/// </summary>
		/// <param name="table"></param>
		internal void InternalSetParentTable(Compact.ITable table)
		{
			parentTable = table;
		}
		private string uid = "";

		/// <summary>
		/// Gets the UID for datarow.
		/// </summary>
		public string Uid
		{
			get { return uid; }
			protected set { uid = value; }
		}

		/// <summary>
		/// Yhis methode not available with client
		/// UID set from server
		/// </summary>
		/// <param name="uidvalue"></param>
		[ComVisible( false )]
		public void InternalSetUid(string uidvalue)
		{
			this.uid = uidvalue;
		}

		private int index;
		/// <summary>
		///  Gets or sets the header index..
		/// </summary>
		/// <value>The index.</value>
		[XmlSerializable( XmlSerializationType.Attribute )]
		public int Index
		{
			get { return index; }
			set { index = value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="System.Object"/> with the specified field name.
		/// </summary>
		public object this[string name]
		{
			get { return GetField( name ); }
			set { SetField( name, value ); }
		}

		/// <summary>
		/// Copies this instance.
		/// </summary>
		/// <remarks>Uids NOT copied</remarks>
		/// <returns></returns>
		public virtual Row Clone()
		{
			Row resultRow = new Row();
			foreach (var f in fields)
			{
				resultRow.SetField( f.FieldName, f.Value );
			}
			return resultRow;
		}

		protected virtual DocumentTableInfo GetDocumentTableInfo()
		{
			if (ParentTable == null)
				return null;
			return ParentTable.Info;
		}

		/// <summary>
		/// Gets the associated field info with ability to modify info in memory
		/// </summary>
		/// <param name="fieldName">Name of the field.</param>
		/// <returns>FieldInfo from document</returns>
		public override FieldInfo GetAssociatedFieldInfoWritable(string fieldName)
		{
			return GetAssociatedFieldInfoInternal(fieldName, false);
		}

		/// <summary>
		/// Gets the associated field info
		/// </summary>
		/// <param name="fieldName">Name of the field.</param>
		/// <returns>FieldInfo from document</returns>
		public override FieldInfo GetAssociatedFieldInfo(string fieldName)
		{
			return GetAssociatedFieldInfoInternal(fieldName, true);
		}

		/// <summary>
		/// Gets the associated field group with ability to modify in memory
		/// </summary>
		/// <param name="groupName">Name of the group.</param>
		/// <returns></returns>
		public override FieldGroup GetAssociatedFieldGroup(string groupName)
		{
			/*for row private copy group exists in this case corrctly!*/
			var tableInfo = GetDocumentTableInfo();
			if (tableInfo != null)
			{
				var group = GetFieldGroup(groupName, tableInfo.Fields); //groups exist in this case
				if (group != null)
					return group;
			}
			return base.GetAssociatedFieldGroup(groupName);
		}
		/// <summary>
		/// Gets the associated field info
		/// </summary>
		/// <param name="fieldName">Name of the field.</param>
		/// <param name="findInCommonFields">Whether to fall back to common fields when the row has no table info.</param>
		/// <returns>FieldInfo or null</returns>
		private FieldInfo GetAssociatedFieldInfoInternal(string fieldName, bool findInCommonFields)
		{
			var tableInfo = GetDocumentTableInfo();
			if (tableInfo != null)
			{
				var finfo = tableInfo.Fields.FindByFieldName(fieldName);
				if (finfo != null)
					return finfo;
			}
			else
				if (findInCommonFields == false)
					return null;
			return base.GetAssociatedFieldInfo(fieldName);
		}

		#region Parent

		private RowCollection _parentCollection;
		/// <summary>
		/// Gets the parent collection.
		/// </summary>
		/// <value>The parent collection.</value>
		[XmlSerializable(XmlSerializationType.Attribute)]
		internal RowCollection ParentCollection
		{
			get { return _parentCollection; }
		}
		/// <summary>
		/// internal function for fast setup of parent row collection inside collection.
		/// no notification 
		/// </summary>
		/// <param name="rc"></param>
		internal void InternalSetRowCollection(RowCollection rc)
		{
			if (!Object.ReferenceEquals(_parentCollection, rc))
				_parentCollection = rc;
		}

		#endregion Parent

		/// <summary>
		/// Gets the field.
		/// </summary>
		/// <param name="fieldName">Name of the field.</param>
		/// <returns></returns>
		public override object GetField(string fieldName)
		{
			// A detached row first reads its own field list, then falls back to the base lookup.
			if (ParentTable == null)
			{
				FieldValue headerField = this.Fields.FindByFieldName(fieldName);
				if (headerField != null)
					return headerField.Value;
			}

			return _baseGetField(fieldName, false);
		}

		/// <summary>
		/// Sets the field.
		/// </summary>
		/// <param name="fieldName">Name of the field.</param>
		/// <param name="value">The value.</param>
		public override void SetField(string fieldName, object value)
		{
			SetField(fieldName, value, false);
		}

		/// <summary>
		/// Sets the field.
		/// </summary>
		/// <param name="fieldName">Name of the field.</param>
		/// <param name="value">The value.</param>
		/// <param name="preventUpdateIndex">if set to <c>true</c> [prevent update index].</param>
		[Intellisense(false)]
		public override void SetField(string fieldName, object value, bool preventUpdateIndex)
		{
			object oldValue = null;
			// The index is updated only for a field indexed by the parent collection and not
			// suppressed by the caller; the old value must be read before base.SetField overwrites
			// it, or the index cannot find the entry to move.
			bool callUpdateFieldIndex = (!preventUpdateIndex) && (ParentCollection != null) && (ParentCollection.ContainsFieldIndex(fieldName));
			if (callUpdateFieldIndex)
				oldValue = GetField(fieldName);//have to be called before real assigment

            base.SetField(fieldName, value, preventUpdateIndex);
			// Field writes go straight to the SQL table only for SQL-backed tables outside remote
			// proxy collections, and only for fields declared in the table info.
			if ((ParentTable != null) && (ParentTable.Info != null) && (ParentTable.Info.IsSQLTable))
			{
				if ((ParentCollection == null) || (!ParentCollection.IsRemoteProxyCollection))
				{
					if(ParentTable.Info.Fields.FindByFieldName(fieldName) != null)
						UpdateSQLTable();
				}
			}
			if (callUpdateFieldIndex)
				ParentCollection.UpdateFieldIndex(this, fieldName, oldValue, value);
		}

		private void UpdateSQLTable()
		{
			// A row in a RowSQLCollection updates through its collection; otherwise the static
			// update works from the table info alone.
			RowSQLCollection SQLRC = ParentCollection as RowSQLCollection;
			if (SQLRC == null)
				RowSQLCollection.UpdateFieldValue(ParentTable.Info, this);
			else
				SQLRC.UpdateFieldValue(this);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Row"/> class.
		/// For xml deserialization.
		/// </summary>
		/// <param name="schema">The schema.</param>
		/// <param name="formater">The formater.</param>
		public Row(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			string s = "";
			string v = "";
			int skipCount = 0;
			while (formater.ReadAttribute(out s, out v))
			{
				if (s == "clr:Type")
				{
					skipCount++;
					continue;
				}
				// Only the first "clr:Type" attribute is expected; once a second one has been
				// seen, the first non-type attribute after it ends attribute reading.
				if (skipCount > 1) //прерываем на первом реальном атрибуте
					break;
				if (s == "uid")
				{
					uid = v;
				}
				else
				{
					FieldValue fv = new FieldValue();
					int pos = s.IndexOf('_');//ищем разделитель
					if (pos != -1)
					{
						string t = s.Substring(0, pos);//ищем тип
						string fieldName = "";
                        Type st = null;

                        // Only prefixes from the primitive whitelist are resolved, so a field such
                        // as "my_name" is not taken as type "my".
                        if (TypesForField.Contains(t))
                        {
                            st = formater.TypeProvider.GetType(t);
                        }

						// A prefix that is not in TypesForField or not resolved by the type
						// provider means the underscore belongs to the field name, so the whole
						// attribute name is kept as a string field.
						if (st == null)
						{
							st = typeof(string);
							fieldName = s; //у нас нет типа, данные - строчка, и имя отледа - полная строчка
						}
						else
						{
							fieldName = s.Substring(pos + 1);
						}
                        // Conversion failure yields null, and the raw string is kept instead, so a
                        // malformed typed attribute still loads as text rather than being dropped.
                        object constv = Convertion.Convert(v, st);
						if (constv == null) //если тупо не получилось - берем строку
							constv = v;
						fv.FieldName = fieldName;
						fv.Value = constv;
						fields.Add(fv);
					}
					else //либо тип не передаем, хотя так не должно быть
					{
						fv.FieldName = s;
						fv.Value = v;
						fields.Add(fv);
					}
				}
			}
			object value = null;
			while (formater.ReadNode(this, schema, out s, out value))
			{
				if (value != null)
				{
					FieldValue fv = new FieldValue();
					fv.FieldName = s;
					fv.Value = value;
					fields.Add(fv);
				}
			}
		}

		/// <summary>
		/// Write XML Object Data.
		/// </summary>
		/// <param name="schema">The schema.</param>
		/// <param name="formater">The formater.</param>
		public virtual void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			if (!String.IsNullOrEmpty(uid))
				formater.WriteAttribute(schema, "uid", uid, false);

			FieldValueCollection nodeFields = new FieldValueCollection();
			foreach (FieldValue value in fields)
			{
				if (value.Value != null && !string.IsNullOrEmpty(value.FieldName))
				{
					Type t = value.Value.GetType();
					if (t.IsPrimitive || t == typeof(DateTime) || t == typeof(decimal))
					{
						// Primitive, DateTime and decimal values are written as
						// "TypeName_FieldName", e.g. an int field Qty becomes attribute
						// "Int32_Qty"; the reading constructor splits on the first underscore to
						// restore the type.
						string attrName = t.Name + "_" + value.FieldName;
						formater.WriteAttribute(schema, attrName, value.Value, false);
					}
					else if (t == typeof(String))
					{
						// Strings are written under the bare field name, so a string field whose
						// name has a whitelisted prefix such as "Int32_" would be read back as a
						// typed field.
						formater.WriteAttribute(schema, value.FieldName, value.Value);
					}
					else
					{
						// Values that cannot be attributes are written as child nodes after all
						// attributes, because the reader consumes every attribute before reading
						// nodes.
						nodeFields.Add(value);
					}
				}
			}
			foreach (FieldValue value in nodeFields)
			{
				formater.WriteNode(schema, value.FieldName, value.Value);
			}
		}

		/// <summary>
		/// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
		/// <returns>
		/// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
		/// </returns>
		public override bool Equals(object obj)
		{
			Row row = obj as Row;
			if (row == null)
				return false;
			// When either row has a UID, matching UIDs (ignoring case) decide equality; otherwise
			// the rows must agree on every SQL key field of the first available table info. With
			// no key fields, or no table info, the base comparison decides.
			if ((!String.IsNullOrEmpty(this.Uid)) || (!String.IsNullOrEmpty(row.Uid)))
			{
				if (string.Equals(this.Uid, row.Uid, StringComparison.OrdinalIgnoreCase))
					return true; //Если UID one row для SQL записи то сравнение идет по UID а не по ключам.
				//Дополнительное сравнение по ключам
				if ((this.ParentTable == null) && (row.ParentTable == null))
					return false;
				var di = (this.ParentTable != null) ? this.ParentTable.Info : row.ParentTable.Info;
				if (di != null)
				{
					bool haveKeys = false;
					foreach (var fi in di.Fields)
					{
						if (fi.IsSQLKeyIndex)
						{
							haveKeys = true;
							// Every key field must match; the first mismatch returns false.
							if ((!(bool)GenericMath.Default.Equals(this.GetField(fi.FieldName), row.GetField(fi.FieldName))))
								return false;
						}
					}
					if (haveKeys)
						return true;
				}
			}
			return base.Equals(obj);
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
		/// </returns>
		public override int GetHashCode()
		{
			// Rows equal by UID may differ in keys and rows equal by keys may differ in UID, so
			// only a constant hash agrees with Equals for every pair of equal rows.
			return 17;
		}

		/// <summary>
		/// Converts datarow to string.
		/// </summary>
		/// <returns>A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.</returns>
		public override string ToString()
		{
			List<string> fieldValues = new List<string>(fields.Count);
			foreach (FieldValue fv in fields)
			{
				// String.Concat writes a null value as an empty string.
				fieldValues.Add(String.Concat(fv.Value));
			}
			return String.Join("; ", fieldValues.ToArray());
		}
	}
}
