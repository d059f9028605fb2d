/*
 * A modal property-grid editor that lets the user tick classifier types and classifiers in a
 * two-level tree, with a single-pick variant, and a tree manager for error definitions.
 * FillTreeWithData reads types and classifiers from whichever host wraps the edited component. It
 * builds one node per type with its classifiers beneath and pre-checks each node whose id is in
 * the current value. EditValue runs the base dialog, then GetSelection turns the checked nodes
 * back into the value, so the tree kept in treeView must be filled first.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Drawing.Design;

namespace Alnotor.Warehouse.Design
{

	internal class ClassifiersSelector : ObjectSelectorEditor
	{
		/// <summary>
		/// Holds the selector filled by FillTreeWithData so GetSelection and the event handlers can
		/// read its check states after the dialog closes.
		/// </summary>
		protected TreeView treeView;
		public ClassifiersSelector()
		{}

		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		protected override void FillTreeWithData(Selector selector, ITypeDescriptorContext context, IServiceProvider provider)
		{
			treeView = selector;
			treeView.Nodes.Clear();

			treeView.CheckBoxes = true;
			treeView.ShowPlusMinus = true;
			treeView.ShowRootLines = true;

			treeView.Enter += new EventHandler(treeView_Enter);
			treeView.VisibleChanged += new EventHandler(treeView_VisibleChanged);

			ClassificatorCollection classifiers = null;
			ClassificatorTypeCollection types = null;

            object targetObject = null;
			// Only these two wrapper types supply classifier data; for any other instance both
			// collections stay null and the tree is left empty.
			if (context.Instance is EditorPropertiesWrapper)
			{
				EditorPropertiesWrapper wrapper = context.Instance as EditorPropertiesWrapper;
				classifiers = wrapper.EditorHost.GetClassifiers();
				types = wrapper.EditorHost.GetClassifierTypes();
				targetObject = wrapper.Component;
			}
			else if (context.Instance is EnvPropertiesWrapper)
			{
				EnvPropertiesWrapper wrapper = context.Instance as EnvPropertiesWrapper;
				classifiers = wrapper.EnvHost.Classificators.Classificators;
				types = wrapper.EnvHost.Classificators.Types;
				targetObject = wrapper.Component;
			}

			if (classifiers == null || types == null) 
				return;

			// A list value is used as is; any other value, null included, is wrapped in a one-item
			// list so the Contains checks below behave the same.
			object prop = context.PropertyDescriptor.GetValue(targetObject);
			IList values = null;
			if (prop is IList)
				values = context.PropertyDescriptor.GetValue(targetObject) as IList;
			else
			{
				values = new ArrayList();
				values.Add(prop);
			}
            
			//Формируем структуру классификаторов
			TreeNode typeNode;
			ClassificatorCollection list;
			TreeNode itemNode;

			foreach(ClassificatorType type in types)
			{
				typeNode = new SelectorNode(type.Id, type.Id);
				// Type ids and classifier ids are looked up in the same value list, so a type node
				// can be checked independently of its children.
				if (values.Contains(type.Id))
					typeNode.Checked = true;
				
				treeView.Nodes.Add(typeNode);

				list = classifiers.FindByTypeId(type.Id);
				foreach(Classificator c in list)
				{
					itemNode = new SelectorNode(c.Name, c.Id);
					if (values.Contains(c.Id)) 
						itemNode.Checked = true;
					
					typeNode.Nodes.Add(itemNode);
					itemNode.Expand();
				}
				typeNode.Expand();
			}

			treeView.ExpandAll();
		}

		protected virtual object GetSelection(ITypeDescriptorContext context, IServiceProvider provider, object value, object result)
		{
			if (result == null || !(result is IList))
				result = value; //cancel click!
            
			IList lresult = result as IList;
			// Snapshot taken before the list is cleared and refilled in place, because the
			// comparison below needs the old contents.
			System.Collections.ArrayList oldValues = new ArrayList(lresult);
			lresult.Clear();
			bool changed = false;
			// Walks only the two levels FillTreeWithData builds; each type's value is added before
			// its classifiers' values.
			foreach(SelectorNode n in treeView.Nodes)
			{
				if (n.Checked)
				{
					lresult.Add(n.value);
					if (!changed)
						if (!oldValues.Contains(n.value)) 
							changed = true;
				}
				foreach(SelectorNode child in n.Nodes)
				{
					if (child.Checked)
					{
						lresult.Add(child.value);
						if (!changed)
							if (!oldValues.Contains(child.value)) 
								changed = true;
					}
				}
			}

			//Проверяем, нужно ли вызывать ChangeService
			foreach(object o in oldValues)
			{
				// With the check above, either an added or a removed id counts as a change: for
				// old [A, B] and checked A and C, C is new; for checked A alone, B is gone. A pure
				// reorder is not a change.
				if (!lresult.Contains(o))
				{
					changed = true;
					break;
				}
			}

			// The notification goes through the EnvChangeService from the provider and is skipped
			// when none is registered.
			if (changed)
			{
				//Вызываем changeservice
				EnvChangeService changeService = provider.GetService(typeof(EnvChangeService)) as EnvChangeService;
				if (changeService != null)
				{
					changeService.OnComponentChanged(context.Instance, context.PropertyDescriptor, lresult, lresult);
				}				
			}

			return lresult;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			object result = base.EditValue(context, provider, value);
			return GetSelection(context, provider, value, result);
		}

		private void treeView_Enter(object sender, EventArgs e)
		{
			treeView.ExpandAll();
		}

        private void treeView_VisibleChanged(object sender, EventArgs e)
        {
        }
	} //class ClassifiersSelector

	/// <summary>
	/// Выбор одного классификатора (без разделения на типы).
	/// </summary>
	internal class SingleClassifierSelector : ClassifiersSelector
	{
		/// <summary>
		/// Re-entry guard: unchecking nodes raises BeforeCheck again, and the flag makes those
		/// nested events do nothing.
		/// </summary>
		bool handle = false;
		public SingleClassifierSelector()
		{
		}

		protected override void FillTreeWithData(Selector selector, ITypeDescriptorContext context, IServiceProvider provider)
		{
			base.FillTreeWithData (selector, context, provider);
			// Extra root node with a null value, so ticking it selects no classifier.
			TreeNode emptyNode = new SelectorNode(LocalizationResources.GetString("Design\\Editors\\SingleClassifierSelector.cs:21"), null);
			treeView.Nodes.Add(emptyNode);
			treeView.ExpandAll();

			// Hooked after the base method has set the initial checks, so those do not trigger the
			// unchecking.
			treeView.BeforeCheck += new TreeViewCancelEventHandler(treeView_BeforeCheck);
		}

		protected override object GetSelection(ITypeDescriptorContext context, IServiceProvider provider, object value, object result)
		{
			// Used only when the base edit hands back the incoming value; then the first checked
			// node in tree order wins, a type before its children, and the empty node yields null.
			// Unlike the base class, no change notification is sent.
			if (result == value)
			{
				foreach(SelectorNode n in treeView.Nodes)
				{
					if (n.Checked) return n.value;

					foreach (SelectorNode child in n.Nodes)
					{
						if (child.Checked) return child.value;
					}
				}
			}
			return result;
		}

		private void UncheckNodes(TreeNodeCollection nodes)
		{
			foreach(TreeNode node in nodes)
			{
				node.Checked = false;
				UncheckNodes(node.Nodes);
			}
		}

		/// <summary>
		/// All nodes are cleared before any check change applies, so after a click at most one node
		/// stays checked, and unticking leaves none.
		/// </summary>
		private void treeView_BeforeCheck(object sender, TreeViewCancelEventArgs e)
		{
			if (!handle)
			{
				handle = true;
				UncheckNodes(treeView.Nodes);
				handle = false;
			}
		}
	} //SingleClassifierSelector

	internal class ErrorManager : DcmtObjectManager 
	{
		public ErrorManager(object editObject, DocumentTypesHost host)
			: base(editObject, host)
		{
		}

		public Error Error
		{
			get
			{
				return this.Object as Error;
			}
		}

		public override IObjectManager[] CreateChildManagers()
		{
			ObjectManagerCollection items =new ObjectManagerCollection();
			foreach(FieldValue v in Error.Fields)
				items.Add(new FieldValueManager(v, Host));
			return items.ToArray();
		}

		public override string GetDisplayText()
		{
			return Error.Name;
		}

		public override string GetIconName()
		{
			return LocalizationResources.GetString("Design\\EnvironmentTree\\DocumentTypeManager\\ErrorManager.cs:36");
		}

		public override bool NameEditable
		{
			get
			{
				return true;
			}
		}

		public override string GetName()
		{
			return Error.Name;
		}

		/// <summary>
		/// An unchanged name succeeds without validation; otherwise the name is set only after
		/// Validate accepts it, then the host is notified and the view refreshed, and false keeps
		/// the old name.
		/// </summary>
		public override bool SetName(string name, string oldName)
		{
			if (name == oldName)
				return true;
			if (Validate("Name", name, oldName))
			{
				Error.Name = name;
				Host.NotifyChanged(this);
				UpdateView();
				return true;
			}
			return false;
		}

		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			// Add-field and remove are offered only when this node itself is the context item; the
			// base class still adds its own commands.
			if (contextItem == this)
			{
				commands.Add(Commands.AddField);
				commands.Add(Commands.Remove);
			}
			base.CollectCommands (commands, contextItem);
		}

		public override bool ExecuteCommand(Command command)
		{
			if (command == Commands.AddField)
				AddField();
			else if (command == Commands.Remove)
				RemoveError();
			else
				return false;
			return true;
		}

		private void AddError()
		{
			Error error = new Error();
			error.Id = Guid.NewGuid().ToString();
			error.Name = LocalizationResources.GetString("Design\\EnvironmentTree\\DocumentTypeManager\\ErrorManager.cs:90");
			ErrorManager em = new ErrorManager(error, Host);
			Host.AddNode(em, ObjectNode.ParentNode);
		}

		private void AddField()
		{
			FieldValue fv = new FieldValue();
			// The default name comes from a localized stem checked against this node's current
			// children; the new node is selected once added.
			fv.FieldName = Host.FindNewName(LocalizationResources.GetString("Design\\EnvironmentTree\\DocumentTypeManager\\ErrorManager.cs:99"), "FieldName", ObjectNode.Nodes);
			FieldValueManager fm = new FieldValueManager(fv, Host);
			DevExpress.XtraTreeList.Nodes.TreeListNode node = Host.AddNode(fm, ObjectNode);
			Host.SelectNewNode(node);
		}

		private void RemoveError()
		{			
			Host.RemoveNode(ObjectNode);
		}


	}
}
