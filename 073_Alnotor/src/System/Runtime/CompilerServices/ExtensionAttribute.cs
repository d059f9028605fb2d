using System;

namespace System.Runtime.CompilerServices
{
	// Summary:
	//     Marks methods as extension methods, or marks an assembly as containing extension
	//     methods.
	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Method | AttributeTargets.Class)]
	public sealed class ExtensionAttribute : Attribute
	{
		// Summary:
		//     Initializes a new instance of the System.Runtime.CompilerServices.ExtensionAttribute
		//     class.
		public ExtensionAttribute() { }
	}

}
