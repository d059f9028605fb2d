/*
 * Manages folder nodes in the designer tree that group document types or operations under an
 * owning parent. Static helpers build the folder branch from the project folder service's node
 * list, and rebuild the parent's flat DocTypesOrOperations collection from tree order. They also
 * compute folder paths from the tree and pick unique folder names and insert positions that keep
 * folders ahead of activities. The instance side validates renames, removes a folder after
 * confirmation with an undo record, pastes activities into the folder, and dispatches commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System.IO;
using Alnotor;
using MultiLang;

namespace Alnotor.Warehouse.Design
{
    class DirDocTypesOrOperationsManager: EnvObjectManager
    {
        /// <summary>
        /// The owner that supplies the flat activity collection, the root tree manager, and the
        /// factories for collections and activity managers.
        /// </summary>
        private IParentDirDocTypesOrOperations parent;
        /// <summary>
        /// Copied from the parent's manager at construction, so a folder offers the same child
        /// types as its owner.
        /// </summary>
        private Type[] supportedChildTypes;
        /// <summary>
        /// Assigned only here, so NameEditable always returns true.
        /// </summary>
        private bool canModify = true;
        public DirDocTypesOrOperationsManager(IParentDirDocTypesOrOperations parent, System.Collections.IList docTypesOrOperations, EnvironmentHost envHost, string dirName)
            : base(docTypesOrOperations, envHost)
        {
            this.parent = parent;
            this.DirName = dirName;
            this.supportedChildTypes = parent.ParentManager.SupportedChildTypes;
        }

        internal IParentDirDocTypesOrOperations Owner { get { return this.parent; } }
        public override Type[] SupportedChildTypes
        {
            get
            {
                return supportedChildTypes;
            }
        }

        public string DirName { get; set; }
        public override string GetDisplayText()
        {
            return this.DirName;
        }

        public override string GetIconName()
        {
            return "fieldsfolder";
        }

        public override bool NameEditable
        {
            get
            {
                return canModify;
            }
        }
        public override string GetName()
        {
            return this.DirName;
        }

        public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
        {
            // Starts from the parent manager's commands so a folder's menu offers the owner's add
            // commands, then appends Remove.
            parent.ParentManager.CollectCommands(commands, contextItem);
            commands.Add(Commands.Remove);
        }
        public override bool ExecuteCommand(Command command, IObjectManager contextItem)
        {
            // AddDocumentType and AddOperation both pass this folder's node to
            // CreateIActivityManager; AddDirFields instead creates a nested folder under this one.
            if (command == Commands.AddDocumentType)
            {
                this.parent.CreateIActivityManager(this.ObjectNode);
                return true;
            }
            if (command == Commands.AddDirFields)
            {
                AddDirActivites(this.parent, this.ObjectNode);
                return true;
            }
            if (command == Commands.AddOperation)
            {
                this.parent.CreateIActivityManager(this.ObjectNode);
                return true;
            }
            if (command == Commands.Remove)
            {
                return RemoveDir();
            }
            return base.ExecuteCommand(command, contextItem);
        }
        /// <summary>
        /// Asks for confirmation only when the folder has child nodes, with No as the default
        /// button; declining returns false, which ExecuteCommand passes back. Relinking rebuilds
        /// the parent's flat collection from the tree before the undo entry is recorded and the
        /// node is removed.
        /// </summary>
        public bool RemoveDir()
        {
            if (this.ObjectNode.FirstNode != null)
            {
                string msg = TR.Translate("BLLmmw-2424","You delete the folder that already contains the operation.\r\nContinue deleting?");
                DialogResult res = MessageBox.Show(msg, TR.Translate("BLIWTQ-1779","ZalvaVik - Control Panel"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (res == DialogResult.No)
                    return false;
            }
            LinkDirDocTypesOrOperations(this.parent);
            Host.TreeList.undoRedo.AddRemoveDirDocTypesUndoRedo(this);
            this.Host.RemoveNode(this.ObjectNode);
            return true;
        }
        /// <summary>
        /// Walks from the node up to the root and prepends each folder ancestor's DirName, skipping
        /// non-folder ancestors. For example, file "a.xml" inside folder Y, which is inside X,
        /// gives Path.Combine("X", Path.Combine("Y", "a.xml")). With a null or empty fileName, the
        /// nearest folder starts the path. With no folder ancestors, fileName comes back unchanged.
        /// </summary>
        internal static string GetDirPath(EnvironmentHost Host, TreeListNode node, string fileName = null)
        {
            string s = fileName;
            while (node != null)
            {
                IObjectManager om = Host.GetManager(node);
                DirDocTypesOrOperationsManager manager = om as DirDocTypesOrOperationsManager;
                if (manager != null)
                {
                    if (string.IsNullOrEmpty(s))
                    {
                        s = manager.DirName;
                    }
                    else
                    {
                        s = Path.Combine(manager.DirName, s);
                    }
                }
                node = node.ParentNode;
            }
            return s;
        }
        /// <summary>
        /// Only folder siblings count, compared case-insensitively under the current culture, so an
        /// activity with the same name does not clash.
        /// </summary>
        public bool DirNameExist(DevExpress.XtraTreeList.Nodes.TreeListNodes nodes, string dirName)
        {
            foreach (TreeListNode node in nodes)
            {
                IObjectManager om = this.Host.GetManager(node);
                DirDocTypesOrOperationsManager manager = om as DirDocTypesOrOperationsManager;
                if ((manager != null) && dirName.Equals(manager.DirName, StringComparison.CurrentCultureIgnoreCase))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Rejects null, empty, and any character from Path.GetInvalidFileNameChars, since
        /// GetDirPath uses the name as a path segment.
        /// </summary>
        public bool CheckPathName(string pathName)
        {
            if (string.IsNullOrEmpty(pathName))
                return false;
            char[] illegalChars = Path.GetInvalidFileNameChars();
            foreach (char c in illegalChars)
            {
                if (pathName.Contains(c))
                    return false;
            }
            return true;
        }
        private static Dictionary<string, IActivity> GetFieldNames(IParentDirDocTypesOrOperations parent)
        {
            LinkDirDocTypesOrOperations(parent);
            return parent.DocTypesOrOperations.OfType<IActivity>().ToDictionary(a => a.Name);
        }
        /// <summary>
        /// Siblings are taken from the parent of the tree's currently focused node, not from this
        /// folder's own node.
        /// </summary>
        public bool DirNameExist(string dirName)
        {
            TreeListNodes nodes = this.parent.ParentManager.ObjectNode.TreeList.FocusedNode.ParentNode.Nodes;
            return this.DirNameExist(nodes, dirName);
        }
        /// <summary>
        /// An unchanged name is accepted before trimming or any check, so " A" against "A" still
        /// goes through the checks. The trimmed name is then tested for being empty, for letters,
        /// digits and spaces only, for invalid file characters, and for a sibling duplicate. Each
        /// failure shows a message, returns false and leaves DirName as it was. On success the host
        /// is notified and the view redrawn.
        /// </summary>
        public override bool SetName(string name, string oldName)
        {
            if (name == oldName)
                return true;
            name = name.Trim();
            if (string.IsNullOrEmpty(name))
            {
                MessageBox.Show(TR.Translate("BLJarQ-2264","you cannot write a folder with an empty name"));
                return false;
            }
            if (!name.IsLettersOrDigitsOrSpace())
            {
                MessageBox.Show(TR.Translate("BLLpwA-2504","The name must contain only letters and numbers and spaces!"));
                return false;
            }
            if (!this.CheckPathName(name))
            {
                MessageBox.Show(TR.Translate("BLLpwA-2505","The name contains invalid characters!"));
                return false;
            }
            if (this.DirNameExist(name))
            {
                MessageBox.Show(string.Format(TR.Translate("BLJatg-2266","A folder named '{0}' already exists"), name));
                return false;
            }
            this.DirName = name;
            this.Host.NotifyChanged(this);
            this.UpdateView();
            return true;
        }
        public override void Paste(IObjectManager om)
        {
            base.Paste(om, Host.DocumentTypesHost);
        }
        public override TreeListNode PasteItem(object pasteObj)
        {
            // A clashing name is replaced using the direct child nodes of the parent manager's
            // root. A DocumentType's Alias is always passed through FindNewName as well.
            if (pasteObj is IActivity)
            {
                IActivity activity = (IActivity)pasteObj;
                if (!Host.DocumentTypesHost.IsUniqueName(activity, activity.Name, "Name", this.parent.ParentManager.ObjectNode.Nodes))
                {
                    activity.Name = Host.DocumentTypesHost.FindNewName(activity.Name, "Name", this.parent.ParentManager.ObjectNode.Nodes);
                }
                DocumentType docType = activity as DocumentType;
                if (docType != null)
                    docType.Alias = Host.DocumentTypesHost.FindNewName(docType.Alias, "Alias", this.parent.ParentManager.ObjectNode.Nodes);

                ActivityManager om = this.parent.CreateIActivityManager(activity);
                // The default position is just after the leading folders, which keeps pasted
                // activities below subfolders.
                int lastDirPosition = GetLastDirPosition(this.Host, this.ObjectNode);
                if (this.Host.SelectedObject is IActivity)
                {
                    TreeListNode selectedNode = this.Host.GetView(this.Host.SelectedObject);
                    // A selected activity that is not a child of this folder gives IndexOf -1, so
                    // the position becomes 0. One at index 3 gives 4, placing the paste right
                    // after it.
                    lastDirPosition = (this.ObjectNode.Nodes.IndexOf(selectedNode)) + 1;
                }
                TreeListNode node = Host.DocumentTypesHost.AddNode(om, this.ObjectNode, lastDirPosition);
                Host.SelectNewNode(node);
                // The Contains check keeps the flat collection free of duplicates, and the index
                // afterward is what the connected debugger receives.
                if (!parent.DocTypesOrOperations.Contains(activity))
                    parent.DocTypesOrOperations.Add(activity);
                int index = parent.DocTypesOrOperations.IndexOf(activity);
                DocumentTypeManager dtm = om as DocumentTypeManager;
                if (dtm != null && Debugger.Instance.Connected)
                {
                    Debugger.Instance.DocumentTypeAdd(index, dtm);
                }
                return node;
            }
            else
                throw new InvalidOperationException("pasteObj must be DocumentType");
        }
        public override void OnChildManagerRemoved(IObjectManager om)
        {
            // The child's object leaves the parent's flat collection before the base class handles
            // the removal.
            object o = om.Object;
            if (this.parent.DocTypesOrOperations.Contains(o))
                this.parent.DocTypesOrOperations.Remove(o);
            base.OnChildManagerRemoved(om);
        }

        /// <summary>
        /// Recurses through every nested folder, so new names are unique across the whole subtree
        /// and not just among siblings. Managers are read from node.Tag, and the set uses the
        /// default case-sensitive comparer.
        /// </summary>
        static HashSet<string> CollectDirNames(ObjectManager manager, HashSet<string> result = null)
        {
            if (result == null)
                result = new HashSet<string>();
            foreach (TreeListNode node in manager.ObjectNode.Nodes)
            {
                DirDocTypesOrOperationsManager dm = node.Tag as DirDocTypesOrOperationsManager;
                if (dm != null)
                {
                    result.Add(dm.DirName);
                    CollectDirNames(dm, result);
                }
            }
            return result;
        }
        /// <summary>
        /// Returns the requested name if no folder uses it. Otherwise the base is the translated
        /// "Folder" (or dirName + "!!!"), followed by a counter starting at 1. For example, with
        /// Folder1 and Folder2 present and no dirName, the result is Folder3; a taken "A" gives
        /// "A!!!1".
        /// </summary>
        internal static string FindNewDirName(ObjectManager manager, string dirName = null)
        {
            HashSet<string> dirNames = CollectDirNames(manager);
            if (dirName != null && !dirNames.Contains(dirName))
                return dirName;

            string f = TR.Translate("BLLpuA-2503", "Folder");
            if (dirName != null)
                f = dirName + "!!!";
            int i = 0;
            string result;
            do
            {
                result = f + (++i).ToString();
            }
            while (dirNames.Contains(result));
            return result;
        }
        /// <summary>
        /// Counts folder children anywhere among the nodes, not just leading ones. Used as the
        /// insert index, this puts a new folder after the existing folders when folders come first.
        /// </summary>
        internal static int FindIndexForInsert(ObjectManager manager, DevExpress.XtraTreeList.Nodes.TreeListNodes nodes)
        {
            int index = 0;
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in nodes)
            {
                IObjectManager om = manager.Host.GetManager(node);
                if (om != null && om is DirDocTypesOrOperationsManager)
                    ++index;
            }

            return index;
        }
        /// <summary>
        /// Creates an empty folder. Unless given, the collection comes from the parent's factory,
        /// the parent node is the root manager's node, and the name is a unique one. Always returns
        /// true.
        /// </summary>
        internal static bool AddDirActivites(IParentDirDocTypesOrOperations parentManager, DevExpress.XtraTreeList.Nodes.TreeListNode parentNode = null, System.Collections.IList obj = null, string DirName = null, bool isUndoRedo = false)
        {
            if (obj == null)
                obj = parentManager.CreateCollectionBase();
            EnvObjectManager parentManagerEOM = parentManager.ParentManager;
            if (parentNode == null)
                parentNode = parentManagerEOM.ObjectNode;
            int index = FindIndexForInsert(parentManagerEOM, parentNode.Nodes);
            if (string.IsNullOrEmpty(DirName))
                DirName = FindNewDirName(parentManagerEOM);
            TreeListNode node = parentManagerEOM.Host.TreeList.AppendNode(new object[] { "DirNameПолей" }, parentNode);
            DirDocTypesOrOperationsManager om = new DirDocTypesOrOperationsManager(parentManager, obj, parentManagerEOM.Host, DirName);
            // AppendNode adds the node at the end, so it is moved to just after the existing
            // folders.
            parentManagerEOM.Host.TreeList.SetNodeIndex(node, index);

            parentManagerEOM.Host.Associate(om, node);
            EnvironmentHost envHost = parentManagerEOM.Host;

            // When isUndoRedo is set, no paste entry is recorded.
            if (!isUndoRedo && envHost != null)
                envHost.TreeList.undoRedo.AddPaste(envHost, node);

            om.UpdateView();
            IProjectFolderService Projservice = parentManager.GetProjectFolderService();
            if (parentNode != null)
            {
                DirName = DirDocTypesOrOperationsManager.GetDirPath(parentManager.Host, parentNode, DirName);
            }

            parentManagerEOM.Host.NotifyChanged(om);
            // The new folder ends up selected after the host has been told of the change.
            UndoRedo.SetSelectedNode(parentManagerEOM.Host, node);
            return true;
        }
        /// <summary>
        /// Builds a folder node with a fresh collection, sorts the children with the parent's
        /// comparison, and recurses into subfolders. Leaf names are looked up in dict; leaves not
        /// found there are skipped. Each placed activity is removed from dict, and the caller
        /// counts on that to find activities that were never placed.
        /// </summary>
        internal static TreeListNode AddActivities(IParentDirDocTypesOrOperations parent, DirDocTypesOrOperationsNode activitiesNode, Dictionary<string, IActivity> dict, TreeListNode rootNode, bool checkUniqueFieldName = false)
        {
            string dirName = activitiesNode.Name;
            System.Collections.IList collection = parent.CreateCollectionBase();
            EnvironmentHost envHost = parent.Host;
            DocumentTypesHost dth = envHost.DocumentTypesHost;
            EnvironmentTree tree = envHost.TreeList;
            TreeListNode dirNode = tree.AppendNode(new object[] { "DirNameDocTypesOrOperations" }, rootNode);
            DirDocTypesOrOperationsManager om = new DirDocTypesOrOperationsManager(parent, collection, envHost, dirName);
            dth.Associate(om, dirNode);
            om.UpdateView();

            activitiesNode.Nodes.Sort(parent.ComparisonNodes);
            foreach (DirDocTypesOrOperationsNode dirFieldNode in activitiesNode.Nodes)
            {
                if (dirFieldNode.IsDir)
                {
                    AddActivities(parent, dirFieldNode, dict, dirNode, checkUniqueFieldName);
                }
                else
                {
                    CreateActivityNode(parent, dirNode, dth, dict, dirFieldNode, collection);
                }
            }
            return dirNode;
        }
        /// <summary>
        /// Unlike the dictionary overload, leaves carry their IActivity directly and children are
        /// sorted with the fixed Comparison. A caller-supplied collection is used only for this
        /// folder; subfolders always get a new one.
        /// </summary>
        internal static TreeListNode AddActivities(IParentDirDocTypesOrOperations parent, DirDocTypesOrOperationsNode activitiesNode, TreeListNode rootNode, System.Collections.IList collection = null)
        {
            string dirName = activitiesNode.Name;
            if (collection == null)
            {
                collection = parent.CreateCollectionBase();
            }
            EnvironmentHost envHost = parent.Host;
            DocumentTypesHost dth = envHost.DocumentTypesHost;
            EnvironmentTree tree = envHost.TreeList;
            TreeListNode dirNode = tree.AppendNode(new object[] { "DirNameDocTypesOrOperations" }, rootNode);
            DirDocTypesOrOperationsManager om = new DirDocTypesOrOperationsManager(parent, collection, envHost, dirName);
            dth.Associate(om, dirNode);
            om.UpdateView();

            activitiesNode.Nodes.Sort(DirDocTypesOrOperationsNode.Comparison);
            foreach (DirDocTypesOrOperationsNode dirFieldNode in activitiesNode.Nodes)
            {
                if (dirFieldNode.IsDir)
                {
                    AddActivities(parent, dirFieldNode, dirNode, null);
                }
                else
                {
                    CreateActivityNode(parent, dirNode, dth, dirFieldNode, collection);
                }
            }
            return dirNode;
        }

        internal static void BuildDirDocTypesOrOperationsBranch(IParentDirDocTypesOrOperations parent, TreeList treeList, TreeListNode rootNode, DocumentTypesHost documentTypesHost)
        {
            System.Collections.IList collection = parent.DocTypesOrOperations;
            Dictionary<string, IActivity> dict;
            // ToDictionary throws if two activities share a name.
            if (collection != null)
                dict = collection.OfType<IActivity>().ToDictionary(a => a.Name);
            else
                dict = new Dictionary<string, IActivity>();

            List<DirDocTypesOrOperationsNode> nodesWithoutDirs = new List<DirDocTypesOrOperationsNode>();
            IProjectFolderService s = parent.GetProjectFolderService();
            List<DirDocTypesOrOperationsNode> nodes = s.GetNodes();
            // Folders are built first and root-level files are added after, so folders sit above
            // loose activities under the root.
            nodes.Sort(parent.ComparisonNodes);
            foreach (DirDocTypesOrOperationsNode node in nodes)
            {
                if (!node.IsDir)
                {
                    nodesWithoutDirs.Add(node);
                    continue;
                }
                AddActivities(parent, node, dict, rootNode);
            }
            foreach (DirDocTypesOrOperationsNode node in nodesWithoutDirs)
            {
                CreateActivityNode(parent, rootNode, documentTypesHost, dict, node);
            }
            //Add operations added by the user outside the project file
            if (collection != null)
            foreach (var operation in collection.OfType<IActivity>().OrderBy(a => a.Name))
            {
                // Names still in dict are ones no project node consumed; they are added under the
                // root in name order with FilePath cleared. For example, with collection {A, B, C}
                // and the service listing folder F holding A plus file B, only C is added here.
                if (dict.ContainsKey(operation.Name))
                {
                    operation.FilePath = null;
                    AddActivityToNode(operation, parent, rootNode, documentTypesHost, null);
                }
            }
        }
        /// <summary>
        /// Creates the manager, adds the activity to the collection only if given and not already
        /// there, then creates the view under rootNode and the child managers.
        /// </summary>
        private static void AddActivityToNode(IActivity activity, IParentDirDocTypesOrOperations parent, TreeListNode rootNode, DocumentTypesHost documentTypesHost, System.Collections.IList collection)
        {
            ActivityManager om = parent.CreateIActivityManager(activity);
            if (collection != null && !collection.Contains(activity))
                collection?.Add(activity);
            documentTypesHost.CreateView(rootNode, om);
            documentTypesHost.RecursiveCreateObjectManagers(om);
        }
        private static void CreateActivityNode(IParentDirDocTypesOrOperations parent, TreeListNode rootNode, DocumentTypesHost documentTypesHost, DirDocTypesOrOperationsNode node, System.Collections.IList collection = null)
        {
            // FilePath is taken from the node's FullFileName.
            IActivity activity = node.Activity;
            activity.FilePath = node.FullFileName;
            AddActivityToNode(activity, parent, rootNode, documentTypesHost, collection);
        }
        private static void CreateActivityNode(IParentDirDocTypesOrOperations parent, TreeListNode rootNode, DocumentTypesHost documentTypesHost, Dictionary<string, IActivity> dict, DirDocTypesOrOperationsNode node, System.Collections.IList collection = null)
        {
            string name = node.Name;
            // A missing name returns without doing anything. Unlike AddActivityToNode, the Add
            // below has no Contains check.
            if (!dict.ContainsKey(name))
            {
                return;
            }
            IActivity activity = dict[name];
            activity.FilePath = node.FullFileName;
            ActivityManager om = parent.CreateIActivityManager(activity);
            collection?.Add(activity);
            documentTypesHost.CreateView(rootNode, om);
            documentTypesHost.RecursiveCreateObjectManagers(om);
            // Removing the name marks the activity as placed.
            dict.Remove(name);
        }
        /// <summary>
        /// Recurses into folders and appends each activity in depth-first tree order, linking it to
        /// its node; it does not clear the collection.
        /// </summary>
        internal static void LinkDirName(IParentDirDocTypesOrOperations parent, EnvironmentHost host, System.Collections.IList collection, TreeListNode rootNode)
        {
            foreach (TreeListNode node in rootNode.Nodes)
            {
                IObjectManager om = host.GetManager(node);
                if (om is DirDocTypesOrOperationsManager)
                {
                    LinkDirName(parent, host, collection, node);
                }
                else
                {
                    IActivity activity = om.Object as IActivity;
                    parent.LinkActivity(activity, node);
                    collection.Add(activity);
                }
            }
        }

        /// <summary>
        /// Rebuilds the parent's flat collection from the tree under the parent manager's node.
        /// </summary>
        internal static void LinkDirDocTypesOrOperations(IParentDirDocTypesOrOperations parent)
        {
            EnvObjectManager parentManager = parent.ParentManager;
            EnvironmentHost host = parent.Host;
            System.Collections.IList mixedCollection = parent.DocTypesOrOperations;
            TreeListNode rootNode = parentManager.ObjectNode;
            LinkDirDocTypesOrOperations(parent, host, mixedCollection, rootNode);
        }
        /// <summary>
        /// Clears the collection and refills it in depth-first tree order; for example, root [F[A,
        /// B], C] yields [A, B, C].
        /// </summary>
        internal static void LinkDirDocTypesOrOperations(IParentDirDocTypesOrOperations parent, EnvironmentHost host, System.Collections.IList collection, TreeListNode rootNode)
        {
            collection?.Clear();
            foreach (TreeListNode node in rootNode.Nodes)
            {
                IObjectManager om = host.GetManager(node);
                if (om is DirDocTypesOrOperationsManager)
                {
                    LinkDirName(parent, host, collection, node);
                }
                else
                {
                    IActivity activity = om.Object as IActivity;
                    parent.LinkActivity(activity, node);
                    collection.Add(activity);
                }
            }
        }
        /// <summary>
        /// Counts only the leading folder children and stops at the first non-folder. For example,
        /// [F1, F2, A, F3] gives 2, where FindIndexForInsert gives 3.
        /// </summary>
        internal static int GetLastDirPosition(EnvironmentHost host, TreeListNode parentNode)
        {
            int lastDirPosition = 0;
            foreach (object element in parentNode.Nodes)
            {
                var oldManager = host.GetManager(element);
                if (oldManager is DirDocTypesOrOperationsManager)
                {
                    lastDirPosition++;
                }
                else
                {
                    break;
                }
            }
            return lastDirPosition;
        }
    }
}
