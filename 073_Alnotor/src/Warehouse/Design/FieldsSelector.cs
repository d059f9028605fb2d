/*
 * Shows a modal checkbox tree of template paths loaded from a localized XML resource, then turns
 * the checked nodes back into the property's list. FillTreeWithData resolves the component behind
 * the grid context and reads the current value into propList, which decides the initial checks. It
 * also sets docType and host, which the content providers need during loading. LoadTemplates and
 * LoadLineTemplates build one node per braced template name below the "{SelectedLine}" template.
 * After the base dialog closes, GetSelection refills the result list from the checked nodes. It
 * notifies the change service only if items were added or removed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Collections;
using System.Drawing.Design;
using System.Xml;
using System.IO;
using System.Reflection;
using Alnotor;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Design
{
	internal class FieldsSelector : ObjectSelectorEditor
	{
		protected TreeView treeView;
		protected IList propList;
		protected IActivity docType;
		protected EnvironmentHost host;

		public FieldsSelector()
			: base()
		{
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		protected override void FillTreeWithData(Selector selector, ITypeDescriptorContext context,
			IServiceProvider provider)
		{
			treeView = selector;
			treeView.Nodes.Clear();
			treeView.CheckBoxes = true;
			treeView.ShowPlusMinus = true;
			treeView.ShowRootLines = true;

			treeView.Enter += new EventHandler(treeView_Enter);

			IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (edSvc == null) return;

			// This sets the docType and host fields used by CustomFieldsProvider in LoadTemplates,
			// so it must come before LoadTemplates.
			EditorBase.GetDocTypeAndHost(edSvc, context, out docType, out host);

			Object component = null;
			if (context.Instance is EditorPropertiesWrapper)
			{
				EditorPropertiesWrapper wrapper = context.Instance as EditorPropertiesWrapper;
				component = wrapper.Component;
			}
			else if (context.Instance is EnvPropertiesWrapper)
			{
				EnvPropertiesWrapper wrapper = context.Instance as EnvPropertiesWrapper;
				component = wrapper.Component;
			}
			else
			{
				component = context.Instance;
			}

			Object propValue = context.PropertyDescriptor.GetValue(component);

			// A list value is used as is. Any other value, null included, becomes a one-item
			// ArrayList so the Contains checks still work.
			if (propValue is IList)
			{
				propList = context.PropertyDescriptor.GetValue(component) as IList;
			}
			else
			{
				propList = new ArrayList();
				propList.Add(propValue);
			}

			LoadTemplates();
			
			treeView.ExpandAll();
		}

		protected virtual void LoadTemplates()
		{
			try
			{
				Stream stream = LR.GetManifestResourceStreamLocalized("Alnotor.Warehouse.Com.Design.Intellisense.StringTemplatesBasic.xml", Assembly.GetExecutingAssembly());
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.Load(stream);

				// Only direct children of the "Templates" root are scanned. A missing root ends up
				// in the catch below, which logs the error and shows a message box.
				foreach (XmlNode childNode in xmlDoc["Templates"].ChildNodes)
				{
					XmlAttribute templateName = childNode.Attributes["name"];
					if (templateName != null && templateName.Value == "{SelectedLine}")
					{
						// Fill custom collections with data
						XmlAttribute customDataProvider = childNode.Attributes["contentProvider"];
						if (customDataProvider != null)
						{
							// The provider method named by contentProvider runs with this node
							// before its children are walked, so whatever it leaves in the node is
							// loaded below.
							CustomFieldsProvider provider = new CustomFieldsProvider(docType, host);
							string methodName = customDataProvider.Value;
							provider.InvokeProvider(methodName, childNode);
						}

						// An empty prefix makes top-level template names appear without a dotted
						// parent.
						LoadLineTemplates(childNode, "", treeView.Nodes);
					}
				}
			}
			catch (Exception ex)
			{
				Log.Write(ex);
				MessageBox.Show(string.Format(L.M("Failed to load data about row templates. Error: {0}"), ex.Message), L.M("ZalvaVik - Control Panel"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		protected void LoadLineTemplates(XmlNode templateNode, string topLevelStr, TreeNodeCollection nodes)
		{
			foreach (XmlNode childNode in templateNode.ChildNodes)
			{
				// Fill custom collections with data
				XmlAttribute customDataProvider = childNode.Attributes["contentProvider"];
				if (customDataProvider != null)
				{
					CustomFieldsProvider provider = new CustomFieldsProvider(docType, host);
					string methodName = customDataProvider.Value;
					provider.InvokeProvider(methodName, childNode);
				}

				// For example, with parent path "Goods" and a child named "{Price}", the result is
				// "Goods.Price". A child without a braced name gives null, and its children are
				// then read into the current level with the same prefix.
				string nodeTemplate = GetNodeTemplate(childNode, topLevelStr);

				if (nodeTemplate != null && nodeTemplate != string.Empty)
				{
					string templatePath;

					if (topLevelStr != "")
					{
						templatePath = nodeTemplate;
					}
					else
					{
						templatePath = nodeTemplate;
					}

					// Duplicates are checked only among siblings at this level. A repeated path is
					// skipped along with its whole subtree.
					bool found = false;

					// не должно быть повторяющихся значений в свойстве
					foreach (SelectorNode selNode in nodes)
					{
						if ((string) selNode.value == nodeTemplate)
						{
							found = true;
							break;
						}
					}

					if(!found)
					{
						TreeNode node = new SelectorNode(nodeTemplate, nodeTemplate);
						CheckTreeNode(node, nodeTemplate);
						nodes.Add(node);
						LoadLineTemplates(childNode, templatePath, node.Nodes);
					}
				}
				else
					LoadLineTemplates(childNode, topLevelStr, nodes);
			}
		}

		protected virtual void CheckTreeNode(TreeNode propNode, string propName)
		{
			// Matches on the full dotted path, so "Goods.Price" is checked only if propList holds
			// exactly that string.
			if (propList.Contains(propName))
				propNode.Checked = true;
		}

		/// <summary>
		/// Get name os xmlNode as string path (with .)
		/// </summary>
		/// <param name="topLevelStr">Path to upper xmlNode</param>
		protected virtual string GetNodeTemplate(XmlNode childNode, string topLevelStr)
		{
			XmlAttribute templateName = childNode.Attributes["name"];

			if (templateName == null)
				return null;

			// A node with a "field" attribute is not treated as a template, even if its name is
			// braced.
			XmlAttribute templateField = childNode.Attributes["field"];
			if (templateField != null)
				return null;

			if (templateName.Value.StartsWith("{") && templateName.Value.EndsWith("}"))
			{
				//Attribute with template (values)
				string nodeName = templateName.Value;
				// Strips the braces: "{Price}" becomes "Price".
				string tName = nodeName.Substring(1, nodeName.Length - 2);

				if (topLevelStr != null && topLevelStr != string.Empty)
					return topLevelStr + "." + tName;
				else
					return tName;
			}
			else
				return null;
		}

		/// <summary>
		/// Shared by CollectNodes and GetSelection. GetSelection resets it before each collection.
		/// </summary>
		bool listChanged;

		protected virtual void CollectNodes(TreeNodeCollection nodes, IList list, IList sourceList)
		{
			foreach (SelectorNode node in nodes)
			{
				// Each value is added once, even if several nodes carry it. Children are visited
				// whether or not the parent is checked. Adding a value that was not in the
				// original list marks the list as changed.
				if (node.Checked && !list.Contains(node.value))
				{
					AddSelectedItem(list, node);

					if (!listChanged && !sourceList.Contains(node.value))
						listChanged = true;
				}

				CollectNodes(node.Nodes, list, sourceList);
			}
		}

		protected virtual void AddSelectedItem(IList list, SelectorNode node)
		{
			list.Add(node.value);
		}

		protected virtual object GetSelection(ITypeDescriptorContext context, IServiceProvider provider, object value, object result)
		{
			// When the base editor returns something other than a list, the incoming value is used
			// as the list to refill.
			if (result == null || !(result is IList))
				result = value;

			IList resultList = result as IList;
			// The snapshot is taken before Clear, because the result list is emptied and refilled
			// in place and is needed afterwards to detect added and removed items.
			ArrayList sourceList = new ArrayList(resultList);

			resultList.Clear();

			listChanged = false;

			CollectNodes(treeView.Nodes, resultList, sourceList);

			// Catches removals: an original item that is no longer checked also counts as a
			// change.
			foreach (object o in sourceList)
			{
				if (!resultList.Contains(o))
				{
					listChanged = true;
					break;
				}
			}

			if (listChanged)
			{
				// The refilled list is passed as both the old and the new value.
				EnvPropertyGrid.EnvChangeService cs = provider.GetService(typeof(EnvPropertyGrid.EnvChangeService)) as EnvPropertyGrid.EnvChangeService;

				if (cs != null)
					cs.OnComponentChanged(context.Instance, context.PropertyDescriptor, resultList, resultList);
			}

			return resultList;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			object result = base.EditValue(context, provider, value);

			// The base editor runs the dialog first. The selection is then read from the tree it
			// left behind.
			return GetSelection(context, provider, value, result);
		}

		private void treeView_Enter(object sender, EventArgs e)
		{
			treeView.ExpandAll();
		}
	}
}
