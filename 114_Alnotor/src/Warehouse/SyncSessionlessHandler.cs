/*
 * Serves web service requests by creating the framework's internal WebServiceHandler through
 * reflection and calling its request processing directly. ProxySessionHandler builds a
 * MySoapServerProtocol for the requested path, primes it through its non-public SetContext method,
 * and wraps it in a SyncSessionlessHandler on first use. MySoapServerProtocol reads incoming SOAP
 * messages with the reader from the project's XmlSerializer.
 */
using System;
using System.Reflection;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace Alnotor.Warehouse
{
public class ProxySessionHandler : IHttpHandler {
    SyncSessionlessHandler handler;
	/// <summary>
	/// Invokes an instance method by name, ignoring case and including non-public and inherited
	/// methods. An exception thrown by the target comes back wrapped by reflection.
	/// </summary>
	static public object CallMethod(object obj, string MethodName, params object[] args ) 
  {
      return obj.GetType().InvokeMember(MethodName, 
                      BindingFlags.Instance | 
                      BindingFlags.InvokeMethod |
                      BindingFlags.IgnoreCase | 
                      BindingFlags.Public | 
                      BindingFlags.NonPublic |
                      BindingFlags.FlattenHierarchy,
                      null, 								   
                      obj,
                      args);
  }

    /// <summary>
    /// Built on the first call and reused for later calls on this instance, keeping the context of
    /// that first call.
    /// </summary>
    SyncSessionlessHandler GetHahdler(HttpContext context) {
        if (handler == null) {
            MySoapServerProtocol protocol = new MySoapServerProtocol();
            Type type = System.Web.UI.WebServiceParser.GetCompiledType(context.Request.Path, context);
            CallMethod(protocol, "SetContext", type, context, context.Request, context.Response);   
            handler = new SyncSessionlessHandler(protocol);
        }
        return handler;
    }
    public bool IsReusable { get { return false; } }
    public void ProcessRequest(HttpContext context) { GetHahdler(context).ProcessRequest(context); }    
} 

public class MySoapServerProtocol : SoapServerProtocol {
    protected override System.Xml.XmlReader GetReaderForMessage(SoapServerMessage message, int bufferSize) 
    {
        return Alnotor.DataCollection.Xml.XmlSerializer.CreateReader(message.Stream); 
    }
}

public class SyncSessionlessHandler : IHttpHandler 
{
    static Type webServiceHandlerType;
    static ConstructorInfo constr;
    /// <summary>
    /// Looks up the internal WebServiceHandler type and its non-public constructor taking a
    /// ServerProtocol, once for the whole process.
    /// </summary>
    static SyncSessionlessHandler() 
    {
        webServiceHandlerType = typeof(SoapServerProtocol).Assembly.GetType("System.Web.Services.Protocols.WebServiceHandler");
        Binder binder = null;
        BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
        constr = webServiceHandlerType.GetConstructor(flags, binder, CallingConventions.HasThis, new Type[] { typeof(ServerProtocol) }, null);
    }

	public bool IsReusable 
    {
		get { return false; }
	}
		
    ServerProtocol protocol;
    Object webServiceHandler;
    /// <summary>
    /// Each instance wraps one protocol in its own WebServiceHandler created through the cached
    /// constructor.
    /// </summary>
    public SyncSessionlessHandler(ServerProtocol protocol) 
    {
        this.protocol = protocol;
        BindingFlags flag = BindingFlags.NonPublic | BindingFlags.Instance;
        Binder binder = null;
        webServiceHandler = constr.Invoke(flag, binder, new object [] { protocol }, null);
    }
    public void ProcessRequest(HttpContext context) {
        // Runs CoreProcessRequest on the wrapped handler with no arguments. The context parameter
        // is not passed on, because the protocol already received its context through SetContext.
        webServiceHandlerType.InvokeMember("CoreProcessRequest", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod, null, webServiceHandler, new object[] { } );
    }
    
}
}
