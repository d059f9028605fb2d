/*
 * Applies batches of row changes to a local table's stored file and answers lookups against it.
 * CreateExchangeFileCore picks a SQLite-backed core or an XML-backed core from the table info.
 * Both follow one session order: BeginUpdate opens a pending change set, the upload, remove and
 * update calls change it, EndUpdate commits it through ITableExchangeFileCoreSupport, and
 * ResetUpdate drops it. A change call that throws closes (SQLite) or discards (XML) the pending
 * state before rethrowing, so the caller must call BeginUpdate again. TableExchangeFileCoreStorage
 * keeps one core per table name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Alnotor.Parsing;
using Alnotor.Warehouse.SQLite;
using MultiLang;
namespace Alnotor.Warehouse
{
    /// <summary>
    /// Holds the session methods each storage kind implements, plus the shared flows built on them
    /// (ApplyChanges, Clear). It also holds in-memory lookups that load the whole table through the
    /// support object.
    /// </summary>
    [ComVisible(false)]
	public abstract class TableExchangeFileCore
	{
		/// <summary>
		/// Supplies file names, loads and saves table objects, and is told when an update finishes.
		/// </summary>
		protected ITableExchangeFileCoreSupport _support;
		protected DocumentTableInfo _tableInfo;

        public static string TABLE_UPDATE_STARTED = TR.Translate("AZA6TQ-78", "The table data update has already started. Finish the current update process and try again.");
        public static string TABLE_UPDATE_NOTSTARTED = TR.Translate("AZA6Tg-79", "The table data update has not started yet. To start the update, call the appropriate Begin function.");

        /// <summary>
        /// overwrite true starts from an empty table; false starts from the current contents.
        /// </summary>
        public abstract void BeginUpdate(bool overwrite);
        public abstract void EndUpdate();
        public abstract void ResetUpdate();

        public abstract void UploadRows(RowCollection rows);
        public abstract void UploadWithUpdateRows(RowCollection rows);
		public abstract void RemoveRows(string[] uids);
        public abstract void RemoveRowsByKey(string[] uids);
		public abstract void UpdateRows(RowCollection rows);

        /// <summary>
        /// SQL tables get a SQLite core that recreates checksums; all others get the XML core.
        /// </summary>
        public static TableExchangeFileCore CreateExchangeFileCore(DocumentTableInfo tableInfo, ITableExchangeFileCoreSupport support)
		{
            if (tableInfo.IsSQLTable)
                return new TableExchangeFileCoreSQLite(tableInfo, support);
            else
                return new TableExchangeFileCoreXml(tableInfo, support) { };
		}

		public DocumentTableInfo TableInfo
		{
			get
			{
				return _tableInfo;
			}
		}

		/// <summary>
		/// Records the managed thread that constructed the instance; it is not changed afterwards.
		/// </summary>
		public int ThreadId { get; private set; } = Thread.CurrentThread.ManagedThreadId;

		public TableExchangeFileCore(DocumentTableInfo tableInfo, ITableExchangeFileCoreSupport support)
		{
			_support = support;
			_tableInfo = tableInfo;
		}

		/// <summary>
		/// Runs removals, then additions, then updates in one session and commits them with a
		/// single EndUpdate. If a step throws, EndUpdate is not reached; the pending state has
		/// already been closed or dropped by that step.
		/// </summary>
		public virtual void ApplyChanges(RowCollection added, RowCollection changed, string[] removedUids)
		{
			BeginUpdate(false);
			RemoveRows(removedUids);
			UploadRows(added);
			UpdateRows(changed);
			EndUpdate();
		}

		/// <summary>
		/// Starts an overwrite session and commits it with no rows, which stores an empty table. A
		/// failed commit is reset before the exception propagates.
		/// </summary>
		public void Clear()
		{
			BeginUpdate(true);
			try
			{
				EndUpdate();
			}
			catch
			{
				ResetUpdate();
				throw;
			}
		}

		/// <summary>
		/// Loads the whole table and filters it in memory; a table the support object cannot supply
		/// gives an empty retriever rather than null.
		/// </summary>
		public virtual IDataPageRetriever FindTableRows(string fieldName, object value)
		{
			DocumentTable table = _support.GetObject(_tableInfo);
			if (table == null)
				return new ListDataPageRetriever(new RowCollection());
			RowCollection collection = table.Rows.FindByField(fieldName, value);
			ListDataPageRetriever dataRetriever = new ListDataPageRetriever(collection);
			return dataRetriever;
		}

		public virtual IDataPageRetriever SelectTableRows(DocumentQuery documentQuery)
		{
			DocumentTable table = _support.GetObject(_tableInfo);
			if (table == null)
				return new ListDataPageRetriever(new RowCollection());
			// The query runs against the active session, so session values can affect which lines
			// are selected.
			System.Collections.IList collection = documentQuery.SelectLines(table.Rows, ActionSession.ActiveSession);
			ListDataPageRetriever dataRetriever = new ListDataPageRetriever(collection);
			return dataRetriever;
		}

		public virtual Row FindTableRow(string fieldName, object value)
		{
			DocumentTable table = _support.GetObject(_tableInfo);
			if (table == null)
				return null;
			return table.Rows.FindFirstByField(fieldName, value);
		}
	}

    /// <summary>
    /// Keeps the pending update in an open SQLite table file. At commit it compares a checksum
    /// taken before the update with one taken after, and only creates a new table version when the
    /// content differs or a change forced one.
    /// </summary>
    [ComVisible(false)]
	public class TableExchangeFileCoreSQLite : TableExchangeFileCore
	{
        /// <summary>
        /// Non-null exactly while an update session is open; FinalizeTableConnection resets it.
        /// </summary>
        private SQLiteTableFile _tableFile;
	    public TableExchangeFileCoreSQLite(DocumentTableInfo tableInfo, ITableExchangeFileCoreSupport support) : this(tableInfo, support, true)
	    {
	    }

        /// <summary>
        /// True when an existing file is updated in place; false for a new file or an overwrite.
        /// </summary>
        private bool _updateVersion = false;
	    private bool _recreateCheckSum = true;
	    /// <summary>
	    /// Checksum snapshot taken in BeginUpdate and compared in canSetNewVersion; ForceNewVersion
	    /// is raised on it by changes that must always produce a new version.
	    /// </summary>
	    private ResultCheckSummTable rcst=null;
	    public TableExchangeFileCoreSQLite(DocumentTableInfo tableInfo, ITableExchangeFileCoreSupport support, bool recreateCheckSum)
            : base(tableInfo, support)
        {
            _recreateCheckSum = recreateCheckSum;
        }
		/// <summary>
		/// Disposal errors are swallowed, so cleanup after a failure never replaces the original
		/// exception.
		/// </summary>
		private void FinalizeTableConnection()
		{
			if (_tableFile == null)
				return;
			try
			{
				_tableFile.Dispose();
				_tableFile = null;
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Only one session may be open at a time; a second BeginUpdate before EndUpdate or
		/// ResetUpdate throws.
		/// </summary>
		public override void BeginUpdate(bool overwrite)
		{
			if (_tableFile != null)
				throw new Exception(TABLE_UPDATE_STARTED);
            string currentName = _support.GetTableFileName(_tableInfo);
            if (File.Exists(currentName))
                _updateVersion = true;
            else
                _updateVersion = false;
            // Overwriting always counts as a new file, even when one exists.
            if (overwrite)
                _updateVersion = false;
			_tableFile = SQLiteFile.GetEnvironmentTableFileByFileName(currentName, _tableInfo,
                                                                      overwrite
                                                                          ? SQLiteFile.OpenType.Overwrite
                                                                          : SQLiteFile.OpenType.ReadWrite);

		    // For an in-place update the checksum starts empty, without Successfully set.
		    // canSetNewVersion then returns true and EndUpdate always makes a new version.
		    if (_updateVersion)
		    {
                rcst = new ResultCheckSummTable();
		    }
		    else
            {
                // Drops as many trailing characters as "_temp" has and opens the file named
                // without them. The checksum and version taken from it become the baseline for the
                // new content.
                currentName = currentName.Substring(0,currentName.Length - "_temp".Length);
                using (SQLiteTableFile tableFile = SQLiteFile.GetEnvironmentTableFileByFileName(currentName, _tableInfo, SQLiteFile.OpenType.ReadWrite))
                using(var currentSQLCore = tableFile.EnvironmentTable)
                if (_recreateCheckSum)
                {
                    rcst=currentSQLCore.GetChechSumTable(null);
                    rcst.OldVersion = currentSQLCore.Version;
                }
		    }
		}

        /// <summary>
        /// Returns true when EndUpdate should create a plain new version. It returns false when the
        /// content checksum is unchanged. In that case, for a new or overwritten file with a known
        /// old version, the old version is carried over.
        /// </summary>
        private bool canSetNewVersion()
        {
                //всегда новая версия при обновлении
            if (rcst == null || !rcst.Successfully || !_recreateCheckSum || rcst.ForceNewVersion)
                return true;

            var sqlCore = _tableFile.EnvironmentTable;
            // Recomputes the checksum with the same query as the baseline, so both sums cover the
            // same data.
            var rcts2 = sqlCore.GetChechSumTable(rcst.StrQuery);
            if (!rcts2.Successfully)
                return true;
            if (rcts2.CheckSum == rcst.CheckSum)
            {
                // The new file starts with no version; reusing the old one keeps identical content
                // under the same version.
                if (!_updateVersion)
                {
                    if(string.IsNullOrEmpty(rcst.OldVersion))
                        return true; // нет ни одного обновления создавать версию
                    _tableFile.EnvironmentTable.NewVersion(rcst.OldVersion);
                }
                Log.Write(TR.Translate("Amw_gQ-403", "checkSumTable ") + sqlCore.TableName + TR.Translate("AZA6VQ-80", " equal"), Log.LogType.Debug);
                return false;
            }
            return true;
        }

		public override void EndUpdate()
		{
			// With no open session this is a silent no-op, unlike the XML core, which throws.
			if (_tableFile == null)
				return;
			try
			{
                //обновление на нуле. 
                //если обновить версию, в самом обновлении уже создается новая версия, по этио в лог не кладем
                if (_tableFile != null && canSetNewVersion())
                    _tableFile.EnvironmentTable.NewVersion();
                // The file is closed before EndUpdateFile is called. The finally block calls
                // FinalizeTableConnection again, which does nothing once _tableFile is null.
                FinalizeTableConnection(); // releas if exist

				try
				{
					_support.EndUpdateFile(null, _tableInfo);
				}
				catch (IOException ex)
				{
					throw ex; // надо переинициализировать соединения
				}
			}
			finally
			{
				FinalizeTableConnection();
			}
		}

		public override void ResetUpdate()
		{
			FinalizeTableConnection();
		}

		/// <summary>
		/// Shares its body with UploadWithUpdateRows: rows are added or updated by
		/// AddRowsWithUpdate. An empty batch returns before the session check.
		/// </summary>
		public override void UploadRows(RowCollection rows)
		{
			if (rows.Count == 0)
                return;
			if (_tableFile == null) throw new Exception(TABLE_UPDATE_NOTSTARTED);
			try
			{
				var tableFile = _tableFile.EnvironmentTable;
				tableFile.AddRowsWithUpdate(rows); 
                // Any added row forces a new version regardless of the checksum comparison.
                if (rcst != null)
                    rcst.ForceNewVersion = true;
			}
			catch
			{
				FinalizeTableConnection();
				throw;
			}
		}

        public override void UploadWithUpdateRows(RowCollection rows)
        {
            if (rows.Count == 0)
                return;
            if (_tableFile == null) throw new Exception(TABLE_UPDATE_NOTSTARTED);
            try
            {
                var tableFile = _tableFile.EnvironmentTable;
                tableFile.AddRowsWithUpdate(rows);
                if (rcst != null)
                    rcst.ForceNewVersion = true;
            }
            catch
            {
                FinalizeTableConnection();
                throw;
            }
        }
		public override void RemoveRows(string[] uids)
		{
			if (uids.Length == 0)
				return;
			if (_tableFile == null) throw new Exception(TABLE_UPDATE_NOTSTARTED);
			try
			{
				var tableFile = _tableFile.EnvironmentTable;
				tableFile.RemoveRows(uids);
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
        /// Does not set ForceNewVersion, so removal by key alone leaves the version decision to the
        /// checksum comparison.
        /// </summary>
        public override void RemoveRowsByKey(string[] uids)
        {
            if (uids.Length == 0)
                return;
            if (_tableFile == null) throw new Exception(TABLE_UPDATE_NOTSTARTED);
            try
            {
                var tableFile = _tableFile.EnvironmentTable;
                tableFile.RemoveRowsByKey(uids);
            }
            catch
            {
                FinalizeTableConnection();
                throw;
            }
        }

		public override void UpdateRows(RowCollection rows)
		{
            if (rows.Count == 0)
				return;
            if (_tableFile == null) throw new Exception(TABLE_UPDATE_NOTSTARTED);
            try
            {

                var tableFile = _tableFile.EnvironmentTable;
                // The flag goes in and comes back by reference, so UpdateRows can raise it and the
                // result is kept on the checksum snapshot.
                bool forcenewversion = rcst != null && rcst.ForceNewVersion;
                tableFile.UpdateRows(rows,ref forcenewversion); 
                if (rcst != null)
                    rcst.ForceNewVersion = forcenewversion;
            }
            catch
            {
                FinalizeTableConnection();
                throw;
            }
        }

		/// <summary>
		/// Queries the stored file directly instead of loading the whole table as the base class
		/// does.
		/// </summary>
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

		public RowCollection SelectFromQuery(DocumentQuery dq)
		{
			string tableFileName = _support.GetTableFileName(_tableInfo);
		    return SelectFromQueryFromFile(dq, tableFileName);
		}
		/// <summary>
		/// Opens the file read-only, so this works without an update session. A file that does not
		/// exist gives an empty collection.
		/// </summary>
		public RowCollection SelectFromQueryFromFile(DocumentQuery dq,string tableFileName)
		{
			RowCollection rows = new RowCollection();
            using (SQLiteTableFile tableFile = SQLiteFile.GetEnvironmentTableFileByFileName(tableFileName, _tableInfo, SQLiteFile.OpenType.ReadOnly))
			{
				if (!tableFile.FileExists)
					return rows;

				SQLiteTableQueryDataBuilder tableQuery = new SQLiteTableQueryDataBuilder(_tableInfo.Name, tableFile);

				ActionSession session;
				session = ActionSession.ActiveSession;
				// Each Where value is written into the shared active session under its field name
				// and stays there after the query.
				foreach (FieldValue c in dq.Where)
					session[c.FieldName] = c.Value;

                using (SQLiteQueryData result = tableQuery.MakeQuery(null, session, dq))
				{
					for (int i = 0; i < result.RowCount; i++)
					{
						List<SQLiteFieldValue> row = result.GetRow(i);
						Row r = SQLiteTableCommon.GetRowFromValues(tableFile.TableInfo.Name,  row);
						rows.Add(r);
					}
					if (rows.Count > 0)
					{
						return rows;
					}
				}
			}

			return rows;
		}

		public DocumentQuery GetQuery(string fieldName, object value)
		{
			DocumentQuery dq = new DocumentQuery();
			dq.Where.Add(fieldName, value);
			// The right-hand side is the field name, not the value. For field "Code" the
			// expression is "Item.Code == Code", and SelectFromQueryFromFile copies the Where
			// entry into the session under that same name.
			dq.WhereExpression = string.Format("Item.{0} == {1}", fieldName, fieldName);
		    return dq;
		}

		public override Row FindTableRow(string fieldName, object value)
		{
			DocumentQuery dq = GetQuery(fieldName, value);
			RowCollection collection = SelectFromQuery(dq);
			if (collection.Count > 0)
				return collection[0];
			return null;
		}

    }

    /// <summary>
    /// Keeps the pending update as a whole DocumentTable in memory and saves it through the support
    /// object at commit, always as a new version.
    /// </summary>
    [ComVisible(false)]
	public class TableExchangeFileCoreXml : TableExchangeFileCore
	{
		/// <summary>
		/// Non-null exactly while a session is open; any failed change call sets it back to null,
		/// discarding all pending edits.
		/// </summary>
		private DocumentTable _uploadTable;

		public TableExchangeFileCoreXml(DocumentTableInfo tableInfo, ITableExchangeFileCoreSupport support)
			: base(tableInfo, support)
		{}
        private bool _updateVersion=false;
		/// <summary>
		/// No check for an open session: a second call replaces any pending table.
		/// </summary>
		public override void BeginUpdate(bool overwrite)
		{
			if (overwrite)
			{
				_uploadTable = new DocumentTable();
				_uploadTable.Name = _tableInfo.Name;
                _updateVersion = false;
			}
			else
			{
                string currentName = _support.GetTableFileName(_tableInfo);
			    _updateVersion = File.Exists(currentName);
				// A table the support object cannot supply starts as an empty table with this
				// table's name.
				_uploadTable = _support.GetObject(_tableInfo);
				if (_uploadTable == null)
				{
					_uploadTable = new DocumentTable();
					_uploadTable.Name = _tableInfo.Name;
				}
			}
		}

		/// <summary>
		/// Calling this without an open session throws TABLE_UPDATE_NOTSTARTED.
		/// </summary>
		public override void EndUpdate()
		{
			if (_uploadTable == null)
				throw new Exception(TABLE_UPDATE_NOTSTARTED);
			
			try
			{
				if (_uploadTable != null)
				{
					// A new version is stamped on every commit, even when nothing changed.
					_uploadTable.NewVersion();
					_support.SaveObject(_uploadTable, _tableInfo);
				}
				_support.EndUpdateFile(_uploadTable, _tableInfo);
			}
			finally
			{
				// The session ends whether or not saving succeeded.
				_uploadTable = null;
			}
		}

		public override void ResetUpdate()
		{
			_uploadTable = null;
		}

		/// <summary>
		/// Works as an upsert: the existing row is removed and the uploaded row appended, so a
		/// replaced row moves to the end.
		/// </summary>
		public override void UploadRows(RowCollection rows)
		{
			try
			{
				if (_uploadTable == null)
					throw new Exception(TABLE_UPDATE_NOTSTARTED);

				foreach (Row row in rows)
				{
					if (row == null) throw new Exception(TR.Translate("AZA6Vw-81", "The table row must not be null."));

					// A row without a Uid takes over the Uid of the first row with equal key-index
					// fields, or gets a new GUID when none matches.
					if (String.IsNullOrEmpty(row.Uid))
					{
						// Для загружаемых строк без UID здесь возможно получить уже сформированный UID,
						// если какая-то строка в таблице для этой строки определилась бы как равная по ключу бизнес-логики.
						string knownUid = _removeRowFromTableByIndexFields(row);
						if (String.IsNullOrEmpty(knownUid))
							row.CreateGuid();
						else
                            row.InternalSetUid(knownUid);
					}
					else
                        _removeRowFromTable(row.Uid);

					// The row object itself is stored, not a copy, so later changes to it by the
					// caller show in the pending table.
					_uploadTable.Rows.Add(row);
				}
			}
			catch
			{
				// Any failure, including a null row partway through, drops every pending change
				// made since BeginUpdate.
				_uploadTable = null;
				throw;
			}
		}

        /// <summary>
        /// Same body and behaviour as UploadRows.
        /// </summary>
        public override void UploadWithUpdateRows(RowCollection rows)
        {
            try
            {
                if (_uploadTable == null)
                    throw new Exception(TABLE_UPDATE_NOTSTARTED);

                foreach (Row row in rows)
                {
                    if (row == null) throw new Exception(TR.Translate("AZA6Vw-81", "The table row must not be null."));

                    if (String.IsNullOrEmpty(row.Uid))
                    {
                        // Для загружаемых строк без UID здесь возможно получить уже сформированный UID,
                        // если какая-то строка в таблице для этой строки определилась бы как равная по ключу бизнес-логики.
                        string knownUid = _removeRowFromTableByIndexFields(row);
                        if (String.IsNullOrEmpty(knownUid))
                            row.CreateGuid();
                        else
                            row.InternalSetUid(knownUid);
                    }
                    else
                        _removeRowFromTable(row.Uid);

                    _uploadTable.Rows.Add(row);
                }
            }
            catch
            {
                _uploadTable = null;
                throw;
            }
        }

        /// <summary>
        /// Treats the strings as row Uids, exactly as RemoveRows does.
        /// </summary>
        public override void RemoveRowsByKey(string[] uids)
        {
            if (uids.Length == 0)
                return;
            try
            {
                if (_uploadTable == null)
                    throw new Exception(TABLE_UPDATE_NOTSTARTED);

                foreach (string rowUid in uids)
                    _removeRowFromTable(rowUid);
            }
            catch
            {
                _uploadTable = null;
                throw;
            }
        }

		public override void RemoveRows(string[] rowUids)
		{
			if (rowUids.Length == 0)
				return;
			try
			{
				if (_uploadTable == null)
					throw new Exception(TABLE_UPDATE_NOTSTARTED);

				foreach (string rowUid in rowUids)
					_removeRowFromTable(rowUid);
			}
			catch
			{
				_uploadTable = null;
				throw;
			}
		}

		/// <summary>
		/// Only existing rows are changed; a row with no match is skipped without error.
		/// </summary>
		public override void UpdateRows(RowCollection rows)
		{
            if (rows.Count == 0)
				return;
			try
			{
				if (_uploadTable == null)
					throw new Exception(TABLE_UPDATE_NOTSTARTED);

				foreach (Row r in rows)
					_updateRowFromTable(r);
			}
			catch
			{
				_uploadTable = null;
				throw;
			}
		}

		//--------- internal work functions -------
		private string _removeRowFromTableByIndexFields(Row row)
		{
			if (_uploadTable == null)
				return null;
			if (_tableInfo == null)
				return null;
            // A table with no key-index fields never matches, because matched only becomes true
            // inside the key-field branch; the method then returns null.
            for (int i = 0; i < _uploadTable.Rows.Count; i++)
            {
                bool matched = false;
                foreach (FieldInfo fi in _tableInfo.Fields)
                    if (fi.IsSQLKeyIndex)
                    {
                        // A row matches when every key-index field is equal.
                        // Only the first match is removed.
                        if (!(bool)GenericMath.Default.Equals(_uploadTable.Rows[i].GetField(fi.FieldName), row.GetField(fi.FieldName)))
                        {
                            matched = false;
                            break;
                        }
                        matched = true;
                    }
                if (matched)
                {
                    string res = _uploadTable.Rows[i].Uid;
                    _uploadTable.Rows.RemoveAt(i);
                    return res;
                }
            }
			return null;
		}

		
		/// <summary>
		/// Same matching as _removeRowFromTableByIndexFields, but it returns the row without
		/// removing it.
		/// </summary>
		private Row _findRowFromTableByIndexFields(Row row)
		{
            if (_uploadTable == null)
                return null;
            if (_tableInfo == null)
				return null;
			for (int i = 0; i < _uploadTable.Rows.Count; i++)
			{
				bool matched = false;
				foreach (FieldInfo fi in _tableInfo.Fields)
					if (fi.IsSQLKeyIndex)
					{
						if (!(bool)GenericMath.Default.Equals(_uploadTable.Rows[i].GetField(fi.FieldName), row.GetField(fi.FieldName)))
						{
							matched = false;
							break;
						}
						matched = true;
					}
				if (matched)
					return _uploadTable.Rows[i];
			}
			return null;
		}

		/// <summary>
		/// Removes only the first row with that Uid and reports whether one was found.
		/// </summary>
		private bool _removeRowFromTable(string rowuid)
		{
			if (_uploadTable == null)
				return false;

			for (int i = 0; i < _uploadTable.Rows.Count; i++)
			{
				if (_uploadTable.Rows[i].Uid == rowuid)
				{
					_uploadTable.Rows.RemoveAt(i);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Rows with a Uid are matched by Uid; rows without one are matched by key-index fields.
		/// </summary>
		private void _updateRowFromTable(Row row)
		{
			if (_uploadTable == null)
				return ;
			if (!String.IsNullOrEmpty(row.Uid))
			{
				// это известный UID, просто обновим строку с таким UID
				foreach (Row r in _uploadTable.Rows)
					if (r.Uid == row.Uid)
					{
						_copyRow(row, r);
						break;
					}
			}
			else
			{
				// Иначе поищем строку по ключу и обновим ее.
				Row r = _findRowFromTableByIndexFields(row);
				if (r != null)
					_copyRow(row, r);
			}
		}

		/// <summary>
		/// Copies only the fields present in the source; fields the source lacks keep their values
		/// in the destination.
		/// </summary>
		private void _copyRow(Row srcRow, Row destRow)
		{
			foreach (FieldValue f in srcRow.Fields)
				destRow.SetField(f.FieldName, f.Value);
		}
	}
	/// <summary>
	/// Registry of exchange cores keyed by table name; the dictionary itself takes no lock.
	/// </summary>
	[ComVisible(false)]
	public class TableExchangeFileCoreStorage
	{
		private readonly Dictionary<string, TableExchangeFileCore> tableExchangeFileCores = new Dictionary<string, TableExchangeFileCore>();

		public void Add(TableExchangeFileCore exchangeFileCore)
		{
			// Names are unique: a second core for the same table throws instead of replacing the
			// first.
			if (tableExchangeFileCores.ContainsKey(exchangeFileCore.TableInfo.Name))
				throw new Exception(string.Format(TR.Translate("AZA6Ww-82", "Internal error. TableExchangeFileCoreStorage. Add. TableExchangeFileCore for the '{0}' table has already been created."), exchangeFileCore.TableInfo.Name));

			tableExchangeFileCores.Add(exchangeFileCore.TableInfo.Name, exchangeFileCore);
		}

		public TableExchangeFileCore Get(string tableName)
		{
			TableExchangeFileCore coreObject;
			if (tableExchangeFileCores.TryGetValue(tableName, out coreObject))
				return coreObject;
			return null;
		}

		public void Remove(string tableName)
		{
			TableExchangeFileCore coreObject;
			if (!tableExchangeFileCores.TryGetValue(tableName, out coreObject))
				return;
			// Resetting under the core's lock drops any open session before the core leaves the
			// registry.
			lock (coreObject)
			{
				coreObject.ResetUpdate();
			}
			tableExchangeFileCores.Remove(tableName);
		}

		public void Clear()
		{
			foreach (TableExchangeFileCore coreObject in tableExchangeFileCores.Values)
				lock (coreObject)
				{
					coreObject.ResetUpdate();
				}
			tableExchangeFileCores.Clear();
		}
	}
}
