/*
 * Represents one SQL fragment for SQLite. Its View is the SQL text, except that it becomes the
 * bracketed table name when the text equals the table alias. Otherwise it is wrapped in NOT(...)
 * when NOT is set. Invoke intercepts contains and startswith calls and builds LIKE expressions
 * from them. It marks the new item as LIKE_Item so that SQLiteHybridMath can negate it through NOT
 * when it is compared with a boolean. All other calls go to the base item.
 */
using System;
using System.Text;

using Alnotor.DataCollection;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.SQLite;

namespace Alnotor.Warehouse
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class SQLiteMathItem : ServerMathItem
	{
		SQLiteHybridMath _parentMath;
		string _tableAlias;
		public SQLiteMathItem(SQLiteHybridMath parentMath, string view, bool withOp, string tableAlias)
			: base(view, withOp)
		{
			_parentMath = parentMath;
			_tableAlias = tableAlias;
		}

		public SQLiteMathItem(SQLiteHybridMath parentMath, string view, bool withOp)
			: this(parentMath, view, withOp, "Item")
		{
		}

		public override ServerMathItem CreateItem(string view, bool withOp)
		{
			// New items get the default alias "Item", not this item's alias.
			return new SQLiteMathItem(_parentMath, view, withOp);
		}

		protected override string View
		{
			get
			{
				// The comparison ignores case: with alias "Item" and table Docs, a view of "item"
				// gives "[Docs]". This check comes before NOT, so NOT has no effect on the root
				// item.
				if (_parentMath != null && _parentMath.DocTableInfo != null &&
					String.Compare(base.View, _tableAlias, true) == 0)
					return "[" + _parentMath.DocTableInfo.Name + "]";

				if (NOT)
					return String.Format("NOT({0})", base.View);

				return base.View;
			}
			set
			{
				base.View = value;
			}
		}

		public bool LIKE_Item { get; private set; }
		public bool NOT { get; set; }

		public override object Invoke(string name, object[] args)
		{
			object res = null;
			res = CheckContainsQuery(name, args);
			if (res != null)
				return res;
			res = CheckStartsWithQuery(name, args);
			if (res != null)
				return res;

			return base.Invoke(name, args);
		}

		FieldInfo GetViewFieldInfo()
		{
			if (String.IsNullOrEmpty(View))
				return null;

			if (_parentMath == null)
				return null;

			if (_parentMath.DocTableInfo == null)
				return null;

			// The field name is the text after the last dot: "[Docs].Title" gives "Title". A view
			// without a dot gives null.
			int pos = View.LastIndexOf('.');
			if (pos < 0)
				return null;
			var fieldName = View.Substring(pos + 1);
			if (String.IsNullOrEmpty(fieldName))
				return null;

			var fieldInfo = _parentMath.DocTableInfo.Fields.FindByFieldName(fieldName);
			return fieldInfo;
		}

		string GetEscapteStringForLike(object arg, ref string suffix)
		{
			string searchVal = Convertion.ToString(arg);
			// An empty search value is returned as is, and no ESCAPE clause is added.
			if (String.IsNullOrEmpty(searchVal))
				return searchVal;

			// Wildcards are escaped only when % or _ is present; backslashes are then escaped too,
			// and an ESCAPE clause is returned through suffix.
			bool needEscape = false;
			foreach (var c in searchVal)
			{
				if (c == '%' || c == '_')
				{
					needEscape = true;
					break;
				}
			}

			StringBuilder sb = new StringBuilder();
			if (needEscape)
				suffix = " ESCAPE '\\' ";

			foreach (var c in searchVal)
			{
				// For example, 5%_a\b becomes 5\%\_a\\b.
				if (needEscape && (c == '%' || c == '_' || c == '\\'))
				{
					sb.Append('\\').Append(c);
					continue;
				}

				// Single quotes are always doubled so the value stays inside the SQL string
				// literal: O'Neil becomes O''Neil.
				if (c == '\'')
					sb.Append('\'').Append(c);
				else
					sb.Append(c);
			}

			return sb.ToString();
		}

		object CheckContainsQuery(string name, object[] args)
		{
			if (!String.Equals(name, "contains", StringComparison.OrdinalIgnoreCase))
				return null;

			string suffix = "";
			StringBuilder sb = new StringBuilder();
			
			var fieldInfo = GetViewFieldInfo();
			string searchVal = GetEscapteStringForLike(args[0], ref suffix);

			// A field with a substring index is matched on its case-insensitive column, with the
			// search text lowercased. Other fields are matched on View as written.
			if (fieldInfo != null && fieldInfo.IsSQLSubstringIndex)
			{
				sb.Append(String.Format("[{0}].{1}", _parentMath.DocTableInfo.Name, SQLiteField.CreateCaseInsensitiveFieldName(fieldInfo.FieldName)));

				sb.Append(" LIKE '%").Append(searchVal.ToLower()).Append("%'").Append(suffix);
			}
			else
			{
				sb.Append(View).Append(" LIKE '%").Append(searchVal).Append("%'").Append(suffix);
			}

			// The LIKE_Item flag lets a later == or != against a boolean negate this item instead
			// of comparing it.
			var res = CreateItem(sb.ToString(), false);
			(res as SQLiteMathItem).LIKE_Item = true;
			return res;
		}

		object CheckStartsWithQuery(string name, object[] args)
		{
			if (!String.Equals(name, "startswith", StringComparison.OrdinalIgnoreCase))
				return null;

			StringBuilder sb = new StringBuilder();
			string suffix = "";
			string searchVal = GetEscapteStringForLike(args[0], ref suffix);

			var fieldInfo = GetViewFieldInfo();
			if (fieldInfo != null && fieldInfo.IsSQLSubstringIndex)
			{
				sb.Append(String.Format("[{0}].{1}", _parentMath.DocTableInfo.Name, SQLiteField.CreateCaseInsensitiveFieldName(fieldInfo.FieldName)));
				// Unlike contains, only a trailing % is added, so contains("ab") gives '%ab%'
				// while startswith("ab") gives 'ab%'.
				sb.Append(" LIKE '").Append(searchVal.ToLower()).Append("%'").Append(suffix);
			}
			else
			{
				sb.Append(View).Append(" LIKE '").Append(searchVal).Append("%'").Append(suffix);
			}



			var res = CreateItem(sb.ToString(), false);
			(res as SQLiteMathItem).LIKE_Item = true;
			return res;
		}
	}
}
