using System;
using Alnotor.Warehouse;

namespace Alnotor.DataCollection.RemoteTerminal
{
    /// <summary>
    /// Reads the reply of the data server's InvokeRemoteMethod (ConnectorWrapper): the server sends the
    /// method's result as an InvokeResult in the model's XML form (114's DataStorage.InvokeRemoteMethod).
    /// </summary>
    public static class RServiceHelper
    {
        /// <summary>
        /// The InvokeResult's main result converted to the given primitive type or string; a reply that is no
        /// InvokeResult is converted as it reads. An empty reply (the server's null result) gives null.
        /// </summary>
        public static object GetResultFromString(string reply, Type resultType)
        {
            if (string.IsNullOrEmpty(reply)) return null;
            object value = WarehouseModel.Serializer.Deserialize(reply);
            InvokeResult invokeResult = value as InvokeResult;
            if (invokeResult != null) value = invokeResult.Result;
            return Convertion.Convert(value, resultType);
        }
    }
}
