/*
 * Maps document table rows onto a SQLite table and back. SQLiteTableCommon builds its column list
 * from a DocumentTableInfo. It turns each Row into a list of SQLiteFieldValue name/value pairs for
 * the base class's Insert, Update, Remove and Select calls, and rebuilds Rows from the selected
 * values. Rows are matched by the UID column or, when HasUIDField is false, by a ROWID parsed from
 * a row UID of the form table_rowid. Batch methods share one FieldInfoCache across their rows, and
 * a static, lock-guarded dictionary keeps each table's version string across instances.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse.SQLite
{
    /// <summary>
    /// A column name paired with the value to write or match. The key flag is set only through the
    /// three-argument constructor and otherwise stays false.
    /// </summary>
    [ComVisible(false)]
    public class SQLiteFieldValue
    {
        string _fieldName;

		object _fieldValue;
		bool _isKey;

        public SQLiteFieldValue(string fieldName, object fieldValue, bool isKey)
            : this(fieldName, fieldValue)
        {
			_isKey = isKey;
        }

        public SQLiteFieldValue(string fieldName, object fieldValue)
        {
            _fieldName = fieldName;
            _fieldValue = fieldValue;
        }

        /// <summary>
        /// Case-insensitive match against the literal column name "__UID__"; IsRowID below works
        /// the same way for "ROWID".
        /// </summary>
        public bool IsRowUID
        {
            get { return String.Compare(FieldName, "__UID__", true) == 0; }
        }

        public bool IsRowID
        {
            get { return String.Compare(FieldName, "ROWID", true) == 0; }
        }

        /// <summary>
        /// Returns a string-typed parameter with no name and no value set.
        /// </summary>
        public static SQLiteParameter CreateRowUIDQueryParameter()
        {
            SQLiteParameter param = new SQLiteParameter(System.Data.DbType.String);
            return param;
        }

        public string FieldName
        {
            get { return _fieldName; }
        }

        public object FieldValue
        {
			get { return _fieldValue; }
			set { _fieldValue = value; }
        }

		public bool IsKey
		{
			get { return _isKey; }
		}
    }


	/// <summary>
	/// Registers a one-argument scalar SQL function; an argument that is not a string reaches
	/// NetValueToSQLiteLowerCase as null because of the as cast.
	/// </summary>
	[SQLiteFunction(Name = "ToSQLiteLowerCase", Arguments = 1, FuncType = FunctionType.Scalar)]
	public class ToSQLiteLowerCase : SQLiteFunction
	{
		public override object Invoke(object[] args)
		{
			return SQLiteField.NetValueToSQLiteLowerCase(args[0] as String);
		}
	}


    [ComVisible(false)]
    public class SQLiteTableCommon : SQLiteTable
    {
        /// <summary>
        /// Shared by every instance and keyed by table name; access is guarded by locking the
        /// dictionary itself.
        /// </summary>
        private static readonly Dictionary<string, string> tableVersions = new Dictionary<string, string>();

        /// <summary>
        /// The version of a table as last read or written; read with loadVersion the first time.
        /// </summary>
        public static string GetSQLiteTableVersion(string tableName, Func<string> loadVersion)
        {
            lock (tableVersions)
            {
                string version;
                // A missing or empty entry triggers loadVersion, and its result is cached even if
                // empty, so an empty result is loaded again on the next call. loadVersion runs
                // while the lock is held, so concurrent callers for any table wait for it.
                if (!tableVersions.TryGetValue(tableName, out version) || string.IsNullOrEmpty(version))
                    tableVersions[tableName] = version = loadVersion();
                return version;
            }
        }

        /// <summary>
        /// Records a table's new version; an empty one makes the next Get read it again.
        /// </summary>
        public static void UpdateSQLiteTableVersion(string tableName, string version)
        {
            lock (tableVersions)
                tableVersions[tableName] = version;
        }

        DocumentTableInfo _tableInfo;
        /// <summary>
        /// Starts true, so HasUIDField reports true until InitHasUIDField replaces it with the
        /// result of IfContainsUIDColumn.
        /// </summary>
        bool _hasUIDfield = true;

        public SQLiteTableCommon(SQLiteFile file, DocumentTableInfo tableInfo)
            : base(file)
        {
            _tableInfo = tableInfo;
            InitByTableInfo();
        }

        public DocumentTableInfo TableInfo
        {
            get { return _tableInfo; }
        }

        protected override bool NeedUIDField
        {
            get { return true; }
        }

        public override bool HasUIDField
        {
            get
            {
                return _hasUIDfield;
            }
        }

        protected override string TableVersionName
        {
            get { return "TableCommon_Version"; }
        }

        /// <summary>
        /// Throws for a non-relational table. Read-only fields get no column, and a table left with
        /// no columns also throws. Column flags come from each FieldInfo's key, index and substring
        /// index settings.
        /// </summary>
        private void InitByTableInfo()
        {
            if (!_tableInfo.IsSQLTable)
                throw new Exception(MultiLang.TR.Translate("AZ6wQQ-285", "The specified table is not relational."));

            List<SQLiteField> fields = new List<SQLiteField>();
            foreach (FieldInfo fieldInfo in _tableInfo.Fields)
            {
				if (fieldInfo.ReadOnly)
					continue;

				SQLiteField field = new SQLiteField(fieldInfo.FieldName, fieldInfo.FieldNativeType,
					fieldInfo.IsSQLKeyIndex, fieldInfo.IsSQLIndex, false, fieldInfo.IsSQLSubstringIndex);
                fields.Add(field);
            }

            if (fields.Count <= 0)
                throw new Exception(MultiLang.TR.Translate("AZ6wPg-284", "This table does not contain relational data."));

            Initialize(_file, _tableInfo.Name, fields.ToArray(), _tableInfo.MultiColumnSearchIndexList);
        }


        /// <summary>
        /// Builds the synthetic UID used for tables matched by ROWID: table "Orders" with rowid 42
        /// gives "Orders_42".
        /// </summary>
        static public string GetOldUIDFromROWID(string tableName, long rowid)
        {
            return string.Format("{0}_{1}", tableName, rowid);
        }

        /// <summary>
        /// Reverses GetOldUIDFromROWID by splitting at the last underscore, so table names that
        /// contain underscores still work. "My_Table_7" gives "7", "abc" with no underscore comes
        /// back as is, and null or empty gives an empty string. The result is always text, not a
        /// number.
        /// </summary>
        static public string GetROWIDFromOldUID(string uid)
        {
            if (String.IsNullOrEmpty(uid))
                return "";
            int pos = uid.LastIndexOf('_');
            if (pos < 0)
                 return uid;
            return uid.Substring(pos + 1);
        }

        void InitHasUIDField()
        {
            _hasUIDfield = IfContainsUIDColumn();
        }

        /// <summary>
        /// A ROWID value becomes the row UID only while the row has none. Once a UID is set, a
        /// later ROWID value is added as an ordinary field named ROWID. A __UID__ value always
        /// replaces the UID, so it wins over ROWID whatever their order, and a non-string UID
        /// becomes null through the as cast. The ROWID value must be boxed as a long, or the cast
        /// throws.
        /// </summary>
        static private void SetRowFieldValueFromSelect(string tableName, Row row, SQLiteFieldValue fieldValue)
        {
            if (fieldValue.IsRowID && String.IsNullOrEmpty(row.Uid))
            {
                row.InternalSetUid(GetOldUIDFromROWID(tableName, (long)fieldValue.FieldValue));
            }
            else if (fieldValue.IsRowUID)
            {
                row.InternalSetUid(fieldValue.FieldValue as string);
            }
            else
            {
                row.Fields.Add(fieldValue.FieldName, fieldValue.FieldValue);
            }
        }

		/// <summary>
		/// Clears the new Row's UID first so the ROWID branch can fire. If the values supplied
		/// neither __UID__ nor ROWID, the Row's original UID is put back.
		/// </summary>
		static public Row GetRowFromValues(string tableName, List<SQLiteFieldValue> values)
		{
			Row row = new Row();
			string oldUID = row.Uid;
			row.InternalSetUid("");
			foreach (SQLiteFieldValue fieldValue in values)
				SetRowFieldValueFromSelect(tableName, row, fieldValue);

			if (String.IsNullOrEmpty(row.Uid))
				row.InternalSetUid(oldUID);
			return row;
		}

		/// <summary>
		/// Produces the column values to write for a row, starting with the UID when the table has
		/// that column. Row fields unknown to TableInfo pass through unchanged, read-only known
		/// fields are dropped, and Picture fields are converted to byte arrays. Then each one-time
		/// template field the row did not carry is computed with row.GetField and appended. If that
		/// computation throws, the field is logged and left out rather than failing the row.
		/// </summary>
		public List<SQLiteFieldValue> GetRowValues(Row row, FieldInfoCache cache)
		{
			if (cache == null)
				cache = new FieldInfoCache();

			List<SQLiteFieldValue> values = new List<SQLiteFieldValue>();
			List<FieldInfo> oneTimeCalcFieldValues = new List<FieldInfo>();
			if (HasUIDField)
				values.Add(new SQLiteFieldValue(UID_FIELD_NAME, row.Uid));

			foreach (FieldValue fieldValue in row.Fields)
			{
				FieldInfo fieldInfo = null;
                // Only FieldInfo objects that were found get cached, so a name absent from
                // TableInfo is looked up again on every call.
                if (!cache.MainFields.ContainsKey(fieldValue.FieldName))
                {
                    fieldInfo = TableInfo.Fields.FindByFieldName(fieldValue.FieldName);
                    if (fieldInfo != null)
					    cache.MainFields[fieldValue.FieldName] = fieldInfo;
				}
				else
					fieldInfo = cache.MainFields[fieldValue.FieldName];

				if (fieldInfo == null)
					values.Add(new SQLiteFieldValue(fieldValue.FieldName, fieldValue.Value));
				else
				{
					if (!String.IsNullOrEmpty(fieldInfo.ValueTemplate)
						&& fieldInfo.OneTimeTemplateExecution)
					{
						// Recorded even when the field is read-only, so such a field is neither
						// written in this loop nor recomputed below.
						oneTimeCalcFieldValues.Add(fieldInfo);
					}

					if (!fieldInfo.ReadOnly)
					{
						string nativeType = fieldInfo.FieldType;
						if (nativeType == "Picture")
						{
							object val = row.GetField(fieldValue.FieldName);
							val = Convertion.Convert(val, typeof(Byte[]));
							values.Add(new SQLiteFieldValue(fieldInfo.FieldName, val));
						}
						else
						{
							values.Add(new SQLiteFieldValue(fieldInfo.FieldName, fieldValue.Value));
						}
					}
				}
			}

            // Filled once per cache; if the table has no one-time template fields, the dictionary
            // stays empty and this scan repeats on each call.
            if (cache.OneTimeCalcFields.Count == 0)
            {
                foreach (FieldInfo fieldInfo in TableInfo.Fields)
                {
                    if (!String.IsNullOrEmpty(fieldInfo.ValueTemplate)
						&& fieldInfo.OneTimeTemplateExecution)
                        cache.OneTimeCalcFields[fieldInfo.FieldName] = fieldInfo;
                }
            }

			foreach (KeyValuePair<string, FieldInfo> pair in cache.OneTimeCalcFields)
			{
				if (oneTimeCalcFieldValues.Contains(pair.Value))
					continue;

				try
                {
                    object val = row.GetField(pair.Key);
					values.Add(new SQLiteFieldValue(pair.Key, val));
				}
				catch (Exception ex)
				{
					Log.Write(String.Format(MultiLang.TR.Translate("AZ6wOg-283", "Can not calculate fieldValue '{0}' = '{1}'"), pair.Key, pair.Value.ValueTemplate), ex);
				}
			}

			return values;
		}

		/// <summary>
		/// Fills the key columns returned by CreateKeyValuesList with the row's current values.
		/// With no key columns, it falls back to a single UID or ROWID match taken from row.Uid.
		/// </summary>
		public List<SQLiteFieldValue> GetKeyValues(Row row)
		{
			List<SQLiteFieldValue> values = CreateKeyValuesList();
			if (values != null)
			{
				foreach (SQLiteFieldValue fieldValue in values)
				{
                    object val = row.GetField(fieldValue.FieldName);
					fieldValue.FieldValue = val;
				}
			}

			if (values.Count == 0)
			{
				AddUIDOrRowIDValue(values, row.Uid);
			}

			return values;
		}

		/// <summary>
		/// Inserts the row. A unique-constraint failure turns into an update of the existing record
		/// matched by GetKeyValues, writing the same values. Any other SQLite error, or a failure
		/// of that update, is wrapped in an exception naming the table.
		/// </summary>
		public void AddRow(Row row, FieldInfoCache cache)
		{
			List<SQLiteFieldValue> values = GetRowValues(row, cache);

			try
			{
				base.Insert(values);
			}
			catch (SQLiteException ex)
			{
				if (!IsUniqueConstraintException(ex))
					throw new Exception(string.Format(MultiLang.TR.Translate("AZ6wMw-282", "Error adding an entry to the '{0}' table"), _tableInfo.Name), ex);

				// Тут уже нельзя перевставить по ключам, если удаления идут не в упоряченном по ключам порядке
				try
				{
					List<SQLiteFieldValue> keyValues = GetKeyValues(row);
					base.Update(keyValues, values);
				}
				catch (Exception ex2)
				{
					throw new Exception(string.Format(MultiLang.TR.Translate("AZ6wMw-282", "Error adding an entry to the '{0}' table"), _tableInfo.Name), ex2);
				}
			}
		}

		/// <summary>
		/// Works like AddRow but checks the error with checkUid false. On a table with a UID
		/// column, a conflict on any unique column, not only the UID, therefore leads to the
		/// update.
		/// </summary>
		public void AddRowWithUpdate(Row row, FieldInfoCache cache)
		{
			List<SQLiteFieldValue> values = GetRowValues(row, cache);
			try
			{
				base.Insert(values);
			}
			catch (SQLiteException ex)
			{
				if (!IsUniqueConstraintException(ex, false))
					throw new Exception(string.Format(MultiLang.TR.Translate("AZ6wMw-282", "Error adding an entry to the '{0}' table"), _tableInfo.Name), ex);
				// тут нельзя перевставить по ключам, если удаления идут не в порядке возрастания ключей
				try
				{
					List<SQLiteFieldValue> keyValues = GetKeyValues(row);
					base.Update(keyValues, values);
				}
				catch (Exception ex2)
				{
					throw new Exception(string.Format(MultiLang.TR.Translate("AZ6wMw-282", "Error adding an entry to the '{0}' table"), _tableInfo.Name), ex2);
				}
			}
		}

		public bool IsUniqueConstraintException(SQLiteException ex)
		{
			return IsUniqueConstraintException(ex, true);
		}

		/// <summary>
		/// True only for a Constraint error whose message lacks "NOT NULL". With checkUid set and a
		/// UID column present, the message must also mention UID_FIELD_NAME, so AddRow rethrows
		/// conflicts on other unique columns.
		/// </summary>
		public bool IsUniqueConstraintException(SQLiteException ex, bool checkUid)
		{
			if (ex.ErrorCode != (int)System.Data.SQLite.SQLiteErrorCode.Constraint)
				return false;

			if (ex.Message.IndexOf("NOT NULL") >= 0)
				return false;

			if (checkUid && HasUIDField && !ex.Message.Contains(UID_FIELD_NAME))
				return false;

			return true;
		}

		/// <summary>
		/// Inserts all rows inside one transaction, sharing one cache across them; any exception
		/// calls RollbackTrans and is rethrown unchanged.
		/// </summary>
		public void AddRows(RowCollection rows)
		{
			FieldInfoCache cache = new FieldInfoCache();

			BeginTrans();
			try
			{
				foreach (Row row in rows)
				{
					AddRow(row, cache);
				}

				CommitTrans();
			}
			catch
			{
				RollbackTrans();
				throw;
			}
		}

		public void AddRowsWithUpdate(RowCollection rows)
		{
			FieldInfoCache cache = new FieldInfoCache();

			BeginTrans();
			try
			{
				foreach (Row row in rows)
				{
					AddRowWithUpdate(row, cache);
				}

				CommitTrans();
			}
			catch
			{
				RollbackTrans();
				throw;
			}
		}

		/// <summary>
		/// Builds a single match entry with the right column name, then reuses it for every row.
		/// Before each Remove it swaps in the row's UID or parsed ROWID, and any failure is wrapped
		/// with the table name.
		/// </summary>
		public void RemoveRows(RowCollection rows)
		{
            try
            {
                List<SQLiteFieldValue> queryWhere = new List<SQLiteFieldValue>();
                AddUIDOrRowIDValue(queryWhere, "");
                
                foreach (Row row in rows)
                {
                    queryWhere[0].FieldValue = GetUIDOrRowIDValueFromRowUID(row.Uid);
                    base.Remove(queryWhere);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format(MultiLang.TR.Translate("AZ6wMA-281", "Error deleting records from the '{0}'table"), _tableInfo.Name), ex);
            }
		}

        public void RemoveRows(string[] rowUids)
        {
			try
			{
				List<SQLiteFieldValue> queryWhere = new List<SQLiteFieldValue>();
				AddUIDOrRowIDValue(queryWhere, "");

				foreach (string uid in rowUids)
				{
					queryWhere[0].FieldValue = GetUIDOrRowIDValueFromRowUID(uid);
					base.Remove(queryWhere);
				}
			}
			catch (Exception ex)
			{
				throw new Exception(string.Format(MultiLang.TR.Translate("AZ6wMA-281", "Error deleting records from the '{0}'table"), _tableInfo.Name), ex);
			}
        }

		/// <summary>
		/// Matches each id exactly as RemoveRows(string[]) does: by UID, or by the ROWID parsed
		/// from the text after its last underscore.
		/// </summary>
		public void RemoveRowsByKey(string[] rowIds)
		{
			try
			{
				List<SQLiteFieldValue> queryWhere = new List<SQLiteFieldValue>();
				AddUIDOrRowIDValue(queryWhere, "");

				foreach (string id in rowIds)
				{
					queryWhere[0].FieldValue = GetUIDOrRowIDValueFromRowUID(id);
					base.Remove(queryWhere);
				}
			}
			catch (Exception ex)
			{
				throw new Exception(string.Format(MultiLang.TR.Translate("AZ6wMA-281", "Error deleting records from the '{0}'table"), _tableInfo.Name), ex);
			}
		}

		/// <summary>
		/// Passes true, so no record is read back before each update.
		/// </summary>
		public void UpdateRows(RowCollection rows)
		{
			bool forceNewVersion = true;
			UpdateRows(rows, ref forceNewVersion);
		}

		/// <summary>
		/// When forceNewVersion comes in false, each row's stored record is selected first. If
		/// exactly one record matches and IsAllFieldsIn on the incoming row against it returns
		/// false, the flag flips to true. Later rows then skip the check, and the caller sees the
		/// new value through ref. Every row is updated either way.
		/// </summary>
		public void UpdateRows(RowCollection rows, ref bool forceNewVersion)
		{
			try
			{
				FieldInfoCache cache = new FieldInfoCache();

				List<SQLiteFieldValue> queryWhere = new List<SQLiteFieldValue>();
				AddUIDOrRowIDValue(queryWhere, "");

				foreach (Row row in rows)
				{
					queryWhere[0].FieldValue = GetUIDOrRowIDValueFromRowUID(row.Uid);
					List<SQLiteFieldValue> queryValues = GetRowValues(row, cache);

					// Оптимизация для тех случаев, когда у нас приложение меняет кучу данных в одном документе
					// Обнаруживается неполнота документа, и в цикле сохранений запись сохраняется сразу, без проверки
					// на более поздние версии, и без построения новых версий для всего документа.
					if (!forceNewVersion)
					{
						List<List<SQLiteFieldValue>> records = Select(queryWhere);
						if (records != null && records.Count == 1) // Если у нас сложное условие "Или" то проверку поздних версий делаем.
						{
							Row cachedRow = SQLiteTableCommon.GetRowFromValues(TableName, records[0]);
							if (!row.IsAllFieldsIn(cachedRow))
							{
								forceNewVersion = true;
							}
						}

					}

					base.Update(queryWhere, queryValues);
				}
			}
			catch (Exception ex)
			{
				throw new Exception(string.Format(MultiLang.TR.Translate("AZ6wLQ-280", "Error updating records from the '{0}' table"), _tableInfo.Name), ex);
			}
		}

		/// <summary>
		/// Updates one row, matched by its UID or by the ROWID parsed from it, using a fresh cache;
		/// errors are wrapped with the table name.
		/// </summary>
		public void UpdateRow(Row row)
		{
			try
			{
				FieldInfoCache cache = new FieldInfoCache();

                List<SQLiteFieldValue> queryWhere = new List<SQLiteFieldValue>();
                AddUIDOrRowIDValue(queryWhere, row.Uid);

				List<SQLiteFieldValue> queryValues = GetRowValues(row, cache);

				base.Update(queryWhere, queryValues);
			}
			catch (Exception ex)
			{
				throw new Exception(string.Format(MultiLang.TR.Translate("AZ6wLQ-280", "Error updating records from the '{0}' table"), _tableInfo.Name), ex);
			}
		}

        /// <summary>
        /// Appends the single match entry: the UID as given when the table has that column,
        /// otherwise ROWID with the parsed suffix, so "Orders_42" gives ROWID "42".
        /// </summary>
        private void AddUIDOrRowIDValue(List<SQLiteFieldValue> list, string rowUid)
        {
            if (HasUIDField)
                list.Add(new SQLiteFieldValue(UID_FIELD_NAME, rowUid));
            else
                list.Add(new SQLiteFieldValue("ROWID", GetROWIDFromOldUID(rowUid)));
        }

        /// <summary>
        /// Makes the same choice as AddUIDOrRowIDValue but returns only the value, so an existing
        /// match entry can be reused.
        /// </summary>
        private string GetUIDOrRowIDValueFromRowUID(string rowUid)
        {
            if (HasUIDField)
                return rowUid;
            else
                return GetROWIDFromOldUID(rowUid);
        }

        /// <summary>
        /// Returns null for a null or empty UID or when nothing matches; if several records match,
        /// only the first becomes a Row.
        /// </summary>
        public Row FindRow(string rowUid)
        {
            if (String.IsNullOrEmpty(rowUid))
                return null;

            List<SQLiteFieldValue> queryWhere = new List<SQLiteFieldValue>();
            AddUIDOrRowIDValue(queryWhere, rowUid);

            List<List<SQLiteFieldValue>> resultValues = Select(queryWhere);
            if (resultValues == null || resultValues.Count <= 0)
                return null;

            Row row = GetRowFromValues(TableName, resultValues[0]);

            return row;
        }

		/// <summary>
		/// Passes this file's name and the table info to the shared transaction manager and returns
		/// its answer.
		/// </summary>
		protected override bool AutoBeginTransaction()
		{
			return SQLiteTransactionManager.Instance.RequestActionsApplicationTransaction(_file.FileName, TableInfo);
		}

		#region FieldInfoCache
		/// <summary>
		/// MainFields maps row field names to their FieldInfo, and OneTimeCalcFields holds the
		/// table's one-time template fields once collected. The batch methods create one cache and
		/// pass it to every GetRowValues call, so lookups are shared across rows.
		/// </summary>
		public class FieldInfoCache
		{
			public FieldInfoCache()
			{
				MainFields = new Dictionary<string, FieldInfo>();
				OneTimeCalcFields = new Dictionary<string, FieldInfo>();
			}

			public Dictionary<string, FieldInfo> MainFields { get; private set; }
			public Dictionary<string, FieldInfo> OneTimeCalcFields { get; private set; }
		}

		#endregion FieldInfoCache
	}
}
