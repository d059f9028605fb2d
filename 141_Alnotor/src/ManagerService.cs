using System;
using System.Threading;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using Alnotor.Infrastructure;

/// <summary>
/// Client of the main server's ManagerService.asmx (the generated proxy is not in the repo; written from
/// its callers in Alnotor.Infrastructure, with the operations they call).
/// </summary>
[System.Web.Services.WebServiceBinding(Name = "ManagerServiceSoap", Namespace = "http://easywarehouse.example/EasyWarehouse")]
public partial class ManagerService : SoapHttpClientProtocol
{
	const string ServicePath = "ZalvaVik/ManagerService.asmx";

	public ManagerService()
	{
	}

	/// <summary>
	/// The address is a server base ("http://host:port") or the full address of the .asmx.
	/// </summary>
	public static ManagerService CreateManagerService(string address)
	{
		ManagerService ms = new ManagerService();
		if (address.EndsWith(".asmx", StringComparison.OrdinalIgnoreCase))
			ms.Url = address;
		else
			ms.Url = address.TrimEnd('/') + "/" + ServicePath;
		return ms;
	}

	/// <summary>
	/// The main server of this PC, at the port of its settings file.
	/// </summary>
	public static ManagerService CreateLocalManagerService()
	{
		return CreateManagerService(MainServerSettings.Current.LocalServerAddress);
	}

	[SoapDocumentMethod("http://easywarehouse.example/EasyWarehouse/GetVersion", RequestNamespace = "http://easywarehouse.example/EasyWarehouse", ResponseNamespace = "http://easywarehouse.example/EasyWarehouse", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
	public string GetVersion()
	{
		object[] results = this.Invoke("GetVersion", new object[0]);
		return ((string)(results[0]));
	}

	[SoapDocumentMethod("http://easywarehouse.example/EasyWarehouse/GetServerAppInstanceInfos", RequestNamespace = "http://easywarehouse.example/EasyWarehouse", ResponseNamespace = "http://easywarehouse.example/EasyWarehouse", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
	public string GetServerAppInstanceInfos()
	{
		object[] results = this.Invoke("GetServerAppInstanceInfos", new object[0]);
		return ((string)(results[0]));
	}

	[SoapDocumentMethod("http://easywarehouse.example/EasyWarehouse/GetServerAppInstanceById", RequestNamespace = "http://easywarehouse.example/EasyWarehouse", ResponseNamespace = "http://easywarehouse.example/EasyWarehouse", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
	public string GetServerAppInstanceById(string appInstanceId)
	{
		object[] results = this.Invoke("GetServerAppInstanceById", new object[] { appInstanceId });
		return ((string)(results[0]));
	}

	[SoapDocumentMethod("http://easywarehouse.example/EasyWarehouse/GetServerAppDescriptionFileById", RequestNamespace = "http://easywarehouse.example/EasyWarehouse", ResponseNamespace = "http://easywarehouse.example/EasyWarehouse", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
	[return: System.Xml.Serialization.XmlElement(DataType = "base64Binary")]
	public byte[] GetServerAppDescriptionFileById(string appInstanceId)
	{
		object[] results = this.Invoke("GetServerAppDescriptionFileById", new object[] { appInstanceId });
		return ((byte[])(results[0]));
	}

	[SoapDocumentMethod("http://easywarehouse.example/EasyWarehouse/StartDataServer", RequestNamespace = "http://easywarehouse.example/EasyWarehouse", ResponseNamespace = "http://easywarehouse.example/EasyWarehouse", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
	public void StartDataServer(string appInstanceId)
	{
		this.Invoke("StartDataServer", new object[] { appInstanceId });
	}

	[SoapDocumentMethod("http://easywarehouse.example/EasyWarehouse/StopDataServer", RequestNamespace = "http://easywarehouse.example/EasyWarehouse", ResponseNamespace = "http://easywarehouse.example/EasyWarehouse", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
	public void StopDataServer(string appInstanceId)
	{
		this.Invoke("StopDataServer", new object[] { appInstanceId });
	}

	[SoapDocumentMethod("http://easywarehouse.example/EasyWarehouse/GetDataServerStatus", RequestNamespace = "http://easywarehouse.example/EasyWarehouse", ResponseNamespace = "http://easywarehouse.example/EasyWarehouse", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
	public int GetDataServerStatus(string appInstanceId)
	{
		object[] results = this.Invoke("GetDataServerStatus", new object[] { appInstanceId });
		return ((int)(results[0]));
	}

	/// <summary>
	/// Asks the data server's status every half second until it is the given one or the time is up.
	/// </summary>
	public bool WaitForDataServiceStatus(string appInstanceId, WebServerStatus.StatusCode status, int timeoutMs)
	{
		DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
		do
		{
			if ((WebServerStatus.StatusCode)GetDataServerStatus(appInstanceId) == status)
				return true;
			Thread.Sleep(500);
		} while (DateTime.Now < end);
		return false;
	}
}
