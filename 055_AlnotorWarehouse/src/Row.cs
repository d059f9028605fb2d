/*
 * Row keeps named field values, can be tied to a DocumentTable and its DocumentTableInfo, and
 * writes itself to XML and reads itself back. Numbers, DateTime and decimal values are written as
 * attributes whose names carry the value's type, strings are written as plain attributes, and
 * other values are written as child nodes. Setting a field on a row whose table is an SQL table
 * writes the change through RowSQLCollection.UpdateFieldValue. RowCollection is an in-memory row
 * list that numbers rows, searches them by uid or field value, and hands queries to the parent
 * table when a saved SQLite query is present. RowSQLCollection sends add, remove, count and clear
 * to the table's SQLite file, with each write made under the connection pool's table lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using Alnotor.Collections;
using Alnotor.Common;
using Alnotor.Common.API;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Parsing;
using Alnotor.Warehouse.SQLite;

namespace Alnotor.Warehouse
{
	[EntityType(EntityTypeCode.Data)]
	[EntityBind("Alnotor.Warehouse.Row")]
	public class Row : Expandable, IXmlSelfSerializable, IServerHostedItem
	{
		/// <summary>
		/// Attribute name that carries the source table name. The client serializer is the only
		/// writer of it, and the XML constructor skips it when reading.
		/// </summary>
		const string FAKE_SOURCE_TABLE_NAME = "STNNN";
		/// <summary>
		/// Type names (Type.Name, such as "Int32", "Boolean", "Single") that the XML constructor
		/// accepts as the prefix before '_' in an attribute name. Any other prefix makes the whole
		/// attribute name the field name, and the value is read as a string.
		/// </summary>
		static StringCollection TypesForField;
		private DocumentTable documentTable;
		private DocumentTableInfo parentTableInfo;
		/// <summary>
		/// An empty uid means "no uid". CreateGuid fills it only while it is empty, and Equals and
		/// the uid searches in RowCollection treat an empty uid as absent.
		/// </summary>
		private string uid = "";
		/// <summary>
		/// A 1-based position. RowCollection.OnInsert sets it, and OnRemove resets it to 0.
		/// </summary>
		private int index;

		/// <summary>
		/// Rows made with new Row() always get a fresh GUID uid. The XML constructor does not chain
		/// to this one, so a deserialized row keeps only a uid read from XML.
		/// </summary>
		public Row()
		{
			this.CreateGuid();
		}

		static Row()
		{
			TypesForField = new StringCollection();
			TypesForField.Add(typeof(bool).Name);
			TypesForField.Add(typeof(System.Int32).Name);
			TypesForField.Add(typeof(System.Int64).Name);

			TypesForField.Add(typeof(double).Name);
			TypesForField.Add(typeof(System.DateTime).Name);
			TypesForField.Add(typeof(decimal).Name);
			TypesForField.Add(typeof(float).Name);

			TypesForField.Add(typeof(byte).Name);
			TypesForField.Add(typeof(sbyte).Name);
			TypesForField.Add(typeof(System.Int16).Name);
			TypesForField.Add(typeof(ushort).Name);
			TypesForField.Add(typeof(uint).Name);
			TypesForField.Add(typeof(ulong).Name);
			TypesForField.Add(typeof(char).Name);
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
		/// The constructor has already filled uid, so this CreateGuid call leaves it unchanged.
		/// </summary>
		public static Row CreateRowWithUid()
		{
			var row = new Row();
			row.CreateGuid();
			return row;
		}

		public override FieldInfo GetAssociatedFieldInfo(string fieldName)
		{
			return GetAssociatedFieldInfoInternal(fieldName, true);
		}

		public override FieldInfo GetAssociatedFieldInfoWritable(string fieldName)
		{
			return GetAssociatedFieldInfoInternal(fieldName, false);
		}

		/// <summary>
		/// Looks up the table info in this order: the explicitly set info first, then the info
		/// registered under the parent table's name. A field declared there wins. When it is
		/// missing, the writable variant (false) stops with null. The read variant falls back to
		/// the base lookup but drops any read-only result from it.
		/// </summary>
		private FieldInfo GetAssociatedFieldInfoInternal(string fieldName, bool findInCommonFields)
		{			
			DocumentTableInfo tableInfo = null;
			if (parentTableInfo != null)
			{
				tableInfo = parentTableInfo;
			}
			else if (this.ParentTable != null)
			{
				tableInfo = Environment.Instance.Tables.FindByName(this.ParentTable.Name);
			}

			// поиск в полях используемой таблицы документа
			if (tableInfo != null)
			{
				FieldInfo fieldInfo = tableInfo.Fields.FindByFieldName(fieldName);
				if (fieldInfo != null)
					return fieldInfo;
			}

			// поиск имени в общей таблице полей
			if (!findInCommonFields)
			{
				return null;
			}

			var groupTypesFieldInfo = base.GetAssociatedFieldInfo(fieldName);
			if (groupTypesFieldInfo != null && groupTypesFieldInfo.ReadOnly)
				return null;

			return groupTypesFieldInfo;
		}

		public string Uid
		{
			get { return this.uid; }
			set { this.uid = value; }
		}

		/// <summary>
		/// Null while the row is detached from a table.
		/// </summary>
		private string SourceTableName
		{
			get
			{
				if (ParentTable == null)
				{
					return null;
				}

				return ParentTable.Name;
			}
		}

		
		public DocumentTable ParentTable
		{
			get
			{
				return this.documentTable;
			}
		}

		/// <summary>
		/// Only stores the reference. Attaching or detaching does not touch field values, and
		/// RowCollection.SetFieldByQuery relies on this to detach a row briefly.
		/// </summary>
		internal void InternalSetDocumentTable( DocumentTable documentTable)
		{
			this.documentTable = documentTable;
		}

		/// <summary>
		/// Stores the info, then rebuilds the field list so that each field known to the table is
		/// set again under its declared FieldName. Unknown fields keep their own names. Every value
		/// goes back through SetField, so an attached SQL table and the OnDataModified event both
		/// see these writes.
		/// </summary>
		internal void internalSetDocumentTableInfo(DocumentTableInfo tableInfo)
		{
			this.parentTableInfo = tableInfo;
			//conveert fields using info
			if (Fields.Count > 0)
			{
				// Takes a snapshot first, because Fields is cleared and refilled inside the loop.
				FieldValue[] newFields = Fields.ToArray();
				Fields.Clear();

				foreach (FieldValue fieldValue in newFields)
				{
					FieldInfo fInfo = GetAssociatedFieldInfo(fieldValue.FieldName);
					if (fInfo != null)
					{
						SetField(fInfo.FieldName, fieldValue.Value);
					}
					else
					{
						SetField(fieldValue.FieldName, fieldValue.Value);
					}
				}
			}
		}

		[ComVisible(false)]
		public void InternalSetUid(string uidvalue)
		{
			this.uid = uidvalue;
		}

		internal void CreateGuid()
		{
			if (string.IsNullOrEmpty(uid))
			{
				uid = Guid.NewGuid().ToString();
			}
		}

		[XmlSerializable(XmlSerializationType.NotSerialize)]
		[ApiNonSerializable]
		public int Index
		{
			get
			{
				return index;
			}
			set
			{
				index = value;
			}
		}

		/// <summary>
		/// The copy gets a new uid from the constructor and receives each field name/value pair
		/// through SetField. It has no parent table, table info, Index or event handlers.
		/// </summary>
		public Row Clone()
		{
			var row = new Row();
			row.CreateGuid();

			foreach (FieldValue fval in this.fields)
				row.SetField(fval.FieldName, fval.Value);

			return row;
		}

		/// <summary>
		/// A detached row reads its own field list directly. An attached row, or a name that is not
		/// in the list, goes through the base lookup.
		/// </summary>
		public override object GetField(string fieldName)
		{
			//это нужно для оптимизации обращений к полям строки
			if (this.ParentTable == null)
			{
				FieldValue fValue = Fields.FindByFieldName(fieldName);
				if (fValue != null)
				{
					return fValue.Value;
				}
			}

			return _baseGetField(fieldName, false);
		}

		/// <summary>
		/// The old value is read before the base write so the event can report both values. The SQL
		/// write-back runs before event handlers are called.
		/// </summary>
		public override void SetField(string fieldName, object value)
		{			
			object oldValue = fields[fieldName];
			base.SetField(fieldName, value);
			if (ParentTable?.Info != null && ParentTable.Info.IsSQLTable)
			{
				UpdateSQLTable();
			}

			// Both operands are object, so != compares references. Two separately boxed equal
			// numbers, for example 5 and 5, therefore count as a change and still raise the event.
			if (OnDataModified != null && oldValue != value)
				OnDataModified(this, fieldName, oldValue, value);
		}

		[ComVisible(false)]
		public delegate void OnDataModifiedEventHandler(Row row, string fieldName, object oldValue, object newValue);

		public event OnDataModifiedEventHandler OnDataModified;

		private int _originalIndex;
		[ComVisible(false)]
		public int OriginalIndex
		{
			get { return _originalIndex; }
			set { _originalIndex = value; }
		}

		/// <summary>
		/// Does nothing unless the parent table's Rows is a RowSQLCollection.
		/// </summary>
		private void UpdateSQLTable()
		{
			RowSQLCollection sqlTable = ParentTable?.Rows as RowSQLCollection;
			sqlTable?.UpdateFieldValue(this);
		}

		/// <summary>
		/// Joins the field values with "; ", and null values become empty text. For example, A=1,
		/// B=null, C="x" gives "1; ; x".
		/// </summary>
		public override string ToString()
		{
			List<string> vals = new List<string>(fields.Count);

			foreach (FieldValue fval in fields)
			{
				vals.Add(fval.Value + "");
			}

			return string.Join("; ", vals.ToArray());
		}

		/// <summary>
		/// Rows equal by uid may differ in keys and rows equal by keys may differ in uid, so only
		/// a constant hash agrees with Equals for every pair of equal rows.
		/// </summary>
		public override int GetHashCode()
		{
			return 17;
		}

		/// <summary>
		/// Rows are equal when their uids match. Rows with different uids, at least one of them
		/// attached, are compared on the first field marked IsSQLKeyIndex. For example, uids "a"
		/// and "b" with Code=5 on both count as equal. With no uid on either side, no table info or
		/// no key field, the base comparison decides.
		/// </summary>
		public override bool Equals(object obj)
		{
			Row row = obj as Row;

			if (row == null)
			{
				return false;
			}
			else if (!string.IsNullOrEmpty(this.Uid) || !string.IsNullOrEmpty(row.Uid))
			{
				//если uid-ы строк совпадают, то считаем, что объекты совпадают
				if (this.Uid == row.Uid)
				{
					return true;
				}

				//если uid-ы заполнены и не такие строки отличаются(такая ситуация может возникнуть в результате запроса из таблицы на устройстве)
				if (this.ParentTable == null && row.ParentTable == null)
				{
					return false;
				}

				// The table info of this row is used first. The other row's info is used only when
				// this row is detached, and a null Info falls through to base.Equals.
				DocumentTableInfo tableInfo = (this.ParentTable != null) ? this.ParentTable.Info : row.ParentTable.Info;

				//если для поля описана метка, что используем для сравнения это поле, то сравниваем только это поле
				if (tableInfo != null)
				{
					foreach (FieldInfo fInfo in tableInfo.Fields)
					{
						if (fInfo.IsSQLKeyIndex)
						{
							return Convertion.ToBoolean(GenericMath.Default.Equals(this.GetField(fInfo.FieldName), row.GetField(fInfo.FieldName)));
						}
					}
				}
			}

			return base.Equals(obj);
		}

		/// <summary>
		/// Reads attributes in a loop: "uid" goes to the uid, the source-table attribute is
		/// skipped, and the rest become fields. Child nodes with non-null values follow. Fields are
		/// added to the list directly, so no SQL write-back or OnDataModified event happens during
		/// reading.
		/// </summary>
		private Row(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			string nameAttribute = "";
			string valueAttribute = "";

			while (formater.ReadAttribute(out nameAttribute, out valueAttribute))
			{
				if (nameAttribute == "uid")
				{
					this.uid = valueAttribute;
					continue;
				}

				if (nameAttribute == FAKE_SOURCE_TABLE_NAME)
				{
					continue;
				}

				FieldValue fieldValue = new FieldValue();
				// Only the first '_' splits the name, so the field name may itself contain '_'.
				// For example, "Int32_my_qty" gives field "my_qty" of type Int32, while "Code_1"
				// keeps the name "Code_1" as a string, because "Code" is not a known type.
				int pos = nameAttribute.IndexOf('_');
				if (pos != -1)
				{
					string typeFromAttribute = nameAttribute.Substring(0, pos);
					string actualFieldName = string.Empty;
					Type typeFromXml = null;
					if (TypesForField.Contains(typeFromAttribute))
					{
						// это известный тип из нашей библиотеки - тогда нам не нужно конвертить тип - мы его просто запоминаем
						typeFromXml = formater.TypeProvider.GetType(typeFromAttribute);
					}

					if (typeFromXml == null)
					{
						typeFromXml = typeof(string);
						actualFieldName = nameAttribute;
					}
					else
					{
						actualFieldName = nameAttribute.Substring(pos + 1);
					}

					// If the conversion gives null, the raw attribute text is stored instead.
					object convertValue = Convertion.Convert(valueAttribute, typeFromXml);
					if (convertValue == null)
						convertValue = valueAttribute;

					fieldValue.FieldName = actualFieldName;
					fieldValue.Value = convertValue;
					fields.Add(fieldValue);
				}
				else
				{
					fieldValue.FieldName = nameAttribute;
					fieldValue.Value = valueAttribute;
					fields.Add(fieldValue);
				}
			}

			string nameNode = null;
			object valueNode = null;

			while (formater.ReadNode(this, schema, out nameNode, out valueNode))
			{
				if (valueNode != null)
				{
					FieldValue fieldValue = new FieldValue();
					fieldValue.FieldName = nameNode;
					fieldValue.Value = valueNode;
					fields.Add(fieldValue);
				}
			}
		}

		/// <summary>
		/// Writes the uid when present. Under the client serializer the row also gains a uid if it
		/// has none, and the source table name is added. Null values are skipped, so a null field
		/// is absent after reading back. Typed attributes are written as "TypeName_FieldName".
		/// </summary>
		public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			if (!string.IsNullOrEmpty(uid))
			{
				formater.WriteAttribute(schema, "uid", uid, false);
			}

			if (formater.ContextParams.ContainsKey("ClientSerializer") && (bool)formater.ContextParams["ClientSerializer"])
			{
				if (string.IsNullOrEmpty(uid))
				{
					CreateGuid();
					formater.WriteAttribute(schema, "uid", uid, false);
				}
				if (!String.IsNullOrEmpty(SourceTableName))
				{
					// только для передачи от девайса к серверу пишем имя таблицы. Это фейковый атрибут - чтоб не читать его при чтении на сервере.
					formater.WriteAttribute(schema, FAKE_SOURCE_TABLE_NAME, SourceTableName, false);
				}
			}

			// Non-attribute values are collected and written as nodes only after every attribute
			// has been written, since XML attributes must precede child content.
			FieldValueCollection collectionFieldValue = new FieldValueCollection();
			foreach (FieldValue fieldValue in fields)
			{
				if (fieldValue.Value != null)
				{
					Type typeValue = fieldValue.Value.GetType();
					if (typeValue.IsPrimitive || typeValue == typeof(DateTime) || typeValue == typeof(decimal))
					{
						//атрибут обязательно должен начинаться с буквы, поэтому к типу цифрового значения спереди добавляем "_"
						string nameAttribute = typeValue.Name + "_" + fieldValue.FieldName;
						formater.WriteAttribute(schema, nameAttribute, fieldValue.Value, false);
					}
					else if (typeValue == typeof(string))
					{
						formater.WriteAttribute(schema, fieldValue.FieldName, fieldValue.Value);
					}
					else
					{
						collectionFieldValue.Add(fieldValue);
					}
				}
			}

			foreach (FieldValue fieldValue in collectionFieldValue)
			{
				formater.WriteNode(schema, fieldValue.FieldName, fieldValue.Value);
			}
		}
	}

	/// <summary>
	/// A thread-safe row list that also acts as an IExpandable. Reading a field folds the values of
	/// all rows together, and writing a field sets it on every row, either through one SQL update
	/// or row by row.
	/// </summary>
	[EntityType(EntityTypeCode.DataCollection)]
	public class RowCollection : ThreadSafeCollection<Row>, ISerializable, IServerHostedItemCollection, IExpandable, Compact.IQueryable
	{
		/// <summary>
		/// Set by SaveQuery. Together with ParentTable and ParentTableInfo, this decides whether
		/// the collection counts as the result of an SQLite query.
		/// </summary>
		private DocumentQuery _savedQuery;
		private SQLiteQueryInfo _sqliteQueryInfo;
		internal DocumentTable ParentTable;
		internal DocumentTableInfo ParentTableInfo;	
		private Type thisType;
		
		public void SaveQuery(DocumentQuery dq, SQLiteQueryInfo sqi)
		{
			this._savedQuery = dq;
			this._sqliteQueryInfo = sqi;
		}

		/// <summary>
		/// Updates every row matched by the saved query in the table file with a single
		/// UpdateQueryValue call, then mirrors the value into each in-memory row. Each row is
		/// detached during its SetField, so Row.SetField does not issue a second, per-row SQL
		/// update. The finally block restores the table even if SetField throws.
		/// </summary>
		protected virtual bool SetFieldByQuery(string fieldName, object fieldValue)
		{
			if (!IsSQLQuerySource)
			{
				return false;
			}

			RowSQLCollection.UpdateQueryValue(this.ParentTableInfo, this._sqliteQueryInfo,
				fieldName, fieldValue);
			foreach (Row row in this)
			{
				var oldTable = row.ParentTable;
				try
				{
					row.InternalSetDocumentTable(null);
					row.SetField(fieldName, fieldValue);
				}
				finally
				{
					row.InternalSetDocumentTable(oldTable);
				}
			}

			return true;
		}
		
		/// <summary>
		/// True only when all four references are non-null.
		/// </summary>
		private bool IsSQLQuerySource
		{
			get {
				return _savedQuery != null &&  _sqliteQueryInfo != null &&
					ParentTableInfo != null && ParentTable != null;
			}
		}
		
		public virtual object SelectLine( ILocalScope localScope, DocumentQuery dq)
		{
			//если задан запрос.....
			return dq.SelectLine(this, localScope, false);
		}

		/// <summary>
		/// With a saved SQLite query, the parent table runs the selection in SQLite. Otherwise the
		/// query is evaluated in .NET over the rows held in this collection.
		/// </summary>
		public virtual ICollection SelectLines(ILocalScope localScope,DocumentQuery dq)
		{
			ICollection result;
			if (this.IsSQLQuerySource)
			{				
				try
				{
					result = this.ParentTable.SelectLines(localScope, this._sqliteQueryInfo, dq);
				} catch(SQLiteUnsupportedComplexQuery )
				{
					//SQLite не заимплементил некоторые функции,  мы не можем в SQLite их написать в виде View,
					//нам преходится их выполнять на .NET
					//Exception ex - не ловим целенаправленно, чтоб не было ужасного "Warning InnerException", в debug
					//нужно, чтоб запрос обработался именно тут.
					result = dq.SelectLines(this, localScope, false);
				}
			}
			else
			{
				//если задан запрос.....
				return dq.SelectLines(this, localScope, false);
			}

			return result;
		}

		public int DeleteLines(ILocalScope localScope, DocumentQuery dq)
		{
			return dq.DeleteLines(this, localScope, false);
		}

		public RowCollection()
		{
		}

		/// <summary>
		/// Passes the info only to rows already in the collection. OnInsert does not apply it to
		/// rows added later, and the same holds for internalSetDocumentTable below.
		/// </summary>
		public void SetDocumentTableInfo(DocumentTableInfo tableInfo)
		{
			this.ParentTableInfo = tableInfo;

			foreach (Row row in this)
			{
				row.internalSetDocumentTableInfo(tableInfo);
			}
		}

		internal void internalSetDocumentTable(DocumentTable documentTable)
		{
			this.ParentTable = documentTable;

			foreach (Row row in this)
			{
				row.InternalSetDocumentTable(documentTable);
			}
		}
		
		public string TableName
		{
			get
			{
				return (ParentTable == null)? null : ParentTable.Name;
			}
		}

		private RowCollection(SerializationInfo info, StreamingContext context)
		{

		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{

		}

		/// <summary>
		/// Index is the zero-based insert position plus 1, so the first row gets 1. The Added event
		/// receives the zero-based index. Other rows are not renumbered here.
		/// </summary>
		protected override void OnInsert( int index, Row obj)
		{
			base.OnInsert(index, obj);
			obj.Index = index+1;
			if (Added != null)
				Added(this, obj, index);
		}

		/// <summary>
		/// Returns the number of rows passed in, not the number actually removed, so rows not in
		/// this collection are counted too.
		/// </summary>
		public virtual int Remove(RowCollection rows)
		{
			if (rows == null)
			{
				return 0;
			}

			int result = rows.Count;
			foreach (Row row in rows)
			{
				base.Remove(row);
			}

			return result;
		}
		/// <summary>
		/// Setting Index to 0 marks the row as no longer placed in a collection.
		/// </summary>
		protected override void OnRemove( int index, Row value)
		{
			value.Index = 0;
			if (Removed != null)
				Removed(this, value, index);
		}

		#region event calls

		public event CollectionChangeEventHandler Added;
		public event CollectionChangeEventHandler Removed;
		#endregion

		public Row AddNewRow()
		{
			Row row = new Row();
			Add(row);
			return row;
		}

		
		public Row AddNew()
		{
			Row row = AddNewRow();
			row.CreateGuid();
			return row;
		}

		/// <summary>
		/// A linear scan by uid. A null or empty uid returns null.
		/// </summary>
		public virtual Row FindByUid(string uid)
		{
			int index = FindIndexByUidInt(uid);
			if (index < 0)
				return null;
			return this[index];
		}

		/// <summary>
		/// Returns the first row whose value matches. A null stored value matches a null argument
		/// or one whose ToString() is empty, such as "". Otherwise the stored value's Equals
		/// decides, so a boxed int 5 does not match a long 5.
		/// </summary>
		public virtual Row Find(string strFieldName, object objValue)
		{
			foreach (Row row in this)
				{
					object oRow = row.GetField(strFieldName);
					if (oRow == null)
					{
						if (objValue == null || objValue.ToString() == "")
							return row;
					}
					else if (oRow.Equals(objValue))
						return row;
			}
			return null;
		}

		IServerHostedItem IServerHostedItemCollection.FindByUid(string uid)
		{
			return FindByUid(uid);
		}

		/// <summary>
		/// Uses the same matching rule as Find, but collects all matches into a new RowCollection.
		/// </summary>
		public virtual RowCollection FindByField(string strFieldName, object objValue)
		{
			RowCollection rows = new RowCollection();
			foreach (Row row in this)
				{
					object oRow = row.GetField(strFieldName);
					if (oRow == null)
					{
						if (objValue == null || objValue.ToString() == "")
							rows.Add(row);
					}
					else if (oRow.Equals(objValue))
						rows.Add(row);
			}
			return rows;
		}

		public virtual Row FindFirstByField(string fieldName, object value)
		{
			return Find(fieldName, value);
		}

		/// <summary>
		/// Matches by uid, not by reference. A row without a uid gives -1 even if it is in the
		/// list, and a different object with the same uid gives that row's position.
		/// </summary>
		public override int IndexOf( Row obj)
		{
			if (obj == null ||
				string.IsNullOrEmpty(obj.Uid))
			{
				return -1;
			}
			return FindIndexByUidInt(obj.Uid);
		}

		/// <summary>
		/// Counts positions while enumerating and returns the first match.
		/// </summary>
		int FindIndexByUidInt(string uid)
		{	
			if (string.IsNullOrEmpty(uid))
			{
				return -1;
			}
			int index = 0;
			foreach (Row item in this)
			{
				if (item.Uid == uid)
				{
					return index;
				}
				index++;
			}
			return -1;
		}

		#region IExpandable Members
		/// <summary>
		/// Returns a new empty collection on every access, so anything added to it is lost.
		/// </summary>
		[Intellisense(false)]
 		public FieldValueCollection Fields
		{
			get { return new FieldValueCollection(); }
		}

		[Intellisense(false)]
		public System.Reflection.PropertyInfo GetProperty(string propertyName, FieldInfoCollection declaredFields)
		{
			return null;
		}

  		[Intellisense(false)]
		public System.Reflection.PropertyInfo[] GetProperties(FieldInfoCollection declaredFields)
		{
			return new System.Reflection.PropertyInfo[0];
		}
 
		/// <summary>
		/// A name, matched case-insensitively, is first looked up as a property of this object's
		/// runtime type, including non-public and static properties. For example, "tablename"
		/// returns TableName. Any other name folds that field across all rows. The type is cached
		/// after the first call.
		/// </summary>
		[Intellisense(false)]
		public object GetField(string fieldName)
		{
			if (thisType == null)
 			{
				thisType = GetType();
 			}

			System.Reflection.PropertyInfo pInfo = thisType.GetProperty(fieldName, System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.FlattenHierarchy);
			if (pInfo != null)
			{
				return pInfo.GetValue(this, null);
			}

			return GetCollectionFieldValue(fieldName);
		}

		/// <summary>
		/// Uses the single SQL update when the collection is a query result. Otherwise the value is
		/// set on each row, and each row then does its own SQL write-back.
		/// </summary>
		[Intellisense(false)]
		public virtual void SetField(string fieldName, object value)
		{
			if (SetFieldByQuery(fieldName, value))
			{
				return;
			}

			foreach (Row item in this)
			{
				item.SetField(fieldName, value);
			}
		}

		private object GetCollectionFieldValue(string fieldName)
		{
			//в этой функции сделана важная оптимизация - помещение итогового кода в отдельную функцию, чтоб итерационный метод не блокировал результирующий
			//метод
			return GetCollectionFieldValueByCycle(fieldName);
		}

		/// <summary>
		/// The result starts at null and folds in each row's value with FieldFetch.Add, in
		/// collection order. An empty collection returns null.
		/// </summary>
		private object GetCollectionFieldValueByCycle(string fieldName)
		{
			object result = null;

			foreach (Row item in this)
			{
				result = DocumentQuery.FieldFetch.Add(result, item.GetField(fieldName));
			}

			return result;
		}
		#endregion IExpandable Members
	}

	/// <summary>
	/// Rows live in the parent table's SQLite file rather than in the in-memory list. Writes take
	/// the connection pool's table lock, and the lock is released in a finally block.
	/// </summary>
	[ComVisible(false)]
	public class RowSQLCollection : RowCollection, IList
	{		
		public RowSQLCollection() : base()
		{
		}

		protected override void OnInsert(int index, Row obj)
		{
			base.OnInsert(index, obj);
			obj.Index = index + 1;
		}

		/// <summary>
		/// base.OnRemove is not called here, so this collection does not raise the Removed event.
		/// </summary>
		protected override void OnRemove(int index, Row value)
		{
			value.Index = 0;
		}

		/// <summary>
		/// Returns 0 for any Row, whatever Add(Row) itself reports, and returns -1 for anything
		/// else.
		/// </summary>
		int IList.Add(object obj)
		{
			if (obj is Row)
			{
				Add(obj as Row);
				return 0;
			}
			else
			{
				return -1;
			}
		}
		
		/// <summary>
		/// The count comes from the table file's record count, not from the in-memory list, and
		/// requires ParentTable to be set.
		/// </summary>
		protected override int GetCount()
		{			
			using (var tableFile = DocumentTable.GetTableFile(this.ParentTable.Info))
			{
				return (int)tableFile.EnvironmentTable.RecordsCount;
			}
		}		
		
		public override RowCollection FindByField(string strFieldName, object objValue)
		{
			if (ParentTable != null)
			{
				return ParentTable.FindByField(strFieldName, objValue);
			}

			return base.FindByField(strFieldName, objValue);
		}

		public override Row Find(string strFieldName,object objValue)
		{
			if (ParentTable != null)
			{
				return ParentTable.Find(strFieldName, objValue);
			}

			return base.Find(strFieldName, objValue);
		}

		public override object SelectLine(ILocalScope localScope, DocumentQuery dq)
		{
			if (ParentTable != null)
			{
				return ParentTable.SelectLine(localScope,dq);
			}

			return base.SelectLine(localScope, dq);
		}

		public override ICollection SelectLines(ILocalScope localScope, DocumentQuery dq)
		{
			if (ParentTable != null)
			{
				return ParentTable.SelectLines(localScope, dq);
			}

			return base.SelectLines(localScope, dq);
		}
		
		/// <summary>
		/// Does nothing when the input is null or the table has no info. All rows are attached
		/// first, then written with one shared FieldInfoCache and committed as one transaction. On
		/// any exception the transaction is rolled back and the exception rethrown, but the rows
		/// stay attached.
		/// </summary>
		protected override void AddRangeInternal(IEnumerable collection)
		{
			if (collection == null)
				return;

			if (this.ParentTable == null || this.ParentTable.Info == null)
				return;

			using (var tableFile = DocumentTable.GetTableFile(this.ParentTable.Info, true))
			{
				try
				{
					var cacheInfo = new SQLiteTableCommon.FieldInfoCache();
					foreach (Row row in collection)
					{
						row.InternalSetDocumentTable(this.ParentTable);
					}

					foreach (Row row in collection)
					{
						tableFile.EnvironmentTable.AddRow(row, cacheInfo);
					}

					SQLiteTransactionManager.Instance.CommitTrans(tableFile.FileName);
				}
				catch
				{
					SQLiteTransactionManager.Instance.RollbackTrans(tableFile.FileName);
					throw;
				}
			}
		}
		
		/// <summary>
		/// Requests an application transaction for the table's file. A null info is ignored.
		/// </summary>
		private static void AutoBeginServerOperationTransaction(DocumentTableInfo dti)
		{
			if (dti == null) return;
			string fileName = dti.GetTableFileName();
			SQLiteTransactionManager.Instance.RequestActionsApplicationTransaction(fileName, dti, true);
		}

		#region IList Members

		/// <summary>
		/// Stores the row only in the SQLite file. base.Add is not called, so the in-memory list
		/// and the Added event are untouched. Returns 0 on success and -1 when there is no table or
		/// the write fails; the failure is logged rather than thrown.
		/// </summary>
		public override int Add(Row row)
		{
			if (row == null)
			{
				throw new ArgumentException("Попытка добавить в таблицу пустую строку", "row");
			}
			
			var cacheInfo = new SQLiteTableCommon.FieldInfoCache();
			if (ParentTable != null && ParentTable.Info != null)
			{
				AutoBeginServerOperationTransaction(ParentTable.Info);
				using (var tableFile = DocumentTable.GetTableFile(ParentTable.Info))
				{
					try
					{
						SQLiteConnectionPool.Instance.LockTableAndCloseConnections(tableFile.FileName);
						row.InternalSetDocumentTable(ParentTable);
						tableFile.EnvironmentTable.AddRow(row, cacheInfo);
						return 0;
					}
					catch(Exception ex)
					{
						Log.Write(ex);
						return -1;
					}
					finally
					{
						SQLiteConnectionPool.Instance.ReleaseTableWrite(tableFile.FileName);
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// Reuses RemoveRows by wrapping the single row in a temporary collection, then detaches
		/// the row. Exceptions propagate after the lock is released. Returns false when there is no
		/// table.
		/// </summary>
		public override bool Remove( Row row)
		{
			if (row == null)
			{
				return false;
			}

			if (ParentTable != null && ParentTable.Info != null)
			{
				AutoBeginServerOperationTransaction(ParentTable.Info);
				using (var tableFile = DocumentTable.GetTableFile(ParentTable.Info))
				{
					SQLiteConnectionPool.Instance.LockTableAndCloseConnections(tableFile.FileName);
					try
					{
						if (tableFile == null || tableFile.EnvironmentTable == null)
						{
							Log.Write(string.Format("Не удалось удалить из SQL таблицы строку. TableFile пустой."));
							return false;
						}

						var tempCollection = new RowCollection();
						tempCollection.Add(row);

						tableFile.EnvironmentTable.RemoveRows(tempCollection);
						row.InternalSetDocumentTable(null);
					}
					finally
					{
						SQLiteConnectionPool.Instance.ReleaseTableWrite(tableFile.FileName);
					}
				}
				return true;
			}

			return false;
		}

		/// <summary>
		/// Runs as one committed transaction, like AddRangeInternal, and rolls back and rethrows on
		/// failure. Returns the number of rows passed in.
		/// </summary>
		public override int Remove(RowCollection rows)
		{
			if (rows == null || rows.Count == 0)
			{
				return 0;
			}

			if (ParentTable != null && ParentTable.Info != null)
			{
				using (var tableFile = DocumentTable.GetTableFile(ParentTable.Info, true))
				{
					try
					{
						tableFile.EnvironmentTable.RemoveRows(rows);
						foreach (Row row in rows)
						{
							row.InternalSetDocumentTable(null);
						}

						SQLiteTransactionManager.Instance.CommitTrans(tableFile.FileName);
					}
					catch
					{
						SQLiteTransactionManager.Instance.RollbackTrans(tableFile.FileName);
						throw;
					}
				}

				return rows.Count;
			}

			return 0;
		}

		/// <summary>
		/// Clears the in-memory list, then deletes the whole table file after closing pooled
		/// connections to it under the table lock.
		/// </summary>
		public override void Clear()
		{
			base.Clear();
			if (ParentTable != null && ParentTable.Info != null)
			{
				using (var tableFile = DocumentTable.GetTableFile(ParentTable.Info))
				{
					if (tableFile == null || tableFile.EnvironmentTable == null)
					{
						return;
					}
					
					string fileName = tableFile.FileName;
					SQLiteConnectionPool.Instance.LockTableAndCloseConnections(fileName);
					try
					{
						SQLiteConnectionPool.Instance.CloseConnections(fileName);
						System.IO.File.Delete(fileName);
					}
					finally
					{
						SQLiteConnectionPool.Instance.ReleaseTableWrite(fileName);
					}
				}
			}
		}
		#endregion

		#region internal for SQL creator

		/// <summary>
		/// Reached from Row.SetField through UpdateSQLTable, and rewrites the whole row in the
		/// table file.
		/// </summary>
		internal void UpdateFieldValue(Row row)
		{
			if (row == null)
			{
				return;
			}

			if (ParentTable != null && ParentTable.Info != null)
			{
				AutoBeginServerOperationTransaction(ParentTable.Info);
				using (var tableFile = DocumentTable.GetTableFile(ParentTable.Info))
				{
					try
					{
						SQLiteConnectionPool.Instance.LockTableAndCloseConnections(tableFile.FileName);
						if (tableFile == null || tableFile.EnvironmentTable == null)
						{
							Log.Write(string.Format("Не удалось обновить в SQL таблице строку. TableFile пустой."));
						}
						tableFile.EnvironmentTable.UpdateRow(row);
					}
					finally
					{
						SQLiteConnectionPool.Instance.ReleaseTableWrite(tableFile.FileName);
					}
				}
			}
		}

		/// <summary>
		/// Sets fieldName to fieldValue for the rows selected by qinfo with one Update call on the
		/// table file. A null tableInfo throws ArgumentException, and a missing table file is
		/// logged and throws InvalidOperationException.
		/// </summary>
		public static void UpdateQueryValue(DocumentTableInfo tableInfo, SQLiteQueryInfo qinfo,
			string fieldName, object fieldValue)
		{
			if (tableInfo == null)
			{
				throw new ArgumentException("tableInfo");
			}
			AutoBeginServerOperationTransaction(tableInfo);
			using (var tableFile = DocumentTable.GetTableFile(tableInfo))
			{
				try
				{
					SQLiteConnectionPool.Instance.LockTableAndCloseConnections(tableFile.FileName);
					if (tableFile == null || tableFile.EnvironmentTable == null)
					{
						Log.Write(string.Format("Не удалось обновить в SQL таблице строку. TableFile пустой."));
						throw new InvalidOperationException(string.Format(LR.GetLog("Error updating table {0}"), tableInfo.Name));
					}
					tableFile.EnvironmentTable.Update(fieldName, fieldValue, qinfo);
				}
				finally
				{
					SQLiteConnectionPool.Instance.ReleaseTableWrite(tableFile.FileName);
				}
			}
		}
		#endregion
	}
}
