/*
 * Implements the update session against a SQLite table file. BeginUpdate opens the file named by
 * the support object and records whether it already existed. For a new or overwritten file, it
 * reads the checksum and version of the file without the trailing suffix, so EndUpdate can tell
 * whether the content really changed. Row operations write straight into the open file; uploads
 * and RemoveRows force a new version, and any failure closes the file and ends the session.
 * EndUpdate stamps a new version unless the checksums match, then closes the file and notifies the
 * support object, while queries open their own read-only connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using Alnotor.Warehouse.SQLite;
using MultiLang;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    public class TableExchangeFileCoreSQLite: TableExchangeFileCore
    {
        /// <summary>
        /// Non-null exactly while an update session is open; BeginUpdate refuses to start a second
        /// one.
        /// </summary>
        SQLiteTableFile _tableFile;
        /// <summary>
        /// True when the target file already existed and overwrite was off.
        /// </summary>
        bool _updateVersion = false;

        /// <summary>
        /// Checksum snapshot taken at BeginUpdate; row operations set its ForceNewVersion flag,
        /// which canSetNewVersion checks before attempting any comparison.
        /// </summary>
        ResultCheckSummTable rcst;
        /// <summary>
        /// When false, no checksum is taken and EndUpdate always creates a new version.
        /// </summary>
        bool _recreateCheckSum = true;

        public TableExchangeFileCoreSQLite(DocumentTableInfo tableInfo, ITableExchangeFileCoreSupport support) : this(tableInfo, support, true)
        {
            
        }

        public TableExchangeFileCoreSQLite(DocumentTableInfo tableInfo, ITableExchangeFileCoreSupport support, bool recreateCheckSum) : base(tableInfo, support)
        {
            _recreateCheckSum = recreateCheckSum;
        }

        /// <summary>
        /// Dispose errors are swallowed; _tableFile is cleared only when Dispose succeeds.
        /// </summary>
        private void FinalizeTableConnection()
        {
            if (_tableFile != null)
            {
                try
                {
                    _tableFile.Dispose();
                    _tableFile = null;
                }
                catch
                {
                    // no matter
                }
            }
        }

        public override void BeginUpdate(bool overwrite)
        {
            if (_tableFile != null)
                throw new Exception(TABLE_UPDATE_STARTED);

            string normalFileName = _support.GetTableFileName(_tableInfo);

            // first look version file name (normal name with _temp)
            // open as temporary for obseleted object (_tableFile object)
            if (File.Exists(normalFileName))
            {
                _updateVersion = true;
            }
            else
            {
                _updateVersion = false;
            }
            // Overwrite always counts as a fresh file, so the snapshot path below is taken.
            if (overwrite)
                _updateVersion = false;
            _tableFile = SQLiteFile.GetEnvironmentTableFileByFileName(normalFileName, _tableInfo, overwrite ? SQLiteFile.OpenType.Overwrite : SQLiteFile.OpenType.ReadWrite);

            if (_updateVersion)
            {
                // versions already exist
                rcst = new ResultCheckSummTable(); // blank checksumTable Object                        
            }
            else
            {
                // Removes the last five characters, the length of "_temp", and reads checksum and
                // version from that file; the name must be at least that long, or Substring
                // throws.
                normalFileName = normalFileName.Substring(0, normalFileName.Length - "_temp".Length);

                using(SQLiteTableFile tmpTableFile = SQLiteFile.GetEnvironmentTableFileByFileName(normalFileName, _tableInfo, SQLiteFile.OpenType.ReadWrite))
                using (SQLiteTableCommon tbl = tmpTableFile.EnvironmentTable)
                {
                    // Without checksum recreation, rcst is not assigned here.
                    if (_recreateCheckSum)
                    {
                        rcst = tbl.GetChechSumTable();
                        rcst.OldVersion = tbl.Version;
                    }
                }
            }
        }

        /// <summary>
        /// Returns false, skipping the new version, only when a successful snapshot exists, no row
        /// operation forced a version, and a fresh checksum over the same query also succeeds and
        /// matches. In that case a fresh file whose source had a version gets that old version
        /// stamped again; if the old version is empty it returns true instead, so a new one is
        /// made. Every other combination returns true.
        /// </summary>
        private bool canSetNewVersion()
        {
            if ((rcst != null) && rcst.Successfully && _recreateCheckSum && !rcst.ForceNewVersion)
            {
                SQLiteTableCommon tbl = _tableFile.EnvironmentTable;
                ResultCheckSummTable rcstNew = tbl.GetChechSumTable(rcst.StrQuery);

                if (rcstNew.Successfully)
                {
                    if (rcstNew.CheckSum == rcst.CheckSum)
                    {// dont create new version
                        if (!_updateVersion)
                        {
                            if (String.IsNullOrEmpty(rcst.OldVersion))
                            {
                                return true;
                            }
                            _tableFile.EnvironmentTable.NewVersion(rcst.OldVersion);
                        }

                        Log.Write(TR.Translate("Amw_gQ-403", "checkSumTable ") + tbl.TableName + TR.Translate("AZA6VQ-80", " equal"), Log.LogType.INFO_2);

                        return false;
                    }
                                        
                }
            }
            return true;
        }

        /// <summary>
        /// Does nothing without an open session.
        /// </summary>
        public override void EndUpdate()
        {
            if (_tableFile == null)
                return;

            try
            {
                if (_tableFile != null)
                {
                    if (canSetNewVersion()) 
                        _tableFile.EnvironmentTable.NewVersion();
                }

                // The file is closed before the support object finishes the file update.
                FinalizeTableConnection();

                try
                {
                    _support.EndUpdateFile(null, _tableInfo);
                }
                catch (IOException ioEx)
                {
                    // On an IOException the stored version for this table name is set to an empty
                    // string before the exception is rethrown.
                    SQLiteTableCommon.UpdateSQLiteTableVersion(_tableInfo.Name, ""); // hack for clear oldversions!
                    throw ioEx;
                }
            }
            finally
            {
                // Runs again in case the versioning step threw; after a successful close it does
                // nothing.
                FinalizeTableConnection();
            }
        }

        public override void ResetUpdate()
        {
            FinalizeTableConnection();
        }

        /// <summary>
        /// Empty input returns before the session check, so it never throws even without a session.
        /// Any error closes the file, which ends the session without committing.
        /// </summary>
        public override void UploadRows(RowCollection rows)
        {
            if (rows.Count <= 0)
                return;
            if (_tableFile == null)
                throw new Exception(TABLE_UPDATE_NOTSTARTED);
            try
            {
                SQLiteTableCommon tbl = _tableFile.EnvironmentTable;

                tbl.AddRowsWithUpdate(rows); // method is SQLite specific (with all indexed fields check)

                if (rcst != null)        
                    rcst.ForceNewVersion = true;
                
            }
            catch
            {
                FinalizeTableConnection();
                throw;
            }
        }

        /// <summary>
        /// Same as UploadRows, including forcing a new version.
        /// </summary>
        public override void UploadWithUpdateRows(RowCollection rows)
        {
            if (rows.Count <= 0)
                return;
            if (_tableFile == null)
                throw new Exception(TABLE_UPDATE_NOTSTARTED);
            try
            {
                SQLiteTableCommon tbl = _tableFile.EnvironmentTable;
                tbl.AddRowsWithUpdate(rows); // method is SQLite specific (with all indexed fields check)
                                
                if (rcst != null)                
                    rcst.ForceNewVersion = true;                
            }
            catch
            {
                FinalizeTableConnection();
                throw;
            }
        }

        /// <summary>
        /// Removal also forces a new version, so EndUpdate skips the checksum comparison.
        /// </summary>
        public override void RemoveRows(string[] uids)
        {
            if (uids.Length == 0)
                return;
            if (_tableFile == null)
                throw new Exception(TABLE_UPDATE_NOTSTARTED);
            try
            {
                SQLiteTableCommon tbl = _tableFile.EnvironmentTable;
                tbl.RemoveRows(uids);

                if (rcst != null)
                    rcst.ForceNewVersion = true;                
            }
            catch
            {
                FinalizeTableConnection();
                throw;
            }
        }

        /// <summary>
        /// Unlike RemoveRows, this leaves ForceNewVersion untouched, so EndUpdate may still find
        /// equal checksums and keep the version.
        /// </summary>
        public override void RemoveRowsByKey(string[] uids)
        {
            if (uids.Length == 0)
                return;
            if (_tableFile == null)
                throw new Exception(TABLE_UPDATE_NOTSTARTED);
            try
            {
                SQLiteTableCommon tbl = _tableFile.EnvironmentTable;
                tbl.RemoveRowsByKey(uids);
            }
            catch
            {
                FinalizeTableConnection();
                throw;
            }
        }

        public override void UpdateRows(RowCollection rows)
        {
            if (rows.Count <= 0)
                return;
            if (_tableFile == null)
                throw new Exception(TABLE_UPDATE_NOTSTARTED);
            try
            {
                SQLiteTableCommon tbl = _tableFile.EnvironmentTable;

                // The current force flag is passed in, and whatever value the table call leaves in
                // it replaces ForceNewVersion.
                bool ignoreStructureFlag = rcst != null && rcst.ForceNewVersion;
                tbl.UpdateRows(rows, ref ignoreStructureFlag);

                if (rcst != null)
                {
                    rcst.ForceNewVersion = ignoreStructureFlag;
                }                
            }
            catch
            {
                FinalizeTableConnection();
                throw;
            }
        }


        public RowCollection SelectFromQuery(DocumentQuery dq)
        {
            string fileName = _support.GetTableFileName(_tableInfo);
            return SelectFromQueryFromFile(dq, fileName);
        }

        /// <summary>
        /// Opens its own read-only connection, so it works with or without an update session; a
        /// missing file yields an empty collection.
        /// </summary>
        public RowCollection SelectFromQueryFromFile(DocumentQuery dq, string tableFileName)
        {
            RowCollection rows = new RowCollection();
            using (SQLiteTableFile tableFile = SQLiteFile.GetEnvironmentTableFileByFileName(tableFileName, _tableInfo, SQLiteFile.OpenType.ReadOnly))
            {
                if (!tableFile.FileExists)
                    return rows;

                SQLiteTableQueryDataBuilder builder = new SQLiteTableQueryDataBuilder(_tableInfo.Name, tableFile);

                ActionSession context;
                context = ActionSession.ActiveSession; // global not safe.

                // Each Where value is written into the shared active session under its field name,
                // where the WhereExpression built by GetQuery reads it.
                foreach (FieldValue fv in dq.Where)
                {
                    context[fv.FieldName] = fv.Value;
                }

                using (SQLiteQueryData qd = builder.MakeQuery(null, context, dq))
                {
                    for (int i = 0; i < qd.RowCount; i++)
                    {
                        List<SQLiteFieldValue> values = qd.GetRow(i);
                        Row row = SQLiteTableCommon.GetRowFromValues(tableFile.TableInfo.Name, values);
                        rows.Add(row);
                    }

                    if (rows.Count > 0)
                        return rows;
                }
            }

            return rows;
        }

        public DocumentQuery GetQuery(string fieldName, object value)
        {
            DocumentQuery dq = new DocumentQuery();
            dq.Where.Add(fieldName, value);
            // For field Code this gives "Item.Code == Code": the row's field is compared with the
            // session value of the same name, which SelectFromQueryFromFile sets from Where.
            dq.WhereExpression = String.Format("Item.{0} == {1}", fieldName, fieldName);
            return dq;
        }

        /// <summary>
        /// Reads from the table file through a query instead of loading the whole table object as
        /// the base class does.
        /// </summary>
        public override Row FindTableRow(string fieldName, object value)
        {
            DocumentQuery dq = GetQuery(fieldName, value);
            RowCollection rows = SelectFromQuery(dq);
            

            if (rows.Count > 0)
                return rows[0];
            return null;
        }

		public override IDataPageRetriever FindTableRows(string fieldName, object value)
		{
			DocumentQuery dq = GetQuery(fieldName, value);

            RowCollection collection = SelectFromQuery(dq);
			ListDataPageRetriever dataRetriever = new ListDataPageRetriever(collection);
			return dataRetriever;
		}

		public override IDataPageRetriever SelectTableRows(DocumentQuery documentQuery)
		{
			RowCollection collection = SelectFromQuery(documentQuery);	
			ListDataPageRetriever dataRetriever = new ListDataPageRetriever(collection);
			return dataRetriever;
		}
    }
}
