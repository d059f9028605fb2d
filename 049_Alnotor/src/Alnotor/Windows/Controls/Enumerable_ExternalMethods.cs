using System;
using System.Collections.Generic;
using System.Globalization;

namespace Alnotor.Windows.Controls
{
	public static class Enumerable_ExternalMethods
	{
		/// <summary>
		/// The sum of the items' numeric values at the member path; other values are skipped.
		/// </summary>
		public static decimal Sum<T>(this IEnumerable<T> items, string path)
		{
			decimal sum = 0;
			foreach (T item in items)
			{
				object value = item == null ? null : item.GetType().GetPath(path, item);
				if (value is IConvertible && !(value is string) && !(value is DateTime) && !(value is bool))
					sum += Convert.ToDecimal(value, CultureInfo.InvariantCulture);
			}
			return sum;
		}
	}
}
