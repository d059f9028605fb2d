using System;

namespace Alnotor.Xml
{
    /// <summary>
    /// Identifies serialization semantics for an object.
    /// </summary>
    public enum XmlSerializationType
    {
        /// <summary>
        /// Default semantics (identical to default with attributes).
        /// </summary>
        Default,

        /// <summary>
        /// DoNotSerialize.
        /// </summary>
        DoNotSerialize,

        /// <summary>
        /// Serialize as attribute.
        /// </summary>
        Attribute,

        /// <summary>
        /// Serialize content (this is only usable for objects that can contain text content).
        /// </summary>
        Content,

        /// <summary>
        /// Serialize text content.
        /// </summary>
        TextContent,

        /// <summary>
        /// Serialize as an embedded list of nodes.
        /// </summary>
        EmbeddedList,

        /// <summary>
        /// Serialize as attribute, only when the member has a value.
        /// </summary>
        StoreOnlyIfValue
    }

    /// <summary>
    /// Identifies serialization semantics for a type.
    /// </summary>
    public enum XmlTypeSerializationType
    {
        /// <summary>
        /// Serialize instance.
        /// </summary>
        SerializeInstance,

        /// <summary>
        /// Serialize class only.
        /// </summary>
        SerializeClass,

        /// <summary>
        /// This type is a value type and is serialized as a value.
        /// </summary>
        ValueType
    }
}
