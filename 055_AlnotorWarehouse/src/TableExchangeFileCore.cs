/*
 * Defines the update-session contract shared by the SQLite and XML table writers. BeginUpdate
 * opens a session, uploads, updates and removals stage changes, EndUpdate commits, and ResetUpdate
 * abandons. CreateExchangeFileCore picks the SQL implementation for SQL tables and the XML one
 * otherwise. The concrete helpers build on that contract to apply a change set or empty a table,
 * and the lookups read rows through the support object unless a subclass overrides them.
 */
using System.Threading;
using System.Runtime.InteropServices;
using Alnotor.Warehouse.SQLite;
using MultiLang;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    public abstract class TableExchangeFileCore
    {
        public static string TABLE_UPDATE_STARTED = TR.Translate("AZA6TQ-78", "The table data update has already started. Finish the current update process and try again.");
        public static string TABLE_UPDATE_NOTSTARTED = TR.Translate("AZA6Tg-79", "The table data update has not started yet. To start the update, call the appropriate Begin function.");

        protected ITableExchangeFileCoreSupport _support;
        protected DocumentTableInfo _tableInfo;

        public abstract void BeginUpdate(bool overwrite);

        public abstract void EndUpdate();

        public abstract void ResetUpdate();

        public abstract void UploadRows(RowCollection rows);

        public abstract void UploadWithUpdateRows(RowCollection rows);

        public abstract void RemoveRows(string[] uids);

        public abstract void RemoveRowsByKey(string[] uids);

        public abstract void UpdateRows(RowCollection rows);

        public static TableExchangeFileCore CreateExchangeFileCore(DocumentTableInfo tableInfo, ITableExchangeFileCoreSupport support)
        {
            if (tableInfo.IsSQLTable)
                return new TableExchangeFileCoreSQLite(tableInfo, support);
            // else xmlFormat old format, by version
            return new TableExchangeFileCoreXml(tableInfo, support);
        }

        public DocumentTableInfo TableInfo { get { return _tableInfo; } }

        /// <summary>
        /// Captured from the thread that constructs the instance, because the property initializer
        /// runs during construction.
        /// </summary>
        public int ThreadId { get; private set; } = Thread.CurrentThread.ManagedThreadId;

        public TableExchangeFileCore(DocumentTableInfo tableInfo, ITableExchangeFileCoreSupport support)
        {
            _support = support;
            _tableInfo = tableInfo;
        }

        /// <summary>
        /// Runs removals, then additions, then updates inside one session opened without overwrite.
        /// No ResetUpdate is issued here on failure; the shown implementations drop their session
        /// themselves when a row operation throws.
        /// </summary>
        public virtual void ApplyChanges(RowCollection added, RowCollection changed, string[] removedUids)
        {
            this.BeginUpdate(false);
            this.RemoveRows(removedUids);
            this.UploadRows(added);
            this.UpdateRows(changed);
            this.EndUpdate();
        }

        /// <summary>
        /// Opening with overwrite and committing at once leaves an empty table; if the commit
        /// throws, the session is reset before the exception propagates.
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
        /// Loads the whole table through the support object and returns the first row matching the
        /// field, or null when the table is absent.
        /// </summary>
        public virtual Row FindTableRow(string fieldName, object value)
        {
            DocumentTable dt = _support.GetObject(_tableInfo);
            if (dt == null)
                return null;
            return dt.Rows.FindFirstByField(fieldName, value);
        }

		public virtual IDataPageRetriever FindTableRows(string fieldName, object value)
		{
			DocumentTable table = _support.GetObject(_tableInfo);
			if (table == null)
				return new ListDataPageRetriever(new RowCollection());
			RowCollection collection = table.Rows.FindByField(fieldName, value);
			ListDataPageRetriever dataRetriever = new ListDataPageRetriever(collection);
			return dataRetriever;
		}

		/// <summary>
		/// Filtering runs in memory against the active ActionSession; a missing table gives an
		/// empty retriever rather than null.
		/// </summary>
		public virtual IDataPageRetriever SelectTableRows(DocumentQuery documentQuery)
		{
			DocumentTable table = _support.GetObject(_tableInfo);
			if (table == null)
				return new ListDataPageRetriever(new RowCollection());
			System.Collections.IList collection = (System.Collections.IList)documentQuery.SelectLines(table.Rows, ActionSession.ActiveSession);
			ListDataPageRetriever dataRetriever = new ListDataPageRetriever(collection);
			return dataRetriever;
		}
    }
}
