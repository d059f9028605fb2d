/*
 * Turns expression evaluation into SQLite SQL text. When either operand is a server item, logical
 * and comparison operators build SQL fragments instead of computing a value. Null, primitive,
 * DateTime and TextBlock operands are turned into indexed query parameters collected in
 * Parameters. Equality and inequality against a LIKE item become that item's NOT flag.
 * CompileExpression binds the table alias to a root SQLiteMathItem in the local scope and
 * evaluates the expression with this math. It returns the SQL text, or the original expression
 * when the result is not a server item.
 */
using System;
using System.Collections.Generic;

using Alnotor.CompactForms;
using Alnotor.Parsing;
using Alnotor.DataCollection;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.SQLite;

namespace Alnotor.Warehouse
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class SQLiteHybridMath : ServerHybridMath
	{
		public SQLiteHybridMath(DocumentTableInfo docTableInfo, int initParamCounter)
		{
			_separateOperations = true;
			_docTableInfo = docTableInfo;
			_initParamCounter = initParamCounter;
		}

		List<DocumentQueryInternalParameter> _parameterList;
		public List<DocumentQueryInternalParameter> Parameters
		{
			get
			{
				if (_parameterList == null)
					_parameterList = new List<DocumentQueryInternalParameter>();
				return _parameterList;
			}
		}

		DocumentQueryInternalParameter AddParameter(object value)
		{
			// A TextBlock is stored as its string form, so the parameter value is always a plain
			// string.
			if (value is TextBlock)
				value = (value as TextBlock).ToString();

			// The index is the current count plus the starting counter: with initParamCounter 3,
			// the first parameter gets 3 and the second gets 4.
			var par = new DocumentQueryInternalParameter(Parameters.Count + _initParamCounter, value);
			Parameters.Add(par);
			return par;
		}

		int _initParamCounter;
		DocumentTableInfo _docTableInfo;
		public DocumentTableInfo DocTableInfo { get { return _docTableInfo; } }

		protected override ServerMathItem CreateMathItem(string view, bool withOp)
		{
			return new SQLiteMathItem(this, view, withOp);
		}

		public override object LogicalAnd(object left, object right)
		{
			// SQL is built only when at least one side is a server item; two plain values are
			// combined directly by the generic math.
			if (left is ServerMathItem || right is ServerMathItem)
				return HybridOp(left, right, "AND");
			else
				return GenericMath.Default.LogicalAnd(left, right);
		}

		public override object LogicalOr(object left, object right)
		{
			if (left is ServerMathItem || right is ServerMathItem)
				return HybridOp(left, right, "OR");
			else
				return GenericMath.Default.LogicalOr(left, right);
		}

		/// <summary>
		/// Returns true for null, primitives, DateTime and TextBlock; only these are bound as
		/// parameters.
		/// </summary>
		bool CheckIsParameter(object objValue)
		{
			if (objValue == null)
				return true;
			if (objValue.GetType().IsPrimitive)
				return true;
			if (objValue.GetType() == typeof(DateTime))
				return true;
			if (objValue is TextBlock)
				return true;
			return false;  //not to escape objects
		}

		protected override object HybridOp(object left, object right, string op)
		{
			// Two server items are joined as SQL text alone and add no parameters.
			if (left is ServerMathItem && right is ServerMathItem)
				return base.HybridOp(left, right, op);

			object oLeft = left;
			object oRight = right;
			// Each plain side is replaced by a new parameter, so a literal value is not written
			// into the SQL text.
			if (CheckIsParameter(left))
				oLeft = AddParameter(left);
			if (CheckIsParameter(right))
				oRight = AddParameter(right);

			return base.HybridOp(oLeft, oRight, op);
		}


		public override object Equals(object left, object right)
		{
			// Returns null unless one side is a LIKE item and the other converts to a boolean; in
			// that case the comparison is folded into the LIKE item itself.
			var res = CheckForLIKE(left, right, true);
			if (res != null)
				return res;
			return base.Equals(left, right);
		}

		public override object NotEquals(object left, object right)
		{
			var res = CheckForLIKE(left, right, false);
			if (res != null)
				return res;
			return base.NotEquals(left, right);
		}

		object CheckForLIKE(object left, object right, bool eq)
		{
			SQLiteMathItem item = null;
			object obj = null;

			if (left is SQLiteMathItem)
			{
				item = left as SQLiteMathItem;
				obj = right;
			}
			else if (right is SQLiteMathItem)
			{
				item = right as SQLiteMathItem;
				obj = left;
			}
			
			if (item == null)
				return null;

			if (!item.LIKE_Item)
				return null;

			bool val = true;
			try
			{
				// If the other operand cannot be converted, null is returned and ordinary equality
				// is used instead.
				val = Convertion.ToBoolean(obj);
			}
			catch
			{
				return null;
			}

			// NOT is set when eq and val differ: contains(...) == false gives eq true and val
			// false, so NOT becomes true; contains(...) != false leaves NOT false.
			item.NOT = !(eq == val);

			return item;
		}

		protected override String ToEscapedString(Object val)
		{
			if (val != null && val is String)
			{
				string valueStr = val as String;

				// Double quotes inside the text are doubled: a"b becomes "a""b".
				valueStr = valueStr.Replace("\"", "\"\"");
				return "\"" + valueStr + "\"";
			}
			else if (val != null && val is DocumentQueryInternalParameter)
			{
				// A parameter is written through its own ToString instead of being quoted as a
				// literal.
				return val.ToString(); 
			}

			return base.ToEscapedString(val);
		}

		public string CompileExpression(ILocalScope localScope, string expr, string tableAlias)
		{
			if (localScope == null)
				throw new ArgumentException("localScope");

			if (String.IsNullOrEmpty(tableAlias))
				tableAlias = "Item";

			// This root item's View equals the alias, so it resolves to the bracketed table name
			// when DocTableInfo is set.
			var itemValue = new SQLiteMathItem(this, tableAlias, false, tableAlias);
			localScope.SetVariableValue(tableAlias, itemValue);

			var objValue = CompiledExpression.Compile(expr).Evaluate(localScope, CompiledExpression.DefaultGlobalScope, this);
			if (objValue == null)
				throw new NullReferenceException(String.Format("{0}. {1}: '{2}'", MultiLang.TR.Translate("AZA5kg-67", "Result of evaluate is null"), MultiLang.TR.Translate("AZA5oQ-68", "Expression"), expr));

			if (objValue is ServerMathItem)
				return objValue.ToString();

			// A result that is not a server item, such as a constant, leaves the expression text
			// unchanged.
			return expr;
		}

		public string CompileExpression(ILocalScope localScope, string expr)
		{
			return CompileExpression(localScope, expr, "Item");
		}
	}
}
