using System;
namespace System
{
	/// <summary>
	/// Lets the Serializable attribute compile on a platform that lacks it; it carries no behavior,
	/// and Inherited=false means subclasses must carry it themselves.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum,Inherited=false)]
    /// <summary>
    /// <b>[B3 definition]</b> Makes a type serializable
    /// 
    /// The <c>Serializable</c> class is used primarily to store and recover 
	/// the state of an instance of class,
    /// or an entire object graph. The <c>Serializable</c> attribute must be placed on any
    /// class for which serialization is required.
    /// To serialize an instance of class, use the type-safe overload of the <b>Serialize</b> method 
    /// of the <see cref="System.Xml.Serialization.XmlSerializer"/> class.
    /// </summary>
    public sealed class SerializableAttribute : Attribute
    {
        // Default Ctor
        /// <summary>
        /// <b>[B3 definition]</b> Default constructor.
        /// </summary>
        public SerializableAttribute()
        {
        }
    }
}
