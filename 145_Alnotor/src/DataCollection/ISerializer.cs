using System;

namespace Alnotor.DataCollection
{
	/// <summary>
	/// Defines common interface for serializers
	/// </summary>
	public interface ISerializer
	{
		/// <summary>
		/// Serializes object to string
		/// </summary>
		/// <param name="obj">Object</param>
		/// <returns>Serialized object string</returns>
		string Serialize(object obj);

		/// <summary>
		/// Deserializes object from string
		/// </summary>
		/// <param name="str">Serialized object string</param>
		/// <returns>Object</returns>
		object Deserialize(string str);

		/// <summary>
		/// Deserializes object from string
		/// </summary>
		/// <param name="str">Serialized object string</param>
		/// <param name="type">Type of the object</param>
		/// <returns>Object</returns>
		object DeserializeWithType(string str, Type type);
	}
}
