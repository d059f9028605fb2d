/*
 * A COM-visible wrapper lets non-.NET callers drive the DataStorage SOAP proxy through a fixed
 * interface. Create must come first, since every other method throws ApplicationException while
 * the proxy is null, and Destroy drops the proxy again. Initialize points the proxy at a URL and
 * makes one GetServerSession round trip. InvokeRemoteMethod forwards a path and an argument string
 * together with device XML. It returns the reply as text, either a primitive converted with the
 * invariant culture or XML re-serialized for the requested type, along with the service's base
 * address.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Alnotor.DataCollection.RemoteTerminal;
using Alnotor.Warehouse;
using System.Globalization;

namespace Alnotor.ZalvaVik.Interop
{
    /// <summary>
    /// Fixed interface id that COM clients bind to; changing it breaks existing registrations.
    /// </summary>
    [Guid("db89725b-d32a-4380-a2f1-dfc2c9e18cca")]
    public interface IConnectorWrapper
    {
        void Create();
        void Destroy();
        void InvokeRemoteMethod(string path, string arguments, Type resultType, out string resultString, out string resultAddress);
        void Initialize(string url);
        void Uninitialize();
    }

    /// <summary>
    /// ClassInterfaceType.None exposes only IConnectorWrapper to COM, so new public methods must be
    /// added to the interface to be callable.
    /// </summary>
    [Guid("7cf3f5dc-14dd-4d0d-9048-6b611cfb7f6b")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ConnectorWrapper : IConnectorWrapper
    {
        DataStorage Connector;

        public void Create()
        {
            Connector = new DataStorage();
        }

        public void Initialize(string url)
        {
            if (Connector == null)
                throw new ApplicationException("Connector is not created");
            Connector.Url = url;
            // A fresh GUID serves as the session id; any SOAP or network failure of this first
            // call is thrown out of Initialize, so a bad URL is caught early.
            string data = Connector.GetServerSession(Guid.NewGuid().ToString());
        }

        public void Destroy()
        {
            if (Connector == null)
                throw new ApplicationException("Connector is not created");
            // After this, every method, including Destroy, throws until Create runs again.
            Connector = null;
        }

        public void Uninitialize()
        {
            if (Connector == null)
                throw new ApplicationException("Connector is not created");
        }

        public void InvokeRemoteMethod(string path, string arguments, Type resultType, out string resultString, out string resultAddress)
        {
            if (Connector == null)
                throw new ApplicationException("Connector is not created");

            System.Globalization.CultureInfo ci=System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                String inputDataForServer = arguments;
                // Commas in the path become slashes, so "Terminal,GetStock" is sent as
                // "Terminal/GetStock".
                String serverMethodPath = path.Replace(",", "/");

                //Invoke Terminal method
                String replyFromServerAsString = Connector.InvokeRemoteMethod(serverMethodPath, inputDataForServer, GetDeviceInfo());
                object replyFromServerAsObject;
                if (resultType.IsPrimitive
                    || resultType == typeof(string))
                {
                    //for int and other primitive types just Invoke and cast the result
                    replyFromServerAsObject = RServiceHelper.GetResultFromString(replyFromServerAsString, resultType);
                    // The invariant culture keeps the text independent of the thread culture; for
                    // example, a double 1.5 becomes "1.5" even where the culture writes "1,5".
                    resultString = Convert.ToString(replyFromServerAsObject, CultureInfo.InvariantCulture);
                    resultAddress = GetUrlWithoutPathPart(Connector.Url);
                }
                else
                {
                    //we need to deserialize XmlSerializable objects
                    XmlSerializer serializerForType;
                    string retValue;
                    System.IO.StringReader stringReaderFromXML;
                    System.IO.StringWriter stringWriter;

                    try
                    {
                        //Create serializer for the deserialization
                        serializerForType = new XmlSerializer(resultType);
                        //Deserialize
                        replyFromServerAsObject = serializerForType.Deserialize(new System.IO.StringReader(replyFromServerAsString));
                    }
                    finally
                    {
                    }

                    try
                    {
                        //Serialize object back into the final result string
                        stringReaderFromXML = new System.IO.StringReader(replyFromServerAsString);
                        stringWriter = new System.IO.StringWriter();

                        // Setting XmlResolver to null keeps the reader from fetching external
                        // resources referenced by the reply.
                        XmlReader xmlReader = new XmlTextReader(stringReaderFromXML) { XmlResolver = null };
                        XmlSerializer serializer = new XmlSerializer(resultType);
                        object packageFromServer = serializer.Deserialize(xmlReader);

                        // Serializing the deserialized object yields the XML as XmlSerializer
                        // writes it for resultType, with a utf-16 declaration from the
                        // StringWriter, rather than the server's raw text.
                        serializer.Serialize(stringWriter, packageFromServer);
                        retValue = stringWriter.ToString();
                    }
                    finally
                    {
                    }

                    resultString = retValue;
                    resultAddress = GetUrlWithoutPathPart(Connector.Url);
                }
            }
            catch (System.Web.Services.Protocols.SoapException ex)
            {
                Alnotor.Warehouse.SoapExceptionDetail se = new Alnotor.Warehouse.SoapExceptionDetail();
                // A detail block that parses as SoapExceptionDetail becomes an
                // ApplicationException carrying its DetailedMessage, with the fault as inner
                // exception; in every other case, throw; rethrows the original fault with its
                // stack.
                if (ex.Detail != null && XmlSerializerHelper.TryParseXml(ex.Detail.InnerXml, typeof(Alnotor.Warehouse.SoapExceptionDetail), out se))
                    throw new ApplicationException(se.DetailedMessage, ex);
                else
                    throw;
            }
            finally
            {
                // Restores the culture captured on entry, both on success and on any exception.
                System.Threading.Thread.CurrentThread.CurrentCulture=ci;
            }
        }

        private String GetDeviceInfo()
        {
            DeviceInfo par = DataStorageDynamicProxy.BuildDeviceInfo();
            string res = ToXML(par);
            // Each literal "%20" in the serialized XML is replaced with "#32;" before sending.
            res= res.Replace("%20", "#32;");
            return res;
        }

        private string ToXML(object obj)
        {
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(obj.GetType());
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.IO.StringWriter writer = new System.IO.StringWriter(sb);
            // StringWriter reports UTF-16, so the XML declaration written here names utf-16
            // encoding.
            serializer.Serialize(writer, obj);
            return sb.ToString();
        }

        /// <summary>
        /// Получить адрес коннектора без конечного становичка и названия файла
        /// </summary>
        /// <param name="url">http://192.168.100.10/alnotormsqueue/DataStorage.asmx?WSDL</param>
        /// <returns>http://192.168.100.10/alnotormsqueue</returns>
        private string GetUrlWithoutPathPart(string url)
        {
            //get index of a slash which separates path elements
            int lastSlashPos = url.LastIndexOf('/');
            //get an url path to the webservice 
            string urlAddressPart = url.Substring(0, lastSlashPos);
            return urlAddressPart;
        }
    }
}
