namespace System.Runtime.Serialization {
    using System;
    using System.Reflection;
    using System.Runtime.Remoting;
    using System.Runtime.Serialization;

	[Serializable]
	internal class MemberHolder
	{
		internal Type memberType;
		internal StreamingContext context;
        internal MemberInfo[] members = null;

		internal MemberHolder(Type type, StreamingContext ctx)
		{
			this.memberType = type;
			this.context = ctx;
		}
		
		/// <summary>
		/// Hashes only the type, while Equals also compares the context state; holders that are
		/// equal always share a hash.
		/// </summary>
		public override int GetHashCode()
		{
			return memberType.GetHashCode();
		}

		public override bool Equals(Object obj)
		{
			if (!(obj is MemberHolder))
			{
				return false;
			}

			MemberHolder mh = (MemberHolder)obj;

			// Only the context State is compared, so holders with the same type and state but
			// different context objects are still equal.
			if ((mh.memberType == this.memberType) && 
				(mh.context.State == this.context.State))
			{
				return true;
			}

			return false;
		}
	}

    /// <summary>
    /// Perform type lookup during deserialization.
    /// </summary>
    [Serializable]
    public abstract class SerializationBinder
    {
        /// <summary>
        /// When overriden in a derived class, controls the binding of 
        /// a serialized object to a type.
        /// </summary>
        /// <param name="assemblyName">Specifies the assembly name of the serialized object.</param>
        /// <param name="typeName">Specifies the type name of the serialized object.</param>		        
        public abstract Type BindToType(string assemblyName, string typeName);
    }

} // namespace System.Runtime.Serialization
