/*
 * Trims a string and collapses whitespace runs to one space, so "  a \t b " becomes "a b".
 */
using System;
using System.Text.RegularExpressions;

namespace MelleVia.KIZ.DB.Helpers
{
	public static class StringExtensions
	{
		public static string TrimSpaces(this string str)
		{
			if (string.IsNullOrEmpty(str))
				return str;

			str = str.Trim();
			return Regex.Replace(str, @"\s+", " ");
		}
	}
}
