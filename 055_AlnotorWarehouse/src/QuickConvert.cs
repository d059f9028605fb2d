/*
 * Static helpers that compare two values where either may be null and turn loosely typed values,
 * mainly strings, into double or bool.
 */
using System;
using Alnotor.DataCollection;
using Alnotor.Collections;

namespace Alnotor.Warehouse
{
	public sealed class QuickConvert
	{
		private QuickConvert()
		{
		}

		static public bool Equals(object obj1, object obj2)
		{
			if (obj1 == null && obj2 == null)
				return true;
			// With only obj1 null, obj2's own Equals decides the result.
			if (obj1 == null)
				return obj2.Equals(obj1);
			else
				return obj1.Equals(obj2);
		}

		static public double ToDouble(object value)
		{
			return ToDouble(value, "");
		}

		static public double ToDouble(object value, string valueName)
		{
			if (value is string)
			{
				string source = value as string;
				source = source.Replace(",", ".");
				return Convert.ToDouble(source, System.Globalization.CultureInfo.InvariantCulture);
			}
			else
			{
				return Convert.ToDouble(value);
			}
		}

		static public bool ToBoolean(object value, string valueName)
		{
			if (value is string)
			{
				string source = value as string;
				// "1" and any casing of True give true; the empty string, "0" and any casing of
				// False give false; any other string, such as "yes", throws with valueName in the
				// message.
				if (source == "1" || string.Compare(source, "True", true) == 0)
					return true;
				if (source == null || source.Length == 0 || source == "0" || string.Compare(source, "False", true) == 0)
					return false;
				throw new Exception("Cannot convert " + valueName + "= " + source + " to boolean.");
			}
			else
			{
				return Convert.ToBoolean(value, System.Globalization.CultureInfo.InvariantCulture);
			}
		}
	}
}
