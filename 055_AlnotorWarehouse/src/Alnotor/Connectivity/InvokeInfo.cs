/*
 * Holds a connector id, a method path and an argument string as one mutable record. It also
 * provides a collection type derived from ThreadSafeCollection that can be filtered into new
 * collections by connector id or by method path.
 */
using Alnotor.Collections;
using Alnotor.DataCollection;

namespace Alnotor.Connectivity
{
    public class InvokeInfo
    {
        private string connectorId;
        private string methodPath;
        private string invokeArgs;

        public InvokeInfo(string connectorId, string methodPath, string invokeArgs)
        {
            this.connectorId = connectorId;
            this.methodPath = methodPath;
            this.invokeArgs = invokeArgs;
        }

        public string ConnectorId
        {
            get { return connectorId; }
            set { connectorId = value; }
        }

        public string MethodPath
        {
            get { return methodPath; }
            set { methodPath = value; }
        }

        public string InvokeArgs
        {
            get { return invokeArgs; }
            set { invokeArgs = value; }
        }
    }
    public class InvokeInfoCollection : ThreadSafeCollection<InvokeInfo>
    {
        public InvokeInfoCollection FindByConnectorId(string connectorId)
        {
            var res = new InvokeInfoCollection();
            foreach(InvokeInfo i in this)
            {
                // The comparison is ordinal string equality, so it is case-sensitive, and a null
                // id matches only records whose id is also null. The result is a new collection
                // that holds the same record instances, and it is empty when nothing matches.
                if(i.ConnectorId == connectorId)
                {
                    res.Add(i);
                }
            }
            return res;
        }

        public InvokeInfoCollection FindByMethodPath(string methodPath)
        {
            var res = new InvokeInfoCollection();
            foreach(InvokeInfo i in this)
            {
                if(i.MethodPath == methodPath)
                {
                    res.Add(i);
                }
            }
            return res;
        }
    }
}
