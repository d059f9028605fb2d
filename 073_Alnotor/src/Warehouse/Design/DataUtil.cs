/*
 * Serializes model objects to XML text and back, and reads or writes that text to files. It uses a
 * lazily created shared XmlSerializer that WarehouseModelReference fills with the model types.
 * Loading also accepts Base64-encoded gzip data, and cloning is a save-then-load round trip.
 * OpenPage starts an executable, or hands a path or web address to Explorer.
 */
using System;
using System.Text;
using Alnotor.DataCollection;
using System.IO;
using Alnotor.DataCollection.Xml;
using System.Xml;
using DevExpress.XtraTreeList.Nodes;
using Alnotor.Warehouse;
using System.Diagnostics;
using ICSharpCode.SharpZipLib.GZip;
using Alnotor.DataCollection.DataAccess;

namespace Alnotor.Warehouse.Design
{
    partial class DataUtil
    {
        static DataUtil()
        {
            // Runs once before any member is used, installing on SerializationContext a default
            // reader given the system temp path.
            SerializationContext.DefaultReader = new XmlSerializationReader(Path.GetTempPath());
        }

        static XmlSerializer serializer;
        public static XmlSerializer Serializer
        {
            get
            {
                // Created and filled on first access, then reused by all callers.
                if (serializer == null)
                {
                    serializer = new XmlSerializer();
                    WarehouseModelReference.FillSerializer(serializer);
                }
                return serializer;
            }
        }

        public static void SaveObjectToFile(object obj, string fileName)
        {
            string content = SaveObjectToString(obj);
            SaveXmlContent(fileName, content);
        }
        public static string SaveObjectToString(object obj)
        {
            if (obj == null)
            {
                // A null object becomes empty text, which LoadObjectFromString turns back into
                // null.
                return "";
            }
            return Serializer.Serialize(obj);
        }

        public static void SaveXmlContent(string filename, string content)
        {
            // Overwrites any existing file and writes the text as UTF-8.
            using (StreamWriter writer = new StreamWriter(filename, false, Encoding.UTF8))
            {
                writer.Write(content);
            }
        }
        public static string LoadXmlContent(string filename)
        {
            if (!File.Exists(filename))
            {
                return "";
            }
            string content = "";
            using (StreamReader reader = new StreamReader(filename))
            {
                content = reader.ReadToEnd();
            }
            return content;
        }
        public static object LoadObjectFromString(string objectXml)
        {
            if (objectXml == null || objectXml == "")
            {
                return null;
            }
            // Text with this prefix is treated as Base64 of a gzip stream and deserialized from
            // the decompressed data; any other text is parsed as plain XML.
            if (objectXml.StartsWith("H4s"))
            {
                byte[] buf = Convert.FromBase64String(objectXml);
                using (MemoryStream ms = new MemoryStream(buf))
                {
                    using (ICSharpCode.SharpZipLib.GZip.GZipInputStream gs = new ICSharpCode.SharpZipLib.GZip.GZipInputStream(ms))
                    {
                        XmlReader r = XmlSerializer.CreateReader(gs);
                        return Serializer.Deserialize(r);
                    }
                }
            }
            return Serializer.Deserialize(objectXml);
        }

        public static object LoadObjectFromFile(string fileName)
        {
            string content = LoadXmlContent(fileName);
            return LoadObjectFromString(content);
        }

        /// <summary>
        /// Produces an independent copy of whatever state the serializer writes out; null clones to
        /// null.
        /// </summary>
        public static object Clone(object obj)
        {
            string str = SaveObjectToString(obj);
            return LoadObjectFromString(str);
        }




        /// <summary>
        /// A target ending in "exe" is started directly with args. Anything else goes to
        /// explorer.exe with args ignored, and non-http paths are wrapped in quotes so spaces stay
        /// in one argument. Any startup failure is caught and ignored, so the caller gets no error.
        /// </summary>
        public static void OpenPage(string url, string args = "")
        {
            try
            {
                ProcessStartInfo psi = null;
                if (url.EndsWith("exe"))
                {
                    psi = new ProcessStartInfo(url, args);
                }
                else
                {
                    if (!url.StartsWith("http"))
                        url = "\"" + url + "\"";
                    psi = new ProcessStartInfo("explorer.exe", url);
                }
                System.Diagnostics.Process.Start(psi);
            }
            catch
            {

            }
        }
    }
}
