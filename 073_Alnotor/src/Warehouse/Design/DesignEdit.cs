/*
 * Undo and redo commands for edits in a tree-based designer: editable text, property values,
 * names, action directions, node removal, and node moves within or between parents. Each command
 * captures the edited object and its before and after state when it is built. On Undo or Redo,
 * most commands look the object's manager or node up again through the host by that object, rather
 * than reusing the captured instance. After applying a value, they refresh the manager's view and
 * notify the host. The move commands need Undo to run before Redo, because Undo records the
 * position that Redo returns to.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Switches a manager's editable text between the value held before the edit and the new value,
	/// applying each through OnValueChanged.
	/// </summary>
	public class ObjectManagerEditableTextUndoRedo : UndoRedoBase
	{
		private ObjectManager objectManager;

		private string oldValue;

		private string newValue;

		private DesignHost host;

		private object editedObject;

		public ObjectManagerEditableTextUndoRedo(ObjectManager objectManager, string newValue)
		{
			this.objectManager = objectManager;
			// The old text is read only when the manager is an ActionManager; for any other
			// manager oldValue stays null, and Undo passes null to OnValueChanged.
			this.oldValue = (objectManager as ActionManager)?.GetEditableText();
			this.newValue = newValue;
			this.host = this.objectManager.Host;
			this.editedObject = objectManager.Object;
		}

		public override void Redo()
		{
			// The manager is resolved again from the edited object on every call, so a manager
			// replaced since construction is not used.
			this.objectManager = (this.host.GetManager(this.editedObject) as ObjectManager);
			this.objectManager.OnValueChanged(this.newValue);
		}

		public override void Undo()
		{
			this.objectManager = (this.host.GetManager(this.editedObject) as ObjectManager);
			this.objectManager.OnValueChanged(this.oldValue);
		}
	}
	/// <summary>
	/// Reverts or reapplies one property value set through a PropertyGrid, writing through the
	/// PropertyDescriptor onto the edited object.
	/// </summary>
	public class SetPropertyUndoRedo : UndoRedoBase
	{
		private ObjectManager om;

		private PropertyDescriptor propertyDescriptor;

		private object oldValue;

		private object newValue;

		private PropertyGrid propertyGrid;

		private DesignHost host;

		private object editedObject;

		public SetPropertyUndoRedo(PropertyGrid propertyGrid, IObjectManager om, PropertyDescriptor propertyDescriptor, object oldValue)
		{
			this.propertyGrid = propertyGrid;
			this.om = (om as ObjectManager);
			this.host = this.om.Host;
			this.propertyDescriptor = propertyDescriptor;
			this.oldValue = oldValue;
			// The new value is read from the object at construction, so this command must be built
			// after the property has been set; the caller supplies the value from before the edit.
			this.newValue = propertyDescriptor.GetValue(om.Object);
			this.editedObject = om.Object;
		}

		/// <summary>
		/// Re-resolves the manager, refreshes its view, notifies the host, then repaints the grid
		/// so it shows the value just written.
		/// </summary>
		private void Update()
		{
			this.om = this.host.GetManager(this.editedObject) as ObjectManager;
			this.om.UpdateView();
			this.om.Host.NotifyChanged(this.om);
			this.propertyGrid.Refresh();
		}

		public override void Redo()
		{
			this.propertyDescriptor.SetValue(this.editedObject, this.newValue);
			this.Update();
		}

		public override void Undo()
		{
			this.propertyDescriptor.SetValue(this.editedObject, this.oldValue);
			this.Update();
		}
	}

	/// <summary>
	/// Renames an object and renames it back; SetName receives the name to apply followed by the
	/// name being replaced.
	/// </summary>
	public class SetNameUndoRedo : UndoRedoBase
	{
		private ObjectManager om;

		private object editedObject;

		private string oldName;

		private string newName;

		private EnvironmentHost host;

		public SetNameUndoRedo(EnvironmentHost host, IObjectManager om, string newName, string oldName)
		{
			this.host = host;
			this.om = (om as ObjectManager);
			this.oldName = oldName;
			this.newName = newName;
			this.editedObject = om.Object;
		}

		private void Update()
		{
			this.om = this.host.GetManager(this.editedObject) as ObjectManager;
			this.om.UpdateView();
			this.om.Host.NotifyChanged(this.om);
		}

		public override void Redo()
		{
            // The manager is looked up here for SetName and again inside Update.
            this.om = this.host.GetManager(this.editedObject) as ObjectManager;
			this.om.SetName(this.newName, this.oldName);
            Update();
		}

		public override void Undo()
		{
			om = host.GetManager(editedObject) as ObjectManager;
			// Undo swaps the arguments, restoring oldName over newName.
			om.SetName(oldName, newName);
			Update();
		}
	}

	/// <summary>
	/// Retargets an ActionDirection. The direction object itself is kept, unlike the other
	/// commands, which re-resolve their object through the host.
	/// </summary>
	public class DirectionUndoRedo : UndoRedoBase
	{
		private ActionDirection direction;

		private string oldName;

		private string newName;

		private EnvironmentHost host;

		public DirectionUndoRedo(EnvironmentHost host, ActionDirection direction, string newName)
		{
			this.host = host;
			// The previous target is read when the command is built, so construction must happen
			// before SetNewTarget is called; AddSetNewDirection skips the command entirely when
			// the target does not change.
			this.oldName = direction.Direction;
			this.newName = newName;
			this.direction = direction;
		}

		private void Update()
		{
			// The refresh goes to the manager of the action that owns the direction, not to the
			// direction itself.
			ObjectManager objectManager = this.host.GetManager(this.direction.Action) as ObjectManager;
			objectManager.UpdateView();
			objectManager.Host.NotifyChanged(objectManager);
		}

		public override void Redo()
		{
			this.direction.SetNewTarget(this.newName);
			this.Update();
		}

		public override void Undo()
		{
			this.direction.SetNewTarget(this.oldName);
			this.Update();
		}
	}

	/// <summary>
	/// Re-deletes a removed tree node on Redo and restores it at its former position on Undo.
	/// </summary>
	public class RemoveNodeUndoRedo : UndoRedoBase
	{
		private TreeListNode parentNode;

		private object removedObject;

		private object parentObj;

		private int index;

		private TreeListNodes owner;

		private ObjectManager parentManager;

		private DesignHost host;

		private ObjectManager objectManager;

		private string nodeName;

		private TreeListNode redoNode = null;

		public RemoveNodeUndoRedo(DesignHost host, TreeListNode node)
		{
			this.host = host;
			this.parentNode = node.ParentNode;
			this.objectManager = (host.GetManager(node) as ObjectManager);
			this.nodeName = node.GetDisplayText(0);
			this.removedObject = this.objectManager.Object;
			// This sibling index is reapplied on Undo, so the restored node returns to the slot it
			// left.
			this.index = this.parentNode.Nodes.IndexOf(node);
			this.parentManager = (host.GetManager(this.parentNode) as ObjectManager);
			this.parentObj = this.parentManager.Object;
		}

		/// <summary>
		/// Finds the node currently showing the removed object and deletes it, moving the selection
		/// first. The manager is then detached from the host and the parent manager is told its
		/// child went away. Any exception is caught and ignored.
		/// </summary>
		public override void Redo()
		{
			try
			{
				ObjectManager objectManager = this.host.GetManager(this.removedObject) as ObjectManager;
				this.redoNode = objectManager.ObjectNode;
				IObjectManager parentObjectManager = this.host.GetManager(this.parentNode);
				UndoRedo.DeleteNode(this.host, this.redoNode);
				if (objectManager != null)
                {
					this.host.Deassociate(objectManager);
                }
                if (parentObjectManager != null)
                {
                    parentObjectManager.OnChildManagerRemoved(objectManager);
				}
				this.host.NotifyChanged(parentObjectManager);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Restores a whole directory-fields collection through PasteDirFields under its saved
		/// display name, puts the node back at its saved index, and selects it.
		/// </summary>
		private void UndoDirField()
		{
			this.redoNode = DirFieldsManager.PasteDirFields(this.parentManager, this.removedObject as FieldInfoCollection, this.nodeName);
			this.redoNode.TreeList.SetNodeIndex(this.redoNode, this.index);
			UndoRedo.SetSelectedNode(this.host, this.redoNode);
		}

		/// <summary>
		/// All tree changes run between BeginUpdate and EndUpdate; the finally block ends the
		/// update even when a restore step throws.
		/// </summary>
		public override void Undo()
		{
			try
			{
				this.host.TreeList.BeginUpdate();
				// Parents that are DocumentTypesManager or OperationsManager keep the manager
				// captured at construction; for any other parent, the current manager is found
				// again from the parent object.
				if (!(this.parentManager is DocumentTypesManager) && !(this.parentManager is OperationsManager))
                {
					this.parentManager = (this.host.GetManager(this.parentObj) as ObjectManager);
				}
				this.parentNode = this.parentManager.ObjectNode;
				// There are three restore paths: the removed item was a directory-fields
				// collection, it was a single field under one, or it is any other object, which is
				// pasted into its parent.
				if (this.objectManager is DirFieldsManager)
				{
					this.UndoDirField();
				}
				else
				{
					DirFieldsManager dirFieldsManager = this.parentManager as DirFieldsManager;
					if (dirFieldsManager != null)
					{
						this.redoNode = dirFieldsManager.AddField(this.removedObject as FieldInfo);
						this.redoNode.TreeList.SetNodeIndex(this.redoNode, this.index);
						UndoRedo.SetSelectedNode(this.host, this.redoNode);
					}
					else
					{
                        // After pasting, the backing collection is brought in line with the tree.
                        // The object is added if it is absent, then moved from its current index
                        // to the saved one.
                        this.redoNode = this.parentManager.PasteItem(this.removedObject);
                        this.parentNode.TreeList.SetNodeIndex(this.redoNode, this.index);
                        var collection = ObjectManager.GetCollection(this.parentManager);
						if (collection != null)
						{
							if (collection.IndexOf(this.removedObject) == -1)
								collection.Add(this.removedObject);
							
							collection.ChangeItemIndex(collection.IndexOf(this.removedObject), this.index);
						}
						this.parentNode.TreeList.MakeNodeVisible(this.redoNode);
						// Managers for the restored object are created before selection, because
						// SetSelectedNode looks up the node's manager through the host.
						this.host.RecursiveCreateObjectManagers(this.removedObject, true);
						this.host.UpdateView(this.removedObject);
						UndoRedo.SetSelectedNode(this.host, this.redoNode);
					}
				}
			}
			finally
			{
				this.host.TreeList.EndUpdate();
			}
		}
	}
	/// <summary>
	/// Reorders a node among siblings of the same parent, keeping the tree and the parent's backing
	/// collection in step.
	/// </summary>
	public class MoveNodeInParentUndoRedo : UndoRedoBase
	{
		private EnvironmentHost host;

		private TreeListNode sourceNode;

		private int sourceInd;

		/// <summary>
		/// A value of -1 means no Undo has recorded a target yet, so Redo does nothing. Example: a
		/// node at index 1 when the command is built and found at index 3 on Undo gives redoIndex
		/// 3; Undo moves it from 3 to 1 and Redo moves it from 1 back to 3.
		/// </summary>
		private int redoIndex = -1;

		private ObjectManager parentManager;

		private object movedObject;

		/// <summary>
		/// The UndoRedo history sets this flag when the command is part of a group, so that single
		/// moves do not each change the selection.
		/// </summary>
		internal bool isGroup = false;

		public MoveNodeInParentUndoRedo(EnvironmentHost host, TreeListNode sourceNode)
		{
			this.host = host;
			this.sourceNode = sourceNode;
			this.sourceInd = sourceNode.ParentNode.Nodes.IndexOf(sourceNode);
			this.parentManager = (host.GetManager(sourceNode.ParentNode) as ObjectManager);
			this.movedObject = host.GetManager(sourceNode).Object;
		}

		public override void Redo()
		{
			System.Collections.IList collection = ObjectManager.GetCollection(this.parentManager);
			if (collection == null)
			{
				return;
			}
			if (this.redoIndex == -1)
			{
				return;
			}
			// A node with no TreeList has been detached; the live node is found again through the
			// moved object's manager.
			if (this.sourceNode.TreeList == null)
            {
                this.sourceNode = (this.host.GetManager(this.movedObject) as ObjectManager).ObjectNode;
			}
			int currentIndex = collection.IndexOf(this.movedObject);
			// The collection and the tree are reordered only when the object is still in the
			// collection.
			if (currentIndex > -1)
			{
				collection.ChangeItemIndex(currentIndex, this.redoIndex);
				this.host.TreeList.SetNodeIndex(this.sourceNode, this.redoIndex);
			}
            if (!isGroup)
            {
                UndoRedo.SetSelectedNode(this.host, this.sourceNode);
            }
            
		}

		public override void Undo()
		{
			System.Collections.IList collection = ObjectManager.GetCollection(this.parentManager);
			if (collection == null)
			{
				return;
			}
			object sourceObject = this.host.GetManager(this.sourceNode).Object;
			this.redoIndex = collection.IndexOf(sourceObject);
			if (this.redoIndex > -1)
			{
				collection.ChangeItemIndex(this.redoIndex, this.sourceInd);
				this.sourceNode.TreeList.SetNodeIndex(this.sourceNode, this.sourceInd);
			}

			if (!isGroup)
            {
                UndoRedo.SetSelectedNode(this.host, this.sourceNode);
            }
            

		}
	}
	/// <summary>
	/// Moves a node from one parent to another. Undo returns the node to its original parent and
	/// index, and Redo returns it to wherever it sat when Undo ran.
	/// </summary>
	public class MoveNodeInOtherParentUndoRedo : UndoRedoBase
	{
		private EnvironmentHost host;

		private ObjectManager parentManager;

		private TreeListNode sourceNode;

		private TreeListNode parentNode;

		private int sourceInd;

		private int redoInd;

		private TreeListNode redoParentNode;

		private object movedObject;

		private object parentObject;

		private object redoParentObject;

		internal bool isGroup = false;

		public MoveNodeInOtherParentUndoRedo(EnvironmentHost host, TreeListNode sourceNode)
		{
			this.host = host;
			this.sourceNode = sourceNode;
			this.parentNode = sourceNode.ParentNode;
			this.sourceInd = this.parentNode.Nodes.IndexOf(sourceNode);
			this.movedObject = host.GetManager(sourceNode).Object;
			this.parentObject = host.GetManager(this.parentNode).Object;
		}

		/// <summary>
		/// Re-resolves both the moved node and its original parent node from their objects, so Undo
		/// works on the nodes currently in the tree.
		/// </summary>
		private void Restore()
		{
            ObjectManager objectManager = this.host.GetManager(this.movedObject) as ObjectManager;
			this.sourceNode = objectManager.ObjectNode;

			objectManager = (host.GetManager(this.parentObject) as ObjectManager);
			this.parentNode = objectManager.ObjectNode;
		}
		public override void Undo()
		{
			this.Restore();
			// The current parent and index are saved before moving back, and these become the Redo
			// destination.
			this.redoInd = this.sourceNode.ParentNode.Nodes.IndexOf(this.sourceNode);
			this.redoParentNode = this.sourceNode.ParentNode;
			this.redoParentObject = this.host.GetManager(this.redoParentNode).Object;
			// RemoveFromCollection runs while the node is still under its current parent and
			// AddToCollection runs once it sits under the target, so each call receives the node
			// under the parent whose collection it updates.
			this.host.RemoveFromCollection(this.sourceNode);
			this.host.TreeList.MoveNode(this.sourceNode, this.parentNode);
			this.host.TreeList.SetNodeIndex(this.sourceNode, this.sourceInd);
			this.host.AddToCollection(this.sourceNode);
			IObjectManager om = this.host.GetManager(this.sourceNode);
			this.host.NotifyChanged(om);

			if (!isGroup)
			{
                om.UpdateView();
                UndoRedo.SetSelectedNode(this.host, this.sourceNode);
            }
            

		}

		/// <summary>
		/// Redo depends on a prior Undo, because redoParentNode, redoParentObject and redoInd are
		/// only set there. Detached nodes are re-resolved first.
		/// </summary>
		public override void Redo()
		{
			if (this.sourceNode.TreeList == null)
            {
                this.sourceNode = (this.host.GetManager(this.movedObject) as ObjectManager).ObjectNode;
			}
			if (this.redoParentNode.TreeList == null)
            {
                this.redoParentNode = (this.host.GetManager(this.redoParentObject) as ObjectManager).ObjectNode;
			}
			this.host.RemoveFromCollection(this.sourceNode);
			this.host.TreeList.MoveNode(this.sourceNode, this.redoParentNode);
			this.host.TreeList.SetNodeIndex(this.sourceNode, this.redoInd);
			this.host.AddToCollection(this.sourceNode);
			IObjectManager sourceManager = this.host.GetManager(this.sourceNode);
			this.host.NotifyChanged(sourceManager);

			if (!isGroup)
			{
                sourceManager.UpdateView();
                UndoRedo.SetSelectedNode(this.host, this.sourceNode);
            }
		}
	}
}
