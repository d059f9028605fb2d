using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using MelleVia.Server;

// The RFID server's SOAP client (the service whose WCF client is 043's RfidServiceApiSoapClient, namespace
// http://tempuri.org/), in the form wsdl.exe gives it: the synchronous operations that RfidRemoteReader, RfidReader
// and Api call, with the parameters they pass. CreateRemoteApi points it at the server of RfidServerApiSettings.
[GeneratedCode("wsdl", "2.0.50727.3038")]
[DebuggerStepThrough]
[DesignerCategory("code")]
[WebServiceBinding(Name = "RfidServiceApiSoap", Namespace = "http://tempuri.org/")]
public partial class RfidServiceApi : SoapHttpClientProtocol
{
    public RfidServiceApi()
    {
        this.Url = "http://localhost:8090/RfidServiceApi.asmx";
    }

    /// <summary>A client of the server named by the saved API settings (RemoteReaderServerAddress, host:port).</summary>
    public static RfidServiceApi CreateRemoteApi()
    {
        RfidServiceApi api = new RfidServiceApi();
        api.Url = "http://" + RfidServerApiSettings.Load().RemoteReaderServerAddress + "/RfidServiceApi.asmx";
        return api;
    }

    [SoapDocumentMethod("http://tempuri.org/GetReaders", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public string GetReaders()
    {
        return (string)this.Invoke("GetReaders", new object[0])[0];
    }

    [SoapDocumentMethod("http://tempuri.org/GetReader", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public string GetReader(string readerName)
    {
        return (string)this.Invoke("GetReader", new object[] { readerName })[0];
    }

    [SoapDocumentMethod("http://tempuri.org/ReaderConnect", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public string ReaderConnect(string serverReaderId, string connectMode)
    {
        return (string)this.Invoke("ReaderConnect", new object[] { serverReaderId, connectMode })[0];
    }

    [SoapDocumentMethod("http://tempuri.org/ReaderDisplayName", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public string ReaderDisplayName(string serverReaderId)
    {
        return (string)this.Invoke("ReaderDisplayName", new object[] { serverReaderId })[0];
    }

    [SoapDocumentMethod("http://tempuri.org/ReaderDisconnect", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public void ReaderDisconnect(string connectionId)
    {
        this.Invoke("ReaderDisconnect", new object[] { connectionId });
    }

    [SoapDocumentMethod("http://tempuri.org/ReaderGetEvents", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public string ReaderGetEvents(string connectionId, int timeout)
    {
        return (string)this.Invoke("ReaderGetEvents", new object[] { connectionId, timeout })[0];
    }

    [SoapDocumentMethod("http://tempuri.org/ReaderId", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public string ReaderId(string serverReaderId)
    {
        return (string)this.Invoke("ReaderId", new object[] { serverReaderId })[0];
    }

    [SoapDocumentMethod("http://tempuri.org/ReaderIsConnected", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public bool ReaderIsConnected(string connectionId)
    {
        return (bool)this.Invoke("ReaderIsConnected", new object[] { connectionId })[0];
    }

    [SoapDocumentMethod("http://tempuri.org/ReaderLookupTagsBegin", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public string ReaderLookupTagsBegin(string connectionId, int readTime, uint password, bool readTid, bool readUser, bool readReserved, int dueTime)
    {
        return (string)this.Invoke("ReaderLookupTagsBegin", new object[] { connectionId, readTime, password, readTid, readUser, readReserved, dueTime })[0];
    }

    [SoapDocumentMethod("http://tempuri.org/ReaderLookupTagsEnd", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public string ReaderLookupTagsEnd(string connectionId)
    {
        return (string)this.Invoke("ReaderLookupTagsEnd", new object[] { connectionId })[0];
    }

    [SoapDocumentMethod("http://tempuri.org/ReaderDisableAntenna", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public void ReaderDisableAntenna(string connectionId, int antennaId)
    {
        this.Invoke("ReaderDisableAntenna", new object[] { connectionId, antennaId });
    }

    [SoapDocumentMethod("http://tempuri.org/ReaderEnableAntenna", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public void ReaderEnableAntenna(string connectionId, int antennaId)
    {
        this.Invoke("ReaderEnableAntenna", new object[] { connectionId, antennaId });
    }

    [SoapDocumentMethod("http://tempuri.org/ReaderSetGPIOStatus", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public void ReaderSetGPIOStatus(string connectionId, int index, bool status)
    {
        this.Invoke("ReaderSetGPIOStatus", new object[] { connectionId, index, status });
    }

    [SoapDocumentMethod("http://tempuri.org/ReaderLookupTags", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public string ReaderLookupTags(string connectionId, int readTime, uint password, bool readTid, bool readUser, bool readReserved)
    {
        return (string)this.Invoke("ReaderLookupTags", new object[] { connectionId, readTime, password, readTid, readUser, readReserved })[0];
    }

    [SoapDocumentMethod("http://tempuri.org/ReaderLookupTagsTime", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public string ReaderLookupTagsTime(string connectionId, int readTime, uint password, bool readTid, bool readUser, bool readReserved, int dueTime, int session)
    {
        return (string)this.Invoke("ReaderLookupTagsTime", new object[] { connectionId, readTime, password, readTid, readUser, readReserved, dueTime, session })[0];
    }

    [SoapDocumentMethod("http://tempuri.org/ReaderReadEPCUII", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public string ReaderReadEPCUII(string connectionId, string tagId, int accessPassword)
    {
        return (string)this.Invoke("ReaderReadEPCUII", new object[] { connectionId, tagId, accessPassword })[0];
    }

    [SoapDocumentMethod("http://tempuri.org/ReaderReadRESERVED", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public string ReaderReadRESERVED(string connectionId, string tagId, int accessPassword)
    {
        return (string)this.Invoke("ReaderReadRESERVED", new object[] { connectionId, tagId, accessPassword })[0];
    }

    [SoapDocumentMethod("http://tempuri.org/ReaderReadTID", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public string ReaderReadTID(string connectionId, string tagId, int accessPassword)
    {
        return (string)this.Invoke("ReaderReadTID", new object[] { connectionId, tagId, accessPassword })[0];
    }

    [SoapDocumentMethod("http://tempuri.org/ReaderReadTIDs", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public string ReaderReadTIDs(string connectionId, int readTime, int accessPassword)
    {
        return (string)this.Invoke("ReaderReadTIDs", new object[] { connectionId, readTime, accessPassword })[0];
    }

    [SoapDocumentMethod("http://tempuri.org/ReaderReadUSER", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public string ReaderReadUSER(string connectionId, string tagId, int accessPassword)
    {
        return (string)this.Invoke("ReaderReadUSER", new object[] { connectionId, tagId, accessPassword })[0];
    }

    [SoapDocumentMethod("http://tempuri.org/ReaderReadUSERs", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public string ReaderReadUSERs(string connectionId, int readTime, int accessPassword)
    {
        return (string)this.Invoke("ReaderReadUSERs", new object[] { connectionId, readTime, accessPassword })[0];
    }

    [SoapDocumentMethod("http://tempuri.org/ReaderSetTransmitPower", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public decimal ReaderSetTransmitPower(string connectionId, int antennaId, int powerLevel)
    {
        return (decimal)this.Invoke("ReaderSetTransmitPower", new object[] { connectionId, antennaId, powerLevel })[0];
    }

    [SoapDocumentMethod("http://tempuri.org/ReaderWriteEPCUII", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public void ReaderWriteEPCUII(string connectionId, string tagId, string epcuii, int accessPassword)
    {
        this.Invoke("ReaderWriteEPCUII", new object[] { connectionId, tagId, epcuii, accessPassword });
    }

    [SoapDocumentMethod("http://tempuri.org/ReaderWriteEPCUIIforTID", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public void ReaderWriteEPCUIIforTID(string connectionId, string tagId, string tid, string epcuii, int accessPassword, bool _lock)
    {
        this.Invoke("ReaderWriteEPCUIIforTID", new object[] { connectionId, tagId, tid, epcuii, accessPassword, _lock });
    }

    [SoapDocumentMethod("http://tempuri.org/ReaderWriteEpcUiiWithBank", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public void ReaderWriteEpcUiiWithBank(string connectionId, string tagId, string epcUii, string userBank, int accessPassword)
    {
        this.Invoke("ReaderWriteEpcUiiWithBank", new object[] { connectionId, tagId, epcUii, userBank, accessPassword });
    }

    [SoapDocumentMethod("http://tempuri.org/ReaderGetTags", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public string ReaderGetTags(string connectionId, long afterTagNumber, long maxTagCount, string commandId, string antennaId, DateTime lowDate, DateTime highDate)
    {
        return (string)this.Invoke("ReaderGetTags", new object[] { connectionId, afterTagNumber, maxTagCount, commandId, antennaId, lowDate, highDate })[0];
    }

    [SoapDocumentMethod("http://tempuri.org/GetObjectEvents", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public string GetObjectEvents(string rfidReaderId, string eventCodes, DateTime from, DateTime to)
    {
        return (string)this.Invoke("GetObjectEvents", new object[] { rfidReaderId, eventCodes, from, to })[0];
    }

    [SoapDocumentMethod("http://tempuri.org/RegisterKnownObjectsWithInfo", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public void RegisterKnownObjectsWithInfo(string infos, string transactionId)
    {
        this.Invoke("RegisterKnownObjectsWithInfo", new object[] { infos, transactionId });
    }
}
