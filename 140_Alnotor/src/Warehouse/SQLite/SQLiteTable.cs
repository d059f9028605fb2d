/*
 * Maps a base table in an SQLite file onto a dictionary of field descriptors, and builds and runs
 * the SQL that creates, reads, changes and drops that table and its side tables. The side tables
 * are '<name>_Version' (one row holding a version string and a last change date) and
 * '<name>_Struct' (one row per field, used to rebuild the field set when the file is opened
 * again). Field descriptors in _fields drive every generated statement: CREATE TABLE, index
 * scripts, INSERT, UPDATE, DELETE and SELECT. Insert, update and remove commands are cached
 * together with the list of fields behind their parameters, and they are released whenever the
 * field set or the connection changes. Each method opens a connection only if none is open and
 * closes only what it opened, so an open transaction from BeginTrans is shared by every call until
 * CommitTrans or RollbackTrans.
 */
using MultiLang;
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SQLite;
using System.Data;

using System.Diagnostics;
using System.Runtime.InteropServices;
using System.IO;

namespace Alnotor.Warehouse.SQLite
{
	/// <summary>
	/// Abstract base for typed SQLite tables; subclasses call Initialize (directly or through the
	/// four-argument constructor) and then use the protected Insert, Update, Remove and Select
	/// methods with lists of field values.
	/// </summary>
	[ComVisible(false)]
	public abstract class SQLiteTable : IDisposable
	{
		/// <summary>
		/// Column of the version table that holds the last change time; older version tables may
		/// lack it, so its presence is checked before it is read or written.
		/// </summary>
		public const string LAST_CHANGE_DATE = "LastChangeDate";
		/// <summary>
		/// FieldIndex value that marks the row of the struct table carrying the multi-column index
		/// list instead of a field; ReadTableStruct skips such rows when building fields.
		/// </summary>
		private const int MULTI_COLUMN_INDEX_FIELD_NUMBER = -1;
		/// <summary>
		/// Name of the unique index on the struct table's FieldIndex column; DropTable drops it
		/// together with the side tables.
		/// </summary>
		private const string UNK_STRUCT_FIELD_INDEX_NAME = "UNK_STRUCT_FIELD_INDEX";
		/// <summary>
		/// Name of the per-row identifier column; it is not part of _fields, and
		/// GetValuesFromReader returns it as the last value of a row.
		/// </summary>
		public const string UID_FIELD_NAME = "__UID__";

		// Перерываем чтение, если столкнулись с этим названием поля
		public const string ENDREAD_FIELD_NAME = "__ENDREAD__";

		/// <summary>
		/// SQLite result code for a constraint violation; WriteTableStruct ignores errors with this
		/// code so that a row hitting the unique FieldIndex index does not stop the write.
		/// </summary>
		protected const int SQLITE_CONSTRAINT = 19;

		/// <summary>
		/// Single ROWID descriptor shared by every table; used wherever a key or value names rowid
		/// but no declared field has that name.
		/// </summary>
		private static SQLiteField _rowidField = new SQLiteField("ROWID", typeof(Int64), false, false, false); 
		
		/// <summary>
		/// Single UID descriptor shared by every table; used for UID columns in INSERT, DELETE and
		/// CREATE TABLE text.
		/// </summary>
		private static SQLiteField _uidField = new SQLiteField(UID_FIELD_NAME, typeof(string), false, false, false);

		/// <summary>
		/// Declared fields keyed by name; the order in which this dictionary enumerates its values
		/// decides the column order in CREATE TABLE and default SELECT, and the FieldIndex numbers
		/// written to the struct table.
		/// </summary>
		private SQLiteFieldDict _fields = new SQLiteFieldDict();

		/// <summary>
		/// Null while no connection is open. Methods that find it null open one and close it again
		/// before returning; a connection left open by BeginTrans is reused and kept.
		/// </summary>
		private SQLiteCustomConnection _connection;
		/// <summary>
		/// Guards opening and closing of _connection so that a null check and the following
		/// assignment happen as one step.
		/// </summary>
		private object _lockConnectionProperty = new object();

		protected SQLiteFile _file;

		/// <summary>
		/// Cached INSERT command; rebuilt when the list of value names changes, and dropped by
		/// ReleaseCommands or when the command is disposed.
		/// </summary>
		private SQLiteCommand _insertCommand;
		private SQLiteCommand _updateCommand;
		private SQLiteCommand _removeCmd;

		/// <summary>
		/// Fields behind the cached insert command, in column order; a field marked case
		/// insensitive owns two consecutive parameters, every other field owns one.
		/// </summary>
		private List<SQLiteField> _insertCmdFields = new List<SQLiteField>();
		private List<SQLiteField> _removeCmdFields = new List<SQLiteField>();
		private List<SQLiteField> _updateCmdFields = new List<SQLiteField>();

		/// <summary>
		/// Raw multi-column index text, such as "Name asc, Date desc; Code": indexes are separated
		/// by semicolons, columns by commas, and a direction may follow a column name after a
		/// space.
		/// </summary>
		private string _multiColumnSearchIndexList;
		/// <summary>
		/// Parsed form of _multiColumnSearchIndexList, built once by GetMultiColumnIndexList and
		/// reset by DropMultiColumnIndex.
		/// </summary>
		private List<List<SQLiteFieldIndex>> _multiIndexList;
		protected string _tableName;

		/// <summary>
		/// Cached row count; it is valid only while _recordsCountValid is true, and Insert, Remove,
		/// RemoveRows and ResetCachedValues clear that flag.
		/// </summary>
		private long _recordsCount;
		private bool _recordsCountValid;

		/// <summary>
		/// Connection currently held by this table, or null when none is open.
		/// </summary>
		public SQLiteCustomConnection Connection
		{
			get { return _connection; }
		}

		/// <summary>
		/// Builds a ready table: Initialize either loads the stored structure or creates the table
		/// with the given fields.
		/// </summary>
		protected SQLiteTable(SQLiteFile file, string tableName, SQLiteField[] fields, string multiColumnIndexList)
		{
			this.Initialize(file, tableName, fields, multiColumnIndexList);
		}

		/// <summary>
		/// Stores the file only; the subclass must call one of the Initialize overloads before the
		/// table is used.
		/// </summary>
		protected SQLiteTable(SQLiteFile file): this()
		{
			_file = file;
		}

		protected SQLiteTable()
		{
		}

		#region Public properties

		public SQLiteFieldDict Fields
		{
			get { return _fields; }
		}

		public string MultiColumnSearchIndexList
		{
			get { return _multiColumnSearchIndexList; }
		}

		#endregion

		#region public methods

		#region Методы преобразованияя DataReader в List<SqLiteFieldValue>

		/// <summary>
		/// Reads columns of the current reader row starting at i and stops after the __ENDREAD__
		/// column, leaving i just past it so that the next call can read the next group of columns
		/// from the same row. Columns without a matching field are skipped. Values equal to
		/// DateTime.MinValue or empty strings are left out. Example: columns A, B, __ENDREAD__, A,
		/// B read from i = 0 return A and B and leave i = 3.
		/// </summary>
		protected List<FieldValue> ReadFields(IDataReader reader, ref int i)
		{
			List<FieldValue> retValue = new List<FieldValue>();

			while (i < reader.FieldCount) { 
				string name = reader.GetName(i);
				if (name == ENDREAD_FIELD_NAME)
				{
					i++;
					break;
				}
				if (this.Fields.ContainsKey(name))
				{
					object value = SQLiteField.SQLiteValueToNet(this.Fields[name].FieldType, reader.GetValue(i));
					if (!((Fields[name].FieldType  == typeof(DateTime) &&  ((DateTime)value).Equals(DateTime.MinValue)) ||
					    (Fields[name].FieldType == typeof(string) &&  string.IsNullOrEmpty((string)value))
						))
					{
						FieldValue fieldValue = new FieldValue(name, value);
						retValue.Add(fieldValue);
					}
				}

				i++;
			}

			return retValue;
		}
		#endregion

		public List<List<SQLiteFieldIndex>> GetMultiColumnIndexList()
		{
			// Returns the cached parse when one exists; DropMultiColumnIndex clears it so that a
			// later call parses again.
			if (_multiIndexList != null) return this._multiIndexList;

			if (string.IsNullOrEmpty(this.MultiColumnSearchIndexList))
			{
				return null;
			}

			string[] listIndexes = this.MultiColumnSearchIndexList.Split(';');
			if (listIndexes.Length == 0) return null;

			this._multiIndexList = new List<List<SQLiteFieldIndex>>();

			foreach (string currentIndex in listIndexes)
			{
				// Each index entry is a comma-separated list of columns, trimmed before it is
				// split.
				string[] listFieldsInIndex = currentIndex.Trim().Split(',');
				if (listFieldsInIndex.Length == 0) continue;
				List<SQLiteFieldIndex> currentIndexColumnList = new List<SQLiteFieldIndex>();
				foreach (string currentIndexColumn in listFieldsInIndex)
				{
					string column = currentIndexColumn.Trim();
					// "Date desc" splits into name Date and direction desc; a bare name keeps
					// direction asc. Tokens after the second one are ignored.
					string[] columnInfo = column.Split(' ');
					string columnName = column;
					string direction = "asc";
					if (columnInfo.Length >= 2)
					{
						columnName = columnInfo[0];
						direction = columnInfo[1];
					}
					SQLiteField sqliteIndexField = this.GetFieldByName(columnName);
					// A column that is not a declared field discards the whole index, not only
					// that column.
					if (sqliteIndexField == null)
					{
						currentIndexColumnList.Clear();
						break;
					}
					SQLiteFieldIndex newFiledIndex = new SQLiteFieldIndex(sqliteIndexField, direction);
					currentIndexColumnList.Add(newFiledIndex);

				}
				if (currentIndexColumnList.Count > 0)
				{
					this._multiIndexList.Add(currentIndexColumnList);
				}
			}

			// A list in which no index survived is stored as null, so callers only have to test
			// for null.
			if (this._multiIndexList.Count <= 0)
			{
				this._multiIndexList = null;
			}

			return this._multiIndexList;
		}
		
		private List<SQLiteFieldValue> _keyValues;

		/// <summary>
		/// Получаем список SQLiteValue соответствующий списку ключей.
		/// Все сделано для того, чтобы для каждого экземпляра объекта получить разные экземпляры SqLiteFieldValues.
		/// </summary>
		protected List<SQLiteFieldValue> CreateKeyValuesList()
		{
			// One entry per key field, in _fields order, each with a null value. The list is built
			// once per table object, and later calls return that same list and its entries, so
			// values set by one caller are still present for the next.
			if (this._keyValues == null)
			{
				this._keyValues = new List<SQLiteFieldValue>();
				foreach (SQLiteField sqliteField in this._fields.Values)
				{
					if (sqliteField.IsKey)
					{
						this._keyValues.Add(new SQLiteFieldValue(sqliteField.FieldName, null));
					}
				}
			}
			return _keyValues;
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Предполагается что файл открывается из TableFieldsCache, когда уже открыт на каком-то этапе
		/// и все проверки, которые в Initialize(file, tableName, fields, multiColumnIndexList) уже выполнялись ранее
		/// мы не должны их переделывать второй раз.
		/// </summary>
		protected void Initialize(SQLiteFile file, string tableName, TableFieldsCache tableFieldsCache)
		{
			// A non-empty _tableName marks the table as initialized; a second call throws, with
			// either overload.
			if (!string.IsNullOrEmpty(this._tableName))
			{
				throw new Exception(MultiLang.TR.Translate("AZ6wuw-302", @"The SQL table is already initialized."));
			}

			this._file = file;
			this._tableName = tableName;
			this._multiColumnSearchIndexList = tableFieldsCache.MultiColumnSearchIndexList;
			// Fields and the multi-column list come from the cache as they are, without reading
			// the struct table or touching the database.
			this._fields = tableFieldsCache.Fields;
			
			if (this._fields.Count <= 0)
				throw new Exception(MultiLang.TR.Translate("AZ6wuw-301", @"The SQL table must contain at least one field"));
		}

		/// <summary>
		/// Chooses one of three paths. If the pool already holds a connection for the file, the
		/// given fields are taken as they are. If the table exists, the stored structure replaces
		/// the given fields. Otherwise the table is created from the given fields. In all cases at
		/// least one field must result.
		/// </summary>
		protected void Initialize(SQLiteFile file, string tableName, SQLiteField[] fields, string multiColumnIndexList)
		{
			if (!string.IsNullOrEmpty(this._tableName))
			{
				throw new Exception(MultiLang.TR.Translate("AZ6wuw-302", @"The SQL table is already initialized."));
			}

			_file = file;
			_tableName = tableName;
			
			// Only the field dictionary is filled on this path: no table, index or struct checks
			// run, and _multiColumnSearchIndexList is not assigned.
			if (SQLiteConnectionPool.Instance.CheckConnectionExist(file.FileName))
			{
				_fields.Clear();
				foreach (SQLiteField field in fields)
					AddField(field);
			}
			else if (IsTableExists)
			{
				// The fields argument is ignored here; the fields and the multi-column list read
				// from the struct table win.
				ReadTableStruct();
				// A UID column without its unique index gets the index, the trigger and filled
				// values, unless the file is read only.
				if (!_file.IsReadOnlyFile && IfContainsUIDColumn() && !IfContainsUIDUniqueIndex())
				{
					Alnotor.Log.Write(string.Format(TR.Translate("AmxAkg-447", "Adding UID column unique index to the table {0} ({1})..."),
						this.TableName, this._file.FileName), Alnotor.Log.LogType.Trace);

					AddUIDColumnAndIndexes(true);

					Alnotor.Log.Write(string.Format(TR.Translate("AmxAkw-448", "Adding UID column unique index to the table {0} ({1}): OK"), 
						this.TableName, this._file.FileName), Alnotor.Log.LogType.Trace);
				}
			}
			else
			{
				// The multi-column list passed in is used only when the table is created here.
				_multiColumnSearchIndexList = multiColumnIndexList;
				InitTableByFieldsArr(fields);
				if (!_file.IsReadOnlyFile)
					this.ValidateUIDColumn();
			}

			if (_fields.Count <= 0)
				throw new Exception(MultiLang.TR.Translate("AZ6wuw-301", @"The SQL table must contain at least one field"));
		}

		/// <summary>
		/// Fields must be in _fields before CreateTable, because the CREATE TABLE and index text is
		/// built from them; WriteTableStruct then records the same set for later openings.
		/// </summary>
		protected virtual void InitTableByFieldsArr(SQLiteField[] fields)
		{
			_fields.Clear();
			foreach (SQLiteField field in fields)
				AddField(field);

			CreateTable();
			WriteTableStruct();
		}

		private void BackUp()
		{
		}

		/// <summary>
		/// Drops indexes first, while _fields and the parsed multi-column list still give the
		/// numbered index names; after that the main table, the version and struct tables and a
		/// leftover temporary table are dropped.
		/// </summary>
		protected virtual void DropTable(bool backUp)
		{
			if (backUp)
				this.BackUp();
		
			DropFieldsIndex();
			DropMultiColumnIndex();
			bool bDispose = CreateOrExistConnection();
			try
			{
				using (SQLiteCommand cmd = _connection.CreateCommand())
				{
					cmd.CommandText = "DROP INDEX IF EXISTS '" + UNK_STRUCT_FIELD_INDEX_NAME + "'";
					cmd.ExecuteNonQuery();
					cmd.CommandText = "DROP TABLE  IF EXISTS " + TableName;
					cmd.ExecuteNonQuery();
					cmd.CommandText = "DROP TABLE IF EXISTS " + TableVersionName;
					cmd.ExecuteNonQuery();
					cmd.CommandText = "DROP TABLE IF EXISTS " + TableStructName;
					cmd.ExecuteNonQuery();
					
					// TableName is quoted, so the trailing quote is removed and added back after
					// the suffix: 'Orders' becomes 'OrdersTempOldTable'.
					string oldTablesName = TableName.Substring(0, TableName.Length - 1) + "TempOldTable'";
					cmd.CommandText = "DROP TABLE IF EXISTS " + oldTablesName;
					cmd.ExecuteNonQuery();
				}
			}
			finally
			{
				if (bDispose)
					this.DisposeConnection();
			}
		}

		protected virtual void DropFieldsIndex()
		{
			ExecuteSQL(GetDropIndexSQL());
		}

		/// <summary>
		/// Resets the parsed list after dropping, so that a later GetMultiColumnIndexList parses
		/// the current text again.
		/// </summary>
		protected virtual void DropMultiColumnIndex()
		{
			ExecuteSQL(GetDropMultiColumnIndexSQL());
			this._multiIndexList = null;
		}

		/// <summary>
		/// Returns false as soon as any character code is 128 or higher; an empty string counts as
		/// ASCII.
		/// </summary>
		private Boolean IsAsciiString(String fieldName)
		{
			String testString = fieldName;
			for (int index = 0; index < testString.Length; index++)
			{
				if ((Int32)testString[index] >= 128)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Lower-cases only names made entirely of ASCII characters; any other name is returned
		/// unchanged.
		/// </summary>
		private String GetFieldName(String fieldName)
		{
			return IsAsciiString(fieldName)? fieldName.ToLower(): fieldName;
		}

		protected bool IfContainsUIDColumn()
		{
			return this.IfContainsColumn(this.TableName, UID_FIELD_NAME);
		}

		protected bool IfContainsColumn(String tableName, String columnName)
		{
			bool bDispose = CreateOrExistConnection();
			try
			{
				using (SQLiteCommand cmd = _connection.CreateCommand())
				{
					cmd.CommandText = String.Format("PRAGMA TABLE_INFO({0})", tableName);

					using (SQLiteDataReader rdr = cmd.ExecuteReader())
					{
						while (rdr.Read())
						{
							if (String.Compare(rdr.GetString(1), columnName, true) == 0) 
							{
								return true;
							}
						}
					}
					return false;
				}
			}
			finally
			{
				if (bDispose)
					this.DisposeConnection();
			}
		}

		/// <summary>
		/// Returns the key field only when exactly one field is a key; with no key field or with
		/// two or more, the result is null.
		/// </summary>
		private SQLiteField FindOnlyOneUniqueField()
		{
			SQLiteField retValue = null;
			foreach (var field in this._fields)
			{
				if (field.Value.IsKey)
				{
					if (retValue == null)
					{
						retValue = field.Value;
					}
					else
					{
						retValue = null;
						break;
					}
				}
			}

			return retValue;
		}

		/// <summary>
		/// Index name 'UNK_IDX_&lt;table&gt;__UID__'; IfContainsUIDUniqueIndex looks for the same
		/// name in sqlite_master, so the two must be changed together.
		/// </summary>
		private string GetUIDUniqueIndexSQLString()
		{
			string query = String.Format("CREATE UNIQUE INDEX IF NOT EXISTS 'UNK_IDX_{0}{1}' ON {2} ({3})", 
				this._tableName, UID_FIELD_NAME, this.TableName, UID_FIELD_NAME);
			return query;
		}

		/// <summary>
		/// Creates the unique UID index, then a trigger that replaces an empty UID right after an
		/// insert. The trigger writes lowercase hex from random bytes in groups of 8-4-4-4-12
		/// characters, joined by dashes.
		/// </summary>
		private void CreateUIDIndexAndTrigger()
		{
			bool bDispose = this.CreateOrExistConnection();
			try
			{
				using (SQLiteCommand cmd = this._connection.CreateCommand())
				{
					cmd.CommandText = this.GetUIDUniqueIndexSQLString();
					cmd.ExecuteNonQuery();

					cmd.CommandText = string.Format(
						"CREATE TRIGGER IF NOT EXISTS {0} AFTER INSERT ON {1}\r\n" +
						"FOR EACH ROW WHEN NEW.{2} = ''\r\n" +
						"BEGIN\r\n" +
						"  UPDATE {1} SET {2} = lower(hex(randomblob(4))) || '-' || lower(hex(randomblob(2))) || '-' || lower(hex(randomblob(2))) || '-' || lower(hex(randomblob(2))) || '-' || lower(hex(randomblob(6))) \r\n" +
						"    WHERE ROWID = NEW.ROWID;\r\n" +
						"END",
						"'__UID_FILLER_" + this._tableName + "'", this.TableName, UID_FIELD_NAME);
					cmd.ExecuteNonQuery();
				}
			}
			finally
			{
				if (bDispose)
					this.DisposeConnection();
			}
		}
  
		/// <summary>
		/// Counts index entries named like GetUIDUniqueIndexSQLString's index; one or more means
		/// the index exists.
		/// </summary>
		private bool IfContainsUIDUniqueIndex()
		{
			bool bDispose = this.CreateOrExistConnection();
			try
			{
				using (SQLiteCommand cmd = this._connection.CreateCommand())
				{
					cmd.CommandText = String.Format("SELECT count(*) FROM sqlite_master WHERE type='index' and name='UNK_IDX_{0}{1}'", 
						this._tableName, UID_FIELD_NAME);
					long cnt = (long)cmd.ExecuteScalar();
					return cnt >= 1;
				}
			}
			finally
			{
				if (bDispose)
					this.DisposeConnection();
			}
		}

		/// <summary>
		/// Fills every empty UID either from the single key field or from CreateAlnotorGUID, then
		/// adds the unique index and trigger and bumps the version, all in one transaction. Rows
		/// must be filled before the unique index is created, otherwise several empty strings would
		/// break it.
		/// </summary>
		private void AddUIDColumnAndIndexes(bool columnExists)
		{
			// When there is a single key field, its value is copied into every empty UID, so
			// existing rows get an identifier equal to their key; otherwise CreateAlnotorGUID
			// supplies one value per row.
			SQLiteField uniqueField = this.FindOnlyOneUniqueField();

			// BeginTrans closes any connection already held and opens a new one; the helpers below
			// reuse it, so all steps share one transaction.
			this.BeginTrans();
			try
			{
				// Initialize passes true because the column already exists; ValidateUIDColumn
				// passes false so the column is added first.
				if (!columnExists)
				{
					// NOT NULL DEFAULT '' gives existing rows an empty string, which the following
					// UPDATE ... WHERE = '' picks up.
					this.ExecuteSQL(String.Format("ALTER TABLE {0} ADD COLUMN {1} NOT NULL DEFAULT ''", 
						this.TableName, UID_FIELD_NAME));
				}
				//установить поле UID для всех записей из поля ключа или просто сгенерировать
				using (SQLiteCommand cmd = this._connection.CreateCommand())
				{
					if (uniqueField != null)
					{
						cmd.CommandText = String.Format("UPDATE {0} SET {1} = {2} WHERE {3} = ''", this.TableName, 
							UID_FIELD_NAME, uniqueField.FieldName, UID_FIELD_NAME);
					}
					else
					{
						cmd.CommandText = String.Format("UPDATE {0} SET {1} = CreateAlnotorGUID() WHERE {2} = ''", 
							this.TableName, UID_FIELD_NAME, UID_FIELD_NAME);
					}
					cmd.ExecuteNonQuery();
				}
				this.CreateUIDIndexAndTrigger();
				this.NewVersion();
				this.CommitTrans();
			}
			catch (System.Exception)
			{
				this.RollbackTrans();
				throw;
			}
		}

		/// <summary>
		/// Runs only when the subclass asks for a UID column and the table lacks it; a failure is
		/// logged and not thrown, so initialization goes on without the column.
		/// </summary>
		private void ValidateUIDColumn()
		{
			if (!this.NeedUIDField) return;

			if (!this.IfContainsUIDColumn())
			{
				this.BackUp();
				try
				{
					Alnotor.Log.Write(string.Format(TR.Translate("AZ6wsA-299", "Adding UID column to the table {0} ({1})..."), this.TableName, this._file.FileName), Alnotor.Log.LogType.Trace);
					this.AddUIDColumnAndIndexes(false);
					Alnotor.Log.Write(string.Format(TR.Translate("AZ6wrA-298", "Adding UID column to the table {0} ({1}): OK"), this.TableName, this._file.FileName), Alnotor.Log.LogType.Trace);
				}
				catch (System.Exception e)
				{
					Alnotor.Log.Write(string.Format(TR.Translate("AZ6wqQ-297", "Error adding UID column to the table {0}"), this.TableName), e, Alnotor.Log.LogType.Error);
				}
			}
		}

		/// <summary>
		/// Returns true when the new list has more fields than stored, when a field in both lists
		/// differs in a way CompareFieldsByRecreation reports, or when a new field is not stored.
		/// Example: stored {A, B, C} and new {A, B} with equal definitions gives false; new {A, D}
		/// gives count 1, not 2, so true.
		/// </summary>
		protected virtual bool NeedRecreateTable(SQLiteField[] newfields)
		{
			if (this._fields.Count < newfields.Length)
				return true;

			int count = 0;
			foreach (SQLiteField fieldNew in newfields)
			{
				SQLiteField fieldOld = null;
				if (this._fields.TryGetValue(fieldNew.FieldName, out fieldOld))
				{
					if (!SQLiteField.CompareFieldsByRecreation(fieldNew, fieldOld))
						return true;
					else
						count++;
				}
			}

			if (count != newfields.Length)
				return true;

			return false;
		}

		/// <summary>
		/// Subclasses return true to get the UID column in CREATE TABLE, the UID index and trigger,
		/// and the UID check during Initialize.
		/// </summary>
		protected virtual bool NeedUIDField
		{
			get { return false; }
		}

		/// <summary>
		/// Controls whether default SELECTs and GetStdSelectFieldList include the UID column; it is
		/// separate from NeedUIDField.
		/// </summary>
		public virtual bool HasUIDField
		{
			get { return false; }
		}

		#endregion

		#region IDisposable Members

		[ComVisible(false)]
		public virtual void Dispose()
		{
			try
			{
				RollbackTrans();
				ReleaseCommands();
			}
			catch
			{
			}
		}

		#endregion

		#region Internal

		/// <summary>
		/// Quoted name for use in SQL text; index and side table names are built from the unquoted
		/// _tableName.
		/// </summary>
		public string TableName
		{	
			get{ return "'" + _tableName + "'"; }
		}
				
		public SQLiteCustomConnection GetCurrentConnection()
		{
			return _connection;
		}
		#endregion 

		#region Transaction operations

		/// <summary>
		/// Starts a transaction when none is open, then sets a savepoint with a new GUID as its
		/// name. If the SAVEPOINT fails, only a transaction started here is rolled back, and the
		/// exception is rethrown. The returned name is what CommitSavepoint or RollbackSavepoint
		/// expects.
		/// </summary>
		public String BeginSavepoint()
		{
			bool beginedInside = false;

			String savepointName = System.Guid.NewGuid().ToString();

			if (_connection == null || _connection.Transaction == null)
			{
				this.BeginTrans();
				beginedInside = true;
			}

			try
			{
				using (SQLiteCommand cmd = _connection.CreateCommand())
				{
					cmd.CommandText = String.Format("SAVEPOINT '{0}'", savepointName);
					cmd.ExecuteNonQuery();
				}

				return savepointName;
			}
			catch (Exception ex)
			{
				Alnotor.Log.Write(String.Format(TR.Translate("AZ6wpA-296", "Error create savepoint to the table {0}"), this.TableName), ex, Alnotor.Log.LogType.Error);

				try
				{
					if (beginedInside)
						this.RollbackTrans();
				}
				catch (Exception exnested)
				{
					Alnotor.Log.Write(String.Format(TR.Translate("AZ6wog-295", "Error to rollback transaction after savepoint exception to the table {0}"), this.TableName), exnested, Alnotor.Log.LogType.Error);
				}
				
				throw;
			}
		}

		/// <summary>
		/// Requires an open transaction; RELEASE keeps the changes made since the savepoint in that
		/// transaction.
		/// </summary>
		public void CommitSavepoint(String savepointName)
		{
			if (_connection == null || _connection.Transaction == null)
			{
				throw new InvalidOperationException(String.Format(TR.Translate("AZ6wnw-294", "CommitSavepoint. Not in transaction. Table {0}"), this.TableName));
			}

			try
			{
				using (SQLiteCommand cmd = _connection.CreateCommand())
				{
					cmd.CommandText = String.Format("RELEASE SAVEPOINT '{0}'", EscapeSqlLiteral(savepointName));
					cmd.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				Alnotor.Log.Write(String.Format(TR.Translate("AZ6wlA-293", "Error comminting savepoint to the table {0}"), this.TableName), ex, Alnotor.Log.LogType.Error);
				throw;
			}
		}

		/// <summary>
		/// ROLLBACK TO undoes the work done since the savepoint; under SQLite's rules the savepoint
		/// stays on the stack and the transaction stays open.
		/// </summary>
		public void RollbackSavepoint(String savepointName)
		{
			if (_connection == null || _connection.Transaction == null)
			{
				throw new InvalidOperationException(String.Format(TR.Translate("AZ6wkQ-292", "RollbackSavepoint. Not in transaction. Table {0}"), this.TableName));
			}

			try
			{
				using (SQLiteCommand cmd = _connection.CreateCommand())
				{
					cmd.CommandText = String.Format("ROLLBACK TRANSACTION TO SAVEPOINT '{0}'", EscapeSqlLiteral(savepointName));
					cmd.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				Alnotor.Log.Write(String.Format(TR.Translate("AZ6whQ-291", "Error rolling back savepoint to the table {0}"), this.TableName), ex, Alnotor.Log.LogType.Error);
				throw;
			}
		}

		/// <summary>
		/// Doubles single quotes so the name can sit inside a quoted SQL literal; null is returned
		/// as null.
		/// </summary>
		private static string EscapeSqlLiteral(string value)
		{
			return value == null ? value : value.Replace("'", "''");
		}

		/// <summary>
		/// Closes any connection held now, opens a fresh one and begins a transaction on it. The
		/// connection stays in _connection until CommitTrans or RollbackTrans, so the other methods
		/// reuse it instead of opening their own.
		/// </summary>
		public void BeginTrans()
		{
            if (_connection != null)
                DisposeConnection();
            CreateOrExistConnection(false);
            _connection.BeginTransaction();
        }

		/// <summary>
		/// Commits when a connection exists, then always closes it; with no connection this does
		/// nothing.
		/// </summary>
		public void CommitTrans()
		{
            if (this._connection != null)
            {
                this._connection.CommitTransaction();
            }
            DisposeConnection();
        }
        /// <summary>
        /// Disposing raises ConnectionDisposing, whose handler releases the cached commands bound
        /// to this connection.
        /// </summary>
        public void DisposeConnection()
        {
            lock (this._lockConnectionProperty)
            {
                if (this._connection != null)
                {
                    this._connection.Dispose();
                    this._connection = null;
                }
            }
        }
		
		/// <summary>
		/// Rolls back when a connection exists, then always closes it.
		/// </summary>
		public void RollbackTrans()
		{
			if (this._connection != null)
            { 
                this._connection.RollbackTransaction();
            }
            DisposeConnection();
        }
        /// <summary>
        /// Returns true only when a connection was opened here, which tells the caller to close it
        /// in its finally block. Removing the handler before adding it keeps exactly one
        /// subscription even if the file hands back a connection seen before.
        /// </summary>
        public bool CreateOrExistConnection(bool inTransaction)
        {
            lock (this._lockConnectionProperty)
            {
                if (this._connection == null)
                {
                    this._connection = this._file.GetConnection(inTransaction);
                    this._connection.ConnectionDisposing -= this.Connection_ConnectionDisposing;
                    this._connection.ConnectionDisposing += this.Connection_ConnectionDisposing;
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Cached commands belong to the connection being disposed, so they are released and the
        /// handler is removed.
        /// </summary>
        private void Connection_ConnectionDisposing(SQLiteCustomConnection connection)
        {
            if (connection != null)
            {
                connection.ConnectionDisposing -= this.Connection_ConnectionDisposing;
                this.ReleaseCommands();
            }
        }

		private bool CreateOrExistConnection()
		{
			return CreateOrExistConnection(false);
		}

		#endregion

		#region Helper methods

		private SQLiteField GetFieldByName(string fieldName)
		{
			SQLiteField field;
			if (this._fields.TryGetValue(fieldName, out field))
			{
				return field;
			}
			return null;
		}

		/// <summary>
		/// rowid matches without regard to case, and only when no declared field has that name.
		/// </summary>
		private SQLiteField GetFieldByNameAllowRowid(string fieldName)
		{
			SQLiteField field = GetFieldByName(fieldName);
			if (field != null)
				return field;

			if (String.Compare(fieldName, "rowid", true) == 0)
				return GetRowIDField();

			return null;
		}

		/// <summary>
		/// A key takes part in generated WHERE clauses only when it is the UID, ROWID or a declared
		/// field; Remove and Update use the same test so that their parameter positions match the
		/// SQL.
		/// </summary>
		private bool IsUsableKey(SQLiteFieldValue key)
		{
			return key.IsRowUID || key.IsRowID || this.GetFieldByName(key.FieldName) != null;
		}

		/// <summary>
		/// Adds or replaces the field definition, then drops the cached commands, because their SQL
		/// and parameters were built for the old field set.
		/// </summary>
		private void AddField(SQLiteField field)
		{
			if (GetFieldByName(field.FieldName) == null)
				_fields.Add(field.FieldName, field);
			else
				_fields[field.FieldName] = field;

			ReleaseCommands();
		}

		private SQLiteField AddField(string fieldName, Type fieldType, bool isKey, bool isSearch, bool notNull, bool isCaseInsensitiveLike)
		{
			SQLiteField newField = new SQLiteField(fieldName, fieldType, isKey, isSearch, notNull, isCaseInsensitiveLike);
			AddField(newField);
			return newField;
		}
		
		/// <summary>
		/// Indexes are created only together with a new table; the UID index and trigger, the
		/// version row and the struct table are ensured on every call through IF NOT EXISTS.
		/// </summary>
		private void CreateTable()
		{
			bool bDispose = CreateOrExistConnection();
			try
			{
				using (SQLiteCommand cmd = _connection.CreateCommand())
				{
					if (!IsTableExists)
					{
						cmd.CommandText = GetCreateTableSQL();
						cmd.ExecuteNonQuery();

						CreateFieldsIndex();
						CreateMultiColumnIndex();
					}

					if (this.NeedUIDField)
					{
						this.CreateUIDIndexAndTrigger();
					}

					VerifyVersionTable(cmd);

					cmd.CommandText = GetCreateStructTableSQL();
					cmd.ExecuteNonQuery();
				}
			}
			finally
			{
				if (bDispose)
					this.DisposeConnection();
			}
		}

		/// <summary>
		/// Makes sure the version table exists and holds a row; a new row gets a fresh GUID and
		/// DateTime.MinValue as its change date. The command passed in is reused, so it keeps
		/// whatever text and parameters this method leaves on it.
		/// </summary>
		private void VerifyVersionTable(SQLiteCommand cmd)
		{
			bool existed = false;
			string versionStr = System.Guid.NewGuid().ToString();
			DateTime dtm = DateTime.MinValue;
			cmd.CommandText = GetCreateVersionTableSQL();
			cmd.ExecuteNonQuery();

			cmd.CommandText = "SELECT Version FROM " + TableVersionName;

			using (SQLiteDataReader rdr = cmd.ExecuteReader())
			{
				existed = rdr.Read();
				if (existed)
				{
					versionStr = rdr.GetString(0);
				}
			}

			// With no row, a version table without the LastChangeDate column is dropped and
			// created again in the current layout before the insert.
			if (!existed)
			{
				if (!this.IfContainsColumn(TableVersionName, LAST_CHANGE_DATE))
				{
					cmd.CommandText = "DROP TABLE IF EXISTS " + TableVersionName;
					cmd.ExecuteNonQuery();
					cmd.CommandText = GetCreateVersionTableSQL();
					cmd.ExecuteNonQuery();
					existed = false;
				}
			}
			
			if (!existed)
			{
				cmd.CommandText = "INSERT INTO " + TableVersionName + "(Version, LastChangeDate) VALUES (?,?)";
				cmd.Parameters.Add(new SQLiteParameter(DbType.String));
				cmd.Parameters.Add(new SQLiteParameter(DbType.DateTime));
				cmd.Parameters[0].Value = versionStr;
				cmd.Parameters[1].Value = dtm;
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Example: table Orders with counter 2 gives SEARCH_IDX_Orders2.
		/// </summary>
		private string GetSearchSQLIndexName(int indexCounter)
		{
			return "SEARCH_IDX_" + this._tableName + indexCounter.ToString();
		}

		private string GetSearchCaseInSensitiveSQLIndexName(int indexCounter)
		{
			return "SEARCH_IDXCI_" + this._tableName + indexCounter.ToString();
		}

		/// <summary>
		/// Builds one unique index over all key fields in _fields order, plus one index per search
		/// field and one per case insensitive field, numbered by a single counter. Example with Id
		/// (key), Name (search, case insensitive) and Code (key): UNIQUE 'UNK_IDX_Orders' on (Id,
		/// Code), SEARCH_IDX_Orders0 on Name and SEARCH_IDXCI_Orders1 on Name's case insensitive
		/// column.
		/// </summary>
		private string GetIndexSQL()
		{
			string createSearchIndex = "";

			string uniqueKey = "";
			
			int counter = 0;

			foreach (SQLiteField field in this._fields.Values)
			{
				if (field.IsKey)
				{
					if (String.IsNullOrEmpty(uniqueKey))
					{
						uniqueKey = "CREATE UNIQUE INDEX IF NOT EXISTS 'UNK_IDX_" + _tableName + "' ON " + TableName + "(";
						uniqueKey += field.FieldName;
					}
					else
					{
						uniqueKey += ", " + field.FieldName;
					}
				}
				if (field.IsSearch)
				{
					if (!String.IsNullOrEmpty(createSearchIndex))
						createSearchIndex += "\r\n";

					createSearchIndex += GetCreateSearchIndexSQL(field, counter);
					counter++;
				}
				if (field.IsCaseInsensitiveLike)
				{
					if (!String.IsNullOrEmpty(createSearchIndex))
					{
						createSearchIndex += "\r\n";
					}
					createSearchIndex += this.GetCreateCaseInSensitiveSearchIndexSQL(field, counter);
					counter++;
				}
			}

			if (!String.IsNullOrEmpty(uniqueKey))
				uniqueKey = uniqueKey + ")";

			string ret = uniqueKey;
			if (!String.IsNullOrEmpty(ret))
				ret += ";\r\n";
			ret += createSearchIndex;

			return ret;
		}

		/// <summary>
		/// Index names come from the position in the parsed list, so creation and
		/// GetDropMultiColumnIndexSQL must see the same list to agree on names.
		/// </summary>
		private string GetCreateMultiColumnIndexSQL()
		{
			int counter = 0;
			List<List<SQLiteFieldIndex>> indexListFieldsList = this.GetMultiColumnIndexList();
			if (indexListFieldsList == null || indexListFieldsList.Count <= 0)
			{
				return "";
			}

			string ret = "";
			foreach (List<SQLiteFieldIndex> indexListFields in indexListFieldsList)
			{
				ret += GetCreateMultiColumnIndex(indexListFields, counter);
				counter++;
			}
			return ret;
		}

		private string GetDropMultiColumnIndexSQL()
		{
			int counter = 0;
			List<List<SQLiteFieldIndex>> indexListFieldsList = this.GetMultiColumnIndexList();
			if (indexListFieldsList == null || indexListFieldsList.Count <= 0)
			{
				return "";
			}

			string ret = "";
			foreach (List<SQLiteFieldIndex> indexListFields in indexListFieldsList)
			{
				// Names come from the table name and the position in the list, for example
				// MULTISEARCH_IDX_Orders_0 and MULTISEARCH_IDX_Orders_1. Dropping therefore needs
				// the same parsed list that was used for creation.
				ret += "DROP INDEX IF EXISTS 'MULTISEARCH_IDX_" + this._tableName + "_" + counter.ToString() + "' ;\r\n";
				counter++;
			}
			return ret;
		}

		/// <summary>
		/// Example: Name asc and Date desc at position 0 of table Orders give CREATE INDEX IF NOT
		/// EXISTS 'MULTISEARCH_IDX_Orders_0' ON 'Orders'(Name asc,Date desc);
		/// </summary>
		private string GetCreateMultiColumnIndex(List<SQLiteFieldIndex> fields, int counter)
		{
			StringBuilder ret = new StringBuilder();

			ret.Append("CREATE INDEX IF NOT EXISTS '" + "MULTISEARCH_IDX_" + this._tableName + "_" + counter.ToString() + "'" + 
				" ON " + this.TableName + "(");

			for (int i = 0; i < fields.Count; i++)
			{
				if (i > 0)
				{
					ret.Append(",");
				}
				ret.Append(fields[i].Field.FieldName);
				ret.Append(" " + fields[i].Direction.ToString());
			}

			ret.Append(");\r\n");
			return ret.ToString();
		}

		private string GetCreateSearchIndexSQL(SQLiteField field, int indexCounter)
		{
			return "CREATE INDEX IF NOT EXISTS '" + this.GetSearchSQLIndexName(indexCounter) + "' ON " + this.TableName + "(" + field.FieldName + ");";
		}

		/// <summary>
		/// Indexes the field's case insensitive column, not the field column itself.
		/// </summary>
		private string GetCreateCaseInSensitiveSearchIndexSQL(SQLiteField field, int indexCounter)
		{
			return "CREATE INDEX IF NOT EXISTS '" + this.GetSearchCaseInSensitiveSQLIndexName(indexCounter) + 
				"' ON " + this.TableName + "(" + field.CaseInsensitiveFieldName + ");";
		}

		private string GetDropSearchIndexSQL(SQLiteField field, int indexCounter)
		{
			return "DROP INDEX IF EXISTS 'SEARCH_IDX_" + this._tableName + indexCounter.ToString() + "'" ;
		}

		private string GetDropCaseInSensitiveSearchIndexSQL(SQLiteField field, int indexCounter)
		{
			return "DROP INDEX IF EXISTS 'SEARCH_IDXCI_" + this._tableName + indexCounter.ToString() + "'" ;
		}

		/// <summary>
		/// Builds the drop script for the unique key index and the numbered search and case
		/// insensitive indexes, numbering them with one counter in the order of _fields.
		/// </summary>
		private string GetDropIndexSQL()
		{
			string ret = "";

			int counter = 0;

			string strUniqueDrop = null;
			foreach (SQLiteField field in this._fields.Values)
			{
				if (String.IsNullOrEmpty(strUniqueDrop) && field.IsKey)
				{
					strUniqueDrop = "DROP INDEX IF EXISTS 'UNK_IDX_" + _tableName + "'";
				}
				else if (field.IsSearch)
				{
					if (!String.IsNullOrEmpty(ret))
						ret += ";\r\n";

					ret += GetDropSearchIndexSQL(field, counter);
					counter++;
				}
				if (field.IsCaseInsensitiveLike)
				{
					if (!String.IsNullOrEmpty(ret))
					{
						ret += ";\r\n";
					}
					ret += this.GetDropCaseInSensitiveSearchIndexSQL(field, counter);
					counter++;
				}
			}

			string temp = strUniqueDrop;
			if (!String.IsNullOrEmpty(temp))
				temp += ";\r\n";
			temp += ret;
			return temp;
		}

		private void CreateFieldsIndex()
		{
			ExecuteSQL(GetIndexSQL());
		}

		private void CreateMultiColumnIndex()
		{
			ExecuteSQL(this.GetCreateMultiColumnIndexSQL());
		}

		/// <summary>
		/// An empty script returns before any connection is opened; the index scripts put several
		/// statements into one command text.
		/// </summary>
		private void ExecuteSQL(string sql)
		{
			if (string.IsNullOrEmpty(sql))
			{
				return;
			}
			bool bDispose = CreateOrExistConnection();
			try
			{
				using (SQLiteCommand cmd = _connection.CreateCommand())
				{
					cmd.CommandText = sql;
					cmd.ExecuteNonQuery();
				}
			}
			finally
			{
				if (bDispose)
					this.DisposeConnection();
			}
		}

		/// <summary>
		/// Returns null for empty SQL, which Count treats as 0.
		/// </summary>
		private object ExecuteSQLScalar(string sql)
		{
			if (String.IsNullOrEmpty(sql))
			{
				return null;
			}
			bool bDispose = CreateOrExistConnection();
			try
			{
				using (SQLiteCommand cmd = _connection.CreateCommand())
				{
					cmd.CommandText = sql;
					return cmd.ExecuteScalar();
				}
			}
			finally
			{
				if (bDispose)
					this.DisposeConnection();
			}
		}

		/// <summary>
		/// Runs COUNT(*) on every call, unlike RecordsCount, which caches the value.
		/// </summary>
		public int Count
		{
			get
			{
				object countObj = ExecuteSQLScalar(string.Format("SELECT COUNT(*) FROM  {0}",  this.TableName));
				if (countObj == null)
				{
					return 0;
				}
				return Convert.ToInt32(countObj);
			}
		}

		/// <summary>
		/// The quoted TableName works here as a string literal, so the check is name='Orders'.
		/// </summary>
		private bool IsTableExists
		{
			get
			{
				bool bDispose = CreateOrExistConnection();
				try
				{
					using (SQLiteCommand cmd = _connection.CreateCommand())
					{
						cmd.CommandText = String.Format("SELECT COUNT(*) FROM sqlite_master WHERE type='table' AND name={0}", this.TableName);
						return ((long)cmd.ExecuteScalar()) > 0;
					}
				}
				finally
				{
					if (bDispose)
						this.DisposeConnection();
				}
			}
		}

		/// <summary>
		/// Reads the single version row and throws when the row is missing.
		/// </summary>
		public string Version
		{
			get
			{
				bool bDispose = CreateOrExistConnection();
				try
				{
					using (SQLiteCommand cmd = _connection.CreateCommand())
					{
						cmd.CommandText = "SELECT Version FROM " + TableVersionName;

						using (SQLiteDataReader rdr = cmd.ExecuteReader())
						{
							if (rdr.Read())
							{
								return rdr.GetString(0);    
							}
						}
						throw new Exception(TR.Translate("AmxBtQ-451", "No version is specified in the SQLite database file. The file is corrupted."));
					}
				}
				finally
				{
					if (bDispose)
						this.DisposeConnection();
				}
			}
		}

		/// <summary>
		/// Ensures the version row first; then returns the stored date when the column exists,
		/// otherwise the file's last write time, and DateTime.MinValue when the file is missing or
		/// no row is read.
		/// </summary>
		public DateTime LastChangeDate
		{
			get
			{
				bool bDispose = CreateOrExistConnection();
				try
				{
					using (SQLiteCommand cmd = _connection.CreateCommand())
					{
						VerifyVersionTable(cmd);
						if (IfContainsColumn(TableVersionName, LAST_CHANGE_DATE)) 
						{
							cmd.CommandText = "SELECT LastChangeDate FROM " + TableVersionName;
							using (SQLiteDataReader rdr = cmd.ExecuteReader())
							{
								if (rdr.Read())
								{
									return rdr.GetDateTime(0);    
								}
							}
						}
						else if (File.Exists(_file.FileName))
						{							
							return File.GetLastWriteTime(_file.FileName);
						}

						return DateTime.MinValue;
					}
				}
				finally
				{
					if (bDispose)
						this.DisposeConnection();
				}
			}
		}

		public void NewVersion()
		{
			NewVersion(null);
		}

		/// <summary>
		/// A null or empty strVersion becomes a new GUID; the update has no WHERE, so it sets the
		/// single version row. The date is set only when the LastChangeDate column exists.
		/// </summary>
		public void NewVersion(string strVersion)
		{
			bool bDispose = CreateOrExistConnection();
			try
			{
				using (SQLiteCommand cmd = _connection.CreateCommand())
				{
					VerifyVersionTable(cmd);

					var newLastChangeVersion = String.IsNullOrEmpty(strVersion)? System.Guid.NewGuid().ToString() : strVersion;
					var newLastChangeDate = DateTime.Now;
					if (this.IfContainsColumn(TableVersionName, LAST_CHANGE_DATE))
					{

						cmd.CommandText = "UPDATE " + TableVersionName + " SET Version = ?, LastChangeDate = ?";
						cmd.Parameters.Add(new SQLiteParameter(DbType.String));
						cmd.Parameters.Add(new SQLiteParameter(DbType.DateTime));
						cmd.Parameters[0].Value = newLastChangeVersion;
						cmd.Parameters[1].Value = newLastChangeDate;
					}
					else
					{
						cmd.CommandText = "UPDATE " + TableVersionName + " SET Version = ?";
						cmd.Parameters.Add(new SQLiteParameter(DbType.String));
						cmd.Parameters[0].Value = newLastChangeVersion;
					}
					
					cmd.ExecuteNonQuery();
				}
			}
			finally
			{
				if (bDispose)
					this.DisposeConnection();
			}
		}

		public void ResetVersionCache()
		{
		}

		#endregion

		#region Remove

		/// <summary>
		/// The keys must have the same names in the same order as the cached command to reuse it;
		/// otherwise GetRemoveCommand builds a new one. The connection is requested with
		/// inTransaction set to true.
		/// </summary>
		protected virtual void Remove(List<SQLiteFieldValue> keys)
		{
			AutoBeginTransaction();
			bool bDispose = CreateOrExistConnection(true);
			try
			{
				// The remove command is cached, and its parameters follow the order of keys. Keys
				// that are neither table fields nor ROWID are left out of the SQL and are skipped
				// here as well.
				using (SQLiteCommand cmd = GetRemoveCommand(_connection, keys, false))
				{
					int paramIndex = 0;
					foreach (SQLiteFieldValue key in keys)
					{
						if (!this.IsUsableKey(key))
							continue;
						cmd.Parameters[paramIndex].Value = SQLiteField.NetValueToSQLite(key.FieldValue);
						paramIndex++;
					}
					cmd.ExecuteNonQuery();

					//mark cached count as invalid
					_recordsCountValid = false;
				}
			}
			finally
			{
				if (bDispose)
					this.DisposeConnection();
			}
		}

		/// <summary>
		/// whereExpression is placed into the DELETE text as it is, and its named parameters are
		/// filled by SetParameters. The cached count is cleared only when at least one row was
		/// deleted.
		/// </summary>
		public virtual int RemoveRows(string whereExpression, IEnumerable<DocumentQueryInternalParameter> parameters)
		{
			if (String.IsNullOrEmpty(whereExpression))
			{
				throw new ArgumentException(TR.Translate("AZ6wgA-290", "WhereExpression can not be null or empty."), "whereExpression");
			}

			AutoBeginTransaction();
			bool bDispose = CreateOrExistConnection(true);
			try
			{
				using (SQLiteCommand cmd = _connection.CreateCommand())
				{
					cmd.CommandText = string.Format(@"DELETE FROM {0} WHERE {1}", TableName, whereExpression);
					SetParameters(cmd, parameters);
					int affectedRows = cmd.ExecuteNonQuery();

					if (affectedRows > 0)
						_recordsCountValid = false; 

					return affectedRows;
				}
			}
			finally
			{
				if (bDispose)
					this.DisposeConnection();
			}
		}

		/// <summary>
		/// A parameter whose name is already on the command gets a new value; any other name is
		/// added. A null list does nothing.
		/// </summary>
		private void SetParameters(SQLiteCommand cmd, IEnumerable<DocumentQueryInternalParameter> parameters)
		{
			if (parameters == null)
				return;

			foreach (DocumentQueryInternalParameter param in parameters)
			{
				if (cmd.Parameters.Contains(param.Name))
				{
					cmd.Parameters[param.Name].Value = SQLiteField.NetValueToSQLite(param.Value);
				}
				else
				{
					SQLiteParameter newParam = new SQLiteParameter(param.Name, SQLiteField.NetValueToSQLite(param.Value));
					cmd.Parameters.Add(newParam);
				}
			}
		}

		/// <summary>
		/// Hook for subclasses that want to start a transaction before a change; the base class
		/// does nothing and returns false.
		/// </summary>
		protected virtual bool AutoBeginTransaction()
		{
			return false;
		}

		#endregion

		#region Insert

		protected virtual void Insert(List<SQLiteFieldValue> values)
		{
			// Unknown value names become new columns first; AddField releases the cached insert
			// command, so the command taken below is rebuilt for the new fields.
			bool fieldsAdded = AddAbsentFields(values);
			AutoBeginTransaction();

			bool bDispose = CreateOrExistConnection(true);

			try
			{
				//try make command
				SQLiteCommand cmd = GetInsertCommand(_connection, values, false, false);

				//fill parameters
				int paramIndex = 0;
				// Each value is expected to match the entry of _insertCmdFields at the same
				// position. Example: Name (case insensitive) = "Ab" and Qty = 2 fill parameters
				// "Ab", "ab" (lowercase copy) and 2.
				int fieldIndex = 0;
				foreach (SQLiteFieldValue value in values)
				{
					cmd.Parameters[paramIndex].Value = SQLiteField.NetValueToSQLite(value.FieldValue);
					paramIndex += 1;

					if (this._insertCmdFields[fieldIndex].IsCaseInsensitiveLike)
					{
						cmd.Parameters[paramIndex].Value = SQLiteField.NetValueToSQLiteLowerCase(value.FieldValue);
						paramIndex += 1;
					}
					fieldIndex++;
				}
				// Parameters left over after the last value are set to NULL.
				while (paramIndex < cmd.Parameters.Count)
				{
					cmd.Parameters[paramIndex].Value = DBNull.Value;
					paramIndex += 1;
				}
				// Zero affected rows is treated as an error; the cached command itself is kept for
				// the next insert.
				if (cmd.ExecuteNonQuery() == 0)
				{
					throw new Exception(String.Format(TR.Translate("AZ6wdw-289", "The entry was not added, possibly invalid field names were specified in the '{0}' command"), cmd.CommandText));
				}

				this._recordsCountValid = false;
			}
			finally
			{
				if (bDispose)
					this.DisposeConnection();
			}
		}

		#endregion

		#region Update

		/// <summary>
		/// Sets one column to the same value in every row that matches qi.WhereExpression, or in
		/// every row when there is no query or its expression is empty. The value takes the first
		/// positional parameter; the query's named parameters follow.
		/// </summary>
		public void Update(String fieldName, Object fieldValue, SQLiteQueryInfo qi)
		{
			SQLiteField fld = null;
			
			if (!this.Fields.TryGetValue(fieldName, out fld))
			{
				throw new InvalidOperationException(string.Format(LR.GetLog("Field = {0} is missing"), fieldName));
			}

			bool bDispose = CreateOrExistConnection();
			try
			{
				using (SQLiteCommand cmd = _connection.CreateCommand())
				{
					if (qi == null || string.IsNullOrEmpty(qi.WhereExpression))
					{
						cmd.CommandText = string.Format("UPDATE {0} SET {1} = ?", TableName, fieldName);
					}
					else
					{
						cmd.CommandText = string.Format("UPDATE {0} SET {1} = ? WHERE {2}", TableName, fieldName, qi.WhereExpression);
					}
					//Задаем установку поля
					cmd.Parameters.Add(fld.CreateParameter());

					cmd.Parameters[0].Value = SQLiteField.NetValueToSQLite(fieldValue);

					// И добавляем в запрос сразу параметры запроса
					if (qi != null)
						foreach (DocumentQueryInternalParameter param in qi.ParamList)
						{
							// A null parameter value is typed as string. A type with no SQLite
							// mapping (the default enum value) is sent as TEXT through ToString.
							Type paramType = null;
							if (param.Value == null)
								paramType = typeof(string);
							else
								paramType = param.Value.GetType();

							SQLiteFieldType paramSqLiteFieldType = SQLiteField.GetSQLiteType(paramType);
							if (paramSqLiteFieldType == default(SQLiteFieldType))
							{            // empty
								paramSqLiteFieldType = SQLiteFieldType.TEXT;
								param.Value = param.Value.ToString();
							}

							cmd.Parameters.Add(new SQLiteParameter(param.Name, paramSqLiteFieldType.DBType()));
							cmd.Parameters[cmd.Parameters.Count - 1].Value = SQLiteField.NetValueToSQLite(param.Value);
						}

					cmd.ExecuteNonQuery();
				}
			}
			catch (Exception e)
			{
				Alnotor.Log.Write(string.Format("SqLiteTable update error... table = {0}", _file.FileName), e, Alnotor.Log.LogType.Error);
				throw;
			}
			finally
			{
				if (bDispose)
					this.DisposeConnection();
			}
		}

		/// <summary>
		/// The parameter layout is built by GetUpdateCommand: SET parameters for every non-UID
		/// value (two for case insensitive fields), then one parameter per usable key. The fill
		/// below follows the same order.
		/// </summary>
		protected virtual void Update(List<SQLiteFieldValue> keys, List<SQLiteFieldValue> values)
		{
			bool fieldsAdded = AddAbsentFields(values);
			AutoBeginTransaction();

			bool bDispose = CreateOrExistConnection(true);
			try
			{
				using (SQLiteCommand cmd = GetUpdateCommand(_connection, keys, values, fieldsAdded))
				{
					//fill parameters for set values
					var paramIndex = 0;
					var fieldIndex = 0;
					foreach (SQLiteFieldValue value in values)
					{
						if (!value.IsRowUID)
						{
							cmd.Parameters[paramIndex].Value = SQLiteField.NetValueToSQLite(value.FieldValue);
							paramIndex += 1;
							if (this._updateCmdFields[fieldIndex].IsCaseInsensitiveLike)
							{
								cmd.Parameters[paramIndex].Value = SQLiteField.NetValueToSQLiteLowerCase(value.FieldValue);
								paramIndex += 1;
							}
							fieldIndex++;
						}
					}
					//fill unused parameters
					var endIndex = cmd.Parameters.Count - keys.FindAll(this.IsUsableKey).Count;
					while (paramIndex < endIndex)
					{
						cmd.Parameters[paramIndex].Value = DBNull.Value;
						paramIndex += 1;
					}

					//fill parameters for where clause
					foreach (SQLiteFieldValue key in keys)
					{
						if (!this.IsUsableKey(key))
							continue;
						cmd.Parameters[paramIndex].Value = SQLiteField.NetValueToSQLite(key.FieldValue);
						paramIndex += 1;
					}

					cmd.ExecuteNonQuery();
				}
			}
			finally
			{
				if (bDispose)
					this.DisposeConnection();
			}
		}

		#endregion

		#region Get

		protected List<List<SQLiteFieldValue>> Select(List<SQLiteFieldValue> keys)
		{
			return Select(keys, null, null);
		}

		protected List<List<SQLiteFieldValue>> Select(List<SQLiteFieldValue> keys, List<string> listFields)
		{
			return Select(keys, listFields, null);
		}
		protected List<List<SQLiteFieldValue>> Select(List<SQLiteFieldValue> keys, List<string> listFields, List<string> listGroupBy)
		{
			return Select(keys, listFields, listGroupBy, false);
		}

		/// <summary>
		/// With notDispose set, a connection opened here stays open after the call, and the caller
		/// must close it with DisposeConnection.
		/// </summary>
		protected List<List<SQLiteFieldValue>> Select(List<SQLiteFieldValue> keys, List<string> listFields, List<string> listGroupBy, bool notDispose)
		{
			bool bDispose = CreateOrExistConnection();
			try
			{
				using (SQLiteCommand cmd = GetSelectCmd(_connection, keys, listFields, listGroupBy))
				{

					if (keys != null && keys.Count > 0)
					{
						var paramIndex = 0;
						foreach (SQLiteFieldValue key in keys)
						{
							// Keys with a null value became IS NULL in the SQL and have no
							// parameter, so they are skipped without moving paramIndex; the same
							// holds for names that are neither a field nor rowid.
							if (key.FieldValue != null)
							{
								if (key.IsRowUID)
								{
									cmd.Parameters[paramIndex].Value = SQLiteField.NetValueToSQLite(key.FieldValue);
								}
								else
								{
									if (this.GetFieldByNameAllowRowid(key.FieldName) == null)
									{
										continue;
									}

									cmd.Parameters[paramIndex].Value = SQLiteField.NetValueToSQLite(key.FieldValue);
								}
								paramIndex++;
							}
						}

					}

					List<List<SQLiteFieldValue>> retVal = new List<List<SQLiteFieldValue>>();

					using (SQLiteDataReader rdr = cmd.ExecuteReader())
					{
						while (rdr.Read())
						{
							retVal.Add(GetValuesFromReader(rdr, listFields));
						}
					}
					return retVal;
				}
			}
			catch (Exception e)
			{
				Alnotor.Log.Write(string.Format("SqLiteTable select error... table = {0}", _file.FileName), e, Alnotor.Log.LogType.Error);
				throw;
			}
			finally
			{
				if (bDispose && !notDispose)
					this.DisposeConnection();
			}
		}

		/// <summary>
		/// Runs the given SQL text as it is; rows are converted as for the other Select overloads,
		/// so columns that are not declared fields (other than the UID) are dropped.
		/// </summary>
		protected List<List<SQLiteFieldValue>> Select(String sqlQuery)
		{
			bool bDispose = this.CreateOrExistConnection();
			try
			{
				using (SQLiteCommand cmd = this._connection.CreateCommand())
				{
					cmd.CommandText = sqlQuery;

					List<List<SQLiteFieldValue>> retVal = new List<List<SQLiteFieldValue>>();

					using (SQLiteDataReader rdr = cmd.ExecuteReader())
					{
						while (rdr.Read())
						{
							retVal.Add(this.GetValuesFromReader(rdr, null));
						}
					}

					return retVal;
				}
			}
			finally
			{
				if (bDispose)
					this.DisposeConnection();
			}
		}

		/// <summary>
		/// Keeps only declared fields, filtered by listFields when given, and leaves out values
		/// that IsEmptyValue reports. The UID value is taken raw, without type conversion, and
		/// added after all other values.
		/// </summary>
		private List<SQLiteFieldValue> GetValuesFromReader(SQLiteDataReader rdr, List<string> listFields)
		{
			List<SQLiteFieldValue> retVal = new List<SQLiteFieldValue>();
			SQLiteFieldValue uidValue = null;

			for (int index = 0; index < rdr.FieldCount; index++)
			{
				string fieldName = rdr.GetName(index);
				if (fieldName == SQLiteTable.UID_FIELD_NAME)
				{
					uidValue = new SQLiteFieldValue(SQLiteTable.UID_FIELD_NAME, rdr.GetValue(index));
				}
				else
				{
					SQLiteField sqliteField;
					if (!_fields.TryGetValue(fieldName, out sqliteField))
					{
						continue;
					}
					if (listFields != null && !listFields.Contains(fieldName))
					{
						continue;
					}
					object valueToList = SQLiteField.SQLiteValueToNet(sqliteField.FieldType, rdr.GetValue(index));
					if (SQLiteField.IsEmptyValue(valueToList))
					{
						continue;
					}
					retVal.Add(new SQLiteFieldValue(sqliteField.FieldName, valueToList));
				}
			}
			if (uidValue != null)
			{
				retVal.Add(uidValue);
			}

			return retVal;
		}

		#endregion

		/// <summary>
		/// Returns true when at least one column was added; every value is checked, even after the
		/// first addition.
		/// </summary>
		private bool AddAbsentFields(List<SQLiteFieldValue> values)
		{
			if (values == null || values.Count <= 0) return false;
			bool retVal = false;
			foreach (SQLiteFieldValue sqliteValue in values)
			{
				retVal |= this.AddFieldIfAbsent(sqliteValue);
			}
			return retVal;
		}

		private bool AddFieldIfAbsent(SQLiteFieldValue fieldValue)
		{
			// The UID is never added as a declared field; a null value gives a string column, any
			// other value gives a column of the value's runtime type.
			if (fieldValue.IsRowUID) return false;
			SQLiteField dbField = this.GetFieldByName(fieldValue.FieldName);
			if (dbField != null) return false;
			if (fieldValue.FieldValue == null)
			{
				dbField = this.AddField(fieldValue.FieldName, typeof(string), false, false, false, false);
			}
			else
			{
				dbField = this.AddField(fieldValue.FieldName, fieldValue.FieldValue.GetType(), false, false, false, false);
			}
			RuntimeAddColumn(dbField);
			return true;
		}

		/// <summary>
		/// Disposing each command raises its Disposed handler, which also clears the cached field;
		/// the matching field lists are cleared here as well.
		/// </summary>
		private void ReleaseCommands()
		{
			if (this._insertCommand != null)
			{
				this._insertCommand.Dispose();
				this._insertCommand = null;
				_insertCmdFields.Clear();
			}
			if (this._updateCommand != null)
			{
				this._updateCommand.Dispose();
				this._updateCommand = null;
				_updateCmdFields.Clear();
			}
			if (this._removeCmd != null)
			{
				this._removeCmd.Dispose();
				this._removeCmd = null;
				_removeCmdFields.Clear();
			}
		}

		/// <summary>
		/// The UID column comes first when NeedUIDField is set; each case insensitive field is
		/// followed by its extra lower-case column.
		/// </summary>
		private string GetCreateTableSQL()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("CREATE TABLE IF NOT EXISTS ").Append(TableName).Append(" (");
			int cnt = 0;

			if (this.NeedUIDField)
			{
				cnt++;
				sb.Append(GetUIDField().GetFieldDefinitionString());
			}

			foreach (SQLiteField field in _fields.Values)
			{
				if (cnt > 0)
					sb.Append(", ");
				sb.Append(field.GetFieldDefinitionString());
				if (field.IsCaseInsensitiveLike)
				{
					sb.Append(", ");
					sb.Append(field.GetCaseInsensitiveFieldDefinitionString());
				}
				cnt++;
			}
			sb.Append(")");
			return sb.ToString();
		}

		/// <summary>
		/// Quoted name '&lt;table&gt;_Version'; subclasses may replace it.
		/// </summary>
		protected virtual string TableVersionName
		{
			get { return string.Format("'{0}_Version'", this._tableName); }
		}

		private string TableStructName
		{
			get { return string.Format("'{0}_Struct'", this._tableName); }
		}

		private string GetCreateVersionTableSQL()
		{
			return "CREATE TABLE IF NOT EXISTS " + TableVersionName + " (Version TEXT NOT NULL, LastChangeDate DATETIME NOT NULL)";
		}

		/// <summary>
		/// The unique index on FieldIndex allows one row per position; the text holds two
		/// statements.
		/// </summary>
		private string GetCreateStructTableSQL()
		{
			return "CREATE TABLE IF NOT EXISTS " + TableStructName + " (FieldIndex INT NOT NULL, \r\n"
				   + "                    FieldName TEXT NOT NULL,\r\n"
				   + "                    FieldType TEXT NOT NULL, \r\n"
				   + "                    IsKey INT NOT NULL,\r\n"
				   + "                    IsSearch INT NOT NULL,\r\n"
				   + "                    IsNotNULL INT NOT NULL);\r\n"
				   + "                    CREATE UNIQUE INDEX IF NOT EXISTS " + UNK_STRUCT_FIELD_INDEX_NAME + " ON " + TableStructName + "(FieldIndex);";
		}

		/// <summary>
		/// Values with no matching field get neither a column nor a placeholder; case insensitive
		/// fields get two columns and two placeholders. insertingFields receives one entry per
		/// column group, in column order.
		/// </summary>
		private string GetInsertSQL(List<SQLiteFieldValue> values, bool canIgnore, out List<SQLiteField> insertingFields)
		{
			StringBuilder sb = new StringBuilder();

			if (canIgnore)
				sb.Append("INSERT OR IGNORE INTO " + TableName + " (");
			else
				sb.Append("INSERT INTO " + TableName + " (");

			int cnt = 0;
			insertingFields = new List<SQLiteField>();
			foreach (SQLiteFieldValue value in values)
			{
				if (value.IsRowUID)
				{
					if (cnt > 0)
						sb.Append(", ");
					sb.Append(UID_FIELD_NAME);
					insertingFields.Add(GetUIDField());
				}
				else
				{
					SQLiteField existField = GetFieldByName(value.FieldName);
					if (existField == null)
						continue;

					if (cnt > 0)
						sb.Append(", ");
					insertingFields.Add(existField);
					sb.Append(existField.FieldName);
					if (existField.IsCaseInsensitiveLike)
					{
						sb.Append(", ");
						sb.Append(existField.CaseInsensitiveFieldName);
					}
				}
				cnt++;
			}

			sb.Append(") VALUES (");
			cnt = 0;
			foreach (SQLiteFieldValue value in values)
			{
				if (value.IsRowUID)
				{
					if (cnt > 0)
						sb.Append(", ");
					sb.Append("?");
				}
				else
				{
					SQLiteField existField = GetFieldByName(value.FieldName);
					if (existField == null)
						continue;

					if (cnt > 0)
						sb.Append(", ");

					sb.Append(existField.GetParamName(cnt));
					if (existField.IsCaseInsensitiveLike)
					{
						sb.Append(", ");
						sb.Append(existField.GetParamName(cnt));
					}
				}
				cnt++;
			}
			sb.Append(")");
			return sb.ToString();
		}

		protected List<SQLiteField> InsertCmdFields
		{
			get {  return this._insertCmdFields;}
		}

		/// <summary>
		/// The cached command is reused only when the names of the values match its fields in count
		/// and order.
		/// </summary>
		private bool NeedRecreateInsert(List<SQLiteFieldValue> values)
		{
			if (_insertCommand == null || _insertCmdFields.Count != values.Count)
				return true;

			for (int i = 0; i < values.Count; i++)
            {
				if (values[i].FieldName != this._insertCmdFields[i].FieldName)
					return true;
            }
			return false;
		}

		/// <summary>
		/// Reuses the cached command and points it at the given connection when that differs.
		/// canIgnore only takes effect when the command is built here; a reused command keeps the
		/// INSERT form it was built with.
		/// </summary>
		protected SQLiteCommand GetInsertCommand(SQLiteCustomConnection connection, List<SQLiteFieldValue> values, bool recreate, bool canIgnore)
		{
			if (recreate || NeedRecreateInsert(values))
			{
				if (this._insertCommand != null)
				{
					this._insertCommand.Dispose();
					this._insertCommand = null;
					_insertCmdFields.Clear();
				}
			}
			if (this._insertCommand != null)
			{
				if (this._insertCommand.Connection != connection.Connection)
				{
					this._insertCommand.Connection = connection.Connection;
				}
				return this._insertCommand;
			}

			SQLiteCommand cmdInsert = connection.CreateCommand();

			// If the command is disposed elsewhere, the handler clears the cached reference so a
			// new command is built next time.
			cmdInsert.Disposed += this.CmdInsert_Disposed;
			cmdInsert.CommandText = this.GetInsertSQL(values, canIgnore, out this._insertCmdFields);

			foreach (SQLiteField field in this._insertCmdFields)
			{
				cmdInsert.Parameters.Add(field.CreateParameter());
				if (field.IsCaseInsensitiveLike)
				{
					cmdInsert.Parameters.Add(field.CreateParameter());
				}
			}
			
			this._insertCommand = cmdInsert;

			return this._insertCommand;
		}

		private void CmdInsert_Disposed(object sender, EventArgs e)
		{
			this._insertCommand = null;
			SQLiteCommand cmd = sender as SQLiteCommand;
			if (cmd != null)
				cmd.Disposed -= this.CmdInsert_Disposed;
		}

		/// <summary>
		/// UID values are never set; names that are not declared fields are skipped unless they are
		/// rowid. Without keys no WHERE clause is added; with keys of which none is usable, an
		/// exception is thrown.
		/// </summary>
		private string GetUpdateSQL(List<SQLiteFieldValue> keys, List<SQLiteFieldValue> values, List<SQLiteField> updateCmdFields)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("UPDATE " + this.TableName + " SET ");

			int paramIndex = 0;

			updateCmdFields.Clear();

			foreach (SQLiteFieldValue value in values)
			{
				if (value.IsRowUID)
					continue;

				SQLiteField field = GetFieldByName(value.FieldName);
				if (field == null)
				{
					if (!value.IsRowID) continue;
					field = GetRowIDField();
				}

				updateCmdFields.Add(field);
				if (paramIndex > 0)
					sb.Append(", ");
				sb.Append(field.FieldName + " = " + field.GetParamName(paramIndex));
				paramIndex++;
				if (field.IsCaseInsensitiveLike)
				{
					paramIndex++;
					sb.Append(", ");
					sb.Append(field.CaseInsensitiveFieldName + " = " + field.GetParamName(paramIndex));
				}

			}

			if (keys != null && keys.Count > 0)
			{
				int keyIndex = 0;

				sb.Append(" WHERE ");
				foreach (SQLiteFieldValue keyField in keys)
				{
					if (!this.IsUsableKey(keyField))
						continue;

					if (keyIndex > 0)
						sb.Append(" AND ");

					if (keyField.IsRowUID || keyField.IsRowID )
					{
						sb.Append("(" + keyField.FieldName + " = ?)");
					}
					else
					{
						if (GetFieldByName(keyField.FieldName) == null)
							continue;

						sb.Append("(" + keyField.FieldName + " = ?)");
					}
					keyIndex++;
					paramIndex++;
				}
				if (keyIndex <= 0)
				{
					throw new Exception(string.Format(TR.Translate("AmxB5A-452", "When updating the {0} table, no key fields are specified"), TableName));
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// The cached remove command is reused only when the key names match its fields in count
		/// and order.
		/// </summary>
		private bool NeedRecreateRemoveCommand(List<SQLiteFieldValue> keys)
		{
			if (this._removeCmdFields == null)
				return true;
			if (this._removeCmdFields.Count != keys.Count)
				return true;

			for (int i = 0; i < keys.Count; i++)
			{
				if (keys[i].FieldName != this._removeCmdFields[i].FieldName)
					return true;
			}
			return false;
		}

		private SQLiteCommand GetRemoveCommand(SQLiteCustomConnection connection, List<SQLiteFieldValue> keys, bool recreate)
		{
			if (recreate || NeedRecreateRemoveCommand(keys))
			{
				if (this._removeCmd != null)
				{
					this._removeCmd.Dispose();
					this._removeCmd = null;
					_removeCmdFields.Clear();
				}
			}
			if (this._removeCmd != null)
			{
				this._removeCmd.Connection = connection.Connection;
				return this._removeCmd;
			}
			this._removeCmd = connection.CreateCommand();

			this._removeCmd.Disposed += this.CmdRemove_Disposed;

			this._removeCmd.CommandText = this.GetRemoveSQL(keys, this._removeCmdFields);

			foreach (SQLiteField field in this._removeCmdFields)
			{
				this._removeCmd.Parameters.Add(field.CreateParameter());
			}
			
			return this._removeCmd;
		}

		private void CmdRemove_Disposed(object sender, EventArgs e)
		{
			this._removeCmd = null;
			SQLiteCommand cmd = sender as SQLiteCommand;
			if (cmd != null)
				cmd.Disposed -= this.CmdRemove_Disposed;
		}

		/// <summary>
		/// Each usable key adds a "(field = parameter)" condition joined by AND; a UID key uses the
		/// UID field, and an unknown key is used only when it is rowid.
		/// </summary>
		private string GetRemoveSQL(List<SQLiteFieldValue> keys, List<SQLiteField> keyFields)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("DELETE FROM " + this.TableName + " WHERE ");

			int paramIndex = 0;

			keyFields.Clear();
			foreach (SQLiteFieldValue keyValue in keys)
			{
				SQLiteField field = null;
				
				if (keyValue.IsRowUID)
				{
					field = GetUIDField();
				}
				else
				{
					field = this.GetFieldByName(keyValue.FieldName);
					if (field == null)
					{
						if (!keyValue.IsRowID) continue;
						field = GetRowIDField();
					}
				}
				
				keyFields.Add(field);
				if (paramIndex > 0)
					sb.Append(" AND ");

				sb.Append("(" + field.FieldName + " = " + field.GetParamName(paramIndex) + ")");
				paramIndex++;
			}

			return sb.ToString();
		}

		protected List<SQLiteField> UpdateCmdFields
		{
			get { return this._updateCmdFields; }
		}

		/// <summary>
		/// Compares the new values with the cached field list by count and by name at each
		/// position.
		/// </summary>
		private bool NeedRecreateUpdateCommand(List<SQLiteFieldValue> values)
		{
			if (_updateCommand == null || _updateCmdFields.Count != values.Count)
				return true;

			for (int i = 0; i < values.Count; i++)
			{
				if (values[i].FieldName != this._updateCmdFields[i].FieldName)
					return true;
			}
			return false;
		}

		#region Query Methods

		public static SQLiteField GetRowIDField()
		{
			return (_rowidField);
		}

		public static SQLiteField GetUIDField()
		{
			return (_uidField);
		}

		/// <summary>
		/// Returns all declared fields, adds ROWID unless some field already is the row id, and
		/// adds the UID field when HasUIDField is true.
		/// </summary>
		public virtual List<SQLiteField> GetStdSelectFieldList()
		{
			var retValue = new List<SQLiteField>();
			var isRowIdExists = false;
			foreach (var field in this.Fields.Values)
			{
				if (field.IsRowID)
				{
					isRowIdExists = true;
				}
				retValue.Add(field);
			}

			if (!isRowIdExists)
			{
				retValue.Add(SQLiteTable.GetRowIDField());
			}

			if (this.HasUIDField)
			{
				retValue.Add(SQLiteTable.GetUIDField());
			}
			return retValue;
		}

		/// <summary>
		/// Compares the extension without regard to case, so "data.SQLITE" also counts.
		/// </summary>
		public static bool IsSQLiteTableFileName(string tableFileName)
		{
			return string.Compare(Path.GetExtension(tableFileName), ".sqlite", true) == 0;
		}
		#endregion

		/// <summary>
		/// Creates value parameters in the order of _updateCmdFields, then one parameter per usable
		/// key in key order, matching the question marks GetUpdateSQL wrote into the WHERE clause.
		/// </summary>
		protected SQLiteCommand GetUpdateCommand(SQLiteCustomConnection connection, List<SQLiteFieldValue> keys, List<SQLiteFieldValue> values, bool recreate)
		{
			if (recreate || NeedRecreateUpdateCommand(values))
			{
				if (this._updateCommand != null)
				{
					this._updateCommand.Dispose();
					this._updateCommand = null;
					_updateCmdFields.Clear();
				}
			}
			if (this._updateCommand != null)
			{
				this._updateCommand.Connection = connection.Connection;
				return this._updateCommand;
			}

			SQLiteCommand cmdUpdate = connection.CreateCommand();

			cmdUpdate.Disposed += this.CmdUpd_Disposed;
			this._updateCommand = cmdUpdate;

			cmdUpdate.CommandText = this.GetUpdateSQL(keys, values, this._updateCmdFields);

			foreach (SQLiteField field in this._updateCmdFields)
			{
				cmdUpdate.Parameters.Add(field.CreateParameter());
				if (field.IsCaseInsensitiveLike)
				{
					cmdUpdate.Parameters.Add(field.CreateParameter());
				}
			}

			if (keys != null && keys.Count > 0)
			{
				foreach (SQLiteFieldValue key in keys)
				{
					if (key.IsRowUID)
					{
						cmdUpdate.Parameters.Add(SQLiteFieldValue.CreateRowUIDQueryParameter());
					}
					else
					{
						var keyField = this.GetFieldByName(key.FieldName);
						if (keyField == null)
						{
							if (!key.IsRowID) continue;
							keyField = GetRowIDField();
						}

						if (keyField == null)
						{
							throw new Exception(string.Format(TR.Translate("AY7POQ-2", "The specified request field was not found '{0}'"), key.FieldName));
						}

						cmdUpdate.Parameters.Add(keyField.CreateParameter());
					}
				}
			}
			return cmdUpdate;
		}

		private void CmdUpd_Disposed(object sender, EventArgs e)
		{
			this._updateCommand = null;
			SQLiteCommand cmd = sender as SQLiteCommand;
			if (cmd != null)
				cmd.Disposed -= this.CmdUpd_Disposed;
		}

		/// <summary>
		/// Column names are joined as they are; a null or empty list gives an empty string.
		/// </summary>
		private string GetGroupBySQL(List<string> listGroupBy)
		{
			StringBuilder sb = new StringBuilder();
			if (listGroupBy != null && listGroupBy.Count > 0)
			{
				sb.Append(" GROUP BY ");
				for (int i = 0; i < listGroupBy.Count; i++)
				{
					if (i > 0)
						sb.Append(", ");
					sb.Append(listGroupBy[i]);
				}
			}

			return sb.ToString();
		}
		/// <summary>
		/// With no explicit column list, all fields are selected, plus the UID column when
		/// HasUIDField is set and there is no GROUP BY. Explicit column names are inserted as they
		/// are. A key with a null value becomes IS NULL and needs no parameter.
		/// </summary>
		private string GetSelectSQL(List<SQLiteFieldValue> keys, List<string> listFields, List<string> listGroupBy)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("SELECT ");

			if (listFields == null || listFields.Count == 0)
			{
				int fieldIndex = 0;
				foreach (SQLiteField field in _fields.Values)
				{
					if (fieldIndex > 0)
						sb.Append(", ");
					sb.Append(field.FieldName);
					fieldIndex++;
				}

				if (this.HasUIDField && (listGroupBy == null || listGroupBy.Count == 0))
					sb.Append(", ").Append(UID_FIELD_NAME);
			}
			else
			{
				for (int i = 0; i < listFields.Count; i++)
				{
					if (i > 0)
						sb.Append(", ");
					sb.Append(listFields[i]);
				}
			}

			sb.Append(" FROM " + TableName);

			if (keys != null && keys.Count > 0)
			{
				int keyIndex = 0;

				sb.Append(" WHERE ");
				foreach (SQLiteFieldValue keyField in keys)
				{
					if (!keyField.IsRowUID && this.GetFieldByNameAllowRowid(keyField.FieldName) == null)
						continue;

					if (keyIndex > 0)
						sb.Append(" AND ");

					if (keyField.IsRowUID)
					{
						sb.Append(string.Format("({0} = ?)", keyField.FieldName));
					}
					else
					{
						var keyFieldRow = this.GetFieldByNameAllowRowid(keyField.FieldName);
						if (keyFieldRow == null)
							continue;

						if (keyField.FieldValue == null)
							sb.Append(string.Format("({0} IS NULL)", keyField.FieldName));
						else
							sb.Append(string.Format("({0} = {1})", keyField.FieldName, keyFieldRow.GetParamName(keyIndex)));
					}
					keyIndex++;
				}
			}

			string groupBy = GetGroupBySQL(listGroupBy);
			sb.Append(groupBy);

			return sb.ToString();
		}

		/// <summary>
		/// Adds parameters only for keys with non-null values and a known field, UID or rowid, so
		/// their number matches the placeholders in GetSelectSQL.
		/// </summary>
		private SQLiteCommand GetSelectCmd(SQLiteCustomConnection connection, List<SQLiteFieldValue> keys, List<string> listFields, List<string> listGroupBy)
		{
			SQLiteCommand cmd = connection.CreateCommand();
			cmd.CommandText = this.GetSelectSQL(keys, listFields, listGroupBy);

			if (keys != null && keys.Count > 0)
			{
				foreach (SQLiteFieldValue keyField in keys)
				{
					if (keyField.FieldValue != null)
					{
						if (keyField.IsRowUID)
						{
							cmd.Parameters.Add(SQLiteFieldValue.CreateRowUIDQueryParameter());
						}
						else
						{
							var key = this.GetFieldByNameAllowRowid(keyField.FieldName);
							if (key != null)
							{
								cmd.Parameters.Add(key.CreateParameter());
							}
						}
					}
				}
			}
			return cmd;
		}
		#region Support methods
		/// <summary>
		/// Recreates the struct table and writes one row per field: its position, name, type name,
		/// key flag, search flags and not-null flag. A non-empty multi-column list is stored as an
		/// extra row with FieldIndex -1 and the list in FieldName.
		/// </summary>
		private void WriteTableStruct()
		{

			bool bDispose = CreateOrExistConnection();
			try
            {
				using (SQLiteCommand cmd = _connection.CreateCommand())
				{
					cmd.CommandText = "DROP TABLE IF EXISTS" + TableStructName;
					cmd.ExecuteNonQuery();
					cmd.CommandText = GetCreateStructTableSQL();
					cmd.ExecuteNonQuery();
					cmd.CommandText = "INSERT INTO " + TableStructName + " (FieldIndex, FieldName, FieldType, IsKey, IsSearch, IsNotNULL) VALUES (?, ?, ?, ?, ?, ?)";

					cmd.Parameters.Add(new SQLiteParameter(DbType.Int32));
					cmd.Parameters.Add(new SQLiteParameter(DbType.String));
					cmd.Parameters.Add(new SQLiteParameter(DbType.String));
					cmd.Parameters.Add(new SQLiteParameter(DbType.Int32));
					cmd.Parameters.Add(new SQLiteParameter(DbType.Int32));
					cmd.Parameters.Add(new SQLiteParameter(DbType.Int32));
					int counter = 0;
					foreach (SQLiteField field in _fields.Values)
					{
						int n = 0;
						cmd.Parameters[n++].Value = counter;
						cmd.Parameters[n++].Value = field.FieldName;
						cmd.Parameters[n++].Value = field.FieldType.ToString();
						cmd.Parameters[n++].Value = field.IsKey ? 1 : 0;
						cmd.Parameters[n++].Value = field.GetSerializeSearchFlags();
						cmd.Parameters[n++].Value = field.IsNotNULL ? 1 : 0;
						try
						{
							cmd.ExecuteNonQuery();
						}
						catch (SQLiteException ex)
						{
							if (ex.ErrorCode != SQLITE_CONSTRAINT)
								throw;
						}
						counter++;
					}
					if (!String.IsNullOrEmpty(this.MultiColumnSearchIndexList))
					{
						int n = 0;
						cmd.Parameters[n++].Value = MULTI_COLUMN_INDEX_FIELD_NUMBER;
						cmd.Parameters[n++].Value = this.MultiColumnSearchIndexList;
						cmd.Parameters[n++].Value = 0;
						cmd.Parameters[n++].Value = 0;
						cmd.Parameters[n++].Value = 0;
						cmd.Parameters[n++].Value = 0;
						try
						{
							cmd.ExecuteNonQuery();
						}
						catch (SQLiteException ex)
						{
							if (ex.ErrorCode != SQLITE_CONSTRAINT)
								throw;
						}
					}
				}
			}
			finally
			{
				if (bDispose)
					this.DisposeConnection();
			}
		}

		/// <summary>
		/// Rows are read by FieldIndex, so the -1 multi-column row comes first. Flag bit 1 of
		/// IsSearch restores the search flag and bit 2 the case insensitive flag; the type is
		/// rebuilt from its stored name with Type.GetType.
		/// </summary>
		private void ReadTableStruct()
		{
			ReleaseCommands();
			_fields.Clear();
			bool bDispose = CreateOrExistConnection();
			try
			{
				using (SQLiteCommand cmd = _connection.CreateCommand())
				{
					cmd.CommandText = GetCreateStructTableSQL();
					cmd.ExecuteNonQuery();
					cmd.CommandText = "SELECT FieldName, FieldType, IsKey, IsSearch, IsNotNULL, FieldIndex FROM " + TableStructName + " ORDER BY FieldIndex";
					using (SQLiteDataReader rdr = cmd.ExecuteReader())
					{
						while (rdr.Read())
						{
							if (rdr.GetInt32(5) == MULTI_COLUMN_INDEX_FIELD_NUMBER)
							{
								this._multiColumnSearchIndexList = rdr.GetString(0);
								continue;
							}
							int flags = rdr.GetInt32(3);
							SQLiteField field = new SQLiteField(rdr.GetString(0), Type.GetType(rdr.GetString(1)),
															   rdr.GetInt32(2) != 0,
															   (flags & 1) != 0,
															   rdr.GetInt32(4) != 0,
															   (flags & 2) != 0);
							_fields.Add(rdr.GetString(0), field);
						}
					}
				}
			}
			finally
			{
				if (bDispose)
					this.DisposeConnection();
			}
		}

		/// <summary>
		/// An error whose message contains "duplicate" is taken to mean the column already exists
		/// and is ignored. The struct table is rewritten afterwards so the next opening reads the
		/// new field.
		/// </summary>
		private void RuntimeAddColumn(SQLiteField field)
		{
			bool bDispose = CreateOrExistConnection();
			try
			{
				using (SQLiteCommand cmd = _connection.CreateCommand())
				{
					cmd.CommandText = string.Format("ALTER TABLE {0} ADD COLUMN {1}", TableName, field.GetFieldDefinitionString());
					try
					{
						cmd.ExecuteNonQuery();
					}
					catch (SQLiteException e)
					{
						//если уже добавлено - проехали
						if (e.Message.IndexOf("duplicate") < 0)
							throw;
					}
				}
				WriteTableStruct();
			}
			finally
			{
				if (bDispose)
					this.DisposeConnection();
			}
		}
		#endregion
				
		#region Records Count
		/// <summary>
		/// Queries only when the cached count has been marked invalid, then marks it valid until
		/// the next change.
		/// </summary>
		private void ValidateRecordsCount()
		{
			if (_recordsCountValid)
				return;
			bool bDispose = CreateOrExistConnection();
			try
			{
				using (SQLiteCommand cmd = _connection.CreateCommand())
				{
					cmd.CommandText = "SELECT COUNT(*) FROM " + TableName;
					_recordsCount = (long)cmd.ExecuteScalar();
					_recordsCountValid = true;
				}
			}
			finally
			{
				if (bDispose)
					this.DisposeConnection();
			}
		}

		protected bool RecordsCountValid
		{
			get { return _recordsCountValid; }
			set { _recordsCountValid = value; }
		}

		public long RecordsCount
		{
			get
			{
				ValidateRecordsCount();
				return _recordsCount;
			}
		}

		/// <summary>
		/// Subclasses can extend this to drop their own cached values; the base class only
		/// invalidates the row count.
		/// </summary>
		public virtual void ResetCachedValues()
		{
			_recordsCountValid = false;
		}

		#endregion Records Count

		#region CheckSumm table
		/// <summary>
		/// Runs the checksum inside its own transaction; BeginTrans closes any connection already
		/// held. On failure the transaction is rolled back, the error is logged, and an empty
		/// result is returned instead of an exception.
		/// </summary>
		public ResultCheckSummTable GetChechSumTable(String strQuery)
		{
			try
			{
				this.BeginTrans();

				String tableName = this._tableName;

				ResultCheckSummTable ret = CheckSumTable.GetCheckSummTable(_connection, tableName, strQuery);

				this.CommitTrans();

				return ret;
			}
			catch (Exception ex)
			{
				this.RollbackTrans();

				Alnotor.Log.Write("GetChechSumTable", ex);
			}

			return new ResultCheckSummTable();
		}
		#endregion
	}
}
