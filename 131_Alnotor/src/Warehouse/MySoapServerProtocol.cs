using System.Web.Services.Protocols;
using System.Xml;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Replaces the XML reader used for incoming SOAP messages with one from the project's own
    /// XmlSerializer.
    /// </summary>
    public class MySoapServerProtocol : SoapServerProtocol
    {
        protected override XmlReader GetReaderForMessage(SoapServerMessage message, int bufferSize)
        {
            return XmlSerializer.CreateReader(message.Stream);
        }
    }
}
