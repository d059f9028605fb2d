namespace System.Runtime.Serialization
{
	
	/// <summary>
	/// <para> Makes it possible for custom serialization of only specific types.
	/// Provides the functionality to build a chain of surrogates and relates the
	///    selector to a formatter.</para>
	/// </summary>
	public interface ISurrogateSelector 
	{
	
		/// <summary>
		/// <para>Builds a chain of surrogates selectors, and adds the <paramref name="selector "/> provided surrogate to this chain.</para>
		/// </summary>
		void ChainSelector(ISurrogateSelector selector);

		/// <summary>
		/// <para> Determines which surrogate will be used for a given .</para>
		/// </summary>
		ISerializationSurrogate GetSurrogate(Type type, StreamingContext context, out ISurrogateSelector selector);

		/// <summary>
		/// <para>Returns the next surrogate in the chain.</para>
		/// </summary>
		ISurrogateSelector GetNextSelector();
	
	} // ISurrogateSelector
} // System.Runtime.Serialization
