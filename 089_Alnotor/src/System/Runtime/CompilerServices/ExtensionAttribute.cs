/*
 * Supplies the attribute the C# compiler emits on extension methods, for targets whose framework
 * lacks it.
 */
using System;
using System.Runtime.CompilerServices;

namespace System.Runtime.CompilerServices
{
	[ AttributeUsageAttribute( AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false ) ]
	public sealed class ExtensionAttribute : Attribute
	{
	} // ExtensionAttribute

}
