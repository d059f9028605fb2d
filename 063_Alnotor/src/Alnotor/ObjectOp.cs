/*
 * Provides a static null guard and a null-tolerant equality check: two nulls are equal, and
 * otherwise Equals is called on whichever argument is not null.
 */
namespace Alnotor
{
	using System;

	public sealed class ObjectOp
	{
		private ObjectOp()
		{
		}

		public static void AssertNull(object value, string parameterName)
		{
			if (value == null)
				throw new ArgumentNullException(parameterName);
		}

		public static bool Equals(object obj1, object obj2)
		{
			if (obj1 == null && obj2 == null)
				return true;

			if (obj1 != null)
				return obj1.Equals(obj2);
			else
				return obj2.Equals(obj1);
		}
	}
}
