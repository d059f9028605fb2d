namespace Alnotor.Xml
{
    /// <summary>
    /// Signalizes, that the class is interested in appearing of deserialization complete events.
    /// </summary>
    public interface IXmlSerializatioCallback
    {
        /// <summary>
        /// Called after deserialization is complete. Since deserialization happens recursively you cannot call members
        /// of serialized objects from a constructor, because it is unknown weather those objects are initialized or not
        /// at this point. This method instructs serializer to call it once all deserialization is done and all object members
        /// are initialized.
        /// </summary>
        void OnDeserializationComplete(XmlSerializationSchema schema);
    }
}
