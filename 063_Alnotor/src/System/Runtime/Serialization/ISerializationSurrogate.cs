namespace System.Runtime.Serialization {
	
	/// <summary>
	/// <para>Allows an object to control its own serialization and deserialization.</para>
	/// </summary>	
	public interface ISerializationSurrogate
	{
		/// <summary>
		/// <para>Populates a SerializationInfo with the data needed to serialize the target object.</para>
		/// </summary>
		void  GetObjectData( Object obj, SerializationInfo info, StreamingContext context);
		
		/// <summary>
		/// <para>Implements a population SerializationInfo with the data needed to serialize the target object.</para>
		/// </summary>
		object SetObjectData( Object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector);

	}  // ISerializationSurrogate		
} // System.Runtime.Serialization
