/*
 * Reverses and repeats a paste into the tree, putting the item back at the position it held rather
 * than at the end. The constructor captures the pasted node's object, its own manager and its
 * parent manager. Undo removes the node and its manager and records the node's index. Redo
 * rebuilds the node along a path chosen by object and manager type, then restores the index,
 * updates the backing collection and selects the node.
 */
using System;
using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// Функционал Paste (Вставка) с восстановлением предыдущего состояния
    /// (при добавлении не в конец, а в нужное место)
    /// </summary>
    public class PasteUndoRedo : UndoRedoBase
    {
        TreeListNode sourceNode;
        EnvironmentHost host;
        Object obj;
        ObjectManager parentManager;
        ObjectManager objectMananager;
        IParentDirDocTypesOrOperations parentDirDocTypesOrOperations;
        string dirName;

        /// <summary>
        /// Stays -1 until Undo records the real position that Redo reuses.
        /// </summary>
        int redoIndex = -1;
       
        /// <summary>
        /// The directory owner is kept only when the pasted node is a doc-types-or-operations
        /// directory, and it chooses the directory branch in Redo.
        /// </summary>
        internal PasteUndoRedo(EnvironmentHost host, TreeListNode sourceNode)
        {
            this.sourceNode = sourceNode;
            this.host = host;

            objectMananager = host.GetManager(sourceNode) as ObjectManager;
            obj = objectMananager.Object;
            parentManager = host.GetManager(sourceNode.ParentNode) as ObjectManager;
            DirDocTypesOrOperationsManager dirManager = objectMananager as DirDocTypesOrOperationsManager;
            if (dirManager != null)
            {
                parentDirDocTypesOrOperations = dirManager.Owner;
            }
        }

       
        /// <summary>
        /// Shared ending for the field branches: it positions and selects the node but skips the
        /// collection update and manager creation in Redo.
        /// </summary>
        private void FinalRedo(TreeListNode redoNode)
        {
            sourceNode = redoNode;

            redoNode.TreeList.SetNodeIndex(redoNode, redoIndex);
            UndoRedo.SetSelectedNode(host, redoNode);
        }


        /// <summary>
        /// Вставка
        /// </summary>
        public override void Redo()
        {
            // Looks the parent up again by its object, so a manager that replaced the captured one
            // after an undo/redo cycle is used.
            parentManager = host.GetManager(parentManager.Object) as ObjectManager;

            TreeListNode newNode = null;
           
            // Operations and document types get a fresh manager and are added through the
            // document-types host, not the environment host.
            Operation operation = obj as Operation;
            if (operation != null)
            {
                OperationManager oprMan = new OperationManager(operation, host.DocumentTypesHost);
                newNode = host.DocumentTypesHost.AddNode(oprMan, parentManager.ObjectNode);    
            }
            else
            {
                DocumentType docType = obj as DocumentType;
                if (docType != null)
                {
                    DocumentTypeManager docTypeMan = new DocumentTypeManager(docType, host.DocumentTypesHost);
                    newNode = host.DocumentTypesHost.AddNode(docTypeMan, parentManager.ObjectNode);
                }
                else
                {
                    // The pasted item is itself a fields directory, so its fields and name are
                    // re-pasted under the parent.
                    DirFieldsManager dirFieldsMan = objectMananager as DirFieldsManager;
                    if (dirFieldsMan != null)
                    {
                        newNode = DirFieldsManager.PasteDirFields(parentManager, dirFieldsMan.Fields, dirFieldsMan.DirName);
                        FinalRedo(newNode);
                        return;
                    }
                    else
                    {
                        // The parent is a fields directory, so the object is added to it as a
                        // single field.
                        DirFieldsManager parentDirFieldsMan = parentManager as DirFieldsManager;
                        if (parentDirFieldsMan != null)
                        {
                            newNode = parentDirFieldsMan.AddField(obj as FieldInfo);
                            FinalRedo(newNode);
                            return;
                        }
                        else
                        {
                            IParentDirFieldsManager iDirFieldsMan = parentManager as IParentDirFieldsManager;
                            if (iDirFieldsMan != null)        
                            {
                                newNode = iDirFieldsMan.PasteDirFieldOrField(obj);
                                FinalRedo(newNode);
                                return;
                            }
                            else
                            {
                                // Directory contents are re-added as a whole, and this branch
                                // returns before any repositioning or selection.
                                if (parentDirDocTypesOrOperations != null)
                                {
                                    string sourceDirectoryName = (objectMananager as DirDocTypesOrOperationsManager).DirName;
                                    DirDocTypesOrOperationsManager.AddDirActivites(parentDirDocTypesOrOperations, parentManager.ObjectNode, obj as System.Collections.IList,
                                       sourceDirectoryName, true);
                                    return;
                                }
                                else
                                {
                                    newNode = parentManager.PasteItem(obj);
                                }
                            }           
                        }
                    }
                }        
            }

            // Keeps the tree order in step with the collection order below. For example, after an
            // undo at index 2, the node and the object both return to index 2.
            newNode.TreeList.SetNodeIndex(newNode, redoIndex);
            // The object is added only if it is missing, so a repeated Redo does not put a
            // duplicate into the collection.
            System.Collections.IList collection = ObjectManager.GetCollection(parentManager);
            if (collection != null)
            {
                if (collection.IndexOf(obj) == -1)
                {
                    collection.Add(obj);
                }
                collection.ChangeItemIndex(collection.IndexOf(obj), redoIndex);
            }
      
            newNode.TreeList.MakeNodeVisible(newNode);

            // Child managers are created through the same host that added the node.
            if (obj is Operation || obj is DocumentType)
            {
                host.DocumentTypesHost.RecursiveCreateObjectManagers(obj, false);
            }
            else
            {
                host.RecursiveCreateObjectManagers(obj, true);
            }

            host.UpdateView(obj);

            UndoRedo.SetSelectedNode(host, newNode);

            sourceNode = newNode;
        }

        /// <summary>
        /// Отмена вставки
        /// </summary>
        public override void Undo()
        {
            // Found through the object, because the node captured earlier may have been replaced
            // by a later Redo.
            ObjectManager objManager = host.GetManager(obj) as ObjectManager;
            sourceNode = objManager.ObjectNode; 
            // Recorded before deletion, because afterwards the node has no position to read.
            redoIndex = sourceNode.ParentNode.Nodes.IndexOf(sourceNode);

            IObjectManager parent = host.GetManager(sourceNode.ParentNode);

            DirFieldsManager dirFieldsMan = objManager as DirFieldsManager;
            if (dirFieldsMan != null)
            {
                // Fields directories release their fields before their node is deleted.
                dirFieldsMan.LinkAndRemoveFields();
            }

            UndoRedo.DeleteNode(host, sourceNode);
            if (objManager != null)
            {
                host.Deassociate(objManager);
            }
            if (parent != null)
            {
                parent.OnChildManagerRemoved(objManager);
            }

            // The parent is notified even when it could not be resolved and is null.
            host.NotifyChanged(parent);            
        }
    }
}
