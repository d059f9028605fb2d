/*
 * Adds two boxed values of mixed types. Add picks one common type by a fixed priority, converts
 * both operands to it through the private Convert helper, then applies the operator for that type.
 * String wins only when the first operand is a string; otherwise Double outranks Single, then the
 * integer types from Int64 down, then Boolean and TimeSpan, with Int32 as the default.
 */
using System;

namespace System
{
	public static class Calc
	{
		public static object Add(object a, object b)
		{
			Type t;
			if (a is String) t = typeof(String);
				else if (a is Double || b is Double) t = typeof(Double);
				else if (a is Single || b is Single) t = typeof(Single);
				else if (a is Int64 || b is Int64) t = typeof(Int64);
				else if (a is UInt64 || b is UInt64) t = typeof(UInt64);
				else if (a is Int32 || b is Int32) t = typeof(Int32);
				else if (a is UInt32 || b is UInt32) t = typeof(UInt32);
				else if (a is Int16 || b is Int16) t = typeof(Int16);
				else if (a is UInt16 || b is UInt16) t = typeof(UInt16);
				else if (a is Byte || b is Byte) t = typeof(Byte);
				else if (a is SByte || b is SByte) t = typeof(SByte);
				else if (a is Boolean || b is Boolean) t = typeof(Boolean);
				else if (a is TimeSpan || b is TimeSpan) t = typeof(TimeSpan);
				else t = typeof(Int32);

			// For example Add(2, 3.5) selects Double because b is Double, converts 2 to 2.0 and
			// returns 5.5.
			a = Calc.Convert(a, t);
			b = Calc.Convert(b, t);

			// By C# promotion, Byte, SByte, Int16 and UInt16 sums come back as Int32, and Boolean
			// operands are combined with a logical AND.
			if (t == typeof(String)) return (String)a + (String)b;
			else if (t == typeof(Double)) return (Double)a + (Double)b;
			else if (t == typeof(Single)) return (Single)a + (Single)b;
			else if (t == typeof(Int64)) return (Int64)a + (Int64)b;
			else if (t == typeof(UInt64)) return (UInt64)a + (UInt64)b;
			else if (t == typeof(Int32)) return (Int32)a + (Int32)b;
			else if (t == typeof(UInt32)) return (UInt32)a + (UInt32)b;
			else if (t == typeof(Int16)) return (Int16)a + (Int16)b;
			else if (t == typeof(UInt16)) return (UInt16)a + (UInt16)b;
			else if (t == typeof(Byte)) return (Byte)a + (Byte)b;
			else if (t == typeof(SByte)) return (SByte)a + (SByte)b;
			else if (t == typeof(Boolean)) return (Boolean)a & (Boolean)b;
			else if (t == typeof(TimeSpan)) return (TimeSpan)a + (TimeSpan)b;
			else
				throw new ArgumentException();
		}

		private static object Convert(Object value, Type targetType)
		{
			// A null value headed for String becomes an empty string, so Add("a", null) returns
			// "a".
			if (targetType == typeof(String) && value == null)
				return String.Empty;
			else if (value is Double && targetType == typeof(Double))
				return Alnotor.Warehouse.Compact.QuickConvert.ToDouble(value);
			else
				return Alnotor.DataCollection.Convertion.Convert(value, targetType);
		}
	}
}
