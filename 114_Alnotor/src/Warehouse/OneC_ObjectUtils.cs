using System;
using System.Collections.Generic;
using Alnotor.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// The 1C list objects a 1C connector's server event hands back (114's ServerEvents: products not found,
	/// remote methods): value tables and query results, read as rows through the model's 1C wrappers. Written from
	/// its callers.
	/// </summary>
	public static class OneC_ObjectUtils
	{
		/// <summary>
		/// Whether the value is a 1C list object: one that answers its columns (Колонки).
		/// </summary>
		public static bool IsOneCListObject(object obj)
		{
			if (obj == null || obj is string || obj.GetType().IsPrimitive)
				return false;
			try
			{
				return DispatchHelper.DispatchPropertyGet(obj, "Колонки") != null;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// The rows of a 1C value table or query result, with the given fields; the connection converts its
		/// references to ids.
		/// </summary>
		public static IList<Row> GetRowListFrom1CObject(object connection, object obj, Alnotor.DataCollection.Xml.XmlSerializer serializer, FieldInfoCollection fields)
		{
			bool isValueTable;
			try
			{
				isValueTable = OneC_ValueTable.IsValueTable(obj);
			}
			catch (Exception)
			{
				isValueTable = false;
			}
			if (isValueTable)
				return new OneC_ValueTable(connection, obj, fields);
			return new OneC_QueryResult(connection, obj, fields);
		}
	}
}
