namespace System.Runtime.Serialization
{

    /// <summary>
    /// <b>[B3 definition]</b>  The exception that is thrown when an error occurs during serialization or deserialization.
    /// </summary>
	[System.Serializable]
	public class SerializationException : SystemException 
	{
    /// <summary>
    /// <b>[B3 definition]</b> default instance
    /// </summary>
    public SerializationException() : base(_nullMessage) 
    {
    }

        /// <summary>
        /// <b>[B3 definition]</b> instance with message
        /// </summary>
        /// <param name="message">message</param>
    public SerializationException(string message) : base(message) 
    {
    }

        /// <summary>
        /// <b>[B3 definition]</b> instance with message and inner exception
        /// </summary>
        /// <param name="message">message</param>
        /// <param name="innerException">inner exception</param>
    public SerializationException(string message, Exception innerException) : base(message, innerException) 
    {
    }
		
		/// <summary>
		/// The parameterless constructor passes this text as the message verbatim.
		/// </summary>
		private static string _nullMessage = "Arg_SerializationException";
	} // SerializationException

} // System.Runtime.Serialization
