using System.IO;

namespace SmartsExchange
{
    public static class XmlSerializazionExtension
    {
        public static T XmlDeserializeFile<T>(string fileName)
        {
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
            using (var stream = File.OpenRead(fileName))
                return (T)serializer.Deserialize(stream);
        }
    }
}
