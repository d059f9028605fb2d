using System;

namespace Alnotor.DataCollection.Xml
{
	/// <summary>
	/// Allows to implement custom schema-independed creation of objects or possibly other serialization/deserialization logic, upon choice of developer
	/// </summary>
	public interface IXmlDeserializationBooster
	{
		/// <summary>
		/// Allows to implement custom schema-independed creation of object, otherwise all ok
		/// </summary>
		/// <param name="objectType">Type of deserialized object</param>
		/// <param name="schema">Serialization schema</param>
		/// <param name="formatter">Xml formatter</param>
		/// <returns>Created object</returns>
		object CreateObject(Type objectType, XmlSerializationSchema schema, XmlSerializationFormatter formatter);
	}
}
