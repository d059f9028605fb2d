/*
 * Shows a single-row select action as query text and lets it be edited as that text. The displayed
 * text is also the editable text. An edited text is parsed back by ControlPanelAssist.ParseSelect
 * into the action's session variable and query parts. The source of the query also sets the type
 * and hint of the declared session variable, through FindUsingTypeOfFrom.
 */
using System;
using System.Collections.Generic;

using Alnotor.Parsing;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
	internal class SelectDocumentLineActionManager : ActionManager
	{
		public SelectDocumentLineActionManager(SelectDocumentLineAction action, DocumentTypesHost host) : base(action, host)
		{
		}
		public SelectDocumentLineAction SelectAction
		{
			get { return Object as SelectDocumentLineAction; }
		}
		public override string GetDisplayText()
		{
			// Marks the single-row form, so select * from Stock becomes select first * from Stock.
			// Replace is case-sensitive and changes every occurrence.
			string sql = SelectAction.Query.ToString().Replace("select ", "select first ");
			string display = SelectAction.SessionVariable + " = " + sql;
			return display;
		}
		public override string GetColorizedDisplayText()
		{
			return GetCodeRtfText();
		}
		public override bool AllContentIsExpression()
		{
			return true;
		}
		public override bool ValueEditableAsText
		{
			get
			{
				return true;
			}
		}
		public override string GetEditableText()
		{
			return GetDisplayText();
		}
		public override void OnValueChanged(object o)
		{
			string text = o as string;
			try
			{
				ControlPanelAssist.SelectParseResult res = ControlPanelAssist.ParseSelect(text);
				if (res != null)
				{
					if (!String.IsNullOrEmpty(res.variable))
					{
						SelectAction.SessionVariable = res.variable;
					}
					// String.Format turns null parts into empty strings, so a missing part clears
					// the old value.
					SelectAction.Query.WhereExpression = String.Format("{0}", res.where);
					SelectAction.Query.From = String.Format("{0}", res.from);
					SelectAction.Query.TableAlias = String.Format("{0}", res.tableAlias);
					SelectAction.Query.UseTableAliasForItem = !String.IsNullOrEmpty(res.tableAlias);
					// The group and sort lists are replaced, not merged. Blank entries are skipped
					// and the rest are trimmed.
					SelectAction.Query.GroupBy.Clear();
					if (res.groupBy != null)
						foreach (var group in res.groupBy)
						{
							if (!String.IsNullOrEmpty(group))
								SelectAction.Query.GroupBy.Add(group.Trim());
						}
					SelectAction.Query.SortBy.Clear();
					if (res.sortBy != null)
						foreach (var sort in res.sortBy)
						{
							if (!String.IsNullOrEmpty(sort))
								SelectAction.Query.SortBy.Add(sort.Trim());
						}
				}
			}
			catch
			{
			}
			// Runs whether parsing succeeded, threw or returned null.
			base.OnValueChanged(o);
		}

		public override List<VarDescription> GetActionVariables()
		{
			var list = base.GetActionVariables();
			string hint = "";
			string usingType = FindUsingTypeOfFrom(SelectAction.Query.From);
			if (usingType != "" && usingType != null)
			{
				if (usingType == "DocumentItemCollection")
				{
					hint = MultiLang.TR.Translate("BLI3pQ-1983", "document line");
					usingType = "DocumentItem";
				}
				else
				{
					// A table type becomes a row type. For example, Table_Stock gives the hint
					// table row Stock and the type Table_Stock_Row.
					hint = MultiLang.TR.Translate("BLI3oQ-1982", "table row");
					var n = usingType.Split('_');
					if (n.Length >= 2)
						hint += " " + n[1];
					usingType += "_Row";
				}
			}
			list.Add(new VarDescription(SelectAction.SessionVariable, hint, usingType));
			return list;
		}

		protected string FindUsingTypeOfFrom(string from)
		{
			if (from == "" || from == null)
			{
				return "DocumentItemCollection";
			}
			// Braces are stripped before splitting, so {Document.Lines} and Document.Lines resolve
			// the same way. The Document. prefix guarantees that p has a second element.
			string f = from.Replace("{", "").Replace("}", "").Trim();
			var p = f.Split('.');
			if (f.StartsWith("Document."))
			{
				if (p[1] == "DeclaredItems" || p[1] == "CurrentItems")
				{
					return "DocumentItemCollection";
				}
				IActivity act = Host.GetActivityByAction(this.Action);
				if (act == null) return "";

				if (act is DocumentType)
				{
					var dt = act as DocumentType;
					foreach (DocumentTableInfo tbl in dt.Tables)
						if (p[1] == tbl.Name)
							return "DocumentTable_" + tbl.Name;
				}
			}
			else //SQL table
			{
				// Any other source is matched by its first dotted segment against the
				// environment's table names. If nothing matches, the type is empty.
				foreach (DocumentTableInfo tbl in Host.EnvironmentHost.Environment.Tables)
					if (p[0] == tbl.Name)
						return "Table_" + tbl.Name;
			}
			return "";
		}
	}
}
