using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;


namespace Alnotor.Warehouse.SQLite.Inventory.Tables
{
    /// <summary>
    /// Database table contains Products
    /// </summary>
    public abstract class Table<T> : SQLiteTable where T : class
    {
        public const string ROW_ID = "RowId";

        /// <summary>
        /// Constructor. Sets file for working with it.
        /// </summary>
        /// <param name="file">File.</param>
        public Table(SQLiteFile file)
            : base(file)
        {
            InitByTableInfo();
        }

        public Table(SQLiteFile file, TableFieldsCache tableFieldsCache)
            : base(file)
        {
            // Fields come from the supplied cache instead of being rebuilt from TableInfo, as
            // InitByTableInfo does.
            this.Initialize(_file, SqliteTableFile.TableInfo.Name, tableFieldsCache);
        }

        private SQLiteTableFile SqliteTableFile
        {
            get
            {
                return _file as SQLiteTableFile;
            }
        }
        /// <summary>
        /// Initialize the table fields and the necessary indexes for the work.
        /// </summary>
        protected void InitByTableInfo()
        {
            List<SQLiteField> fieldList = new List<SQLiteField>();
            foreach (var field in SqliteTableFile.TableInfo.Fields)
            {
                // ReadOnly fields get no column, so they are never written by inserts or updates.
                if (field.ReadOnly) continue;
                var sqlField = new SQLiteField(field.FieldName, field.FieldNativeType, field.IsSQLKeyIndex, field.IsSQLIndex, false, field.IsSQLSubstringIndex);
                fieldList.Add(sqlField);
            }

            this.Initialize(_file, SqliteTableFile.TableInfo.Name, fieldList.ToArray(), SqliteTableFile.TableInfo.MultiColumnSearchIndexList);
        }

        public void InsertOrUpdate(List<SQLiteFieldValue> fieldList)
        {
            var fieldLists = new List<List<SQLiteFieldValue>>(1) { fieldList };
            InsertOrUpdate(fieldLists);
        }

        /// <summary>
        /// Combined write operation. First try to insert. If the values exist in the table - update them.
        /// </summary>
        /// <param name="fieldLists">List of lists of table fields.</param>
        public void InsertOrUpdate(List<List<SQLiteFieldValue>> fieldLists)
        {
            // An empty batch returns before any lock, transaction or connection disposal.
            if (fieldLists.Count == 0) return;

            try
            {
                // One static lock per closed generic type, so writes to the same table type are
                // serialised within the process.
                lock (locker)
                {
                    BeginTrans();

                    foreach (List<SQLiteFieldValue> fieldList in fieldLists)
                    {
                        // The insert runs in ignore mode. When it changes no row, the existing row
                        // is overwritten instead, all inside the same transaction.
                        if (TryInsert(fieldList, true) == false) Update(fieldList); // When error and its new and block exist - Update
                    }

                    CommitTrans();
                }

            }
            catch (Exception e)
            {
                Log.Write(e);
                // Rollback is attempted only on read-write files. The exception is still rethrown
                // after logging.
                if (_file.OpenTypeValue == SQLiteFile.OpenType.ReadWrite) RollbackTrans();
                throw;
            }
            finally
            {
                // The connection is disposed after every batch, whether it commits or fails.
                DisposeConnection();
            }
        }

        public void Delete(List<List<SQLiteFieldValue>> fieldLists)
        {
            if (fieldLists.Count == 0) return;

            try
            {
                lock(locker)
                {
                    BeginTrans();

                    foreach(List<SQLiteFieldValue> fieldList in fieldLists)
                    {
                        Remove(fieldList);
                    }

                    CommitTrans();
                }
            }
            catch(Exception e)
            {
                Log.Write(e);
                if (_file.OpenTypeValue == SQLiteFile.OpenType.ReadWrite) RollbackTrans();
                throw;
            }
            finally
            {
                DisposeConnection();
            }
        }

        /// <summary>
        /// Tries to insert a new record into the database.
        /// </summary>
        /// <param name="values">List of fields for the new entry.</param>
        private bool TryInsert(List<SQLiteFieldValue> values, bool canIgnore)
        {            
            // Insert parameters are filled positionally. Each case-insensitive field takes two
            // slots, its value and then its lowercase copy. For example, three fields with one
            // such field use four parameters.
            using (SQLiteCommand cmd = GetInsertCommand(Connection, values, false, canIgnore))
            {
                var c = 0;
                var f = 0;
                foreach (var valueInput in values)
                {
                    // Values for fields the table does not know are skipped and do not advance
                    // either counter.
                    if (Fields.ContainsKey(valueInput.FieldName))
                    {
                        // DateTime values keep their type instead of going through the value
                        // conversion.
                        if (valueInput.FieldValue != null && valueInput.FieldValue.GetType() == typeof(DateTime))
                        {
                            cmd.Parameters[c].DbType = DbType.DateTime;
                            cmd.Parameters[c].Value = valueInput.FieldValue;
                            c++;
                        }
                        else
                        {
                            cmd.Parameters[c++].Value = SQLiteField.NetValueToSQLite(valueInput.FieldValue);
                        }

                        if (InsertCmdFields[f++].IsCaseInsensitiveLike)
                        {
                            cmd.Parameters[c++].Value = SQLiteField.NetValueToSQLiteLowerCase(valueInput.FieldValue);
                        }
                    }
                }

                int result = cmd.ExecuteNonQuery();
                // A count of 0 sends the caller to Update. Only a real insert marks the cached
                // record count as stale.
                if (result == 0) return false; // No changes, probably duplicate in IGNORE mode

                RecordsCountValid = false;
                return true;
            }
        }

        /// <summary>
        /// Overwrites the field values for the given key in the database.
        /// </summary>
        /// <param name="values">The list of fields to be updated.</param>
        private void Update(List<SQLiteFieldValue> values)
        {
            List<SQLiteFieldValue> keys = new List<SQLiteFieldValue>(3);
            foreach (var value in values)
            {
                if(value.IsKey) keys.Add(value);
            }

            // This removes the key values from the caller's own list, so the list is changed after
            // this call.
            values.RemoveAll(delegate(SQLiteFieldValue value) { return value.IsKey; });
            using (SQLiteCommand cmd = GetUpdateCommand(Connection, keys, values, false))
            {
                var c = 0;
                var f = 0;
                foreach (var valueInput in values)
                {
                    if (Fields.ContainsKey(valueInput.FieldName))
                    {
                        if (valueInput.FieldValue != null && valueInput.FieldValue.GetType() == typeof(DateTime))
                        {
                            cmd.Parameters[c].DbType = DbType.DateTime;
                            cmd.Parameters[c].Value = valueInput.FieldValue;
                            c++;
                        }
                        else
                        {
                            cmd.Parameters[c++].Value = SQLiteField.NetValueToSQLite(valueInput.FieldValue);
                        }

                        if (UpdateCmdFields[f++].IsCaseInsensitiveLike)
                        {
                            cmd.Parameters[c++].Value = SQLiteField.NetValueToSQLiteLowerCase(valueInput.FieldValue);
                        }
                    }
                }

                // Key parameters come after all SET parameters, in the order the keys appeared in
                // the input. This matches the WHERE clause built from keys.
                foreach (var key in keys)
                {
                    cmd.Parameters[c++].Value = SQLiteField.NetValueToSQLite(key.FieldValue);
                }

                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Changes the date of the last change in table infaormation service
        /// This method should be called after each modification of the data in the database.
        /// </summary>
        public void UpdateLastChangeDate()
        {
            bool inTransaction;

            // The return value shows whether this call opened the connection. Only then is it
            // disposed here, which leaves a connection owned by the caller open.
            inTransaction = this.CreateOrExistConnection(true);

            try
            {
                using (SQLiteCommand cmd = Connection.CreateCommand())
                {
                    cmd.CommandText = string.Format("Update {0} Set {1} = ?", TableVersionName, LAST_CHANGE_DATE);
                    cmd.Parameters.Add(LAST_CHANGE_DATE, DbType.DateTime);
                    cmd.Parameters[0].Value = DateTime.Now;
                    cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                if (inTransaction)
                    DisposeConnection();
            }
        }


        /// <summary>
        /// Static in a generic class, so each T has its own lock.
        /// </summary>
        static object locker = new object();

        /// <summary>
        /// Performs to a fixed function in the mode of reading or writing.
        /// </summary>
        /// <typeparam name="TResult">Type result function with parameters.</typeparam>
        /// <param name="func">Function with parameters.</param>
        /// <param name="inTransaction">Run the function inside a transaction.</param>
        /// <returns>Performs a function of the type TResult.</returns>
        public TResult Invoke<TResult>(Func<TResult> func, bool inTransaction)
        {
            bool createTransaction;

            // createTransaction tells whether this call owns the connection. A connection opened
            // by the caller is left to the caller.
            createTransaction = this.CreateOrExistConnection(inTransaction);

            try
            {
                return func.Invoke();
            }
            catch (Exception e)
            {
                Log.Write(e);
                // Rollback follows the inTransaction flag, even when the transaction was opened
                // earlier by the caller.
                if (inTransaction)
                { // if we are ina wierd state
                    RollbackTrans();
                }
                throw;
            }
            finally
            {
                if (createTransaction)
                {
                    DisposeConnection();
                }
            }
        }

        protected static void AddGeneralAdditionalFields(DocumentTableInfo dti)
        {
            foreach (var field in Environment.ProductSchema.Fields)
            {
                // This skips the same ReadOnly fields that InitByTableInfo skips, so the layout
                // and the columns stay in step.
                if (field.ReadOnly) continue;
                dti.Fields.Add(new FieldInfo(field.FieldName, field.FieldTypeCode) { IsSQLKeyIndex = field.IsSQLKeyIndex, IsSQLIndex = field.IsSQLIndex, IsSQLSubstringIndex = field.IsSQLSubstringIndex });
            }
        }
    }
}
