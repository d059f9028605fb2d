using System;

namespace Alnotor.DataCollection.Xml
{
	/// <summary>
	/// Defines interface for Data Contract objects serializers. Is used in serializer.
	/// </summary>
	public interface ISerializationHelper
	{
		/// <summary>
		/// Gets object serialization schema 
		/// </summary>
		/// <param name="objectType">Serializable object type</param>
		/// <returns>Serialization schema</returns>
		XmlSerializationSchema GetSerializationSchema(Type objectType);

		/// <summary>
		/// Gets Object's data set according specified serialization schema
		/// </summary>
		/// <param name="schema">Serialization schema</param>
		/// <param name="obj">Serializable object</param>
		/// <returns>Serializaion info</returns>
		XmlSerializationInfo GetObjectData(XmlSerializationSchema schema, Object obj);
		
		/// <summary>
		/// Creates new Object according serialization info
		/// </summary>
		/// <param name="info">Serialization info</param>
		/// <returns>Object instance</returns>
		object CreateObject(XmlSerializationInfo info);

		/// <summary>
		/// Init the Object's data according serialization info
		/// </summary>
		/// <param name="obj">Object instance</param>
		/// <param name="info">Serialization Info </param>
		void PopulateObject(object obj, XmlSerializationInfo info);
	}
}
