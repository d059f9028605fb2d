/*
 * Holds at most one exchange core per table name, so a table's pending update session is reached
 * by name. Removing or clearing first calls ResetUpdate on each core while holding that core's
 * lock, which abandons any open session before the core is dropped.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using MultiLang;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    public class TableExchangeFileCoreStorage
    {
        readonly Dictionary<string, TableExchangeFileCore> tableExchangeFileCores = new Dictionary<string, TableExchangeFileCore>();

        public void Add(TableExchangeFileCore exchangeFileCore)
        {
            // A second core for the same table name raises an exception rather than replacing the
            // first.
            if (tableExchangeFileCores.ContainsKey(exchangeFileCore.TableInfo.Name))
                throw new Exception(string.Format(TR.Translate("AZA6Ww-82", "Internal error. TableExchangeFileCoreStorage. Add. TableExchangeFileCore for the '{0}' table has already been created."), exchangeFileCore.TableInfo.Name));
            tableExchangeFileCores.Add(exchangeFileCore.TableInfo.Name, exchangeFileCore);
        }

        public TableExchangeFileCore Get(string tableName)
        {
            TableExchangeFileCore exchangeFileCore;
            // An unknown name gives null.
            return tableExchangeFileCores.TryGetValue(tableName, out exchangeFileCore) ? exchangeFileCore : null;
        }

        public void Remove(string tableName)
        {
            TableExchangeFileCore exchangeFileCore;
            if (!tableExchangeFileCores.TryGetValue(tableName, out exchangeFileCore))
                return;
            lock(exchangeFileCore)
            {
                exchangeFileCore.ResetUpdate();
            }
            tableExchangeFileCores.Remove(tableName);
        }

        public void Clear()
        {
            foreach (TableExchangeFileCore exchangeFileCore in tableExchangeFileCores.Values)
            {
                lock (exchangeFileCore)
                {
                    exchangeFileCore.ResetUpdate();
                }
            }
            tableExchangeFileCores.Clear();
        }
    }
}
