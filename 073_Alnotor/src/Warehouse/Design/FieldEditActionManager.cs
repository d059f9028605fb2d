/*
 * Designer manager for field-edit actions. For session edits it declares the entered variable,
 * whose name and type come from FieldName. It also renders the action as "target = mode", where
 * the target depends on the edit type and the mode on the list and edit-box flags.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Alnotor.Warehouse;
using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design {
	class FieldEditActionManager : VisualActionManager {

        public FieldEditActionManager(FieldEditAction action, DocumentTypesHost host) : base(action, host) {
        }

        public override List<VarDescription> GetActionVariables()
        {
            FieldEditAction action = Action as FieldEditAction;
            // Only a Session edit adds a variable; the other edit types keep the base list.
            if (action.EditType != "Session")
                return base.GetActionVariables();

            String varName = "";
            String varType = "";
            // FieldName is split at its first colon into name and type, so "qty:Decimal" gives qty
            // of type Decimal, while "qty" alone gives qty of type String.
            int colonII = action.FieldName.IndexOf(":");
            if (colonII == -1)
            {
                varName = action.FieldName;
                varType = "String";
            }
            else
            {
                varName = action.FieldName.Substring(0, colonII);
                varType = action.FieldName.Substring(colonII + 1);
            }
            
            List<VarDescription> vars = base.GetActionVariables();
            vars.Add(new VarDescription(varName, MultiLang.TR.Translate("BLI4sg-2008", "a variable entered by the user"), varType));
            return vars;
        }

        public override string GetColorizedDisplayText() {
			string var = "";
			FieldEditAction action = this.Action as FieldEditAction;
			// Session edits show the field as a variable, DocumentField edits as a member of
			// Document, and DocumentColumn edits as a member of SelectedProduct. Any other edit
			// type leaves the target empty.
			if (action.EditType == "Session") {
				var = TextColorizer.Current.ColorizeVarAuto(action.FieldName);
			}else
			if (action.EditType == "DocumentField") {
				var = TextColorizer.Current.ColorizeVarAuto("Document") + "." + DorriZa.SyntaxHighlightingTextBox.FindTokens.GetColorizeRtfText(action.FieldName, false);
			}else
			if (action.EditType == "DocumentColumn") {
				var = TextColorizer.Current.ColorizeVarAuto("SelectedProduct") + "." + DorriZa.SyntaxHighlightingTextBox.FindTokens.GetColorizeRtfText(action.FieldName, false);
			}
			string mode = "";
			// When both flags are set, the mode is a combined edit-or-select mode. ShowList alone
			// means selection, and every other case, including neither flag, counts as editing a
			// field.
			if (action.ShowList && action.ShowEditBox) {
				mode = MultiLang.TR.Translate("BLI4pw-2007", "Editing a field or selecting from a list");
			} else if (action.ShowList) {
				mode = MultiLang.TR.Translate("BLI4og-2006", "Selection from the list");				
			} else {
				mode = MultiLang.TR.Translate("BLI4oQ-2005", "Editing a field");
			}

			mode = TextColorizer.Current.ColorizeBold(mode, true);
			// A list also assigns SelectedItem, so the target becomes a pair. The mode names the
			// ViewItems expression, or "BY SELECTION" when none is set.
			if (action.ShowList) {
				var = string.Format("({0}, {1})", var, TextColorizer.Current.ColorizeVarAuto("SelectedItem"));
				mode = mode+" "+(string.IsNullOrEmpty(action.ViewItems) ? TemplateTextBox.GetRtfString(MultiLang.TR.Translate("BLI4nQ-2004", "BY SELECTION"), true) : DorriZa.SyntaxHighlightingTextBox.FindTokens.GetColorizeRtfText(action.ViewItems, false));
			}
			return String.Format("{0} = {1}", var, mode);
		}
    }
}
