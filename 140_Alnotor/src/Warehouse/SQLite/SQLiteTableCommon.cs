/*
 * Maps a DocumentTableInfo's relational fields onto a SQLite table and moves Row objects in and
 * out of it. The constructor builds columns from the writable fields, then records whether the
 * physical table has a UID column; key-based operations use that UID, or else a ROWID parsed from
 * a composite 'table_rowid' uid. Writes flatten a Row through GetRowValues, which also appends
 * one-time template fields, and inserts turn into updates on unique-constraint errors. A
 * FieldInfoCache shared across a batch saves repeated field lookups, and the batch add methods run
 * all rows in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Data.SQLite;
using System.Data;
using System.Data.Common;

using Alnotor.Warehouse;
using Alnotor.DataCollection;
using Alnotor;
using System.Windows.Forms;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Zip;

namespace Alnotor.Warehouse.SQLite
{
    [ComVisible(false)]
    public class SQLiteTableCommon : SQLiteTable
    {
        /// <summary>
        /// Per-batch memo: MainFields caches name lookups into TableInfo.Fields, and
        /// OneTimeCalcFields holds every field with a value template and one-time execution. Only
        /// found fields are cached, so a name missing from TableInfo is searched again for each
        /// row.
        /// </summary>
        public class FieldInfoCache
        {
            public FieldInfoCache()
            {
                MainFields = new Dictionary<string, FieldInfo>();
                OneTimeCalcFields = new Dictionary<string, FieldInfo>();
            }

            public Dictionary<string, FieldInfo> MainFields
            {
                get;
                private set;
            }

            public Dictionary<string, FieldInfo> OneTimeCalcFields
            {
                get;
                private set;
            }

        }

        private DocumentTableInfo _tableInfo;
        /// <summary>
        /// Starts true but is replaced by the actual column check at the end of InitByTableInfo; it
        /// decides between UID and ROWID addressing in every key-based method.
        /// </summary>
        private bool _hasUIDfield = true;

        public SQLiteTableCommon(SQLiteFile file, DocumentTableInfo tableInfo)
            : base(file)
        {
            _tableInfo = tableInfo;
            InitByTableInfo();
        }

        public DocumentTableInfo TableInfo { get { return _tableInfo; } }

        /// <summary>
        /// Returns true unconditionally, while HasUIDField reflects the column actually found, so
        /// the two can differ.
        /// </summary>
        protected override bool NeedUIDField
        {
            get
            {
                return true;
            }
        }

        public override bool HasUIDField
        {
            get { return _hasUIDfield; }
        }

        protected override string TableVersionName { get { return "TableCommon_Version"; } }

        /// <summary>
        /// Throws if the table is not relational or has no writable fields; read-only fields are
        /// left out of the SQLite columns. The UID check runs after Initialize, so HasUIDField
        /// reflects the initialised table.
        /// </summary>
        private void InitByTableInfo()
        {
            if (!_tableInfo.IsSQLTable)
                throw new Exception(MultiLang.TR.Translate("AZ6wQQ-285", "The specified table is not relational."));
            List<SQLiteField> fieldList = new List<SQLiteField>();

            foreach (FieldInfo fieldInfo in _tableInfo.Fields)
            {
                if (fieldInfo.ReadOnly)
                    continue;

                SQLiteField sqlField = new SQLiteField(fieldInfo.FieldName, fieldInfo.FieldNativeType,
                    fieldInfo.IsSQLKeyIndex, fieldInfo.IsSQLIndex, false, fieldInfo.IsSQLSubstringIndex);

                fieldList.Add(sqlField);
            }
            if (fieldList.Count <= 0)
                throw new Exception(MultiLang.TR.Translate("AZ6wPg-284", "This table does not contain relational data."));

            Initialize(this._file, _tableInfo.Name, fieldList.ToArray(), _tableInfo.MultiColumnSearchIndexList);
            InitHasUIDField();
        }

        /// <summary>
        /// Composite uid used when the table has no UID column, e.g. table 'Orders' with rowid 42
        /// gives 'Orders_42'.
        /// </summary>
        public static string GetOldUIDFromROWID(string tableName, Int64 rowid)
        {
            return string.Format("{0}_{1}", tableName, rowid);
        }

        /// <summary>
        /// Inverse of GetOldUIDFromROWID: takes the text after the last underscore, so
        /// 'My_Table_42' gives '42' even when the table name contains underscores. A uid without an
        /// underscore is returned whole, null or empty gives an empty string, and the result is not
        /// checked to be numeric.
        /// </summary>
        public static string GetROWIDFromOldUID(string uid)
        {
            if (string.IsNullOrEmpty(uid))
                return "";
            int delimPos = uid.LastIndexOf('_');
            if (delimPos < 0)
                return uid;
            string result = uid.Substring(delimPos + 1);
            return result;
        }

        private void InitHasUIDField()
        {
            _hasUIDfield = IfContainsUIDColumn();
        }

        /// <summary>
        /// Routes one selected column into the row: ROWID sets the composite uid only while no uid
        /// is set, the UID column always overwrites the uid, and any other column goes into Fields.
        /// A ROWID seen after the uid is set falls through and is stored as an ordinary field. The
        /// ROWID value is cast to Int64, which throws for any other type.
        /// </summary>
        private static void SetRowFieldValueFromSelect(string tableName, Row row, SQLiteFieldValue fieldValue)
        {
            if (fieldValue.IsRowID && string.IsNullOrEmpty(row.Uid))
            {
                row.InternalSetUid(SQLiteTableCommon.GetOldUIDFromROWID(tableName, (Int64)fieldValue.FieldValue));
                return;
            }
            else if (fieldValue.IsRowUID)
            {
                row.InternalSetUid(fieldValue.FieldValue as string);
                return;
            }
            row.Fields.Add(fieldValue.FieldName, fieldValue.FieldValue);
            return;
        }

        /// <summary>
        /// Clears the new Row's default uid before mapping so the ROWID branch can fire, then puts
        /// the default back if the selected columns supplied no uid.
        /// </summary>
        public static Row GetRowFromValues(string tableName, List<SQLiteFieldValue> values)
        {
            Row row = new Row();
            string oldUID = row.Uid;
            row.InternalSetUid("");

            foreach (SQLiteFieldValue fv in values)
                SetRowFieldValueFromSelect(tableName, row, fv);

            if (string.IsNullOrEmpty(row.Uid))
                row.InternalSetUid(oldUID);
            return row;
        }

        /// <summary>
        /// Flattens a row for Insert or Update: the UID first when the table has one, then each row
        /// field. Unknown fields pass through unchanged, read-only fields are dropped and Picture
        /// fields are converted to byte arrays. One-time template fields absent from the row are
        /// then read through Row.GetField and appended; a failed read is logged and that field left
        /// out. A null cache gets a new one for this call only.
        /// </summary>
        public List<SQLiteFieldValue> GetRowValues(Row row, FieldInfoCache cache)
        {
            if (cache == null)
                cache = new FieldInfoCache();

            List<SQLiteFieldValue> values = new List<SQLiteFieldValue>();

            List<FieldInfo> foundTemplateFields = new List<FieldInfo>();

            if (HasUIDField)
                values.Add(new SQLiteFieldValue(SQLiteTable.UID_FIELD_NAME, row.Uid));

            foreach (FieldValue fv in row.Fields)
            {
                FieldInfo fieldInfo = null;
                if (!cache.MainFields.ContainsKey(fv.FieldName))
                {
                    fieldInfo = TableInfo.Fields.FindByFieldName(fv.FieldName);
                    if (fieldInfo != null)
                        cache.MainFields[fv.FieldName] = fieldInfo;
                }
                else
                    fieldInfo = cache.MainFields[fv.FieldName];

                if (fieldInfo == null)
                {
                    values.Add(new SQLiteFieldValue(fv.FieldName, fv.Value));
                    continue;
                }

                // Recorded before the read-only check, so a read-only template field present in
                // the row is still kept out of the later recalculation loop.
                if ((!string.IsNullOrEmpty(fieldInfo.ValueTemplate)) && fieldInfo.OneTimeTemplateExecution)
                    foundTemplateFields.Add(fieldInfo);

                if (fieldInfo.ReadOnly)
                    continue;
                if (fieldInfo.FieldType == "Picture")
                {
                    // Reads through GetField rather than fv.Value, then converts the result to
                    // byte[] before it is stored.
                    object objData = row.GetField(fv.FieldName);
                    objData = Alnotor.DataCollection.Convertion.Convert(objData, typeof(byte[]));
                    values.Add(new SQLiteFieldValue(fieldInfo.FieldName, objData));
                    continue;
                }
                values.Add(new SQLiteFieldValue(fieldInfo.FieldName, fv.Value));
            }

            // Filled on the first call with this cache; when the table has no such fields it stays
            // empty and is rescanned on every call.
            if (cache.OneTimeCalcFields.Count == 0)
            {
                foreach (FieldInfo fieldInfo in TableInfo.Fields)
                {
                    if ((!string.IsNullOrEmpty(fieldInfo.ValueTemplate)) && fieldInfo.OneTimeTemplateExecution)
                        cache.OneTimeCalcFields[fieldInfo.FieldName] = fieldInfo;
                }
            }
            foreach (KeyValuePair<string, FieldInfo> kvpCalcField in cache.OneTimeCalcFields)
            {
                // Если на этапе параметров было найдено что-то такое, то пропускаем, так посчитаем чуть выше
                if (foundTemplateFields.Contains(kvpCalcField.Value))
                    continue;
                try
                {
                    // Errors are caught per field, so one failing template does not abort the rest
                    // of the row.
                    object fieldCalcedValue = row.GetField(kvpCalcField.Key);
                    values.Add(new SQLiteFieldValue(kvpCalcField.Key, fieldCalcedValue));
                }
                catch (Exception ex)
                {
                    Log.Write(string.Format(MultiLang.TR.Translate("AZ6wOg-283", "Can not calculate fieldValue '{0}' = '{1}'"), kvpCalcField.Key, kvpCalcField.Value.ValueTemplate),
                        ex, Alnotor.Log.LogType.Default);
                }
            }
            return values;
        }

        /// <summary>
        /// Fills the table's key columns from the row via GetField; when the table defines none,
        /// the row's uid, or the ROWID parsed from it, becomes the only key. Used to find the
        /// existing row after an insert conflict.
        /// </summary>
        public List<SQLiteFieldValue> GetKeyValues(Row row)
        {
            List<SQLiteFieldValue> keyValues = CreateKeyValuesList();
            if (keyValues != null)
            {
                foreach (SQLiteFieldValue fv in keyValues)
                {
                    object fieldValue = row.GetField(fv.FieldName);
                    fv.FieldValue = fieldValue;
                }
            }

            if (keyValues.Count == 0)
                AddUIDOrRowIDValue(keyValues, row.Uid);
            return keyValues;
        }

        /// <summary>
        /// Insert first, then an update of the row found by GetKeyValues when
        /// IsUniqueConstraintException accepts the error with the UID check on; any other insert
        /// error or a failed update is rethrown wrapped with the table name.
        /// </summary>
        public void AddRow(Row row, FieldInfoCache cache)
        {
            List<SQLiteFieldValue> values = GetRowValues(row, cache);
            try
            {
                this.Insert(values);
            }
            catch (SQLiteException ex)
            {
                if (IsUniqueConstraintException(ex))
                {
                    try
                    {
                        List<SQLiteFieldValue> constrainValues = GetKeyValues(row);
                        this.Update(constrainValues, values);
                        return;
                    }
                    catch (Exception ex2)
                    {
                        throw new Exception(string.Format(MultiLang.TR.Translate("AZ6wMw-282", "Error adding an entry to the '{0}' table"), _tableInfo.Name), ex2);
                    }
                }
                throw new Exception(string.Format(MultiLang.TR.Translate("AZ6wMw-282", "Error adding an entry to the '{0}' table"), _tableInfo.Name), ex);
            }
        }

        /// <summary>
        /// Same as AddRow except the constraint test skips the UID message check, so a conflict on
        /// any unique column, not only the UID, turns into an update.
        /// </summary>
        public void AddRowWithUpdate(Row row, FieldInfoCache cache)
        {
            List<SQLiteFieldValue> values = GetRowValues(row, cache);
            try
            {
                this.Insert(values);
            }
            catch (SQLiteException ex)
            {
                if (IsUniqueConstraintException(ex, false))
                {
                    try
                    {
                        List<SQLiteFieldValue> constrainValues = GetKeyValues(row);

                        this.Update(constrainValues, values);
                        return;
                    }
                    catch (Exception ex2)
                    {
                        throw new Exception(string.Format(MultiLang.TR.Translate("AZ6wMw-282", "Error adding an entry to the '{0}' table"), _tableInfo.Name), ex2);
                    }
                }
                throw new Exception(string.Format(MultiLang.TR.Translate("AZ6wMw-282", "Error adding an entry to the '{0}' table"), _tableInfo.Name), ex);
            }
        }

        public bool IsUniqueConstraintException(SQLiteException ex)
        {
            return IsUniqueConstraintException(ex, true);
        }

        /// <summary>
        /// Accepts only error code 19 whose message does not mention NOT NULL; with checkUid set
        /// and a UID column present, the message must also name the UID column. A duplicate on
        /// another unique column in a UID table therefore passes only when checkUid is false.
        /// </summary>
        public bool IsUniqueConstraintException(SQLiteException ex, bool checkUid)
        {
            if (ex.ErrorCode != 19)
                return false;
            if (ex.Message.IndexOf("NOT NULL") >= 0)
                return false;
            if (checkUid && HasUIDField && (!ex.Message.Contains(SQLiteTable.UID_FIELD_NAME)))
                return false;

            return true;
        }

        /// <summary>
        /// All rows share one cache and one transaction: the first failing row rolls back every
        /// earlier insert of the batch, and the exception propagates.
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

        /// <summary>
        /// Transactional batch like AddRows, but through AddRowWithUpdate, so conflicts on any
        /// unique column become updates.
        /// </summary>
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
        /// Deletes row by row through one reused where-entry addressed by UID or ROWID; no explicit
        /// transaction is opened here, so a failure leaves earlier deletions in place and is
        /// wrapped with the table name.
        /// </summary>
        public void RemoveRows(RowCollection rows)
        {
            try
            {
                List<SQLiteFieldValue> whereValues = new List<SQLiteFieldValue>();

                AddUIDOrRowIDValue(whereValues, "");
                foreach (Row row in rows)
                {
                    whereValues[0].FieldValue = GetUIDOrRowIDValueFromRowUID(row.Uid);
                    this.Remove(whereValues);
                }
            }
            catch (Exception ex2)
            {
                throw new Exception(string.Format(MultiLang.TR.Translate("AZ6wMA-281", "Error deleting records from the '{0}'table"), _tableInfo.Name), ex2);
            }
        }

        /// <summary>
        /// Same as the RowCollection overload, taking the uids directly.
        /// </summary>
        public void RemoveRows(string[] rowUids)
        {
            try
            {
                List<SQLiteFieldValue> whereValues = new List<SQLiteFieldValue>();

                AddUIDOrRowIDValue(whereValues, "");
                foreach (string rowUid in rowUids)
                {
                    whereValues[0].FieldValue = GetUIDOrRowIDValueFromRowUID(rowUid);
                    this.Remove(whereValues);
                }
            }
            catch (Exception ex2)
            {
                throw new Exception(string.Format(MultiLang.TR.Translate("AZ6wMA-281", "Error deleting records from the '{0}'table"), _tableInfo.Name), ex2);
            }
        }

        /// <summary>
        /// Treats each string as a row uid, addressed by UID or parsed ROWID, exactly as
        /// RemoveRows(string[]) does.
        /// </summary>
        public void RemoveRowsByKey(string[] rowIds)
        {
            try
            {
                List<SQLiteFieldValue> whereValues = new List<SQLiteFieldValue>();

                AddUIDOrRowIDValue(whereValues, "");
                foreach (string rowUid in rowIds)
                {
                    whereValues[0].FieldValue = GetUIDOrRowIDValueFromRowUID(rowUid);
                    this.Remove(whereValues);
                }
            }
            catch (Exception ex2)
            {
                throw new Exception(string.Format(MultiLang.TR.Translate("AZ6wMA-281", "Error deleting records from the '{0}'table"), _tableInfo.Name), ex2);
            }
        }

        /// <summary>
        /// Starts with forceNewVersion set to true, so the main overload skips the per-row
        /// comparison entirely.
        /// </summary>
        public void UpdateRows(RowCollection rows)
        {
            bool forceNewVersion = true; // для старого поведения.
            UpdateRows(rows, ref forceNewVersion);
        }

        /// <summary>
        /// Updates each row located by uid or ROWID. While forceNewVersion is false, each row is
        /// first compared with its stored copy, and the flag turns true, visible to the caller
        /// through ref, as soon as IsAllFieldsIn returns false; later rows are then updated without
        /// that select. The comparison runs only when exactly one stored row matches.
        /// </summary>
        public void UpdateRows(RowCollection rows, ref bool forceNewVersion)
        {
            try
            {
                FieldInfoCache cache = new FieldInfoCache();

                List<SQLiteFieldValue> constrainValues = new List<SQLiteFieldValue>();

                AddUIDOrRowIDValue(constrainValues, "");
                foreach (Row row in rows)
                {
                    constrainValues[0].FieldValue = GetUIDOrRowIDValueFromRowUID(row.Uid);
                    List<SQLiteFieldValue> updateValues = GetRowValues(row, cache);
                    if (!forceNewVersion)
                    {
                        List<List<SQLiteFieldValue>> existRows = Select(constrainValues);
                        if ((existRows != null) && (existRows.Count == 1))
                        {
                            Row existRow = SQLiteTableCommon.GetRowFromValues(this.TableName, existRows[0]);
                            if (!row.IsAllFieldsIn(existRow))
                            {
                                forceNewVersion = true;
                            }
                        }
                    }
                    this.Update(constrainValues, updateValues);
                }
            }
            catch (Exception ex2)
            {
                throw new Exception(string.Format(MultiLang.TR.Translate("AZ6wLQ-280", "Error updating records from the '{0}' table"), _tableInfo.Name), ex2);
            }
        }

        public void UpdateRow(Row row)
        {
            try
            {
                FieldInfoCache cache = new FieldInfoCache();
                List<SQLiteFieldValue> constrainValues = new List<SQLiteFieldValue>();
                AddUIDOrRowIDValue(constrainValues, row.Uid);

                List<SQLiteFieldValue> updateValues = GetRowValues(row, cache);
                this.Update(constrainValues, updateValues);
            }
            catch (Exception ex2)
            {
                throw new Exception(string.Format(MultiLang.TR.Translate("AZ6wLQ-280", "Error updating records from the '{0}' table"), _tableInfo.Name), ex2);
            }
        }

        /// <summary>
        /// Appends the addressing column: the UID with the given value, or ROWID parsed from the
        /// composite uid, e.g. 'Orders_42' gives ROWID '42'.
        /// </summary>
        private void AddUIDOrRowIDValue(List<SQLiteFieldValue> list, string rowUid)
        {
            if (HasUIDField)
            {
                list.Add(new SQLiteFieldValue(SQLiteTable.UID_FIELD_NAME, rowUid));
                return;
            }
            list.Add(new SQLiteFieldValue("ROWID", SQLiteTableCommon.GetROWIDFromOldUID(rowUid)));
        }

        private string GetUIDOrRowIDValueFromRowUID(string rowUid)
        {
            if (HasUIDField)
                return rowUid;
            return SQLiteTableCommon.GetROWIDFromOldUID(rowUid);
        }

        /// <summary>
        /// Returns null for a null or empty uid without querying, and null when no row matches;
        /// with several matches the first is used.
        /// </summary>
        public Row FindRow(string rowUid)
        {
            if (string.IsNullOrEmpty(rowUid))
                return null;

            List<SQLiteFieldValue> whereValues = new List<SQLiteFieldValue>();
            AddUIDOrRowIDValue(whereValues, rowUid);
            List<List<SQLiteFieldValue>> rows = this.Select(whereValues);
            if ((rows == null) || (rows.Count <= 0))
                return null;
            else
                return SQLiteTableCommon.GetRowFromValues(TableName, rows[0]);
        }

        /// <summary>
        /// Leaves the decision to the shared transaction manager, keyed by this file's name and the
        /// table info.
        /// </summary>
        protected override bool AutoBeginTransaction()
        {
            return SQLiteTransactionManager.Instance.RequestActionsApplicationTransaction(this._file.FileName, this.TableInfo);
        }
    }
}
