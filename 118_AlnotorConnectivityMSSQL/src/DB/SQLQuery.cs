using System.Collections.Generic;

namespace Alnotor.Connectivity.MSSQL.DB
{
    /// <summary>
    /// Pairs SQL text with parameter values keyed by name. Params has no initializer and stays null
    /// until set.
    /// </summary>
    public class SQLQuery
    {
        /// <summary>
        /// SQL строка запроса
        /// </summary>
        public string SQL { get; set; }
        /// <summary>
        /// Параметры запроса
        /// </summary>
        public Dictionary<string, object> Params { get; set; }
    }
}
