using System;

namespace Alnotor.Warehouse.Compact
{
	public sealed class QuickConvert
	{
		private QuickConvert()
		{
		}

		/// <summary>
		/// Compares value of two objects
		/// </summary>
		/// <param name="obj1">Object to compare</param>
		/// <param name="obj2">Object to compare</param>
		/// <returns>True if the values are equal</returns>
		public static bool Equals(object obj1, object obj2)
		{
			// Two nulls are equal. Otherwise the boxed type's Equals decides, so 1 and 1L are not
			// equal.
			if(obj1 == null && obj2 == null) return true;
			if(obj1 == null)
				return obj2.Equals(obj1);
			return obj1.Equals(obj2);
		}

		/// <summary>
		/// Конвертирует значения результатов запросов в дабл. Может обрабатывать строки с десятичным разделителем точкой и запятой
		/// </summary>
		/// <param name="value">значение для конвертации</param>
		public static double ToDouble(object value)
		{
			return ToDouble(value, "");
		}

		/// <summary>
		/// Конвертирует значения результатов запросов в дабл. Может обрабатывать строки с десятичным разделителем точкой и запятой
		/// </summary>
		/// <param name="value">значение для конвертации</param>
		/// <param name="valueName">имя параметра для сообщени об ошибке</param>
		public static double ToDouble(object value, string valueName)
		{
			// Предварительно заменяем запятую на точку (потому что InvariantCulture этого не проделывает)
			if (value is string)
			{
				string source = value as string;
				// Comma and point both count as the decimal separator: "1,5" and "1.5" both give
				// 1.5. A string with both, such as "1,234.5", becomes "1.234.5" and throws
				// FormatException.
				source = source.Replace(",", ".");
				return Convert.ToDouble(source, System.Globalization.CultureInfo.InvariantCulture);
			}
			else
				return Convert.ToDouble(value);
		}
		
		/// <summary>
		/// Конвертирует значения результатов запросов в bool как строки True, False, 0, 1. 
		/// </summary>
		/// <param name="value">значение для конвертации</param>
		/// <param name="valueName">имя параметра для сообщени об ошибке</param>
		public static bool ToBoolean(object value, string valueName)
		{
			// Accepts "1", "0", True or False in any case, and empty as false. Any other string
			// throws with valueName in the message. Non-strings go to Convert.ToBoolean, where
			// null gives false.
			if (value is string)
			{
				string source = value as string;

				if (source == "1" || String.Compare(source, "True", true) == 0)
					return true;

				if (source == null || source.Length == 0
					||
					source == "0" || String.Compare(source, "False", true) == 0)
					return false;

				throw new Exception("Cannot convert " + valueName + "= " + source + " to boolean.");
			}

			return Convert.ToBoolean(value, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
