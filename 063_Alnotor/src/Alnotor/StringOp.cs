/*
 * Offers static string checks in two pairs: the EmptyOrNull pair tests for null or zero length,
 * and the WhitespaceOrNull pair also treats all-whitespace text as blank. The Is methods return
 * true for blank input. The Assert methods throw instead, ArgumentNullException for null and
 * ArgumentException otherwise.
 */
namespace Alnotor
{
	using System;

	public sealed class StringOp
	{
		private StringOp()
		{
		}

		public static bool IsEmptyOrNull(string value)
		{
			if (value == null)
				return true;

			if (value.Length == 0)
				return true;

			return false;
		}

		public static void AssertEmptyOrNull(string value, string parameterName)
		{
			if (value == null)
				throw new ArgumentNullException(parameterName);

			if (value.Length == 0)
				throw new ArgumentException("Value cannot be empty.", parameterName);
		}

		public static void AssertEmptyOrNull(string value)
		{
			AssertEmptyOrNull(value, "value");
		}

		public static bool IsWhitespaceOrNull(string value)
		{
			if (value == null)
				return true;

			if (value.Length == 0)
				return true;

			foreach (char c in value)
				if (!char.IsWhiteSpace(c))
					return false;

			return true;
		}

		public static void AssertWhitespaceOrNull(string value, string parameterName)
		{
			if (value == null)
				throw new ArgumentNullException(parameterName);

			if (value.Length == 0)
				throw new ArgumentException("Value cannot be empty.", parameterName);

			// The check returns at the first non-whitespace character, so " a" passes while a
			// string of only spaces or tabs throws.
			foreach (char c in value)
				if (!char.IsWhiteSpace(c))
					return;

			throw new ArgumentException("Value cannot be of whitespaces only.", parameterName);
		}

		public static void AssertWhitespaceOrNull(string value)
		{
			AssertWhitespaceOrNull(value, "value");
		}
	}
}
