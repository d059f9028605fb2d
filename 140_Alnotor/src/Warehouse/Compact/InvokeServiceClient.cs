/*
 * Calls a SOAP web service over HTTP using document/literal wrapped messages. One method pulls a
 * pending request from the service as a string, and another posts an XML result string back. Both
 * calls are synchronous and go through the base class Invoke, which finds each method's SOAP
 * action from its attribute.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using Cf = Alnotor.CompactForms;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using Alnotor.Compact.Common;


#pragma warning disable 1591

namespace Alnotor.Warehouse.Compact {
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    
    
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DataStorageSoap", Namespace="http://alnotor.ru/InvokeDebugService")]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(object[]))]   
    public class InvokeServiceClient : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Sets nothing, so Url and the other protocol settings keep their defaults until the
        /// caller assigns them.
        /// </summary>
        public InvokeServiceClient() {
        }

        private void SafeEndInvoke(IAsyncResult asyncResult, string faultMessage)
        {
            // Locking on the type object means only one asynchronous call finishes at a time
            // across all instances of this client.
            lock (typeof(InvokeServiceClient)) {
                try {
                    EndInvoke(asyncResult);
                } catch (Exception e) {
                    Log.Write("InvokeServiceClient:" + faultMessage, e);
                }
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/DebugService/ReceiveInvokation", RequestNamespace="http://alnotor.ru/DebugService", ResponseNamespace="http://alnotor.ru/DebugService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ReceiveInvokation() {
            object[] results = this.Invoke("ReceiveInvokation", new object[0]);
            // The as-cast yields null when the returned value is not a string.
            return results[0] as string;
        }
  
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/DebugService/SendInvokationResult", RequestNamespace="http://alnotor.ru/DebugService", ResponseNamespace="http://alnotor.ru/DebugService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SendInvokationResult(string invokeResultXml) {
            // The XML is sent as one string parameter, and nothing is read back from the response.
            this.Invoke("SendInvokationResult", new object[] {
                        invokeResultXml});
        }
    }
}
