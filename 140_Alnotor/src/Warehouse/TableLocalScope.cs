/*
 * Gives an expression scope one extra named variable holding a table, layered over a parent scope.
 * Reads and writes of that name, compared case-insensitively, use the stored table. Every other
 * variable, property access and function call is passed to the parent. The debugger view merges
 * the parent's session objects with the table entry.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Alnotor.Parsing;
using Alnotor.Parsing.Debug;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// LocalScope, хранящий таблицу
	/// </summary>
	[ComVisible(false)]
	public class TableLocalScope: ILocalScope, IDebugLocalScope
	{
		private string tableName;
		private object table;
		private ILocalScope parentScope;

		private System.Collections.ArrayList errorList;

		public System.Collections.ArrayList ErrorList
		{
			get { return errorList; }
			set { errorList = value; }
		}

		IDebuggerAssignAction ILocalScope.DebuggerAssignAction
		{
		    // This scope offers no assign action; callers get null.
		    get { return null; }
		}

		/// <summary>
		/// Конструктор
		/// </summary>
		public TableLocalScope(string tableName, object table, ILocalScope parentScope)
		{
			// The name and the parent are required, while the table itself may be null and set
			// later through SetVariableValue.
			if (string.IsNullOrEmpty(tableName))
			{
				throw new ArgumentNullException("tableName");
			}
			if (parentScope == null)
			{
				throw new ArgumentNullException("parentScope");
			}
			this.tableName = tableName;
			this.table = table;
			this.parentScope = parentScope;
		}

		/// <summary>
		/// Конструктор
		/// </summary>
		public TableLocalScope(string tableName, ILocalScope parentScope) : this(tableName, null, parentScope)
		{
		}

		/// <summary>
		/// Возвращает значение переменной таблицы в текущих апартаментах
		/// </summary>
		public object GetVariableValue(string name)
		{
			// Example: with tableName Lines, a lookup of lines returns the stored table, and any
			// other name is asked of the parent.
			if (string.Equals(name, tableName, StringComparison.OrdinalIgnoreCase))
			{
				return table;
			}
			return parentScope.GetVariableValue(name);
		}

		/// <summary>
		/// Устанавливает значение переменной таблицы в текущих апартаментах
		/// </summary>
		public void SetVariableValue(string name, object value)
		{
			if (string.Equals(name, tableName, StringComparison.OrdinalIgnoreCase))
			{
				table = value;
				return;
			}
			// Names other than this table's are forwarded to the parent.
			parentScope.SetVariableValue(name, value);
		}

		/// <summary>
		/// Получить значение свойства
		/// </summary>
		public object GetPropertyValue(object obj, string propertyName)
		{
			return parentScope.GetPropertyValue(obj, propertyName);
		}

		/// <summary>
		/// Установить значение свойства
		/// </summary>
		public void SetPropertyValue(object obj, string propertyName, object value)
		{
			parentScope.SetPropertyValue(obj, propertyName, value);
		}

		/// <summary>
		/// Вызвать функцию
		/// </summary>
		public object InvokeFunction(string name, object[] args)
		{
			return parentScope.InvokeFunction(name, args);
		}

		List<KeyValuePair<string, object>> IDebugLocalScope.GetSessionObjects()
		{
			// Without a debug-capable parent, the result is empty and does not even contain the
			// table. Otherwise, parent entries with the table's name are dropped and the table is
			// added last, so it shadows them; for example, a parent entry lines is replaced by
			// this scope's Lines.
			var result = new List<KeyValuePair<string, object>>();

			var parent = parentScope as IDebugLocalScope;
			if (parent == null)
			{
				return result;
			}

			foreach (var item in parent.GetSessionObjects())
			{
				if (!string.Equals(item.Key, tableName, StringComparison.OrdinalIgnoreCase))
				{
					result.Add(new KeyValuePair<string, object>(item.Key, item.Value));
				}
			}

			result.Add(new KeyValuePair<string, object>(tableName, table));

			return result;
		}
	}
}
