namespace Alnotor.Warehouse
{
    /// <summary>
    /// The detail of a data server's SOAP fault, in System.Xml.Serialization form:
    /// &lt;SoapExceptionDetail&gt;&lt;DetailedMessage&gt;...&lt;/DetailedMessage&gt;&lt;/SoapExceptionDetail&gt;.
    /// ConnectorWrapper turns it into an ApplicationException with this message.
    /// </summary>
    public class SoapExceptionDetail
    {
        public string DetailedMessage { get; set; }
    }
}
