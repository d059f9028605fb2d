/*
 * Represents a named table of a server-hosted document on the client and forwards row access,
 * method calls and queries to the server through DataExchanging. Row collections come from
 * ServerHostedValueCache, keyed by the table name, so repeated reads of Rows or Count reuse one
 * instance. Select queries are rebuilt as a fresh DocumentQuery whose From is this table. Its
 * where clause is first evaluated against a ServerMathItem bound to "Item", so that server-only
 * expressions can be translated. Deletion requested from the client is refused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alnotor.Parsing;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse
{
    public class ServerHostedDocumentTable:DocumentTable, IMethodCaller, IServerQueryObject, Compact.IQueryable
    {
        ServerHostedDocument doc;

        public ServerHostedDocumentTable(ServerHostedDocument doc)
        {
            this.doc = doc;
        }

        /// <summary>
        /// Deserialization constructor that reads only the "name" attribute and takes the document
        /// from the active session; if that document is not a ServerHostedDocument, doc is left
        /// null.
        /// </summary>
        public ServerHostedDocumentTable(DataCollection.Xml.XmlSerializationSchema schema, DataCollection.Xml.XmlSerializationFormatter formater)
        {
            Name = formater.ReadAttribute(schema, "name", false);
            doc = Compact.ActionSession.ActiveSession.Document as ServerHostedDocument;
        }

        public ServerHostedDocument Document
        {
            get { return doc; }
        }

        public ServerHostedTableRowCollection Rows
        {
            get
            {
                // The cache key is the object type plus the table name, so two tables with the
                // same Name share one row collection.
                if (ServerHostedValueCache.Contains(ServerObjectType.TableRowCollection, Name))
                    return ServerHostedValueCache.Get(ServerObjectType.TableRowCollection, Name) as ServerHostedTableRowCollection;

                var result = new ServerHostedTableRowCollection(Name, doc);
                ServerHostedValueCache.Set(ServerObjectType.TableRowCollection, Name, result);
                return result;
            }
        }

        public int Count
        {
            get
            {
                return Rows.Count;
            }
        }

        public object Invoke(string name, object[] args)
        {
            // Sends the method name and arguments as a DocumentTable call identified by this
            // table's Name.
            return DataExchanging.SHInvokeMethod(ServerObjectType.DocumentTable, Name, name, args);
        }

        #region IQueryObject Members

        public void FillQuery(DocumentQuery dq, DocumentQuery olddq)
        {
            dq.From = Name;
        }

        public System.Collections.ICollection SelectLines(ILocalScope localScope, DocumentQuery query)
        {
            // Binding "Item" to a ServerMathItem before evaluation makes references to Item in the
            // where clause produce server-side items instead of local values.
            localScope.SetVariableValue("Item", new ServerMathItem());

            var serverQuery = new DocumentQuery();
            serverQuery.From = Name;
            if (!string.IsNullOrEmpty(query.WhereExpression))
            {
                // Преобразуем выражения, расчитывющие только на действия на сервере
                var serverHybridMath = new ServerHybridMath();
                var item = CompiledExpression.Compile(query.WhereExpression).Evaluate(localScope, CompiledExpression.DefaultGlobalScope, serverHybridMath);
                // When evaluation yields a ServerMathItem, its string form replaces the where
                // text; otherwise the original expression is sent unchanged.
                if (item is ServerMathItem)
                    serverQuery.WhereExpression = item.ToString();
                else
                    serverQuery.WhereExpression = query.WhereExpression;
            }
            serverQuery.SortBy = query.SortBy;
            serverQuery.GroupBy = query.GroupBy;
            serverQuery.Fields = query.Fields;

            // The document sent to the server is read from the scope variable "Document", not from
            // this table's doc field.
            return DataExchanging.SHSelectLines(localScope.GetVariableValue("Document") as Document, serverQuery);
        }

        public object SelectLine(ILocalScope localScope, DocumentQuery query)
        {
            // Same where-clause translation as SelectLines; only the final call differs, returning
            // a single line.
            localScope.SetVariableValue("Item", new ServerMathItem());

            var serverQuery = new DocumentQuery();
            serverQuery.From = Name;
            if (!string.IsNullOrEmpty(query.WhereExpression))
            {
                // Преобразуем выражения, расчитывющие только на действия на сервере
                var serverHybridMath = new ServerHybridMath();
                var item = CompiledExpression.Compile(query.WhereExpression).Evaluate(localScope, CompiledExpression.DefaultGlobalScope, serverHybridMath);
                if (item is ServerMathItem)
                    serverQuery.WhereExpression = item.ToString();
                else
                    serverQuery.WhereExpression = query.WhereExpression;
            }
            serverQuery.SortBy = query.SortBy;
            serverQuery.GroupBy = query.GroupBy;
            serverQuery.Fields = query.Fields;

            return DataExchanging.SHSelectLine(localScope.GetVariableValue("Document") as Document, serverQuery);
        }

        public int DeleteLines(ILocalScope localScope, DocumentQuery dq)
        {
            // Always returns 0 after logging a warning; nothing is sent to the server.
            Log.Write("Удаление в серверной таблице запросом с клиента не поддерживается.", Log.LogType.Warning);
            return 0;
        }
        #endregion
    }
}
