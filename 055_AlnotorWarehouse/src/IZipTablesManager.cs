using System.Collections.Generic;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Prepares zipped tables for clients (TablesManager.TableZipper, set by the server).
    /// </summary>
    public interface IZipTablesManager
    {
        bool IsAnyZipReadyForClient(List<string> forExchange, List<string> forExchangeSQL, bool bSeparateZips, InvokeArgs args, string clientKey);
    }
}
