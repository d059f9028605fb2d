namespace Alnotor.Xml
{
    /// <summary>
    /// Signalizes, that the class can be serialized to XmlSerializationInfo instance.
    /// </summary>
    public interface IXmlSerializable
    {
        /// <summary>
        /// Serializes the object into serialization info.
        /// </summary>
        /// <returns>Information about the object.</returns>
        XmlSerializationInfo GetObjectData(XmlSerializationSchema schema);
    }
}
