/*
 * Represents a document whose data lives on the server and reaches it through DataExchanging SH*
 * calls. Fields and line collections are kept in ServerHostedValueCache, keyed by
 * ServerObjectType.Document and the field name. GetField picks one source, in this order: the base
 * document for names in localFields, then a document table, then the cache, then a server fetch
 * that is stored in the cache. SetField writes to the server first and then to the cache, so later
 * reads return the value that was written. The IQueryable methods build a server query and hand it
 * to DataExchanging.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Alnotor.Warehouse.Compact;
using Alnotor.Parsing;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Документ-представитель серверного документа.
	/// </summary>
	public class ServerHostedDocument : Document, IMethodCaller, IServerQueryObject, IQueryable
	{
		#region Constructor

		/// <summary>
		/// Конструктор объекта по его описанию.
		/// </summary>
		/// <param name="dd">Описание документа SQLite.</param>
		public ServerHostedDocument(DocumentDescription dd)
		{
			// Copies the descriptor's values onto the document and also keeps the descriptor
			// itself in DocDescription.
			Id                  = dd.Id;
			Barcode             = dd.Barcode;
			Description         = dd.Description;
			DistributeByBarcode = dd.DistributeByBarcode;
			DocumentTypeName    = dd.DocumentTypeName;
			DocDescription      = dd;
			Name                = dd.Name;
			Priority            = dd.Priority;
			WarehouseId         = dd.WarehouseId;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Признак документа, хранящегося на сервере. Всегда <c>true</c>.
		/// </summary>
		public override bool ServerHosted
		{
			// The setter throws the value away, so this property reads true whatever a caller
			// assigns.
			get { return true; }
			set { }
		}

		/// <summary>
		/// Объявленные строки документа.
		/// </summary>
		public ServerHostedDocumentItemCollection DeclaredItems
		{
			get
			{
				// The collection is built only on the first read; later reads return the cached
				// instance rather than a new query.
				if(ServerHostedValueCache.Contains(ServerObjectType.Document, "DeclaredItems"))
				{
					return ServerHostedValueCache.Get(ServerObjectType.Document, "DeclaredItems") as ServerHostedDocumentItemCollection;
				}
				else
				{
					DocumentQuery dq            = new DocumentQuery();
					dq.DocumentLines            = DocumentLines.Declared;
					ServerHostedDocumentItemCollection result = new ServerHostedDocumentItemCollection(dq, this);
					ServerHostedValueCache.Set(ServerObjectType.Document, "DeclaredItems", result);
					return result;
				}
			}
		}

		/// <summary>
		/// Текущие строки документа.
		/// </summary>
		public ServerHostedDocumentItemCollection CurrentItems
		{
			get
			{
				if(ServerHostedValueCache.Contains(ServerObjectType.Document, "CurrentItems"))
				{
					return ServerHostedValueCache.Get(ServerObjectType.Document, "CurrentItems") as ServerHostedDocumentItemCollection;
				}
				else
				{
					// Same pattern as DeclaredItems, but the query selects DocumentLines.Current
					// and uses its own cache key.
					DocumentQuery dq            = new DocumentQuery();
					dq.DocumentLines            = DocumentLines.Current;
					ServerHostedDocumentItemCollection result = new ServerHostedDocumentItemCollection(dq, this);
					ServerHostedValueCache.Set(ServerObjectType.Document, "CurrentItems", result);
					return result;
				}
			}
		}
		#endregion

		#region Server hosted tables

		/// <summary>
		/// Makes a table proxy only when the name is one of the environment's global tables, and
		/// returns null otherwise. The proxy is added to Tables, so the next GetField call for that
		/// name finds it through Tables.FindByName.
		/// </summary>
		private ServerHostedDocumentTable GetGlobalTable(string tableName)
		{
			DocumentTableInfo td = Environment.Tables.FindByName(tableName);
			if(td != null)
			{
				ServerHostedDocumentTable table = new ServerHostedDocumentTable(this);
				table.Name = tableName;
				table.SetIsTableInDocument(this);
				this.Tables.Add(table);
				return table;
			}
			return null;
		}

        /// <summary>The list of properties, don't raise request to server.</summary>
        static List<string> localFields = new List<string>(new string[]
        { "Id", "Name", "Barcode", "CreatedOnPDA", "Priority", "ServerHosted", "Warehouse", "WarehouseId", "DeclaredItems", "CurrentItems", "DocumentType", "DocumentTypeName",
        });

        /// <summary>
        /// Выдача поля по имени.
        /// </summary>
        /// <param name="fieldName">Наименование поля.</param>
        /// <returns>Значение поля.</returns>
        public override object GetField(string fieldName)
        {
            // Names in localFields never reach the server and are answered by the base Document.
            if (localFields.Contains(fieldName))
                return base.GetField(fieldName);

            if (this.Tables != null)
            {
                DocumentTable table = this.Tables.FindByName(fieldName);
                if (table != null)
                    return table;
                else
                {
                    // The document-type and global table lookups run only when the document type
                    // is found; if it is not, the name falls through to the field lookup.
                    DocumentType dt = Environment.DocumentTypes.FindByName(this.DocumentTypeName);
                    if (dt != null)
                    {
                        if (dt.Tables.FindByName(fieldName) != null)
                        {
                            ServerHostedDocumentTable serverTable = new ServerHostedDocumentTable(this);
                            serverTable.Name = fieldName;
                            // Adding the proxy to Tables means it is created at most once per name
                            // on this document.
                            this.Tables.Add(serverTable);
                            return serverTable;
                        }
                        else
                        {
                            ServerHostedDocumentTable serverGlobalTable = GetGlobalTable(fieldName);
                            if (serverGlobalTable != null)
                                return serverGlobalTable;
                        }
                    }
                }
            }

            // Read-only fields come from the base class. Any other field is served from the cache,
            // or else fetched from the server.
            FieldInfo fi = this.GetAssociatedFieldInfo(fieldName);
            if (fi != null && fi.ReadOnly)
                return base.GetField(fieldName);
            else if (ServerHostedValueCache.Contains(ServerObjectType.Document, fieldName))
                return ServerHostedValueCache.Get(ServerObjectType.Document, fieldName);
            else
            {
                // The fetched value is converted to FieldNativeType when field info with a type
                // exists, then cached. For example, a second GetField for the same name returns
                // the cached value without another server call.
                object result = DataExchanging.SHGetFieldValue(ServerObjectType.Document, Id, fieldName);

                if (fi != null)
                {
                    Type type = fi.FieldNativeType;
                    if (type != null)
                    {
                        result = DataCollection.Convertion.Convert(result, type);
                    }
                }
                ServerHostedValueCache.Set(ServerObjectType.Document, fieldName, result);
                return result;
            }
        }
		#endregion

		#region IServerQueryObject methods

		/// <summary>
		/// Установка поля по имени.
		/// </summary>
		/// <param name="fieldName">Наименование поля.</param>
		/// <param name="value">Значение поля.</param>
		public override void SetField(string fieldName, object value)
		{
			// Fields in localFields are set up by the constructor and handled locally, so changing
			// them from a configuration throws.
			if (localFields.Contains(fieldName))
				throw new Exception(String.Format(LR.Get("The {0} field is not allowed to be changed from the configuration."), fieldName));

			FieldInfo fi = this.GetAssociatedFieldInfo(fieldName);
			if (fi != null)
			{
				// A write to a read-only field is dropped silently: nothing is sent to the server
				// and the cache is unchanged.
				if (fi.ReadOnly)
					return;

				Type type = fi.FieldNativeType;
				if (type != null)
				{
					value = DataCollection.Convertion.Convert(value, type);
				}
			}

			// The server is updated before the cache, so if SHSetFieldValue throws, the cache
			// keeps its old value.
			DataExchanging.SHSetFieldValue(ServerObjectType.Document, this.Id, fieldName, value);
			ServerHostedValueCache.Set(ServerObjectType.Document, fieldName, value);
		}

		/// <summary>
		/// Invokes the specified method.
		/// </summary>
		/// <param name="name">Method name.</param>
		/// <param name="args">Method arguments.</param>
		/// <returns>The result.</returns>
		public object Invoke(string name, object[] args)
		{
			// The method runs on the server, identified by object type and this document's Id;
			// nothing is executed locally.
			object result = DataExchanging.SHInvokeMethod(ServerObjectType.Document, this.Id, name, args);
			return result;
		}
        #endregion

        #region IQueryable members

		public void FillQuery(DocumentQuery dq, DocumentQuery olddq)
		{
			// Clears From and keeps the line kind (declared or current) from the previous query.
			dq.From          = "";
			dq.DocumentLines = olddq.DocumentLines;
		}

		public System.Collections.ICollection SelectLines(ILocalScope localScope, DocumentQuery query)
		{
			DocumentQuery dq = ServerTable.CreateDocQuerySelect(null, localScope, query);
			// The document comes from the scope variable "Document", not from this instance; if
			// that variable is not a Document, null is passed.
			return DataExchanging.SHSelectLines(localScope.GetVariableValue("Document") as Document, dq);
		}

		public object SelectLine(ILocalScope localScope, DocumentQuery query)
		{
			DocumentQuery dq = ServerTable.CreateDocQuerySelect(null, localScope, query);
			return DataExchanging.SHSelectLine(localScope.GetVariableValue("Document") as Document, dq);
		}

		public int DeleteLines(ILocalScope localScope, DocumentQuery dq)
		{
			// Deletion is not carried out: the call logs a warning and reports zero deleted lines.
			Log.Write("Удаление в серверной таблице запросом с клиента не поддерживается.", Log.LogType.Warning);
			return 0;
		}
		#endregion
	}
}
