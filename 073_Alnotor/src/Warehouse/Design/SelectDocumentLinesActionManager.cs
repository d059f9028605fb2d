/*
 * Shows a multi-row select action as query text and lets it be edited as that text. The displayed
 * text is also the editable text. An edit is parsed by ControlPanelAssist.ParseSelect and written
 * into the session variable and the query. Document line sources become a DocumentLines setting
 * with an empty From. The source then sets the declared variable's type and hint through
 * FindUsingTypeOfFrom.
 */
using System;
using System.Collections.Generic;

using Alnotor.Parsing;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
	internal class SelectDocumentLinesActionManager : ActionManager
	{
		public SelectDocumentLinesActionManager(SelectDocumentLinesAction action, DocumentTypesHost host) : base(action, host)
		{
		}
		public SelectDocumentLinesAction SelectAction
		{
			get { return Object as SelectDocumentLinesAction; }
		}
		public override string GetDisplayText()
		{
			string display = SelectAction.SessionVariable + " = " + SelectAction.Query.ToString();
			return display;
		}
		public override bool ValueEditableAsText
		{
			get
			{
				return true;
			}
		}
		public override bool AllContentIsExpression()
		{
			return true;
		}
		public override string GetColorizedDisplayText()
		{
			return GetCodeRtfText();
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
					// A null where part becomes an empty string through String.Format.
					SelectAction.Query.WhereExpression = String.Format("{0}", res.where);

					// Compares the raw parsed source exactly. The three built-in line sources set
					// DocumentLines and an empty From, so FindUsingTypeOfFrom later reports
					// DocumentItemCollection for them. Any other text, including a braced form,
					// goes into From.
					switch (res.from)
					{
						case "Document.DeclaredItems":
							SelectAction.Query.DocumentLines = "Declared";
							SelectAction.Query.From = "";
							break;
						case "Document.CurrentItems":
							SelectAction.Query.DocumentLines = "Current";
							SelectAction.Query.From = "";
							break;
						case "Buffer":
							SelectAction.Query.DocumentLines = "Buffer";
							SelectAction.Query.From = "";
							break;
						default:
							SelectAction.Query.From = String.Format("{0}", res.from);
							break;
					}
					SelectAction.Query.TableAlias = String.Format("{0}", res.tableAlias);
					SelectAction.Query.UseTableAliasForItem = !String.IsNullOrEmpty(res.tableAlias);
					// The group and sort lists are rebuilt from the parse result, skipping blank
					// entries and trimming the rest.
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
			// Called even when parsing throws or returns null.
			base.OnValueChanged(o);
		}

		public override List<VarDescription> GetActionVariables()
		{
			var list = base.GetActionVariables();
			string hint = "";
			string usingType = FindUsingTypeOfFrom(SelectAction.Query.From);
			if (usingType != "" && usingType != null)
			{
				// Document lines declare a DocumentItem variable. Other types get a _Row suffix
				// and a hint naming the part after the first underscore, so DocumentTable_Pack
				// gives the hint table row Pack.
				if (usingType == "DocumentItemCollection")
				{
					hint = MultiLang.TR.Translate("BLI3pQ-1983", "document line");
					usingType = "DocumentItem";
				}
				else
				{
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
			string f = from.Replace("{", "").Replace("}", "").Trim();
			var p = f.Split('.');
			if (f.StartsWith("Document."))
			{
				if (p[1] == "DeclaredItems" || p[1] == "CurrentItems")
				{
					return "DocumentItemCollection";
				}
				// Other Document. sources resolve only when the action belongs to a DocumentType
				// that has a table of that name.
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
				// Other sources match their first dotted segment against the environment's tables.
				// An unmatched source gives an empty type and no hint.
				foreach (DocumentTableInfo tbl in Host.EnvironmentHost.Environment.Tables)
					if (p[0] == tbl.Name)
						return "Table_" + tbl.Name;
			}
			return "";
		}
	}
}
