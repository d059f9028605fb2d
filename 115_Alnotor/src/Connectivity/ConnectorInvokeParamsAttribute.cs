using System;
using System.Runtime.InteropServices;

namespace Alnotor.Connectivity
{
    /// <summary>
    /// Names the designer's form that edits all parameters of a call to the connector ("Type, Assembly").
    /// </summary>
    [ComVisible(false)]
    [AttributeUsage(AttributeTargets.Class)]
    public class ConnectorInvokeParamsAttribute : Attribute
    {
        public ConnectorInvokeParamsAttribute(string invokeParamsFormTypeName)
        {
        }
    }
}
