namespace System.Runtime.Serialization {
	//
	// Summary:
	//     Allows users to control class loading and mandate what class to load.
	[Serializable]
	public abstract class SerializationBinder
	{
		//
		// Summary:
		//     Controls the binding of a serialized object to a type
		//
		// Parameters:
		//   assemblyName:
		//     Specifies the System.Reflection.Assembly name of the serialized object
		//
		//   typeName:
		//     Specifies the name of the serialized object type
		//
		// Returns:
		//     The type of the object the formatter creates a new instance of.
		public abstract Type BindToType(string assemblyName, string typeName);

		//
		// Summary:
		//     When overriden in derived class, controls the binding of a serialized object
		//     to a type
		//
		// Parameters:
		//   serializedType:
		//     Pass the type of the object which is need to be deserialized
		//
		//   assemblyName:
		//     Pass assembly name
		//
		//   typeName:
		//     Pass name of the type
		public virtual void BindToName(Type serializedType, out string assemblyName, out string typeName)
		{
			// Both out parameters must be assigned before returning. Null for both means the
			// binder supplies no names of its own, so a derived class only has to override
			// BindToType.
			assemblyName = null;
			typeName = null;
		}
	}
}
