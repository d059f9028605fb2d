/*
 * Supplies variables and display text for an action that edits several fields at once, and opens
 * its Lines property on double-click.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors.Controls;
using System.Windows.Forms;
using System.Linq;
using MultiLang;


namespace Alnotor.Warehouse.Design
{
	class MultilineFieldEditActionManager : VisualActionManager
	{
		public MultilineFieldEditActionManager(MultilineFieldEditAction action, DocumentTypesHost host)
			: base(action, host)
		{               
		}

	    public override List<VarDescription> GetActionVariables()
	    {
	        var a = Action as MultilineFieldEditAction;

	        List<VarDescription> vars = base.GetActionVariables();
	        foreach (FieldEditLine line in a.Lines)
	        {
                // Only top-level paths (no '.') become variables, named by the path and typed by
                // the FieldType name; null or dotted paths add nothing.
                if (line.Path != null && line.Path.IndexOf('.') == -1)
                {
                    string name = line.Path;
                    string type = line.FieldType.ToString();
                    string desc = MultiLang.TR.Translate(@"BLI4sg-2008", @"a variable entered by the user");
                    vars.Add(new VarDescription(name, desc, type));
                }
	        }
	        return vars;
	    }

		public override bool OnDoubleClick()
		{
			EditPropertyValue(@"Lines");
			return true;
		}

	    public override string GetColorizedDisplayText()
	    {
	        MultilineFieldEditAction action = Action as MultilineFieldEditAction;
	        string fields;
	        // Joins each line's colorized path with ", ".
	        fields = string.Join(@", ", action.Lines.Cast<FieldEditLine>().Select(x=>DorriZa.SyntaxHighlightingTextBox.FindTokens.GetColorizeRtfText(x.Path, false)).ToArray());
	        // No lines give an empty string, shown as a red "?" placeholder.
	        if (string.IsNullOrEmpty(fields))
	            fields = TextColorizer.Current.ColorizeError(@"?");
	        // Two or more fields are wrapped in parentheses, so paths A and B render as "(A, B) =
	        // Fields edit" with the label in bold.
	        if (action.Lines.Count > 1)
	            fields = @"(" + fields + @")";

	        return string.Format(@"{0} = {1}",
                fields,
	            TextColorizer.Current.ColorizeBold(TR.Translate(@"BTw4fA-2573", @"Fields edit"), true));
	    }
    }
}
