using System;
using System.Xml;

namespace Alnotor.Xml
{
    /// <summary>
    /// Signalizes, that this type of instances is serializable and can handle serialization.
    /// </summary>
    public interface IXmlSerializationHelper
    {
        /// <summary>
        /// Can produce schema for helper's serialization.
        /// </summary>
        /// <returns>Serialization schema.</returns>
        XmlSerializationSchema GetSerializationSchema();

        /// <summary>
        /// Returns information about object serialization.
        /// </summary>
        /// <param name="schema">Schema to be used.</param>
        /// <param name="obj">Object to be serialized.</param>
        /// <param name="typeProvider">Type provider.</param>
        /// <returns>Serialization information.</returns>
        XmlSerializationInfo GetObjectData(XmlSerializationSchema schema, object obj, TypeProvider typeProvider);

        /// <summary>
        /// Can instantiate an object for this serialization info.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="typeProvider">Type provider.</param>
        /// <returns>Newly creates object.</returns>
        object CreateObject(XmlSerializationInfo info, TypeProvider typeProvider);

        /// <summary>
        /// Instructs the helper to populate an instantiated object using serialization info given.
        /// </summary>
        /// <param name="obj">Object to be populated.</param>
        /// <param name="info">Serialization information.</param>
        /// <param name="typeProvider">Type provider.</param>
        void PopulateObject(object obj, XmlSerializationInfo info, TypeProvider typeProvider);

        /// <summary>
        /// Gets a flag indicating if helper can use CreateObject (true), or should use instantiate and populate semantics(false).
        /// </summary>
        bool CanCreateObjects { get; }

        /// <summary>
        /// Gets a flag indicating if helper can use PopulateObject (true), or should use instantiate and populate semantics(false).
        /// </summary>
        bool CanPopulateObjects { get; }
    }
}
