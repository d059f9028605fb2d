/*
 * Designer manager for actions that call another operation by name. A double click focuses the
 * called operation in the designer tree. The two display methods render the call like "out =
 * Name(p1 = v1, p2)", matching output and input keys to the operation's returns and parameters.
 * When the operation is not found, the input keys and values are listed as stored.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Alnotor.Warehouse;
using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design {
    class OperationActionManager : ActionManager {
        public OperationActionManager(OperationAction action, DocumentTypesHost host) : base(action, host) {
        }

        public OperationAction OperationAction {
            get { return this.Object as OperationAction; }
        }

        /// <summary>
        /// Always reports the double click as handled, even when the operation is not found and
        /// nothing moves.
        /// </summary>
        public override bool  OnDoubleClick() {
            OperationAction action = this.OperationAction;
            if (!string.IsNullOrEmpty(action.OperationName) && this.Host.Operations != null) {
                Operation dest = this.Host.Operations.FindByName(action.OperationName);
                if (dest != null) {
                    ObjectManager manager = this.Host.GetManager(dest) as ObjectManager;
                    if (manager != null) {
                        // Expands the target node and its first child so that the operation's
                        // contents are visible when it is selected.
                        if (!manager.ObjectNode.Expanded) {
                            manager.ObjectNode.Expanded = true;
                        }
                        if (manager.ObjectNode.Nodes.Count > 0) {
                            manager.ObjectNode.Nodes[0].Expanded = true;
                        }
                        this.Host.TreeList.Selection.Clear();
                        this.Host.TreeList.Selection.Add(manager.ObjectNode);
                        this.Host.TreeList.FocusedNode = manager.ObjectNode;
                        int nodeIndex = this.Host.TreeList.GetVisibleIndexByNode(manager.ObjectNode);
                        // Deep nodes are scrolled into view with some rows above them; for
                        // example, visible index 40 puts index 25 at the top, while index 30 or
                        // less is placed at the top itself.
                        if (nodeIndex > 30) {
                            nodeIndex = nodeIndex - 15;
                        }
                        this.Host.TreeList.TopVisibleNodeIndex = nodeIndex;
                    }
                }
            }
            return true;
        }

        public Operation OperationForCall {
            get {
                string operationName = this.OperationAction.OperationName;
                // Looks the name up in the environment's operations, not in the host's Operations
                // collection used by the other members.
                return this.Host.EnvironmentHost.Environment.Operations.FindByName(operationName);
            }
        }

        public override string GetDisplayText() {
            OperationAction action = this.OperationAction;
            Operation operation = this.Host.Operations.FindByName(action.OperationName);
            string label = action.OperationName;
            
            if (operation != null) {
                // With one return value, the first output value stripped of braces is shown, so
                // "{total}" shows as total; without output values, the return's own field name is
                // shown.
                if (operation.Returns.Count == 1) {
                    if (action.OutValues.Count > 0) {
                        label = action.OutValues[0].Trim(new char[] { '{', '}' }) + " = " + label;
                    } else {
                         label = operation.Returns[0].FieldName + " = " + label;
                    }
                } else if (operation.Returns.Count > 1) {
                    string res = "";
                    // Each return field is replaced by the output value stored under the same key,
                    // if there is one, giving for example "(a, sum) = Name".
                    for (int i = 0; i < operation.Returns.Count; i++) {
                        if (res != "")
                            res += ", ";
                        String name = operation.Returns[i].FieldName;
                        int index = action.OutKeys.IndexOf(name);
                        if (index != -1 && index < action.OutValues.Count) {
                            name = action.OutValues[index].Trim(new char[] { '{', '}' });
                        }
                        res += name;
                    }                    
                    label = string.Format("({0}) = {1}", res, label);
                }
                label += "(";
                for (int i = 0; i < operation.Parameters.Count; i++) {
                    String fieldName = operation.Parameters[i].FieldName;
                    int index = action.InKeys.IndexOf(fieldName);
                    if (index != -1 && index < action.InValues.Count) {
                        string pValue = action.InValues[index];
                        label += fieldName+" = "+pValue;
                    } else {
                        label += fieldName;
                    }
                    if (i < operation.Parameters.Count - 1)
                        label += ", ";
                    // At most five parameters are listed; at index 4 "..." is appended and the
                    // loop stops.
                    if (i == 4) {
                        label += "...";
                        break;
                    }
                }
            } else {
                label += "(";
                // With no matching operation, keys and values are paired by position, and a key
                // without a value shows an empty value.
                for (int i = 0; i < action.InKeys.Count; i++) {
                    string pKey = action.InKeys[i];
                    string pValue = "";
                    if (i < action.InValues.Count)
                        pValue = action.InValues[i];

                    label += pKey+" = "+pValue;
                    if (i < action.InKeys.Count - 1)
                        label += ", ";
                    if (i == 4) {
                        label += "...";
                        break;
                    }
                }
            }
            label += ")";
            return label;
        }

        public override string GetColorizedDisplayText()
        {
            OperationAction action = this.OperationAction;
            Operation operation = null;

            // Test operations and regular operations are looked up in separate collections. A
            // missing collection yields no operation, which leads to the positional fallback
            // below.
            if (GetEnvironmentHost().IsTestOperation(action))
            {
                operation = this.Host.TestOperations?.FindByName(action.OperationName);
            }
            else
            {
                operation = this.Host.Operations?.FindByName(action.OperationName);
            }
            
            string label = "";
            if (!string.IsNullOrEmpty(action.OperationName))
            {
                label = TextColorizer.Current.ColorizeBold(action.OperationName, true);
            }
            
            if (operation != null) {
                if (operation.Returns.Count == 1) {
                    if (action.OutValues.Count > 0) {
                        // Here the single output value is colorized as it is stored, with its
                        // braces kept.
                        label = DorriZa.SyntaxHighlightingTextBox.FindTokens.GetColorizeRtfText( action.OutValues[0], false) + " = " + label;
                    } else {
                        label = DorriZa.SyntaxHighlightingTextBox.FindTokens.GetColorizeRtfText(operation.Returns[0].FieldName, false) + " = " + label;
                    }
                } else if (operation.Returns.Count > 1) {
                    string res = "";
                    for (int i = 0; i < operation.Returns.Count; i++) {
                        if (res != "")
                            res += ", ";
                        String name = operation.Returns[i].FieldName;
                        int index = action.OutKeys.IndexOf(name);
                        if (index != -1 && index < action.OutValues.Count) {
                            name = action.OutValues[index].Trim(new char[] { '{', '}' });
                        }
                        res += DorriZa.SyntaxHighlightingTextBox.FindTokens.GetColorizeRtfText(name, false);
                    }                    
                    label = string.Format("({0}) = {1}", res, label);
                }
                // A space separates the name from "(" only when the operation has parameters.
                label += (operation.Parameters.Count > 0 ? " " : "")+ TextColorizer.Current.ColorizeBold("(", true);

                // Records the parameter names already shown, so that the loop below lists only
                // input keys that match no parameter.
                HashSet<String> processed = new HashSet<string>();
                for (int i = 0; i < operation.Parameters.Count; i++) {
                    String fieldName = operation.Parameters[i].FieldName;
                    processed.Add(fieldName);
                    int index = action.InKeys.IndexOf(fieldName);
                    if (index != -1 && index < action.InValues.Count) {
                        string pValue = action.InValues[index];
                        label += DorriZa.SyntaxHighlightingTextBox.FindTokens.GetColorizeRtfText(fieldName, false) + " = " + DorriZa.SyntaxHighlightingTextBox.FindTokens.GetColorizeRtfText(pValue, false);
                    } else {
                        label += DorriZa.SyntaxHighlightingTextBox.FindTokens.GetColorizeRtfText(fieldName, false);
                    }
                    if (i < operation.Parameters.Count - 1)
                        label += ", ";
                    if (i == 4) {
                        // Unlike in GetDisplayText, "..." is added only when more than five
                        // parameters exist.
                        if (operation.Parameters.Count > 5 ) {
                            label += "...";
                        } 
                        break;
                    }
                }
                // offset counts the entries already shown. Extra keys are appended only when fewer
                // than five parameters were listed. For example, with parameters a and b and input
                // keys a, b and c, c is added in error colour after ", ", and the list stops with
                // "..." once offset reaches 4.
                int offset = operation.Parameters.Count;
                if (offset < 5) {
                    for (int i = 0; i < action.InKeys.Count; i++) {
                        string pKey = action.InKeys[i];
                        if (processed.Contains(pKey))
                            continue;
                        if (offset > 0)
                            label += ", ";
                        // Keys without a matching value show with an empty value.
                        string pValue = "";
                        if (i < action.InValues.Count)
                            pValue = action.InValues[i];

                        label += TextColorizer.Current.ColorizeError(pKey) + " = " + DorriZa.SyntaxHighlightingTextBox.FindTokens.GetColorizeRtfText(pValue, false);
                        if (offset == 4) {
                            label += "...";
                            break;
                        }
                        offset++;
                    }
                }
            } else {
                label += TextColorizer.Current.ColorizeBold("(", true);
                for (int i = 0; i < action.InKeys.Count; i++) {
                    string pKey = action.InKeys[i];
                    string pValue = "";
                    if (i < action.InValues.Count)
                        pValue = action.InValues[i];

                    label += DorriZa.SyntaxHighlightingTextBox.FindTokens.GetColorizeRtfText(pKey, false)+" = "+DorriZa.SyntaxHighlightingTextBox.FindTokens.GetColorizeRtfText(pValue, false);
                    if (i < action.InKeys.Count - 1)
                        label += ", ";
                    if (i == 4) {
                        label += "...";
                        break;
                    }
                }
            }
            // A non-empty label is closed with ")"; an empty one becomes "???" in error colour.
            if (!string.IsNullOrEmpty(label))
            {
                label += TextColorizer.Current.ColorizeBold(")", true);
            }
            else
            {
                label = TextColorizer.Current.ColorizeError("???", false);
            }
            return label;
        }

    }
}
