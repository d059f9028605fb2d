namespace System.Runtime.Serialization {
    
    

	/// <summary>
	/// <para> This interface gets called back after 
	/// the <see cref='Runtime.Serialization.BinaryFormatter.Deserialize'/> method is done.</para>
	/// </summary>
	public interface IDeserializationCallback
	{
		/// <summary>
		/// <para> Implement this method to get a callback after deserialization takes place.</para>
		/// </summary>
		void OnDeserialization(Object sender);
	} // IDeserializationCallback		
} // System.Runtime.Serialization
