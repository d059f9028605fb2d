namespace Alnotor.DataCollection
{
	/// <summary>
	/// Serialization type
	/// </summary>
	public enum SerializationType
	{
		/// <summary>
		/// Serialization in XML format
		/// </summary>
		Xml = 0,
		/// <summary>
		/// Serialization in JSON format
		/// </summary>
		Json = 1,
		/// <summary>
		/// Derived serializer decides about target serialized format
		/// </summary>
		Auto = 99
	}
}
