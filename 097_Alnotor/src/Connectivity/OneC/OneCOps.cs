/*
 * Reads list sizes, list items and table row counts from 1C objects of version 7 or 8 through
 * late-bound calls. GetFuncName picks the member name for the version and GetIndex adjusts the
 * index. InvokeExternalMethod makes the reflective call, and the public readers combine all three,
 * going straight to IList when given a managed list.
 */
using System;
using System.Collections;
using System.Reflection;

namespace Alnotor.Connectivity.OneC
{
	/// <summary>
	/// This class contains the helper methods that allow to work with 1C database objects.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class OneCOps
	{
		public static string GetFuncName(OneCVersion ver, OneCActions action, OneCObjectType objType = OneCObjectType.ValueList)
		{
			// Versions other than v7 or v8, and actions without a case, yield an empty string.
			if (ver == OneCVersion.v7)
			{
				switch (action)
				{
					case OneCActions.ListSize:
						return "РазмерСписка";
					case OneCActions.GetValue:
						return "ПолучитьЗначение";
					case OneCActions.TableRowsCount:
						return "КоличествоСтрок";
					default:
						return "";
				}
			}
			if (ver == OneCVersion.v8)
			{
				switch (action)
				{
					case OneCActions.ListSize:
						return "Количество";
					case OneCActions.GetValue:
						return "Получить";
					case OneCActions.TableRowsCount:
						return "Количество";
					default:
						return "";
				}
			}
			return "";
		}

		public static int GetIndex(OneCVersion ver, int index)
		{
			// For v7 the index is shifted up by one, so 2 becomes 3; other versions pass it
			// unchanged.
			if (ver == OneCVersion.v7)
				return index + 1;
			return index;
		}

		public static object InvokeExternalMethod(object obj, string methodName, params object[] parameters)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			Type type = obj.GetType();
			// Combining InvokeMethod with GetProperty lets one name resolve as either a method or
			// a property; failures propagate to the caller.
			object returnObj = type.InvokeMember(methodName, BindingFlags.Public | BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.GetProperty, null, obj, parameters);
			return returnObj;
		}

		public static int GetRowValuesCount(OneCVersion ver, object oneCList)
		{
			if (oneCList is IList)
				return ((IList)oneCList).Count;
			// A null params array calls the member with no arguments.
			return Convert.ToInt32(OneCOps.InvokeExternalMethod(oneCList, GetFuncName(ver, OneCActions.ListSize), null));
		}

		public static object GetRowValue(OneCVersion ver, object oneCList, int index, OneCObjectType objType = OneCObjectType.ValueList)
		{
			if (oneCList is IList)
				return ((IList)oneCList)[index];
			if (ver == OneCVersion.v8 || ver == OneCVersion.Unknown)
			{
				// Tabular section rows come back as fetched, while other items are unwrapped
				// through their "Значение" member; a null item gives null.
				if (objType == OneCObjectType.TabularSectionRow)
				{
					return OneCOps.InvokeExternalMethod(oneCList, GetFuncName(ver, OneCActions.GetValue, objType), GetIndex(ver, index));
				}
				object row = OneCOps.InvokeExternalMethod(oneCList, GetFuncName(ver, OneCActions.GetValue, objType), GetIndex(ver, index));
				if (row != null)
					return OneCOps.InvokeExternalMethod(row, "Значение");
				return null;
			}

			string value = "";
			return OneCOps.InvokeExternalMethod(oneCList, GetFuncName(ver, OneCActions.GetValue, objType), GetIndex(ver, index), value);
		}

		public static int GetTableRowsCount(OneCVersion ver, object table)
		{
			return Convert.ToInt32(InvokeExternalMethod(table, GetFuncName(ver, OneCActions.TableRowsCount), null));
		}
	}
}
