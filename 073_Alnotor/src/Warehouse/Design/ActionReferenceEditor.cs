/*
 * Supplies design-time choices for an action reference property and turns a picked display name
 * back into a stored name. GetListValues works out the current action from the object being
 * edited. That is either an editor properties wrapper (a key binding whose parent tree node
 * carries an ActionManager, or an action itself) or an environment wrapper's selected object. It
 * then asks the DocumentTypesHost for that action's available directions, falling back to the base
 * list when no action is found. EditValue passes a chosen string through
 * ActionReferenceTypeConverter.DisplayNameToName. The static members give the predefined action
 * names and their localized display names for each context.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;

namespace Alnotor.Warehouse.Design
{
    internal class ActionReferenceEditor : ListableValueEditor
    {
        public ActionReferenceEditor()
            : base(null)
        { }

        /// <summary>
        /// Nine lowercase predefined names; "cancel"/"undo" and "finishproc"/"back" are also the
        /// aliases matched case-insensitively by ActionReferenceNames.
        /// </summary>
        private static string[] predefActionNames = new string[]{
            "cancel",
            "undo",
            "finishproc",
            "back",
            "continue",
            "break",
            "return",
            "abort",
            "release"   
            };

        /// <summary>
        /// Returns the same array instance on every call, so writing to its elements changes it for
        /// all callers.
        /// </summary>
        public static string[] PredefActionNames
        {
            get
            {
                return ActionReferenceEditor.predefActionNames;
            }
        }

        /// <summary>
        /// Builds a new array of translated names on each call: 7 entries for inDoc and inGroup, 5
        /// for inDoc only, 6 for inGroup only, 4 for neither. Group variants add the continue and
        /// abort entries after the first two; document variants use document wording where
        /// operation variants use end/abort operation.
        /// </summary>
        public static string[] GetPredefActionDisplayName(bool inDoc, bool inGroup)
        {
            // !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!
            //   Hard code is very bad!!!
            //       - Always used same order in visial and runtime implementations.
            // !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!
            if (inDoc)
            {
                if (inGroup)
                    return new string[]{    MultiLang.TR.Translate("BLIKXw-9", "[cancel action]"), //UndoAction
                                            MultiLang.TR.Translate("BLIKXw-11", "[return for one action]"), //SubContinueAction
                                            MultiLang.TR.Translate("BLI6JQ-2056", "[continue]"), //ContAction
                                            MultiLang.TR.Translate("BLI6KQ-2057", "[abort]"),  //BreakAction
                                            MultiLang.TR.Translate("BLIKXw-10", "[finish the document]"), //BackAction
                                            MultiLang.TR.Translate("BLI6LQ-2059", "[stop working with the document]"),//BackDocAction
                                            MultiLang.TR.Translate("BLI6Lg-2060", "[document return]")};//ReleaseDocAction
                else
                    return new string[]{    MultiLang.TR.Translate("BLIKXw-9", "[cancel action]"), //UndoAction
                                            MultiLang.TR.Translate("BLIKXw-11", "[return for one action]"), //SubContinueAction
                                            MultiLang.TR.Translate("BLIKXw-10", "[finish the document]"), //BackAction
                                            MultiLang.TR.Translate("BLI6LQ-2059", "[stop working with the document]"),//BackDocAction
                                            MultiLang.TR.Translate("BLI6Lg-2060", "[document return]")};//ReleaseDocAction
            }
            else
                if (inGroup)
                    return new string[]{    MultiLang.TR.Translate("BLIKXw-9", "[cancel action]"),//UndoAction
                                            MultiLang.TR.Translate("BLIKXw-11", "[return for one action]"), //SubContinueAction
                                            MultiLang.TR.Translate("BLI6JQ-2056", "[continue]"), //ContAction
                                            MultiLang.TR.Translate("BLI6KQ-2057", "[abort]"),  //BreakAction
                                            MultiLang.TR.Translate("BLI6Hw-2055", "[end operation]"),//BackAction
                                            MultiLang.TR.Translate("BLI6LA-2058", "[abort operation]")};//AbortAction
                else
                    return new string[]{    MultiLang.TR.Translate("BLIKXw-9", "[cancel action]"),//UndoAction
                                            MultiLang.TR.Translate("BLIKXw-11", "[return for one action]"), //SubContinueAction
                                            MultiLang.TR.Translate("BLI6Hw-2055", "[end operation]"),//BackAction
                                            MultiLang.TR.Translate("BLI6LA-2058", "[abort operation]")};//AbortAction
        }

        /// <summary>
        /// Resolves the current action from EditingObject; any other kind of editing object leaves
        /// it null and uses the base list.
        /// </summary>
        protected override object[] GetListValues(string filter = null)
        {
            Alnotor.Warehouse.Action curAct = null;
            DocumentTypesHost docsHost = null;
            if (this.EditingObject is EditorPropertiesWrapper)
            {
                EditorPropertiesWrapper eProp = this.EditingObject as EditorPropertiesWrapper;
                docsHost = eProp.EditorHost as DocumentTypesHost;
                curAct = null;
                // For a key binding, the action comes from the parent tree node's Tag only when
                // that Tag is an ActionManager; otherwise curAct stays null.
                if (eProp.Component is KeyToAction)
                {
                    DevExpress.XtraTreeList.Nodes.TreeListNode parentNode = eProp.EditorHost.GetView(eProp.Component).ParentNode;
                    if (parentNode.Tag is ActionManager)
                        curAct = ((ActionManager)parentNode.Tag).Action;
                }
                else
                    curAct = eProp.Component as Alnotor.Warehouse.Action;
            }
            else if (this.EditingObject is EnvPropertiesWrapper)
            {
                EnvPropertiesWrapper eProp = this.EditingObject as EnvPropertiesWrapper;
                curAct = eProp.EnvHost.DocumentTypesHost.SelectedObject as Alnotor.Warehouse.Action;
                docsHost = eProp.EnvHost.DocumentTypesHost;
            }
            
            // With an action found, the list is the host's available directions for it, not the
            // base values.
            if (curAct != null)
            {
                var actions = docsHost.GetAvaibleDirections(curAct);                
                return actions;
            }
            
            // Fallback asks the base for its list with a null filter, whatever filter was given.
            return base.GetListValues(null);
        }

        /// <summary>
        /// Lets the base editor show the list, then converts a picked display string to its stored
        /// name; non-string results are returned unchanged.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var res = base.EditValue(context, provider, value);
            if(res is string)
            {
                String str = res as String;
                return ActionReferenceTypeConverter.DisplayNameToName(str);
            }
            return res;
        }
    }
}
