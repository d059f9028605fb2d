/*
 * Base class for every designer tree node manager. It links a model object to its TreeListNode
 * through the DesignHost, tracks unsaved changes, and handles the context commands shared by all
 * nodes. CollectCommands fills a CommandCollection for the node under the menu. The two-argument
 * ExecuteCommand then handles the shared commands: reordering, paste, save, debugger, navigation
 * and undo. Any other command goes to the one-argument overload that subclasses extend. Saving
 * walks up the tree to the nearest root saving object. Moving and pasting keep the model
 * collection from GetCollection in the same order as the tree nodes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Compression;
using System.Reflection;
using System.Windows.Forms;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System.Runtime.InteropServices;

using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
	[ComVisible(false)]
	public abstract class ObjectManager : IObjectManager, ICommandHost
	{
		#region members
		private object obj;
		private DesignHost host;
		/// <summary>
		/// This is this manager's own dirty flag; the IsChanged property also looks at child
		/// managers.
		/// </summary>
		protected bool isChanged;
		/// <summary>
		/// One text box is shared by every manager and used only to turn display text into RTF.
		/// </summary>
		private static TemplateTextBox textBoxForRtf;
		/// <summary>
		/// Caches the result of GetCodeRtfText. Null means stale; OnChanged and OnValueChanged set
		/// it to null so the next call rebuilds it.
		/// </summary>
		protected string RtfText;
		#endregion members

		protected ObjectManager(object obj, DesignHost host)
		{
			this.obj = obj;
			this.host = host;
		}

		/// <summary>
		/// A shared placeholder shown in the property grid for managers whose object is null or a
		/// collection.
		/// </summary>
		protected static object propObj = new object();

		abstract public string GetDisplayText();


		#region IObjectManager Members

		public object Object 
		{
			get { return obj; }
		}

		public virtual System.Collections.IList ContentObject
		{
			get { return obj as System.Collections.IList; }
		}

		public DesignHost Host
		{
			get { return host; }
		}

		/// <summary>
		/// Only EnvironmentHost and DocumentTypesHost are accepted, and any other host throws.
		/// Save, GetRootSavingObj, CollectCommands and Paste all call this and inherit that
		/// requirement.
		/// </summary>
		internal EnvironmentHost GetEnvironmentHost()
		{
			if (Host is EnvironmentHost)
				return Host as EnvironmentHost;
			else if (Host is DocumentTypesHost)
				return (Host as DocumentTypesHost).EnvironmentHost;
			else
				throw new InvalidOperationException("Cannot obtain EnvironmentHost.");
		}

		public virtual TreeListNode ObjectNode
		{
			get { return host.GetView(this); }
		}

		public virtual bool OnDoubleClick()
		{
			return false;
		}

		public virtual object PropertiesObject
		{
			get 
			{
				// Don't return itself in case of individual item manager
				if (Object == null || Object is ICollection) 
					return propObj;
				else 
					return Object; 
			}
		}

		public virtual IDesigner GetDesigner()
		{
			return null;
		}

		public virtual string GetToolTipInfo(TreeListHitInfo hit)
		{
			return null;
		}

		public event EventHandler Changed;

		/// <summary>
		/// This check is recursive. The node counts as changed if its own flag is set or if the
		/// manager the host holds for any item of ContentObject reports a change. Every item is
		/// expected to have a registered manager.
		/// </summary>
		public virtual bool IsChanged
		{
			get 
			{ 
				if (isChanged)
					return true;

				if (ContentObject != null)
					foreach (object tobj in ContentObject)
					{
						IObjectManager om = host.GetManager(tobj);
						if (om.IsChanged)
							return true;
					}

				return false; 
			}
		}

		public virtual bool OnChanged()
		{
			// The flag is set and the RTF cache cleared before UpdateView, so the refreshed node
			// shows the new text and changed state. The method then returns false.
			isChanged = true;

			RtfText = null;
			UpdateView();

			if (Changed != null)
				Changed(this, EventArgs.Empty);


			return false;
		}

		public virtual void OnPasted()
		{
		}

		public virtual void OnValueChanged(object o)
		{
			RtfText = null;

			// Only a DocumentTypesHost gets the tree refresh, dirty flag, change notice and event;
			// under other hosts only the RTF cache is dropped.
			if (Host is DocumentTypesHost)
			{
				DocumentTypesHost typesHost = (DocumentTypesHost)host;
				typesHost.UpdateTreeList(ObjectNode);
				isChanged = true;
				UpdateView();
				// to update errors list
				Host.NotifyChanged(this);

				if (Changed != null)
					Changed(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Root nodes of an action tree have no ParentNode. An ActionMainManager keeps the node it
		/// hangs under in parentNode, so upward walks can cross into the main tree. The second
		/// overload takes that manager from the node's Tag instead.
		/// </summary>
		internal static TreeListNode GetParentNode(TreeListNode node, IObjectManager mngr)
		{
			var parent = node.ParentNode;
			if (parent == null)
			{
				var actMngr = mngr as ActionMainManager;
				if (actMngr != null)
					parent = actMngr.parentNode;
			}
			return parent;
		}

		internal static TreeListNode GetParentNode(TreeListNode node)
		{
			var parent = node.ParentNode;
			if (parent == null)
			{
				var actMngr = node.Tag as ActionMainManager;
				if (actMngr != null)
					parent = actMngr.parentNode;
			}
			return parent;
		}

		/// <summary>
		/// This walks up from this node. At the first manager that is a root saving object, or a
		/// ConnectorsManager, it hands Save to that manager and returns its result. It returns
		/// false if the top is reached without finding one. The upload flag selects an upload
		/// rather than a save.
		/// </summary>
		public virtual bool Save(bool upload)
		{
			var curNode = ObjectNode;
			var curObjMgr = this as IObjectManager;
			for (; ; )
			{
				if (GetEnvironmentHost().IsRootSavingObj(curObjMgr) || curObjMgr is ConnectorsManager)
					return curObjMgr.Save(upload);

				var parent = GetParentNode(curNode, curObjMgr);
				if (parent == null)
					break;

				curObjMgr = Host.GetManager(parent);
				curNode = parent;
			}
			return false;
		}

		/// <summary>
		/// This is the same upward walk as Save, but it tests each manager's Object with
		/// IsRootSavingObj and returns the manager found, or null.
		/// </summary>
		public IObjectManager GetRootSavingObj()
		{
			var curNode = ObjectNode;
			var curObjMgr = this as IObjectManager;
			for (; ; )
			{
				if (GetEnvironmentHost().IsRootSavingObj(curObjMgr.Object) || curObjMgr is ConnectorsManager)
					return curObjMgr;

				var parent = GetParentNode(curNode, curObjMgr);
				if (parent == null)
					break;

				curObjMgr = Host.GetManager(parent);
				curNode = parent;
			}
			return null;
		}

		public virtual void OnSaved()
		{
			isChanged = false;
			UpdateView();
		}

		public virtual bool NameEditable
		{
			get { return false; }
		}

		public virtual bool NameEditableInIndicator
		{
			get {return false;}
		}

		public virtual string Comment
		{
			get
			{
				IExtEditable extEditable = obj as IExtEditable;
				if (extEditable == null)
					return "";

				return extEditable.Comment;
			}
			set
			{
				IExtEditable extEditable = obj as IExtEditable;
				if (extEditable == null)
					return;

				extEditable.Comment = value;
			}
		}

		public virtual string GetName()
		{
			return "";
		}

		public virtual bool SetName(string name, string oldName)
		{
			return true;
		}

		public virtual void PropertyChanged(string propertyName, object newValue, object oldValue)
		{
		}

		public virtual IObjectManager[] CreateChildManagers()
		{
			return new IObjectManager[] {};
		}

		/// <summary>
		/// True when the environment host, whether reached directly or through a DocumentTypesHost,
		/// reports a server connection. It gates the SaveItem command.
		/// </summary>
		private bool ConnectedToServer
		{
			get
			{
				if ((Host is EnvironmentHost && (Host as EnvironmentHost).ConnectedToServer) ||
					(Host is DocumentTypesHost && (Host as DocumentTypesHost).EnvironmentHost.ConnectedToServer))
					return true;
				return false;
			}
		}

		public virtual void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			// While the debugger is connected there are three states. Waiting in an error or
			// stepping leaves Connect and the step commands enabled, except that stepping inside a
			// VisualAction disables all steps. Running enables only Break and Disconnect.
			if (Debugger.Instance.Connected)
			{
				commands.Add(Commands.DebuggerDisconnect, true);

				if (Debugger.Instance.WaitingInError)
				{
					commands.Add(Commands.DebuggerConnect, true);
					commands.Add(Commands.DebuggerBreak, false);
					commands.Add(Commands.DebuggerStepInto, true);
					commands.Add(Commands.DebuggerStepOver, true);
					commands.Add(Commands.DebuggerStepOut, true);
				}
				else if (Debugger.Instance.IsByStep)
				{
					commands.Add(Commands.DebuggerConnect, true);
					commands.Add(Commands.DebuggerBreak, false);

					// For Visual action we can't step into (no actions to step into)
					if (Debugger.Instance.CurrentAction is VisualAction)
					{
						commands.Add(Commands.DebuggerStepInto, false);
						commands.Add(Commands.DebuggerStepOver, false);
						commands.Add(Commands.DebuggerStepOut, false);
					}
					else
					{
						commands.Add(Commands.DebuggerStepInto, true);
						commands.Add(Commands.DebuggerStepOver, true);
						commands.Add(Commands.DebuggerStepOut, true);
					}

				}
				else
				{
					commands.Add(Commands.DebuggerConnect, false);
					commands.Add(Commands.DebuggerBreak, true);
					commands.Add(Commands.DebuggerStepInto, false);
					commands.Add(Commands.DebuggerStepOver, false);
					commands.Add(Commands.DebuggerStepOut, false);
				}

			}
			else
			{
				// While the debugger is disconnected, Connect is enabled unless the context item
				// is an EnvObjectManager whose host has no connector.
				bool connected = true;
				if (contextItem is EnvObjectManager)
				{
					var envObjMgr = contextItem as EnvObjectManager;
					connected = envObjMgr.Host?.Connector != null;
				}

				commands.Add(Commands.DebuggerConnect, connected);
				
				commands.Add(Commands.DebuggerBreak, false);

				commands.Add(Commands.DebuggerDisconnect, false);
			}

			bool canBackward = false;
			bool canForward = false;
			var eTree = host.TreeList as EnvironmentTree;
			if (eTree != null)
			{
				if (eTree.IsCanBackward)
					canBackward = true;

				if (eTree.IsCanForward)
					canForward = true;
			}
				
			commands.Add(Commands.NavigateBackward, canBackward);
			commands.Add(Commands.NavigateForward, canForward);

			var envHost = GetEnvironmentHost();
			if (envHost?.MainForm != null)
			{
				var activeTree = envHost.MainForm.GetActiveTree();
				if (activeTree != null)
				{
					commands.Add(Commands.Undo, activeTree.IsCanUndo);
					commands.Add(Commands.Redo, activeTree.IsCanRedo);
				}
			}
			
			// Up and Down are never added here. When the collection already holds them, their
			// enabled state is set from the node's position.
			if (commands.Contains(Commands.Up))
			{
				commands.Add(Commands.Up, ShouldUpCommandBeEnabled());
			}

			if (commands.Contains(Commands.Down))
			{
				commands.Add(Commands.Down, ShouldDownCommandBeEnabled());
			}

			// we can copy only Managers (no subitems copy)
			if (contextItem != this) 
				return;

			// What follows is added only for the node that was right-clicked, not for nodes whose
			// commands merely reach this one.
			if (CanBeCopied)
			{
				commands.Add(Commands.Copy);
				commands.Add(Commands.Cut);
			}

			if (commands.Contains(Commands.Up))
			{
				commands.Add(Commands.Up, ShouldUpCommandBeEnabled());
			}

			if (commands.Contains(Commands.Down))
			{
				commands.Add(Commands.Down, ShouldDownCommandBeEnabled());
			}

			if (contextItem == this)
			{
				string saveText = GetSaveItemText();
				if (saveText != null && saveText.Length > 0)
				{
					// The text is lowercased and carriage returns are dropped, with line feeds
					// turned into spaces. For example, "Document\r\nType" becomes "document type".
					saveText = saveText.ToLower();
					saveText = saveText.Replace("\r", "").Replace("\n", " ");

					if (ConnectedToServer)
					{
						// Commands.SaveItem and related captions are shared static objects, so
						// every call overwrites the text left by the previous node. SaveItem is
						// offered only while connected to the server, while UploadItem is offered
						// whenever there is save text.
						Commands.SaveItem.MenuText = "";
						Commands.SaveItem.Hint = string.Format(MultiLang.TR.Translate("BLI59g-2050", "Save {0}"), saveText);
						Commands.SaveItemButtonFile.Caption = string.Format(MultiLang.TR.Translate("BLI59g-2050", "Save {0}"), saveText);
						Commands.SaveItemButtonFile.Hint = string.Format(MultiLang.TR.Translate("BLI59g-2050", "Save {0}"), saveText);
						commands.Add(Commands.SaveItem);
					}
					
					Commands.UploadItem.MenuText = string.Format(MultiLang.TR.Translate("BLI5-A-2051", "Unload {0}..."), saveText);
					commands.Add(Commands.UploadItem);
				}

				string addText = GetAddText();
				if (!string.IsNullOrEmpty(addText) && commands.Contains(Commands.Add))
				{
					Commands.Add.MenuText = MultiLang.TR.Translate("BLIKZg-1367", "Add") + " " + addText;
				}
				else
				{
					// The caption is reset to plain "Add", so a node without add text does not
					// show the text left by another node.
					Commands.Add.MenuText = MultiLang.TR.Translate("BLIKZg-1367", "Add");
				}
			}

			if (contextItem == this && CanBeCopied)
			{
				commands.Add(Commands.Paste, ShouldPasteCommandBeEnabled());
			}

			if (obj is IExtEditable)
			{
				commands.Add(Commands.Comment, true);
			}
		}		

		protected virtual string GetSaveItemText()
		{
			return null;
		}

		protected virtual string GetAddText()
		{
			return null;
		}
		
		public virtual bool ExecuteCommand(Command command, IObjectManager contextItem)
		{
			// Commands are matched in order. Reordering and save or upload for the node itself
			// return true. Navigation and undo are handled through the EnvironmentTree. Anything
			// not matched goes to ExecuteCommand(command) only when contextItem is this node;
			// otherwise the result is false.
			if( command == Commands.Up )
			{
				Up();
				return true;
			}

			if( command == Commands.Down )
			{
				Down();
				return true;
			}

			// The full clipboard check is used here, while the lighter one is used for menu
			// enabling. A paste outside a focused tree returns false, leaving the command
			// unhandled.
			if (command == Commands.Paste && CanPasteClipboardContentFullCheck())
			{
				if (Host.TreeList.Focused)
				{
					Paste(contextItem);
					return true;
				}
				else
					return false;
			}

			if (command == Commands.SaveItem && contextItem == this)
			{
				this.Save(false);
				return true;
			}

			if (command == Commands.UploadItem && contextItem == this)
			{
				this.Save(true);
				return true;
			}

			// Debugger commands
			if( command == Commands.DebuggerConnect )
			{
				Debugger.SendCommand(command);
				return true;
			} 

			if (command == Commands.DebuggerBreak )
			{
				Debugger.SendCommand(command);
				return true;
			} 

			if (command == Commands.DebuggerDisconnect )
			{
				Debugger.SendCommand(command);
				return true;
			} 

			if( command == Commands.DebuggerStepInto )
			{
				// The step commands return the debugger's own result, while Connect, Break and
				// Disconnect always report success.
				return Debugger.SendCommand(command);
			} 
			
			if (command == Commands.DebuggerStepOver )
			{
				return Debugger.SendCommand(command);
			} 
			
			if (command == Commands.DebuggerStepOut )
			{
				return Debugger.SendCommand(command);
			}

			if (command == Commands.NavigateBackward)
			{
				var eTree = Host.TreeList as EnvironmentTree;
				if (eTree != null)
					eTree.NavigateBackward();

				return true;
			}

			if (command == Commands.NavigateForward)
			{
				var eTree = Host.TreeList as EnvironmentTree;
				if (eTree != null)
					eTree.NavigateForward();

				return true;
			}

			if (command == Commands.Undo)
			{
				var eTree = Host.TreeList as EnvironmentTree;
				eTree?.undoRedo?.Undo();

				return true;
			}

			if (command == Commands.Redo)
			{
				var eTree = Host.TreeList as EnvironmentTree;
				eTree?.undoRedo?.Redo();

				return true;
			}


			if (contextItem == this)
				return ExecuteCommand(command);

			return false;
		}


		/// <summary>
		/// The base handles only Comment. Subclasses test their own commands first and then call
		/// this.
		/// </summary>
		public virtual bool ExecuteCommand(Command command)
		{
			if( command == Commands.Comment )
			{
				return this.ExecuteCommenting();
			}

			return false;
		}

		private bool ExecuteCommenting()
		{
			TextEditForm form = new TextEditForm();
			form.Text = MultiLang.TR.Translate("BLI58g-2049", "Editing a comment");
			form.Value = this.Comment;
			// Cancelling still counts as handled. The comment is written through IExtEditable and
			// silently ignored when the object does not implement it.
			if (form.ShowDialog() != DialogResult.OK)
				return true;
			this.Comment = form.Value;
			Host.NotifyChanged(this);
			UpdateView();
			return true;
		}

		/// <summary>
		/// CanPaste is the cheaper check used to enable the menu item. CanPasteFull is run just
		/// before an actual paste.
		/// </summary>
		protected bool CanPasteClipboardContent()
		{
			return host.CopyBuffer.CanPaste(SupportedChildTypes);
		}

		protected bool CanPasteClipboardContentFullCheck()
		{
			return host.CopyBuffer.CanPasteFull(SupportedChildTypes);
		}

		/// <summary>
		/// Paste is enabled when either this node or its parent accepts the buffer content. The
		/// non-short-circuit | evaluates both checks.
		/// </summary>
		protected virtual bool ShouldPasteCommandBeEnabled()
		{
			IObjectManager parent = host.GetManager(this.ObjectNode.ParentNode);
			if (parent == null)
				return CanPasteClipboardContent();
			return CanPasteClipboardContent() | host.CopyBuffer.CanPaste(parent.SupportedChildTypes);
		}

		/// <summary>
		/// Up is enabled only when the object sits after index 0 in its parent's collection. An
		/// object missing from the collection gives IndexOf -1, so Up is disabled.
		/// </summary>
		protected virtual bool ShouldUpCommandBeEnabled()
		{
			TreeListNode parentNode = GetParentNode(this.ObjectNode);
			IObjectManager parent = host.GetManager(parentNode);
			if (parent == null)
				return false;
			System.Collections.IList collection = ObjectManager.GetCollection(parent);
			if (collection == null)
				return false;
			return collection.IndexOf(this.Object) > 0;
		}

		/// <summary>
		/// Down is enabled when the index is below Count - 1. For a 3-item list, index 1 gives 1
		/// &lt; 2, which is enabled, while index 2 is disabled.
		/// </summary>
		protected virtual bool ShouldDownCommandBeEnabled()
		{
			TreeListNode parentNode = GetParentNode(this.ObjectNode);
			IObjectManager parent = host.GetManager(parentNode);
			if (parent == null)
				return false;
			System.Collections.IList collection = ObjectManager.GetCollection(parent);
			if (collection == null)
				return false;
			return collection.IndexOf(this.Object) < collection.Count - 1;
		}

		/// <summary>
		/// Resolves the reorderable collection behind a parent manager: table fields, pallet fields
		/// or server tasks, otherwise ContentObject if it is a System.Collections.IList.
		/// </summary>
		public static System.Collections.IList GetCollection(IObjectManager parentManager)
		{
			if (parentManager == null)
				return null;
			EnvTableManager etm = parentManager as EnvTableManager;
			System.Collections.IList collection = null;
			if (etm != null)
				collection = etm.DocumentTable.Fields;
			else if (parentManager is TableManager)
			{
				TableManager tm = parentManager as TableManager;
				collection = tm.DocumentTable.Fields;
			}
			else
			{
				// A pallet or server task set that is null leaves the result null, so callers
				// disable or skip the move.
				PalletManager pm = parentManager as PalletManager;
				if (pm != null)
					collection = pm.Pallet?.DefinedFields;
				else
				{
					ServerTasksManager stm = parentManager as ServerTasksManager;
					if (stm != null)
						collection = stm.ServerTasks?.Tasks;
					else
						collection = parentManager.ContentObject as System.Collections.IList;
				}
			}
			return collection;
		}

		/// <summary>
		/// The tree node index is used directly as the collection index, which assumes child nodes
		/// mirror the collection order. The collection is moved first, then the node, and then the
		/// host is notified. For example, index 2 moves to 1 in both.
		/// </summary>
		public virtual void Up()
		{
			int index = this.ObjectNode.TreeList.GetNodeIndex(this.ObjectNode);
			if (index > 0)
			{
				IObjectManager parent = host.GetManager(this.ObjectNode.ParentNode);
				if (parent == null)
					return;
				System.Collections.IList collection = ObjectManager.GetCollection(parent);
				if (collection == null)
					return;
				collection.ChangeItemIndex(index, index - 1);
				this.ObjectNode.TreeList.SetNodeIndex(this.ObjectNode, index - 1);
				Host.NotifyChanged(this);
			}
		}

		public virtual void Down()
		{
			int index = this.ObjectNode.TreeList.GetNodeIndex(this.ObjectNode);
			// Top-level nodes have no ParentNode, so their sibling count comes from the tree's
			// root nodes.
			int count = this.ObjectNode.ParentNode != null ? this.ObjectNode.ParentNode.Nodes.Count : this.ObjectNode.TreeList.Nodes.Count;
			if (index < count - 1)
			{
				IObjectManager parent = host.GetManager(GetParentNode(this.ObjectNode));
				if (parent == null)
					return;
				System.Collections.IList collection = ObjectManager.GetCollection(parent);
				if (collection == null)
					return;
				collection.ChangeItemIndex(index, index + 1);
				this.ObjectNode.TreeList.SetNodeIndex(this.ObjectNode, index + 1);
				Host.NotifyChanged(this);
			}
		}

		public virtual void Paste(IObjectManager om)
		{
			Paste(om, host);
		}

		/// <summary>
		/// Pasted items are inserted after the node of om among this node's children. Index is the
		/// position of om, or -1 if om is not a child, in which case items start at the front. Each
		/// placed item advances the index, so om at 3 puts the pasted items at 4, 5 and so on in
		/// buffer order. BeginUpdate and EndUpdate bracket the work in try/finally, so the tree is
		/// unfrozen even when nothing is pasted.
		/// </summary>
		protected virtual void Paste(IObjectManager om, DesignHost host)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				this.ObjectNode.TreeList.BeginUpdate();
				var envHost = GetEnvironmentHost();
				object[] pastedObjects = this.Host.CopyBuffer.Paste(envHost, true);
				TreeListNode thisNode = this.ObjectNode;
				if (pastedObjects == null || thisNode == null)
					return;
				int index = thisNode.Nodes.IndexOf(host.GetView(om));
				TreeListNode pastedNode = null;
				foreach (object pastedItem in pastedObjects)
				{
					pastedNode = PasteItem(pastedItem);
					if (pastedNode != null)
					{
						// DirFieldsManager nodes cap the index so they land before the position
						// FindIndexForInsert gives. They skip the collection sync below.
						if (pastedNode.Tag is DirFieldsManager)
							index = Math.Min(index, DirFieldsManager.FindIndexForInsert(om as ObjectManager)-1);
						// IActivity and FieldInfo nodes keep the position PasteItem gave them.
						if (!(pastedItem is IActivity || pastedItem is FieldInfo))
							this.ObjectNode.TreeList.SetNodeIndex(pastedNode, index + 1);
						envHost.TreeList.undoRedo.AddPaste(envHost, pastedNode);

						if (pastedNode.Tag is DirFieldsManager)
						{
							index++;
							continue;
						}

						System.Collections.IList collection = ObjectManager.GetCollection(this);
						if (collection != null)
						{
							// An item that is already in the collection is moved to match its
							// node, except FieldInfo; any other item is appended.
							if (collection.Contains(pastedItem))
							{
								if (!(pastedItem is FieldInfo))
									collection.ChangeItemIndex(collection.IndexOf(pastedItem), index + 1);
							}
							else
								collection.Add(pastedItem);
						}
						index++;
						this.ObjectNode.TreeList.MakeNodeVisible(pastedNode);
						host.RecursiveCreateObjectManagers(pastedItem, true);
						host.UpdateView(pastedItem);
						host.NotifyChanged(this);
					}
				}
			}
			finally
			{
				this.ObjectNode.TreeList.EndUpdate();
				Cursor.Current = Cursors.Default;
			}
		}

		internal void UpdateAddedNode(TreeListNode pastedNode, object obj)
		{
			this.ObjectNode.TreeList.MakeNodeVisible(pastedNode);
			host.RecursiveCreateObjectManagers(obj, true);
			host.UpdateView(obj);
		}

		public virtual TreeListNode PasteItem(object obj)
		{
			return null;
		}

		public virtual bool Validate(string propertyName, object newValue, object oldValue)
		{
			return true;
		}

		public virtual bool CanBeCopied
		{
			get { return false; }
		}

		public virtual string GetColorizedDisplayText()
		{
			return TemplateTextBox.GetRtfString(TextColorizer.Current.PrepareText(GetDisplayText()), true);
		}

		public virtual string GetIconName()
		{
			return null;
		}

		public virtual bool OnChildManagerAdding(IObjectManager om)
		{
			return true;
		}

		public virtual void OnChildManagerAdded(IObjectManager om)
		{
			try
			{
				// Any exception from adding the object is caught. If the object is itself a list,
				// its items are added one by one instead; otherwise nothing is added.
				AddObjectToContentObject(om.Object);
			}
			catch
			{ //handle ArrayList situation for Action and Activity objs
				if (om.Object is System.Collections.IList)
				{
					System.Collections.IList list = om.Object as System.Collections.IList;
					foreach (object currObj in list)
					{
						AddObjectToContentObject(currObj);
					}
				}
			}
		}

		private void AddObjectToContentObject(object obj)
		{
			// This does nothing without a content list and skips items that are already present,
			// so repeated adds leave one entry.
			if (ContentObject != null && !ContentObject.Contains(obj))
				ContentObject.Add(obj);
		}

		public virtual bool OnChildManagerRemoving(IObjectManager om)
		{
			return true;
		}


		public virtual void OnChildManagerRemoved(IObjectManager om)
		{
			if (ContentObject != null)
				if (ContentObject.Contains(om.Object))
					ContentObject.Remove(om.Object);
		}

		public virtual object Clone()
		{
			return DataUtil.Clone(obj);
		}

		public virtual Type[] SupportedChildTypes
		{
			get { return new Type[]{}; }
		}

		public virtual void UpdateView()
		{
			host.UpdateView(this);
		}

		//returns true if Drop is allowed
		public virtual bool CanDrop(object target)
		{
			return true;
		}

		#endregion

		#region helpers

		public static bool AttribBrowsable(PropertyInfo pi)
		{
			// A property with no BrowsableAttribute counts as browsable; otherwise the Browsable
			// value of the first attribute decides.
			object[] attr = pi.GetCustomAttributes(typeof(System.ComponentModel.BrowsableAttribute), true);
			bool browsable = (attr == null) || (attr.Length == 0);
			return browsable || ((System.ComponentModel.BrowsableAttribute)attr[0]).Browsable;
		}

		public virtual bool AllContentIsExpression()
		{
			return false;
		}

		protected string GetCodeRtfText()
		{
			// The shared text box is built once for all managers. AllContentIsExpression is set
			// again on every rebuild because the previous manager may have changed it.
			if (textBoxForRtf == null)
				textBoxForRtf = new TemplateTextBox()
					{
						WordWrap = true, 
						Font = TextColorizer.Current.Font,
						FilterAutoComplete = false,
						ForOnlyGetRtfText = true
					};
			if (RtfText == null)
			{
				textBoxForRtf.AllContentIsExpression = AllContentIsExpression();
				RtfText = textBoxForRtf.GetCodeRtfString(GetDisplayText());
			}

			return RtfText;
		}

		#endregion
	}
}
