/*
 * Finds designer objects that nothing refers to, and selects found items in the tree.
 * FinderUnusedCommonFields starts with every common field and strikes out each one whose name
 * appears in the serialized text of an action in use or in a common field's value template; the
 * fields left over are unused. FinderUnusedOperation walks from document type actions, from the
 * names FinderDirections reports and from the predefined operations, following operation calls and
 * group actions through every operation reached, and lists the regular operations never reached.
 * Both finders do all their work in the constructor, so results can be read from their internal
 * list fields right after construction. SelectorNode brings a found item's node into view, either
 * in the environment tree or inside an algorithm tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MultiLang;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Alnotor.Warehouse.Com.Design.EnvironmentTree;


namespace Alnotor.Warehouse.Design
{
    internal class FinderUnusedCommonFields
    {

        EnvironmentHost host;
        /// <summary>
        /// Holds the result: it starts as a copy of every common field and loses each field found
        /// in use, so after construction the remaining entries are the unused fields.
        /// </summary>
        internal List<FieldInfo> commonFields = new List<FieldInfo>();
        HashSet<string> operationNames = new HashSet<string>();
        Dictionary<string, Operation> operations = new Dictionary<string, Operation>();

        /// <summary>
        /// Ids of actions and names of operations already judged unused; these are not searched, so
        /// a field referenced only from them still counts as unused.
        /// </summary>
        HashSet<string> unusedActions;
        HashSet<string> unusedOperations;
        
        public FinderUnusedCommonFields(EnvironmentHost host, HashSet<string> unusedActions, HashSet<string> unusedOperations)
        {
            this.host = host;
            this.unusedActions = unusedActions;
            this.unusedOperations = unusedOperations;
            foreach (FieldInfo info in host.Environment.CommonFields)
            {
                commonFields.Add(info);
            }
            FindUnusedCommonFields();
        }

        /// <summary>
        /// Serializes each action to text and counts a field as used when its FieldName occurs
        /// anywhere in that text, by an ordinal, case-sensitive substring test; a field named "Sum"
        /// is therefore also matched by text containing "TotalSum". Matches are collected first and
        /// removed after the inner loop, because removing from commonFields while enumerating it
        /// would throw.
        /// </summary>
        private void FindInActions(ActionCollection actions)
        {
            foreach (Action action in actions)
            {
                if (!unusedActions.Contains(action.Id))
                {
                    string text = DataUtil.SaveObjectToString(action);

                    List<FieldInfo> findField = new List<FieldInfo>();
                    foreach (FieldInfo pos in commonFields)
                    {
                        if (text.Contains(pos.FieldName))
                        {
                            findField.Add(pos);
                        }
                    }

                    foreach (FieldInfo pos in findField)
                    {
                        commonFields.Remove(pos);
                    }
                }
            }
        }

        /// <summary>
        /// Iterates over all common fields of the environment, not only the remaining ones, so any
        /// template can keep a field in use; a template may also match its own field.
        /// </summary>
        private void FindInCommonFields()
        {
            foreach (FieldInfo actionCommon in host.Environment.CommonFields)
            {
                List<FieldInfo> findField = new List<FieldInfo>();

                string value = actionCommon.ValueTemplate;
                if (!string.IsNullOrEmpty(value))
                {
                    foreach (FieldInfo pos in commonFields)
                    {
                        // Case-insensitive under the current culture and needs a leading dot, so
                        // the template "Doc.price" marks the field "Price" as used while a bare
                        // "Price" does not.
                        if(value.IndexOf("."+pos.FieldName, StringComparison.CurrentCultureIgnoreCase) > -1)
                        {
                            findField.Add(pos);
                        }
                    }
                    foreach(FieldInfo pos in findField)
                    {
                        commonFields.Remove(pos);
                    }
                }
            }
        }

        private void FindUnusedCommonFields()
        {
            host.LinkEnvironmentWhereChanged();

            DocumentTypeCollection docTypes = host.DocumentTypesHost.DocumentTypes;
            foreach (DocumentType docType in docTypes)
            {
                ActionCollection actions = docType.Actions;

                FindInActions(actions);
            }

            // Actions of operations already judged unused are skipped, so a field used only there
            // stays in the result.
            foreach (Operation op in host.DocumentTypesHost.Operations)
            {
                if(!unusedOperations.Contains(op.Name))
                {
                    ActionCollection actions = op.Actions;
                    FindInActions(actions);
                }

            }

            FindInCommonFields();

        }
    }

    internal class FinderUnusedOperation
    {
        EnvironmentHost host;
        /// <summary>
        /// Regular operation names reached from any starting point; compared with operationNames at
        /// the end.
        /// </summary>
        HashSet<string> usedOperationNames = new HashSet<string>();
        HashSet<string> findedUnusedActions = new HashSet<string>();
        internal List<Operation> unusedOperations = new List<Operation>();
        HashSet<string> operationNames = new HashSet<string>();
        Dictionary<string, Operation> operations = new Dictionary<string, Operation>();
        /// <summary>
        /// Operations with one of the fixed names in IsPredefinedOperation; they are walked like
        /// the others but can never be reported as unused.
        /// </summary>
        Dictionary<string, Operation> predefinedOperations = new Dictionary<string, Operation>();
        /// <summary>
        /// Names already walked by AddReachableOperation; this stops the recursion, so operations
        /// that call each other in a cycle are each walked once.
        /// </summary>
        HashSet<string> reachableOperations = new HashSet<string>();

        public FinderUnusedOperation(EnvironmentHost host, HashSet<string> findedUnusedActions)
        {
            this.host = host;
            this.findedUnusedActions = findedUnusedActions;

            host.LinkEnvironmentWhereChanged();
            SetOperationNames();
            FindUnusedOperations();
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a repeated key, so operation names must be
        /// unique within each of the two groups.
        /// </summary>
        private void SetOperationNames()
        {
            foreach (Operation opaction in host.DocumentTypesHost.Operations)
            {
                if (IsPredefinedOperation(opaction))
                {
                    predefinedOperations.Add(opaction.Name, opaction);
                }
                else
                {
                    operationNames.Add(opaction.Name);
                    operations.Add(opaction.Name, opaction);    
                }
            }
        }

        /// <summary>
        /// Skips actions already judged unused, together with any actions nested in them; for every
        /// other action it follows an operation call and descends into group actions.
        /// </summary>
        private void AddUsedOperations(ActionCollection actions)
        {
            for (int i = 0; i < actions.Count; i++ )
            {
                Action obj = actions[i];

                if (!findedUnusedActions.Contains(obj.Id))
                {
                    AppendOperation(obj);

                    GroupAction groupAction = obj as GroupAction;
                    if (groupAction != null)
                    {
                        AddUsedOperations(groupAction.Actions);
                    }
                }
            }
        }

        /// <summary>
        /// A null operation counts as predefined; otherwise only the exact names listed match,
        /// compared ordinally and case-sensitively.
        /// </summary>
        public static bool IsPredefinedOperation(Operation op)
        {
            if (op == null) return true;

            if (op.Name == "При старте работы"
                || op.Name == "При авторизации в системе"
                || op.Name == "Перед завершением работы"
                || op.Name == "При начале работы пользователя"
                || op.Name == "При завершении работы пользователя")
                return true;

            return false;
        }

        private void AddReachableOperation(string operationName)
        {
            // Names found in neither dictionary are ignored below without being recorded.
            if (reachableOperations.Contains(operationName))
                return;

            Operation op = null;
            if (operations.ContainsKey(operationName))
            {
                op = operations[operationName];
            }
            else if (predefinedOperations.ContainsKey(operationName))
            {
                op = predefinedOperations[operationName];
            }
            if (op == null)
                return;

            // Recorded before its actions are walked, so a call back to this operation further
            // down returns at the check above.
            reachableOperations.Add(operationName);
            AddUsedOperations(op.Actions);
        }

        private void FindUnusedOperations()
        {
            DocumentTypeCollection docTypes = host.DocumentTypesHost.DocumentTypes;
            foreach (DocumentType docType in docTypes)
            {
                ActionCollection actions = docType.Actions;

                AddUsedOperations(actions);
            }

            // This local set shadows the field of the same name and gathers only the starting
            // names: those FinderDirections.AddReachableOperationsInTablesAndSOC adds and the name
            // of every predefined operation.
            HashSet<string> reachableOperations = new HashSet<string>();
            FinderDirections.AddReachableOperationsInTablesAndSOC(host, reachableOperations);
            foreach (Operation op in host.DocumentTypesHost.Operations)
            {
                if (IsPredefinedOperation(op))
                {
                    reachableOperations.Add(op.Name);
                }
            }

            // Each start goes through AddOperationName, which marks regular names as used and
            // walks the actions of every operation it reaches.
            foreach (string operationName in reachableOperations)
            {
                AddOperationName(operationName);
            }

            // Example: a document type action calls "A", "A" calls "B" and nothing calls "C";
            // usedOperationNames then holds A and B, and unusedOperations gets only C.
            foreach (string pos in operationNames)
            {
                if (!usedOperationNames.Contains(pos))
                {
                    unusedOperations.Add(operations[pos]);
                }
            }
        }

        /// <summary>
        /// Null or empty names are ignored; predefined names are walked but not added to
        /// usedOperationNames, since they are not in operationNames.
        /// </summary>
        private void AddOperationName(string name)
        {
            if (string.IsNullOrEmpty(name)) return;

            if (operationNames.Contains(name))
            {
                usedOperationNames.Add(name);
            }
            AddReachableOperation(name);
        }

        private void AppendOperation(Action obj)
        {
            // Only an OperationAction carries an operation name; other action types add nothing
            // here.
            if (obj is OperationAction)
            {
                OperationAction operationAction = (OperationAction)obj;
                AddOperationName(operationAction.OperationName);
            }

        }
    }

    internal class SelectorNode 
    {
        EnvironmentHost host;

        public SelectorNode(EnvironmentHost host)
        {
            this.host = host;
        }

        /// <summary>
        /// Checks ancestors only, nearest first, not the node itself; null means the node is not
        /// inside an algorithm tree.
        /// </summary>
        private ActionMainManager FindActionMainManager(TreeListNode node)
        {
            TreeListNode end = node;
            while (end != null && end.ParentNode != null)
            {
                ActionMainManager action = end.ParentNode.Tag as ActionMainManager;
                if (action != null)
                {
                    return action;
                }
                end = end.ParentNode;
            }
            return null;
        }
        public void FindEndSelectNode(TreeListNode node)
        {
            ActionMainManager actionManager = FindActionMainManager(node);

            // Without an algorithm ancestor the node belongs to the environment tree: the main
            // window is brought to front when it is not the active MDI child, and the node is
            // selected there.
            if (actionManager == null)
            {
                Form mainWindow = host.MainForm.environmentControl1.ParentForm;
                if (host.MainForm.ActiveMdiChild != mainWindow)
                {
                    mainWindow.BringToFront();
                }
                this.SelectNode(node);
                return;
            }

            IObjectManager om = node.Tag as IObjectManager;
            this.SelectNode(om, actionManager);
            
        }
        private void SelectNode(TreeListNode node)
        {
            if (node == null) return;
            // Any exception is swallowed, leaving focus and selection as far as they got.
            try
            {
                EnvironmentTree tree = host.TreeList;
                tree.SetFocusedNode(node);
                // The clear runs while selection-changed handling is suppressed; the Add comes
                // after it is resumed.
                tree.SuppressSelectionChanged();
                tree.Selection.Clear();
                tree.ResumeSelectionChanged();
                tree.Selection.Add(node);
                tree.MakeNodeVisible(node);
                tree.InvalidateNode(node);
                tree.InvalidateNodes();
            }
            catch (Exception)
            {
            }
        }

        public void SelectNode(IObjectManager om, ActionMainManager amm)
        {
            // Expanded first, before the algorithm node is looked up beneath it.
            amm.ObjectNode.Expanded = true;

            var node =  EnvironmentControl.FindTabAlgorithmNode(amm.ObjectNode, amm);
            // The found node's Tag must be an ActionMainManager; its DocumentTypesHost maps om to
            // that object's node in the algorithm view.
            DocumentTypesHost docHost = (node.Tag as ActionMainManager).Host;
            TreeListNode topNode = docHost.GetView(om);
            SelectNode1(topNode);

        }
        public void SelectNode1(TreeListNode node)
        {
            try
            {
                // Uses the node's own TreeList, which can be an algorithm tree rather than
                // host.TreeList.
                TreeList tree = node.TreeList;
                tree.SetFocusedNode(node);
                tree.Selection.Clear();
                tree.Selection.Add(node);
                tree.InvalidateNode(node);
                tree.InvalidateNodes();
            }
            catch(Exception e)
            {
            }
        }
        /// <summary>
        /// A node with no TreeList is detached; it is looked up again through host.GetView on the
        /// manager's Object and replaced only when the new node is attached, otherwise item is left
        /// as it was.
        /// </summary>
        static internal void CheckNode(FindItem item, EnvironmentHost host)
        {
            if (item != null && item.Node != null)
            {
                if (item.Node.TreeList == null)
                {
                    if (item.Node.Tag is ObjectManager)
                    {
                        ObjectManager or = item.Node.Tag as ObjectManager;
                        if (or.Object != null)
                        {
                            TreeListNode tempNode = host.GetView(or.Object);
                            if (tempNode != null && tempNode.TreeList != null)
                            {
                                item.Node = tempNode;
                            }
                        }
                    }
                }
            }
        }
        public void SelectNode(FindItem item)
        {
            CheckNode(item, this.host);

            // Still detached after CheckNode means the object is no longer in the tree, so the
            // user is asked to repeat the search.
            if (item == null || item.Node == null || item.Node.TreeList == null)
            {
                System.Windows.MessageBox.Show(TR.Translate("BLI1eA-1924", "The node has been deleted! Repeat the search"));
                return;
            }

            TreeListNode end = item.Node;
            FindEndSelectNode(end);
        }
    }
}
