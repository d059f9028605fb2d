/*
 * Places label templates in the environment tree and routes their editing and saving. LabelManager
 * offers Edit and Remove commands. Edit sends template code that is not minimally valid XML to a
 * plain-text editor form, and all other code to the label editor app; results are written back
 * through the host. SetTemplateCode is passed to the editor app as a callback, so the editor can
 * store new code and copy referenced font files into the app's label template folder. Save goes
 * through the open text editor form when there is one. LabelDesigner exposes the template to the
 * property grid and makes LabelType read-only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Alnotor.GlyphDesigner;
using Alnotor.GlyphDesigner.Editor;
using Alnotor.Infrastructure;
using DevExpress.XtraTreeList.Nodes;
using MultiLang;
using System.IO;
using System.Xml.Linq;
using Alnotor.Warehouse.Plugins;

namespace Alnotor.Warehouse.Design
{
	class LabelManager : EnvObjectManager
	{
		/// <summary>
		/// The designer is created once per manager, and every GetDesigner call returns that same
		/// instance.
		/// </summary>
		public LabelManager(LabelTemplate label, EnvironmentHost host) : base(label, host)
		{
			designer = new LabelDesigner(label, host);
	  }

		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			commands.Add(Commands.Edit);
			commands.Add(Commands.Remove);
			base.CollectCommands(commands, contextItem);
		}

		public override bool ExecuteCommand(Command command, IObjectManager contextItem)
		{
			if (command == Commands.Edit) return EditLabel();
			if (command == Commands.Remove) return RemoveLabel();
			return base.ExecuteCommand(command, contextItem);
		}

		public override bool AllContentIsExpression()
		{
			return false;
		}

		/// <summary>
		/// Stores the new code, marks the node changed and saves without uploading. Font files are
		/// copied only when that save succeeds and a font set was given. Copying is skipped when
		/// there is no current app or settings, or when the app is in server mode with remote
		/// server mode set.
		/// </summary>
		internal void SetTemplateCode(string newCode, HashSet<string> fontFileNames = null)
		{
			Label.TemplateCode = newCode;
			Host.NotifyChanged(this);
			if (Host.SaveLabel(Label, false) && fontFileNames != null)
			{
				AppInstance app = Host.Connector?.GetCurrentApp();
				if (app == null)
					return;
				AppInstanceSettings settings = app.GetSettings();
				if (settings == null || (settings.Mode == AppInstanceMode.Server && settings.RemoteServerMode))
					return;
				string fontFolder = app.Folders.LabelTemplatesFolder;
				foreach (string fontFile in fontFileNames)
				{
					if (File.Exists(fontFile))
					{
						// Only the file name is kept, so fonts with the same name from different
						// folders map to one target, and the first one copied stays.
						string fontLeaf = Path.GetFileName(fontFile);
						string targetFontFile = Path.Combine(fontFolder, fontLeaf);
						try
						{
							// Existing targets are left untouched. A failed copy is logged and the
							// remaining fonts are still processed.
							if (!File.Exists(targetFontFile))
								File.Copy(fontFile, targetFontFile, true);
						}
						catch (Exception ex)
						{
							Log.Write(ex);
						}
					}
				}
			}
		}

		/// <summary>
		/// Holds the raw-text editor while it is open; Save checks it to save through that form
		/// instead of the host.
		/// </summary>
		private StringEditorForm rawFrm = null;
		private void OpenTxtDocument()
		{
			string code = Label.TemplateCode;
			rawFrm = StringEditorForm.OpenForLabel(code, Host, this);
			// Detaching before attaching leaves a single handler even if OpenForLabel returns a
			// form that already has it.
			rawFrm.FormClosed -= RawFrm_FormClosed;
			rawFrm.FormClosed += RawFrm_FormClosed;
		}

		private void RawFrm_FormClosed(object sender, FormClosedEventArgs e)
		{
			rawFrm = null;
		}

		private bool EditLabel()
		{
			Cursor.Current = Cursors.WaitCursor;
			LabelEditorApp app = new LabelEditorApp();
			string code = "";
			// The label editor cannot open code that is not minimally valid XML, so the label is
			// switched to the Text type and shown in the raw editor instead.
			if (!Label.TemplateCode.IsMinimallyValidXml())
			{
				Label.LabelType = LabelTypes.Text;
				OpenTxtDocument();
				return true;
			}
			// The editor receives SetTemplateCode as a callback. Only a Yes result applies the
			// returned code and saves it without upload.
			DialogResult res = app.OpenDocument(Host.Connector, Host.Printers, Label, out code, SetTemplateCode);
			Cursor.Current = Cursors.Default;
			if (res == DialogResult.Yes)
			{
				Label.TemplateCode = code;
				Host.NotifyChanged(this);
				Save(false);
			}
			return true;
		}

		private bool RemoveLabel()
		{
			Host.NotifyChanged(this);
			Host.RemoveNode(ObjectNode);
			return true;
		}

		public LabelTemplate Label { get { return (Object as LabelTemplate); } }
		public override TreeListNode PasteItem(object pasteObj)
		{
			// A pasted label becomes a sibling under this node's parent, and a clashing name is
			// replaced by one generated from "label". Objects that are not labels yield null.
			LabelTemplate lt = (pasteObj as LabelTemplate);
			if (lt == null) return null;
			if (!Host.IsUniqueName(lt, lt.Name, "Name", ObjectNode.ParentNode.Nodes))
			{
				lt.Name = Host.FindNewName("label", "Name", ObjectNode.ParentNode.Nodes);
			}
			LabelManager lm = new LabelManager(lt, Host);
			return Host.AddNode(lm, ObjectNode.ParentNode);
		}

		public override string GetDisplayText()
		{
			return string.Format(TR.Translate("BLJefw-2365", "Label: {0}"), Label.Name);
		}

		public override string GetIconName()
		{
			// The icon follows the type detected from the template code; Text and unrecognised
			// types share the raw icon.
			switch (Label.TemplateCode.GetTypeLabel())
			{
				case LabelTypes.DesignPageInfo:
					return "Этикетка";
				case LabelTypes.Text:
					return "Этикетка raw";
				case LabelTypes.Xaml:
					return "Этикетка.xaml";
				default:
					return "Этикетка raw";
			}
		}

		public override bool Validate(string propertyName, object newValue, object oldValue)
		{
			// Null or empty names, and names already used by a sibling, are refused with a
			// balloon. An accepted name is reported to the host before true is returned.
			if (propertyName == "Name")
			{
				string name = (newValue as string);
				if (name == null || name == string.Empty)
				{
					Host.ShowBallon(ObjectNode, TR.Translate("BLI2UA-1959", "The name should not be empty!"));
					return false;
				}
				if (!Host.IsUniqueName(Label, name, "Name", ObjectNode.ParentNode.Nodes))
				{
					Host.ShowBallon(ObjectNode, TR.Translate("BLI2UA-1960", "The name must be unique!"));
					return false;
				}
				Host.LabelNameChanging(ObjectNode, name, oldValue as string);
				return true;
			}
			return base.Validate(propertyName, newValue, oldValue);
		}
		public override bool Save(bool upload)
		{
			// While the raw editor is open it saves its own content, and true is returned whatever
			// the upload flag is.
			if (rawFrm != null)
			{
				rawFrm.SaveEditLabelWitoutClose();
				return true;
			}
			return Host.SaveLabel(Label, upload);
		}

		private LabelDesigner designer;

		public override IDesigner GetDesigner()
		{
			return designer;
		}
	}

	class LabelDesigner : IDesigner
	{
		private LabelTemplate label;

		protected EnvironmentHost _host;

		public LabelDesigner() { }
		public LabelDesigner(LabelTemplate label, EnvironmentHost host)
		{
			this.label = label;
			this._host = host;
		}

		public object Component
		{
			get { return label; }
		}

		public virtual void FilterProperties(PropertyDescriptorCollectionEx properties)
		{
			// Replaces the LabelType descriptor with a copy that carries the same attributes plus
			// ReadOnlyAttribute(true), so the grid shows the type but cannot switch it.
			EnvPropertyDescriptor lt = properties.OfType<EnvPropertyDescriptor>().Where(p => p.Name == "LabelType").SingleOrDefault();
			if (lt != null)
			{
				// CMW-4482 запрет переключения типа на ZPL
				Attribute[] newAttr = new Attribute[lt.Attributes.Count + 1];
				// The new array is one slot longer: with 3 existing attributes, they fill slots 0
				// to 2 and the read-only flag goes into slot 3.
				lt.Attributes.CopyTo(newAttr, 0);
				newAttr[lt.Attributes.Count] = new System.ComponentModel.ReadOnlyAttribute(true);
				EnvPropertyDescriptor pd = new EnvPropertyDescriptor(this._host, label, lt.Name, lt.DisplayName, newAttr); 
				properties.Remove(lt);
				properties.Add(pd);
			} 
		}
	}
}
