/*
 * Groups the barcode templates held in a StringCollection under one tree node. Each string is
 * wrapped in a new BarcodeTemplate and shown as a child ProductBarcodeTemplateManager. Adding a
 * template creates an empty child, puts it in the tree, selects it and opens its editor.
 * OnChildManagerAdded appends the text of an added child to the content object.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;

using ICSharpCode.SharpZipLib.Zip;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using Alnotor.Warehouse;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Security.Cryptography;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Mutable holder that lets a template string act as a tree object. The Editor attribute names
	/// the designer editor type by an assembly-qualified string.
	/// </summary>
	class BarcodeTemplate
	{
		private string template;

		/// <summary>Create barcode template</summary>
		public BarcodeTemplate(string template)
		{
			this.template = template;
		}

		/// <summary>Barcode template</summary>
		[Editor("Alnotor.Warehouse.Design.BarcodeTemplateEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string Template
		{
			get
			{
				return template;
			}
			set
			{
				template = value;
			}
		}
	}

	class ProductBarcodeTemplatesManager : EnvObjectManager
	{
		public ProductBarcodeTemplatesManager(StringCollection templates, EnvironmentHost host) : base(templates, host)
		{
		}
		public StringCollection Templates
		{
			get
			{
				return Object as StringCollection;
			}
		}
		public override IObjectManager[] CreateChildManagers()
		{
			ObjectManagerCollection list = new ObjectManagerCollection();
			// Children follow the index order of the collection.
			for (int j = 0; j < Templates.Count; j++)
			{
				string p = Templates[j];
				BarcodeTemplate bt = new BarcodeTemplate(p);
				list.Add(new ProductBarcodeTemplateManager(bt, Host));
			}
			return list.ToArray();
		}
		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			commands.Add(Commands.Add);
			base.CollectCommands(commands, contextItem);
		}
		public override bool ExecuteCommand(Command command, IObjectManager contextItem)
		{
			if (command == Commands.Add)
			{
				return AddTemplate();
			}
			return base.ExecuteCommand(command, contextItem);
		}
		public override string GetDisplayText()
		{
			return MultiLang.TR.Translate("BLJVtQ-2199", "Barcode Templates");
		}
		public override string GetIconName()
		{
			return "Документ - Поле шапки";
		}
		public override bool NameEditable
		{
			get
			{
				return false;
			}
		}
		public override void OnChildManagerAdded(IObjectManager om)
		{
			// The cast relies on SupportedChildTypes, which admits only BarcodeTemplate children.
			ContentObject.Add((om.Object as BarcodeTemplate).Template);
		}

		private bool AddTemplate()
		{
			// The empty text is only a starting value: the editor opened below fills it in, and a
			// cancelled dialog leaves it empty.
			BarcodeTemplate bt = new BarcodeTemplate("");
			ProductBarcodeTemplateManager m = new ProductBarcodeTemplateManager(bt, Host);
			TreeListNode node = Host.AddNode(m, ObjectNode);
			Host.SelectNewNode(node);
			// Uses the single-argument ExecuteCommand overload, which the child maps to its Edit
			// dialog.
			m.ExecuteCommand(Commands.Edit);
			return true;
		}

		public override Type[] SupportedChildTypes
		{
			get
			{
				return new Type[] { typeof(BarcodeTemplate) };
			}
		}
	}
}
