using System;
using System.Collections;
using Alnotor.Parsing;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// A table of the configuration kept on the server, as the client reaches it (in no part; written from its
	/// callers: HybridTable, the scripts' Server object, SQLite collections, server-hosted documents). Its lines and
	/// properties come from the data service of the connection; the data service's table calls take no search mode,
	/// so the mode a caller gives only orders its own search.
	/// </summary>
	public class ServerTable : IQueryable
	{
		private readonly DocumentTableInfo tableInfo;

		public ServerTable(DocumentTableInfo tableInfo)
		{
			this.tableInfo = tableInfo;
		}

		/// <summary>
		/// The query as the server runs it: the where expression turned into the server's form where it reads the
		/// line ("Item"), sorting, grouping and fields kept; the owner (a server-hosted document) fills the rest.
		/// </summary>
		internal static DocumentQuery CreateDocQuerySelect(IServerQueryObject owner, ILocalScope localScope, DocumentQuery query)
		{
			localScope.SetVariableValue("Item", new ServerMathItem());
			DocumentQuery serverQuery = new DocumentQuery();
			serverQuery.From = query.From;
			if (!string.IsNullOrEmpty(query.WhereExpression))
			{
				object item = CompiledExpression.Compile(query.WhereExpression).Evaluate(localScope, CompiledExpression.DefaultGlobalScope, new ServerHybridMath());
				serverQuery.WhereExpression = item is ServerMathItem ? item.ToString() : query.WhereExpression;
			}
#pragma warning disable 612
			// The field values a search by field gives (HybridTable.FindByField) go as they are.
			foreach (FieldValue value in query.Where)
				serverQuery.Where.Add(value);
#pragma warning restore 612
			serverQuery.SortBy = query.SortBy;
			serverQuery.GroupBy = query.GroupBy;
			serverQuery.Fields = query.Fields;
			if (owner != null)
				owner.FillQuery(serverQuery, query);
			return serverQuery;
		}

		private DocumentQuery ServerQuery(ILocalScope localScope, DocumentQuery dq)
		{
			DocumentQuery serverQuery = CreateDocQuerySelect(null, localScope, dq);
			serverQuery.From = tableInfo.Name;
			return serverQuery;
		}

		public object GetTablePropertyValue(string propertyName)
		{
			return MainApp.DataStorageService.GetTablePropertyValue(tableInfo.Name, propertyName);
		}

		public int Count
		{
			get { return Convert.ToInt32(GetTablePropertyValue("Count")); }
		}

		public ICollection Rows
		{
			get { return MainApp.DataStorageService.SelectTableLines(tableInfo.Name, new DocumentQuery { From = tableInfo.Name }); }
		}

		public ICollection SelectLines(ILocalScope localScope, DocumentQuery dq)
		{
			return MainApp.DataStorageService.SelectTableLines(tableInfo.Name, ServerQuery(localScope, dq));
		}

		public ICollection SelectLines(ILocalScope localScope, DocumentQuery dq, string searchMode)
		{
			return SelectLines(localScope, dq);
		}

		public object SelectLine(ILocalScope localScope, DocumentQuery dq)
		{
			return MainApp.DataStorageService.SelectTableLine(tableInfo.Name, ServerQuery(localScope, dq));
		}

		public object SelectLine(ILocalScope localScope, DocumentQuery dq, string searchMode)
		{
			return SelectLine(localScope, dq);
		}

		/// <summary>The first line whose field has the value (HybridTable.Find, as a local table's Find gives one line).</summary>
		public object Find(string fieldName, object value, string searchMode)
		{
			DocumentQuery dq = new DocumentQuery();
			dq.Where.Add(fieldName, value);
			return SelectLine(ActionSession.ActiveSession, dq);
		}

		/// <summary>The client deletes no lines of a server's table.</summary>
		public int DeleteLines(ILocalScope localScope, DocumentQuery dq)
		{
			return 0;
		}
	}
}
