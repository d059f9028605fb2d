/*
 * Undoes and redoes the deletion of a directory of document types or operations. The constructor
 * snapshots the directory into a tree of plain nodes that holds subdirectory names and activities.
 * It also removes each activity found from the owner's list, so building the object already
 * changes that list. Undo rebuilds the directory from the snapshot at its old index. Redo deletes
 * the node again and detaches every manager beneath it.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// Undo/Redo для директорий с типами документов
    /// </summary>
    internal class UndoRedoDirDocTypes : UndoRedoBase
    {
        private Dictionary<string, IActivity> allActivites;
        private DirDocTypesOrOperationsNode rootNode;
        private DirDocTypesOrOperationsManager sourceManager;
        private ObjectManager parentManager;
        private EnvironmentHost host;
        private TreeListNode parentNode;
        private Object obj;
        private int index;
        private TreeListNode redoNode;
        private System.Collections.IList collection;

        internal IParentDirDocTypesOrOperations owner { get; set; }
        

        /// <summary>
        /// Depth first, subdirectories become directory nodes that are filled recursively, and
        /// activities become leaf nodes. For example, a directory A holding subdirectory B with
        /// activity X, plus activity Y, becomes A{B{X}, Y}. Nodes whose manager fits neither type
        /// are skipped.
        /// </summary>
        private void CollectNodes(DirDocTypesOrOperationsNode rootNode, TreeListNodes nodes, EnvironmentHost host)
        {
            foreach (TreeListNode node in nodes)
            {
                IObjectManager objectManager = host.GetManager(node);
                DirDocTypesOrOperationsManager manager = objectManager as DirDocTypesOrOperationsManager;
                if (manager != null)
                {
                    DirDocTypesOrOperationsNode newRootNode = new DirDocTypesOrOperationsNode(manager.DirName, true);
                    rootNode.Nodes.Add(newRootNode);
                    CollectNodes(newRootNode, node.Nodes, host);
                }
                else
                {
                    ActivityManager activityManager = objectManager as ActivityManager;
                    if (activityManager != null)
                    {
                        IActivity activity = activityManager.Object as IActivity;
                        DirDocTypesOrOperationsNode newRootNode = new DirDocTypesOrOperationsNode(activity.Name, false);
                        newRootNode.Activity = activity;
                        rootNode.Nodes.Add(newRootNode);

                        // The activity leaves the owner's list now and stays only in the snapshot
                        // until Undo re-adds it.
                        if (owner.DocTypesOrOperations.Contains(activity))
                        {
                            owner.DocTypesOrOperations.Remove(activity);
                        }
                    }
                }
            }
        }

        private void CollectActivities()
        {
            rootNode = new DirDocTypesOrOperationsNode(sourceManager.DirName, true);
            CollectNodes(rootNode, sourceManager.ObjectNode.Nodes, host);
        }

        /// <summary>
        /// The directory must still be in the tree, because its parent, index and children are read
        /// here.
        /// </summary>
        internal UndoRedoDirDocTypes(DirDocTypesOrOperationsManager sourceManager)
        {
            this.sourceManager = sourceManager;

            host = sourceManager.Owner.Host;
            TreeListNode node = sourceManager.ObjectNode;
            parentNode = node.ParentNode;
            obj = sourceManager.Object;
            collection = obj as System.Collections.IList;
            index = parentNode.Nodes.IndexOf(node);
            parentManager = host.GetManager(parentNode) as ObjectManager;  
            owner = sourceManager.Owner;
            CollectActivities();
        }

        public override void Undo()
        {
            // Parent manager and node are re-resolved, because Redo and Undo may have recreated
            // them, and later Redo calls use this parentNode.
            parentManager = host.GetManager(parentManager.Object) as ObjectManager;
            
            parentNode = parentManager.ObjectNode;
            
            try
            {
                host.TreeList.BeginUpdate();

                // Rebuilds the whole subtree from the snapshot, with the batch kept inside
                // BeginUpdate/EndUpdate so the tree redraws once.
                TreeListNode dirNode = DirDocTypesOrOperationsManager.AddActivities(owner, rootNode, parentNode, collection);
                parentNode.TreeList.SetNodeIndex(dirNode, index);

                UndoRedo.SetSelectedNode(host, dirNode);
            }
            finally
            {
                host.TreeList.EndUpdate();
            }
        }

        /// <summary>
        /// Post-order: children are detached before their parent, and activities are also taken out
        /// of the owner's list, matching the state the constructor left behind.
        /// </summary>
        private void DeassociateChildNodes(ObjectManager manager)
        {
            if (manager == null)
            {
                return;
            }
                
            TreeListNode node = manager.ObjectNode;
            foreach (TreeListNode childNode in node.Nodes)
            { 
                ObjectManager childObjectManager = host.GetManager(childNode) as ObjectManager;
                DeassociateChildNodes(childObjectManager);

                ActivityManager activityManager = childObjectManager as ActivityManager;
                if (activityManager != null)
                {
                    Object obj = activityManager.Object;
                    if (owner.DocTypesOrOperations.Contains(obj))
                    {
                        owner.DocTypesOrOperations.Remove(obj);
                    }
                }
                host.Deassociate(childObjectManager);
            }
            host.Deassociate(manager);
        }

        /// <summary>
        /// Deletes the node before detaching its managers, so the managers are looked up on the
        /// children while they are still registered.
        /// </summary>
        public override void Redo()
        {
            ObjectManager objectManager = host.GetManager(obj) as ObjectManager;
            redoNode = objectManager.ObjectNode;
            
            IObjectManager parent = host.GetManager(parentNode);

            UndoRedo.DeleteNode(host, redoNode);
            DeassociateChildNodes(objectManager);            

            if (parent != null)
            {
                parent.OnChildManagerRemoved(objectManager);
            }

            host.NotifyChanged(parent);
        }
    }
}
