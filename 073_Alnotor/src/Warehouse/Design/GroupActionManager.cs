/*
 * Shows a GroupAction, an action holding child actions, in the document type designer. It creates
 * managers for the children and lets the user add, paste, remove and renumber them. It builds
 * plain and RTF-colored captions that differ for foreach groups, named groups and unnamed groups
 * with lock objects. The name is edited inline and validated before it is stored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraTreeList.Nodes;
using Alnotor.Warehouse.Com.Design;
using Alnotor.Warehouse.Com.Design.Forms;

namespace Alnotor.Warehouse.Design
{
	internal class GroupActionManager : ActionManager
	{
		public GroupActionManager(Alnotor.Warehouse.GroupAction group, DocumentTypesHost host)
			:base(group, host)
		{
		}//end GroupActionManager(...)

        public GroupAction Action => Object as GroupAction; 
        
		public override IList ContentObject
		{
			get { return Action.Actions; }
		}
		
		/// <summary>
		/// Each child's ParentGroup is set to this group before its manager is created, so the back
		/// reference is in place first.
		/// </summary>
		public override IObjectManager[] CreateChildManagers()
		{
			ObjectManagerCollection listManagers = new ObjectManagerCollection();
			foreach(Action action in Action.Actions)
			{
				action.ParentGroup = Action;
				listManagers.Add(Host.CreateObjectManager(action));
			}
			return listManagers.ToArray();
		}

		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
            // Adding and renumbering are offered only on the group itself, and not while the
            // current document is being debugged.
            if(!IsDebugCurrentDoc && contextItem == this)
            {
                commands.Add(Commands.AddSubAction);
                commands.Add(DocumentTypeManager.Renumerate);
            }
            base.CollectCommands(commands, contextItem);
		}

        public override bool ExecuteCommand(Command command)
        {
            if(command == Commands.AddSubAction) return AddSubAction();
            else if(command == Commands.Remove) return RemoveAction();
            else if(command == DocumentTypeManager.Renumerate) return ExecRenumerate(); 
            else return base.ExecuteCommand(command);
        }//end void ExecuteCommand(...)

        /// <summary>
        /// The host is told of a change only when renumbering reports one.
        /// </summary>
        private bool ExecRenumerate()
		{
            bool ret= Host.Renumerate(ObjectNode.Nodes);
            if(ret) Host.NotifyChanged(this);
			return ret;
		}
		
		public override Type[] SupportedChildTypes
		{
			get { return new Type[] { typeof(Alnotor.Warehouse.Action) }; }
		}

		/// <summary>
		/// The pasted object is cast to Action, so another type throws. The node is added before
		/// the name is made unique, and it is passed to FindNewName with its siblings. An empty
		/// name stays empty, and each paste gets a fresh GUID Id.
		/// </summary>
		public override TreeListNode PasteItem(object obj)
		{
			Alnotor.Warehouse.Action action = (Alnotor.Warehouse.Action) obj;
			ActionManager am = Host.CreateObjectManager(action) as ActionManager;
			TreeListNode node = Host.AddNode(am, ObjectNode);
			if(!string.IsNullOrEmpty(action.Name))
                action.Name = Host.FindNewName(action.Name, "Name", ObjectNode.Nodes, node);
			action.Id = Guid.NewGuid().ToString();
			return node;
		}

		/// <summary>
		/// A foreach group shows its loop phrase, prefixed by the name when there is one. An
		/// unnamed group with lock objects A and B shows "Blocking A B". With neither a name nor
		/// locks, the base text is used.
		/// </summary>
		public override string GetDisplayText()
		{
			string s=  this.Action.Name;
			if(this.Action is ForeachAction)
			{
				ForeachAction foreachAction = this.Action as ForeachAction;
				string s2 =  MultiLang.TR.Translate("BLLpeA-2499", "For each SelectedLine of") + FormatVariable(foreachAction.Items, "Document.DeclaredItems");
				if(string.IsNullOrEmpty(s)) return s2;
				else return s+": "+s2;
			}
			else if(string.IsNullOrEmpty(s))
			{
                if(this.Action.LockObjects==null || this.Action.LockObjects.Count == 0) return base.GetDisplayText(); 
                s = MultiLang.TR.Translate("BLLpdA-2498", "Blocking");
                foreach(string str in this.Action.LockObjects) s += " "+str;
                return s;
			}
			else return s;
		}

		/// <summary>
		/// Same cases in RTF, except that a foreach group shows only the loop phrase and lock
		/// objects are joined with commas.
		/// </summary>
		public override string GetColorizedDisplayText()
		{
			string s=  TemplateTextBox.GetRtfString(this.Action.Name, true);
			if(this.Action is ForeachAction)
			{
				ForeachAction foreachAction = this.Action as ForeachAction;
				string s2 =  string.Format(TemplateTextBox.GetRtfString(MultiLang.TR.Translate("BLLpcQ-2497", "For all"), true) +" {0} "+ TemplateTextBox.GetRtfString(MultiLang.TR.Translate("BT2MBA-2582", "from"), true) + " {1}",
                    TextColorizer.Current.ColorizeVarAuto("SelectedLine"), TextColorizer.Current.ColorizeVarAuto(FormatVariable(foreachAction.Items, "Document.DeclaredItems")));
				return s2;
			}
			else if(string.IsNullOrEmpty(s))
			{
                if(this.Action.LockObjects==null || this.Action.LockObjects.Count == 0) return TemplateTextBox.GetRtfString(base.GetDisplayText(), true);
                s = TextColorizer.Current.ColorizeBold(MultiLang.TR.Translate("BLLpdA-2498", "Blocking"), true)+ " ";
                s += string.Join(", ", this.Action.LockObjects.ToArray().Select(x=>TextColorizer.Current.ColorizeVarAuto(x)).ToArray());
                return s;
			}
			else return s;
		}

		public override bool SetName(string name, string oldName)
		{
			if(name == oldName) return true;
			if(!Validate("Name", name, oldName)) return false;
            Action.Name = name;
			Host.EnvironmentHost.PropertyGrid.Refresh();
			return true;
		}

		public override string GetEditableText()
		{
			return Action.Name;
		}

		/// <summary>
		/// Base handling runs only when the rename succeeds.
		/// </summary>
		public override void OnValueChanged(object o)
		{
			string s = o as string;
			if(SetName(s, Action.Name)) base.OnValueChanged(o);
		}

        public override bool NameEditable { get { return true; } }

        public override bool ValueEditableAsText { get { return true; } }

        /// <summary>
        /// A null result means the dialog was cancelled; the command still counts as handled.
        /// </summary>
        protected bool AddSubAction()
		{
			Alnotor.Warehouse.Action action = CreateActionForm.CreateAction(Host.ImageStorage);
			if(action == null) return true;
			ActionManager am = Host.CreateObjectManager(action) as ActionManager;
			TreeListNode node = Host.AddNode(am, ObjectNode);
			// Undo treats the node as a paste, and the host receives its tree index, so the node
			// must already be added.
			Host.EnvironmentHost.TreeList.undoRedo.AddPaste(Host.EnvironmentHost, node);
			int index = ObjectNode.TreeList.GetNodeIndex(node);
			Host.OnActionAdded(index, am);
			node.Expanded = false;
			Host.SelectNewNode(node);
			return true;
		}//end bool AddSubAction()

		/// <summary>
		/// Foreach groups use the base icon; other groups take the lock variant when they have lock
		/// objects.
		/// </summary>
		public override string GetIconName()
		{
			if(this.Action is ForeachAction) return base.GetIconName();
            if(this.Action.LockObjects==null || this.Action.LockObjects.Count == 0) return "Action - Группа";
            return "Action - Группа lock";
		}
	}
}
