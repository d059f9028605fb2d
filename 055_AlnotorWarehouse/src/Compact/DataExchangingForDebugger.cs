using System;
using System.IO;
using System.Xml;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// The serializer the workflow debugger sends values and documents with: XML text, or gzip of it
    /// in Base64 (such text starts with "H4s").
    /// </summary>
    public static class DataExchangingForDebugger
    {
        private static XmlSerializer serializer;

        public static XmlSerializer Serializer
        {
            get
            {
                if (serializer == null)
                    serializer = WarehouseModel.CreateSerializer();
                return serializer;
            }
        }

        public static string SaveObjectToString(object obj)
        {
            if (obj == null)
                return "";
            return Serializer.Serialize(obj);
        }

        public static object LoadObjectFromString(string objectXml)
        {
            if (string.IsNullOrEmpty(objectXml))
                return null;
            if (objectXml.StartsWith("H4s"))
            {
                byte[] buf = Convert.FromBase64String(objectXml);
                using (MemoryStream ms = new MemoryStream(buf))
                using (ICSharpCode.SharpZipLib.GZip.GZipInputStream gs = new ICSharpCode.SharpZipLib.GZip.GZipInputStream(ms))
                {
                    XmlReader r = XmlSerializer.CreateReader(gs);
                    return Serializer.Deserialize(r);
                }
            }
            return Serializer.Deserialize(objectXml);
        }
    }
}
