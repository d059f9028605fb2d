using System;

namespace Alnotor.DataCollection.Xml
{
	/// <summary>
	/// Defines interface for Data Contract objects. Is used in serializer.
	/// </summary>
	public interface IXmlSerializable
	{
        /// <summary>
        /// Gets Object's data set according specified serialization schema
        /// </summary>
        /// <param name="schema">Serialization schema</param>
        /// <returns>Serializaion info</returns>        
		XmlSerializationInfo GetObjectData(XmlSerializationSchema schema);		
	}
}
