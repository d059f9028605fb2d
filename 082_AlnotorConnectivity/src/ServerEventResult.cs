using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using Alnotor.DataCollection;
using Alnotor.Warehouse;

namespace Alnotor.Connectivity
{
    /// <summary>
    /// Result of operations from server events
    /// </summary>
    public class ServerEventResult
    {        
        /// <summary>
        /// Named results of one step. Each name holds a single value, and a later Set replaces it.
        /// </summary>
        private Dictionary<String, object> results = new Dictionary<string, object>();

        /// <summary>
        /// Constructor for connector results
        /// </summary>
        /// <param name="connectorId"></param>
        public ServerEventResult(String connectorId, object result)
        {
            ConnectorId = connectorId;
            Result = result;
            // A new result counts as successful until a caller sets Success to false.
            Success = true;
        }

        /// <summary>
        /// Constructor for inner use only
        /// </summary>
        public ServerEventResult()
        {
            Success = true;
        }

        internal String Id { get; set; }

        /// <summary>
        /// Id of connector, that produces invocation
        /// </summary>
        public String ConnectorId { get; internal set; }

        /// <summary>
        /// Result of connector execution
        /// </summary>
        public object Result { get; set; }

        /// <summary>
        /// Result of previous execution step
        /// </summary>
        public object PreviousResult { get; set; }

        /// <summary>
        /// Is method executed correctly
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// Demo mode
        /// </summary>
        public bool IsDemo { get; set; }

        /// <summary>
        /// Add a parameter in the result
        /// </summary>
        /// <param name="name">name of result field</param>
        /// <param name="val">result's value</param>
        public void Set(string name, object val)
        {
            // Setting an existing name overwrites its value without any error.
            results[name] = val;
        }

        /// <summary>
        /// Get that parameter value for the result
        /// </summary>
        /// <param name="name">name of result field</param>
        /// <returns>value, mapped to this name</returns>
        public object Get(string name)
        {
            // Indexing the dictionary throws KeyNotFoundException for a name that was never set,
            // so check Contains first.
            return results[name];
        }


        /// <summary>
        /// Get that parameter value for the result in boolean type
        /// </summary>
        /// <param name="name">name of result field</param>
        /// <returns>value, mapped to this name</returns>
        public bool GetBool(string name)
        {
            // Also throws for a missing name. The stored value is converted, not cast.
            return Convertion.ToBoolean(results[name]);
        }

        /// <summary>
        /// Get that parameter value for the result in string type
        /// </summary>
        /// <param name="name">name of result field</param>
        /// <returns>value, mapped to this name</returns>
        public string GetString(string name)
        {
            // Returns null when the stored value is not a string; it still throws for a missing
            // name.
            return results[name] as string;
        }

        /// <summary>
        /// Is result contains requested field
        /// </summary>
        /// <param name="name">name of result field</param>
        /// <returns>true, if request field is produced as a result by method</returns>
        public bool Contains(string name)
        {
            return results.ContainsKey(name);
        }

    }
}
