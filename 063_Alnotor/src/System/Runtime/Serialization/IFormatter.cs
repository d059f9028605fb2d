namespace System.Runtime.Serialization {
    using System;
    using System.IO;

	

	/// <summary>
	/// <para>Provides the functionality for formatting serialized objects. The 
	///    formatters <see cref='System.Runtime.Serialization.IFormatter.Serialize'/>  and <see cref='System.Runtime.Serialization.IFormatter.Deserialize'/>  perform the formatting of
	///    serialized objects.</para>
	/// </summary>
	public interface IFormatter
	{
                                         
		/// <summary>
		/// Gets or sets an ISurrogateSelector that is used to delegate serialization 
		/// of specific types to a surrogate.
		/// </summary>
		ISurrogateSelector SurrogateSelector 
		{
			 // A formatter consults this selector so that chosen types are written by a surrogate
			 // rather than by default serialization.
			 get;
			 set;
		}  // SurrogateSelector 

		/// <summary>
		/// Gets or sets the SerializationBinder that performs type lookups during deserialization.
		/// </summary>		
		SerializationBinder Binder 
		{
			// The binder maps the stored assembly and type names to a Type while reading.
			get;

			set;
		} // Binder
		
		/// <summary>
		/// Gets or sets the StreamingContext used for serialization and deserialization.
		/// </summary>        
		StreamingContext Context 
		{
			// The context is passed to members being serialized, so they can tell what the stream
			// is for.
			get;

			set;
		} // Context

		/// <summary>
		/// <para> Deserializes the stream into an
		///    to an object.</para>
		/// </summary>
		object Deserialize( Stream serializationStream);
	
		/// <summary>
		/// <para> Serializes an object, or graph of objects with the given root, to the provided stream.</para>
		/// </summary>
		void Serialize( Stream serializationStream, Object graph);
	
	} // IFormatter	
} // System.Runtime.Serialization
