using System;

namespace Special.CommonClasses
{
	/// <summary>
	/// An argument of another type than the one expected. Written from its callers.
	/// </summary>
	public class ArgumentTypeException : ArgumentException
	{
		public ArgumentTypeException(Type expectedType, string paramName)
			: base("The argument must be of type " + expectedType.FullName + ".", paramName)
		{
		}
	}
}
