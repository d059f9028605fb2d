/*
 * Registers a zero-argument scalar SQL function, CreateAlnotorGUID, that returns a newly generated
 * GUID as a string on every call.
 */
using System;
using System.Data.SQLite;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse.SQLite
{
	[SQLiteFunction(Name = "CreateAlnotorGUID", Arguments = 0, FuncType = FunctionType.Scalar)]
	public class CreateAlnotorGUIDSQLiteFunction : SQLiteFunction
	{
		public override object Invoke(object[] args)
		{
			return Guid.NewGuid().ToString();
		}
	}
}
