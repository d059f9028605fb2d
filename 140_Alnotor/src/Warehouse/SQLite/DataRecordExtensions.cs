namespace Alnotor.Warehouse.SQLite
{
	using System;
	using System.Data;

	/// <summary>
	/// A column's value as the caller's type (written from its callers, the inventory tables' readers); a database
	/// null gives the type's default.
	/// </summary>
	public static class DataRecordExtensions
	{
		public static T GetValue<T>(this IDataRecord record, int i)
		{
			object value = record.GetValue(i);
			if (value == null || value is DBNull)
				return default(T);
			return (T)System.Convert.ChangeType(value, typeof(T));
		}
	}
}
