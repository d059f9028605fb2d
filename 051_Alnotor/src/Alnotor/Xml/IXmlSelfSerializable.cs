using System.Xml;

namespace Alnotor.Xml
{
    /// <summary>
    /// Signalizes, that the object can serialize itself.
    /// </summary>
    public interface IXmlSelfSerializable
    {
        /// <summary>
        /// Instructs the object to serialize itself.
        /// </summary>
        /// <param name="schema">Schema we are serializing under.</param>
        /// <param name="formatter">Serialization formatter.</param>
        void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formatter);
    }
}
