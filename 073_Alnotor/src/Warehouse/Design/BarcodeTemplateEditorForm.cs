/*
 * Dialog for composing a barcode template string, either typed into a syntax-highlighted text box
 * or picked from a tree of templates. The tree comes from an XML resource: the default one, or the
 * one named by TemplatePath. Before it is walked, that XML gets per-table templates generated from
 * the document type's and host environment's tables. CreateTemplateNode turns the XML into tree
 * nodes recursively; nodes with a contentType are stored by key and spliced under any later node
 * whose usingType names them. Focusing a node composes a dotted template plus field length into
 * the pattern box, and Insert or double-click puts it into the text box. In assign-edit mode,
 * Enter or a double-click finishes an "x = template" line and closes with OK.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Alnotor.Parsing;
using Alnotor.Intellisense;
using Alnotor.Warehouse;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;
using MultiLang;
using DorriZa.SyntaxHighlightingTextBox;

namespace Alnotor.Warehouse.Design
{
	using Label = System.Windows.Forms.Label;

	internal class BarcodeTemplateEditorForm : Form
	{
		private Label label1;
		private TemplateTextBox textBox;
		private Label label2;
		private Label label3;
		private SimpleButton cancelButton;
		private SimpleButton okButton;
		private SimpleButton insertButton;
		private TreeList treeList;
		private TreeListColumn treeListPicColumn;
		private TreeListColumn treeListColumn;
		private ButtonEdit templateEdit;
		private SpinEdit lengthEdit;
		private TreeListColumn tipListColumn;
		private RepositoryItemComboBox repositoryItemComboBox1;
		private Panel mainPanel;
		private Splitter splitter1;
		private Panel editPanel;
		private ImageList imageList1;
		private IContainer components;
		private IActivity docType;
		private EnvironmentHost host;
		/// <summary>
		/// When false, the text box is hidden, InsertTemplate does nothing and EditText reads the
		/// pattern box instead.
		/// </summary>
		private bool allowTextEdit = true;

		/// <summary>
		/// Maps contentType values to their XML template nodes; usingType lookups only find entries
		/// stored earlier in the walk, so generated table templates are inserted at the front of
		/// the root.
		/// </summary>
		private Hashtable contentTemplates = new Hashtable();

		/// <summary>
		/// TemplatePath must be set before BuildTemplatesTree runs, since it picks the XML
		/// resource; AssignEditMode starts false until the caller sets it.
		/// </summary>
		public BarcodeTemplateEditorForm(bool allowTextEdit, IActivity docType, string templatePath, EnvironmentHost host)
		{
			InitializeComponent();
			this.AssignEditMode = false;

			this.treeList.LookAndFeel.UseDefaultLookAndFeel = false;
			this.treeList.LookAndFeel.Style = LookAndFeelStyle.Style3D;

			this.templateEdit.LookAndFeel.UseDefaultLookAndFeel = false;
			this.templateEdit.LookAndFeel.Style = LookAndFeelStyle.Style3D;

			this.lengthEdit.LookAndFeel.UseDefaultLookAndFeel = false;
			this.lengthEdit.LookAndFeel.Style = LookAndFeelStyle.Style3D;

			this.cancelButton.LookAndFeel.UseDefaultLookAndFeel = false;
			this.cancelButton.LookAndFeel.Style = LookAndFeelStyle.Style3D;

			this.okButton.LookAndFeel.UseDefaultLookAndFeel = false;
			this.okButton.LookAndFeel.Style = LookAndFeelStyle.Style3D;

			this.insertButton.LookAndFeel.UseDefaultLookAndFeel = false;
			this.insertButton.LookAndFeel.Style = LookAndFeelStyle.Style3D;

			this.textBox.OnMatchTokenBeforeSetDescriptorSettingsHandler += this.textBox_OnMatchTokenBeforeSetDescriptorSettingsHandler;
			this.textBox.OnMatchTokenBeforeSetDefaultSettingsHandler += this.textBox_OnMatchTokenBeforeSetDefaultSettingsHandler;
			this.textBox.FilterAutoComplete = false;
			// Tag tokens and attribute punctuation are coloured blue, brace-field tokens brown; a
			// token registered again with trailing strings such as ":" or "<" also matches in
			// those contexts.
			this.textBox.HighlightDescriptors.Add(
				new ContextHighlightDescriptor(
					"<",
					Color.Blue,
					null,
					DescriptorType.Word,
					DescriptorRecognition.WholeWord));
			this.textBox.HighlightDescriptors.Add(
				new ContextHighlightDescriptor(
					"<",
					Color.Blue,
					null,
					DescriptorType.Word,
					DescriptorRecognition.WholeWord,
					false,
					":"));
			this.textBox.HighlightDescriptors.Add(
				new ContextHighlightDescriptor(
					">",
					Color.Blue,
					null,
					DescriptorType.Word,
					DescriptorRecognition.WholeWord,
					false,
					"<"));
			this.textBox.HighlightDescriptors.Add(
				new ContextHighlightDescriptor(
					"\"",
					Color.Blue,
					null,
					DescriptorType.Word,
					DescriptorRecognition.WholeWord,
					false,
					"<"));
			this.textBox.HighlightDescriptors.Add(
				new ContextHighlightDescriptor(
					"=",
					Color.Blue,
					null,
					DescriptorType.Word,
					DescriptorRecognition.WholeWord,
					false,
					"<"));
			// Names get different colours depending on context: dark red for "<" and dark olive
			// green for "{".
			this.textBox.HighlightDescriptors.Add(
				new ContextHighlightDescriptor(
					"name",
					Color.DarkRed,
					null,
					DescriptorType.Word,
					DescriptorRecognition.ByLexemName,
					false,
					"<"));
			this.textBox.HighlightDescriptors.Add(
				new ContextHighlightDescriptor(
					"{",
					Color.Brown,
					null,
					DescriptorType.Word,
					DescriptorRecognition.WholeWord));
			this.textBox.HighlightDescriptors.Add(
				new ContextHighlightDescriptor(
					"{",
					Color.Brown,
					null,
					DescriptorType.Word,
					DescriptorRecognition.WholeWord,
					false,
					":",
					";"));
			this.textBox.HighlightDescriptors.Add(
				new ContextHighlightDescriptor(
					"}",
					Color.Brown,
					null,
					DescriptorType.Word,
					DescriptorRecognition.WholeWord,
					false,
					"{",
					":"));
			this.textBox.HighlightDescriptors.Add(
				new ContextHighlightDescriptor(
					"}",
					Color.Brown,
					null,
					DescriptorType.Word,
					DescriptorRecognition.WholeWord,
					false,
					"{",
					";"));
			this.textBox.HighlightDescriptors.Add(
				new ContextHighlightDescriptor(
					":",
					Color.Brown,
					null,
					DescriptorType.Word,
					DescriptorRecognition.WholeWord,
					false,
					"{"));
			this.textBox.HighlightDescriptors.Add(
				new ContextHighlightDescriptor(
					";",
					Color.Brown,
					null,
					DescriptorType.Word,
					DescriptorRecognition.WholeWord,
					false,
					":"));
			this.textBox.HighlightDescriptors.Add(
				new ContextHighlightDescriptor(
					"name",
					Color.DarkOliveGreen,
					null,
					DescriptorType.Word,
					DescriptorRecognition.ByLexemName,
					false,
					"{"));
			this.textBox.HighlightDescriptors.Add(
				new ContextHighlightDescriptor(
					"(",
					Color.Blue,
					null,
					DescriptorType.Word,
					DescriptorRecognition.WholeWord,
					false,
					":"));
			this.textBox.HighlightDescriptors.Add(
				new ContextHighlightDescriptor(
					")",
					Color.Blue,
					null,
					DescriptorType.Word,
					DescriptorRecognition.WholeWord,
					false,
					"("));

			// The icon resource must exist in the assembly holding EditorMainForm, or constructing
			// the form fails.
			Stream stream = typeof(EditorMainForm).Assembly.GetManifestResourceStream("Alnotor.Warehouse.Com.Design.Icons.iconAdmin.ico");
			this.Icon = new Icon(stream);

			this.allowTextEdit = allowTextEdit;
			// Without text editing, the editing panel is moved up to where the header label was
			// and the pattern box loses its buttons.
			if (!this.allowTextEdit)
			{
				this.label1.Visible = false;
				this.textBox.Visible = false;
				this.splitter1.Visible = false;
				this.editPanel.Top = this.label1.Top;
				this.templateEdit.Properties.Buttons.Clear();
			}
			else
			{
				// Enter handling is only wired when the text box is usable.
				this.textBox.KeyDown += this.textBox_KeyDown;
			}

			this.docType = docType;
			this.host = host;

			this.TemplatePath = templatePath;

			this.FillFieldsList();
			this.repositoryItemComboBox1.CloseUp += this.repositoryItemComboBox1_CloseUp;

			this.BuildTemplatesTree();
		}

		/// <summary>
		/// Single-line mode shrinks the text box to 22 pixels and the form to 600x300 and hides the
		/// splitter; multiline restores 188 pixels and 650x300.
		/// </summary>
		public bool Multiline
		{
			get
			{
				return this.textBox.Multiline;
			}

			set
			{
				this.textBox.Multiline = value;
				if (!value)
				{
					this.textBox.Height = 22;
					this.Size = new Size(600, 300);
					this.splitter1.Visible = false;
				}
				else
				{
					this.textBox.Height = 188;
					this.Size = new Size(650, 300);
					this.splitter1.Visible = true;
				}
			}
		}

		/// <summary>
		/// In assign-edit mode Enter accepts the dialog instead of being typed.
		/// </summary>
		private void textBox_KeyDown(object sender, KeyEventArgs e)
		{
			if ((e.KeyCode == Keys.Return) && this.AssignEditMode)
			{
				e.Handled = true;
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		/// <summary>
		/// Appends the RTF bold-off control word after closing tokens: "&gt;", "}", ")", a ":"
		/// whose context lexeme is "opbr", and a ";" that follows ":".
		/// </summary>
		private void textBox_OnMatchTokenBeforeSetDefaultSettingsHandler(Token curToken, Token context, global::System.Text.StringBuilder sb, HighlightDescriptor hd)
		{
			if (curToken.Value == ">" ||
				curToken.Value == "}" ||
				(curToken.Value == ":" && context != null && context.Lexeme.Name == "opbr") ||
				(curToken.Value == ";" && context != null && context.Value == ":") ||
				curToken.Value == ")")
			{
				sb.Append("\\b0");
			}
		}

		/// <summary>
		/// Appends the RTF bold-on control word before "&lt;", "{" and any token following ":" or
		/// ";", pairing with the bold-off handler above.
		/// </summary>
		private void textBox_OnMatchTokenBeforeSetDescriptorSettingsHandler(Token curToken, Token context, global::System.Text.StringBuilder sb, HighlightDescriptor hd)
		{
			if (curToken.Value == "<" ||
				curToken.Value == "{" ||
				(context != null && context.Value == ":") ||
				(context != null && context.Value == ";"))
			{
				sb.Append("\\b");
			}
		}

		/// <summary>
		/// When true, Enter and a double-click on a leaf complete the assignment and close with OK.
		/// </summary>
		public bool AssignEditMode { get; set; }

		/// <summary>
		/// An empty path makes BuildTemplatesTree fall back to the default template resource; this
		/// overload also switches to single-line mode.
		/// </summary>
		public BarcodeTemplateEditorForm(bool allowTextEdit, IActivity docType, EnvironmentHost host)
			: this(allowTextEdit, docType, "", host)
		{
			this.Multiline = false;
		}

		public BarcodeTemplateEditorForm(bool allowTextEdit)
			: this(allowTextEdit, null, null)
		{
		}

		/// <summary>
		/// Passing a DocumentType without a host yields document-table templates but none from the
		/// environment.
		/// </summary>
		public BarcodeTemplateEditorForm(DocumentType docType)
			: this(true, docType, null)
		{
		}

		public BarcodeTemplateEditorForm()
			: this(true, null, null)
		{
		}

		public string HeaderLabelText
		{
			get { return this.label1.Text; }
			set { this.label1.Text = value; }
		}

		public bool ListEditing { get; set; }

		public bool RemoveFigures { get; set; }

		public string TemplatePath { get; set; }

		/// <summary>
		/// Setting places the caret after the last character so typing continues at the end.
		/// </summary>
		public string EditText
		{
			get
			{
				if (this.AllowTextEdit)
				{
					return this.textBox.Text;
				}
				else
				{
					return this.templateEdit.Text;
				}
			}

			set
			{
				if (this.AllowTextEdit)
				{
					this.textBox.Text = value;
					this.textBox.SelectionStart = this.textBox.Text.Length;
				}
				else
				{
					this.templateEdit.Text = value;
				}
			}
		}

		public bool AllowTextEdit
		{
			get
			{
				return this.allowTextEdit;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(StringEditorForm));
			this.label1 = new Label();
			this.textBox = new TemplateTextBox();
			this.textBox.SetNullIntellisenseManager();
			this.label2 = new Label();
			this.label3 = new Label();
			this.templateEdit = new ButtonEdit();
			this.lengthEdit = new SpinEdit();
			this.cancelButton = new SimpleButton();
			this.okButton = new SimpleButton();
			this.insertButton = new SimpleButton();
			this.treeList = new TreeList();
			this.treeListColumn = new TreeListColumn();
			this.repositoryItemComboBox1 = new RepositoryItemComboBox();
			this.tipListColumn = new TreeListColumn();
			this.imageList1 = new ImageList(this.components);
			this.mainPanel = new Panel();
			this.editPanel = new Panel();
			this.splitter1 = new Splitter();
			((System.ComponentModel.ISupportInitialize)(this.templateEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
			this.mainPanel.SuspendLayout();
			this.editPanel.SuspendLayout();
			this.SuspendLayout();

			this.label1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.label1.Location = new Point(1, 9);
			this.label1.Name = "label1";
			this.label1.Size = new Size(741, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = MultiLang.TR.Translate("BLIKZA-1345", "Barcode:");

			this.textBox.Dock = DockStyle.Top;
			this.textBox.Location = new Point(0, 0);
			this.textBox.Multiline = true;
			this.textBox.Name = "textBox";
			this.textBox.Size = new Size(738, 188);
			this.textBox.TabIndex = 3;

			this.label2.Location = new Point(-3, 7);
			this.label2.Name = "label2";
			this.label2.Size = new Size(56, 16);
			this.label2.TabIndex = 4;
			this.label2.Text = MultiLang.TR.Translate("BLIKZA-1346", "Pattern:");

			this.templateEdit.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.templateEdit.EditValue = "";
			this.templateEdit.Location = new Point(44, 3);
			this.templateEdit.Name = "templateEdit";

			this.label3.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.label3.Location = new Point(350, 7);
			this.label3.Name = "label3";
			this.label3.Size = new Size(156, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = MultiLang.TR.Translate("BLIKZA-1347", "Field length:");
			this.templateEdit.Size = new Size(300, 20);
			this.templateEdit.TabIndex = 5;
			this.lengthEdit.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.lengthEdit.Location = new Point(430, 3);
			this.lengthEdit.Name = "lengthEdit";
			this.lengthEdit.Value = new decimal(new int[] { 5, 0, 0, 0 });
			this.lengthEdit.Size = new Size(100, 20);
			this.lengthEdit.TabIndex = 6;
			this.lengthEdit.Properties.EditMask = "####";
			this.lengthEdit.TextChanged += this.lengthEdit_TextChanged;

			this.insertButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.insertButton.Location = new Point(536, 1);
			this.insertButton.Name = "insertButton";
			this.insertButton.Size = new Size(120, 24);
			this.insertButton.TabIndex = 7;
			this.insertButton.Text = MultiLang.TR.Translate("BLIKZA-1350", "Paste");
			this.insertButton.Click += this.insertButton_Click;

			this.cancelButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(656, 628);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new Size(80, 24);
			this.cancelButton.TabIndex = 8;
			this.cancelButton.Text = MultiLang.TR.Translate("BLIKZA-1349", "Cancel");

			this.okButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new Point(572, 628);
			this.okButton.Name = "okButton";
			this.okButton.Size = new Size(80, 24);
			this.okButton.TabIndex = 9;
			this.okButton.Text = "OK";

			this.treeList.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.treeList.Columns.AddRange(new TreeListColumn[] {
                this.treeListColumn,
                this.tipListColumn});
			this.treeList.Location = new Point(0, 26);
			this.treeList.Name = "treeList";
			this.treeList.OptionsView.ShowColumns = false;
			this.treeList.OptionsView.ShowIndicator = false;
			this.treeList.RepositoryItems.AddRange(new RepositoryItem[] {
                this.repositoryItemComboBox1});
			this.treeList.Size = new Size(738, 378);
			this.treeList.StateImageList = this.imageList1;
			this.treeList.TabIndex = 8;
			this.treeList.ShownEditor += this.treeList_ShownEditor;
			this.treeList.FocusedNodeChanged += this.treeList_FocusedNodeChanged;
			this.treeList.DoubleClick += this.treeList_DoubleClick;
			this.treeList.ShowingEditor += this.treeList_ShowingEditor;

			this.treeListColumn.FieldName = "Text";
			this.treeListColumn.Name = "treeListColumn";
			this.treeListColumn.UnboundType = UnboundColumnType.String;
			this.treeListColumn.VisibleIndex = 0;

			this.repositoryItemComboBox1.AutoHeight = false;
			this.repositoryItemComboBox1.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Down)});
			this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";

			this.tipListColumn.FieldName = "Comment";
			this.tipListColumn.Name = "tipListColumn";
			this.tipListColumn.OptionsColumn.AllowEdit = false;
			this.tipListColumn.VisibleIndex = 1;

			this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "folder.png");
			this.imageList1.Images.SetKeyName(1, "stprop2.png");
			this.imageList1.Images.SetKeyName(2, "userprop2.png");
			this.imageList1.Images.SetKeyName(3, "func.png");
			this.imageList1.Images.SetKeyName(4, "template.png");

			this.mainPanel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.mainPanel.Controls.Add(this.editPanel);
			this.mainPanel.Controls.Add(this.splitter1);
			this.mainPanel.Controls.Add(this.textBox);
			this.mainPanel.Location = new Point(4, 28);
			this.mainPanel.Name = "mainPanel";
			this.mainPanel.Size = new Size(738, 594);
			this.mainPanel.TabIndex = 9;

			this.editPanel.Controls.Add(this.templateEdit);
			this.editPanel.Controls.Add(this.lengthEdit);
			this.editPanel.Controls.Add(this.treeList);
			this.editPanel.Controls.Add(this.label2);
			this.editPanel.Controls.Add(this.label3);
			this.editPanel.Controls.Add(this.insertButton);
			this.editPanel.Dock = DockStyle.Fill;
			this.editPanel.Location = new Point(0, 190);
			this.editPanel.Name = "editPanel";
			this.editPanel.Size = new Size(738, 404);
			this.editPanel.TabIndex = 5;

			this.splitter1.BackColor = SystemColors.ScrollBar;
			this.splitter1.BorderStyle = BorderStyle.Fixed3D;
			this.splitter1.Dock = DockStyle.Top;
			this.splitter1.Location = new Point(0, 188);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new Size(738, 2);
			this.splitter1.TabIndex = 4;
			this.splitter1.TabStop = false;

			this.AutoScaleBaseSize = new Size(5, 13);
			this.BackColor = SystemColors.Window;
			this.ClientSize = new Size(744, 662);
			this.Controls.Add(this.mainPanel);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.label1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.MinimumSize = new Size(600, 300);
			this.Name = "StringEditorForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = MultiLang.TR.Translate("BLIKZA-1344", "Template Editor");
			((System.ComponentModel.ISupportInitialize)(this.templateEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
			this.mainPanel.ResumeLayout(false);
			this.mainPanel.PerformLayout();
			this.editPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void insertButton_Click(object sender, EventArgs e)
		{
			this.InsertTemplate();
		}

		/// <summary>
		/// Rebuilds the pattern as everything before the first ':' plus ":" plus the new length
		/// plus "}" when the pattern ended with one, so "{Count:5}" becomes "{Count:12}". A pattern with no ':' is left as it is,
		/// apart from trimming.
		/// </summary>
		private void lengthEdit_TextChanged(object sender, EventArgs e)
		{
			// A length of 0 formats as an empty string under "####", giving "{Count:}".
			string text = this.templateEdit.Text.Trim();
			var prefixSepIndex = text.IndexOf(':');
			if (prefixSepIndex != -1)
			{
				string prefix = text.Substring(0, prefixSepIndex);
				text = prefix + ":" + this.lengthEdit.Value.ToString("####") + (text.EndsWith("}") ? "}" : "");
			}

			this.templateEdit.Text = text;
		}

		/// <summary>
		/// Fills the pattern box from whichever node has focus once loaded, and colours the initial
		/// text.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (this.AllowTextEdit)
			{
				if (this.treeList.FocusedNode != null)
				{
					this.templateEdit.Text = this.GetNodeTemplate(this.treeList.FocusedNode);
				}

				this.textBox.Colorize();
			}
		}

		/// <summary>
		/// A failure anywhere here is logged and shown, and the tree keeps whatever nodes were
		/// built before the error.
		/// </summary>
		private void BuildTemplatesTree()
		{
			try
			{
				Stream xmlStream = null;
				// An empty path selects the default BarcodeTemplates.xml resource; both paths go
				// through the localized resource lookup.
				if (string.IsNullOrEmpty(this.TemplatePath))
				{
					xmlStream = Alnotor.LR.GetManifestResourceStreamLocalized(@"Alnotor.Warehouse.Com.Design.Editors.BarcodeTemplates.xml", Assembly.GetExecutingAssembly());
				}
				else
				{
					xmlStream = Alnotor.LR.GetManifestResourceStreamLocalized(this.TemplatePath, Assembly.GetExecutingAssembly());
				}

				var xmlDoc = new XmlDocument();
				// With no resolver, DTDs and external entities in the XML are not fetched.
				xmlDoc.XmlResolver = null;
				xmlDoc.Load(xmlStream);

				// Document tables get the "DocumentTable_" prefix and environment tables "Table_",
				// so both can coexist under distinct contentType keys.
				if (this.docType is DocumentType)
				{
					this.CreateTableTemplates(((DocumentType)this.docType).Tables, "DocumentTable_", xmlDoc["Templates"]);
				}

				if (this.host != null)
				{
					this.CreateTableTemplates(this.host.Environment.Tables, "Table_", xmlDoc["Templates"]);
				}

				foreach (XmlNode rootNode in xmlDoc["Templates"].ChildNodes)
				{
					// Comments are skipped only at the root level.
					if (rootNode.NodeType != XmlNodeType.Comment)
					{
						this.CreateTemplateNode(rootNode, null);
					}
				}
			}
			catch (Exception ex)
			{
				Log.Write(ex);
				MessageBox.Show(string.Format(MultiLang.TR.Translate("BLJS4g-2168", "Failed to load data about row templates. Error: {0}"), ex.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// For each table, adds two contentType templates at the front of the root: prefix+Name
		/// holding a single "{Count}" entry, and prefix+Name+"_Row" holding one "{Field}" entry per
		/// field with its type as comment and usingType. For table "Lines" with prefix "Table_",
		/// the keys are "Table_Lines" and "Table_Lines_Row". Inserting before the first child each
		/// time puts the "_Row" template ahead of its table template. When the root has no
		/// children, the null reference node makes InsertBefore append.
		/// </summary>
		private void CreateTableTemplates(DocumentTableInfoCollection tables, string prefix, XmlNode templateNode)
		{
			foreach (DocumentTableInfo field in tables)
			{
				XmlNode tableNode = templateNode.OwnerDocument.CreateNode(XmlNodeType.Element, "Template", null);
				XmlAttribute attribute = templateNode.OwnerDocument.CreateAttribute("contentType");
				attribute.Value = prefix + field.Name;
				tableNode.Attributes.Append(attribute);
				templateNode.InsertBefore(tableNode, templateNode.ChildNodes[0]);

				XmlNode headerNode = tableNode.OwnerDocument.CreateNode(XmlNodeType.Element, "Template", null);
				XmlAttribute nameAttribute = tableNode.OwnerDocument.CreateAttribute("name");
				nameAttribute.Value = "{Count}";
				XmlAttribute commentAttribute = tableNode.OwnerDocument.CreateAttribute("comment");
				commentAttribute.Value = MultiLang.TR.Translate("BLIY-A-1851", "Number of rows");
				headerNode.Attributes.Append(nameAttribute);
				headerNode.Attributes.Append(commentAttribute);
				tableNode.AppendChild(headerNode);

				tableNode = templateNode.OwnerDocument.CreateNode(XmlNodeType.Element, "Template", null);
				attribute = templateNode.OwnerDocument.CreateAttribute("contentType");
				attribute.Value = prefix + field.Name + "_Row";
				tableNode.Attributes.Append(attribute);
				templateNode.InsertBefore(tableNode, templateNode.ChildNodes[0]);
				// Setting usingType to the field type lets a field whose type matches a stored
				// contentType key receive that template's children.
				foreach (FieldInfo info in field.Fields)
				{
					XmlNode lineNode = tableNode.OwnerDocument.CreateNode(XmlNodeType.Element, "Template", null);
					nameAttribute = tableNode.OwnerDocument.CreateAttribute("name");
					nameAttribute.Value = "{" + info.FieldName + "}";
					commentAttribute = tableNode.OwnerDocument.CreateAttribute("comment");
					commentAttribute.Value = info.FieldType;
					XmlAttribute usingTypeAttribute = tableNode.OwnerDocument.CreateAttribute("usingType");
					usingTypeAttribute.Value = info.FieldType;

					lineNode.Attributes.Append(nameAttribute);
					lineNode.Attributes.Append(commentAttribute);
					lineNode.Attributes.Append(usingTypeAttribute);

					tableNode.AppendChild(lineNode);
				}
			}
		}

		/// <summary>
		/// Nodes with a non-empty contentType are only stored for later splicing and produce no
		/// tree node. Otherwise the required name attribute is split on '|', and each trimmed,
		/// non-empty part becomes its own tree node. Every part gets the same icon rule, tag,
		/// comment and children.
		/// </summary>
		private void CreateTemplateNode(XmlNode templateNode, TreeListNode parentNode)
		{
			if ((templateNode.Attributes["contentType"] != null) && (templateNode.Attributes["contentType"].Value != "") && (templateNode.Attributes["contentType"].Value != null))
			{
				this.contentTemplates[templateNode.Attributes["contentType"].Value] = templateNode;
				return;
			}

			string name = templateNode.Attributes["name"].Value;

			string[] names = name.Split('|');

			var customFieldsProvider = new CustomFieldsProvider(this.docType, this.host);

			foreach (string n in names)
			{
				string text = n.Trim();
				if (text == "")
				{
					continue;
				}

				TreeListNode node = this.treeList.AppendNode(new object[] { text }, parentNode);
				node.SetValue("Text", text);

				// Icon indexes follow the image list: 3 func for "{...)}", 2 userprop2 for
				// userCreated fields, 1 stprop2 for other fields, 4 template for visual templates,
				// 0 folder otherwise.
				if (text.StartsWith("{") && text.EndsWith("}"))
				{
					if (text.EndsWith(")}"))
					{
						node.StateImageIndex = 3;
						node.ImageIndex = 3;
					}
					else if ((templateNode.Attributes["userCreated"] != null) && (templateNode.Attributes["userCreated"].Value == "true"))
					{
						node.StateImageIndex = 2;
						node.ImageIndex = 2;
					}
					else
					{
						node.StateImageIndex = 1;
						node.ImageIndex = 1;
					}
				}
				else if ((templateNode.Attributes["visualTemplate"] != null) && (string.Compare(templateNode.Attributes["visualTemplate"].Value, "true", true) == 0))
				{
					node.StateImageIndex = 4;
					node.ImageIndex = 4;
				}
				else
				{
					node.StateImageIndex = 0;
					node.ImageIndex = 0;
				}

				// The field attribute becomes the node Tag, which treeList_ShowingEditor reads to
				// choose the combo list.
				if (templateNode.Attributes["field"] != null)
				{
					string field = templateNode.Attributes["field"].Value;
					node.Tag = field;
				}

				var contentProviderAttribute = templateNode.Attributes["contentProvider"];
				if (contentProviderAttribute != null)
				{
					var providerName = contentProviderAttribute.Value;
					// Runs before the child loop below, so the children walked are those the XML
					// node has after the provider returns.
					customFieldsProvider.InvokeProvider(providerName, templateNode);
				}

				XmlAttribute commentAttribute = templateNode.Attributes["comment"];
				if (commentAttribute != null)
				{
					node.SetValue("Comment", commentAttribute.Value);
				}

				// Splices the stored template's children under this node. If that stored template
				// names a provider, the provider is run against the current node rather than the
				// stored one.
				if ((templateNode.Attributes["usingType"] != null) && (templateNode.Attributes["usingType"].Value != "") && (templateNode.Attributes["usingType"].Value != null))
				{
					string type = templateNode.Attributes["usingType"].Value;
					XmlNode childs = this.contentTemplates[templateNode.Attributes["usingType"].Value] as XmlNode;
					if (childs != null)
					{
						foreach (XmlNode child in childs.ChildNodes)
						{
							this.CreateTemplateNode(child, node);
						}

						var cpa = childs.Attributes["contentProvider"];
						if (cpa != null)
						{
							var providerName = cpa.Value;
							customFieldsProvider.InvokeProvider(providerName, templateNode);
						}
					}
				}

				foreach (XmlNode childNode in templateNode.ChildNodes)
				{
					this.CreateTemplateNode(childNode, node);
				}
			}
		}

		/// <summary>
		/// Walks from the node to the root, prefixing each brace ancestor's name with a dot, and
		/// uses an angle tag only if nothing was found below it. Leaf "{Price}" under "{Product}"
		/// under a folder gives "{Product.Price}", then "{Product.Price:5}" with length 5. With
		/// RemoveFigures it becomes "Product.Price:5". A path of folders only yields ":5", and
		/// "&lt;Date&gt;" gives "&lt;Date&gt;:5".
		/// </summary>
		private string GetNodeTemplate(TreeListNode node)
		{
			TreeListNode currentNode = node;
			string template = "";
			do
			{
				string text = currentNode.GetValue("Text") as string;

				if (text.StartsWith("{") && text.EndsWith("}"))
				{
					if (template != string.Empty)
					{
						// Trim strips every brace at both ends, so nested results are re-wrapped
						// exactly once.
						string tokenNameWithoutBraces = text.Trim(new char[] { '{', '}' });
						string templateWithoutBraces = template.Trim(new char[] { '{', '}' });
						template = "{" + tokenNameWithoutBraces + "." + templateWithoutBraces + "}";
					}
					else
					{
						template = text;
					}
				}
				else if (text.StartsWith("<") && text.EndsWith(">"))
				{
					if (template == string.Empty)
					{
						template = text;
					}
				}

				// The loop ends when GetParentNode returns null.
				currentNode = ObjectManager.GetParentNode(currentNode);
			}
			while (currentNode != null);

			if (template.StartsWith("{") && template.EndsWith("}"))
			{
				template = "{" + template.Substring(1, template.Length - 2) + ":" + this.lengthEdit.Value.ToString("####") + "}";
			}
			else
			{
				template = template + ":" + this.lengthEdit.Value.ToString("####");
			}

			if (this.RemoveFigures && (!string.IsNullOrEmpty(template)) && template.StartsWith("{") && template.EndsWith("}"))
			{
				template = template.Substring(1, template.Length - 2);
			}

			return template;
		}

		private void treeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
		{
			this.templateEdit.Text = this.GetNodeTemplate(e.Node);
		}

		private void buttonEdit_ButtonPressed(object sender, ButtonPressedEventArgs e)
		{
			this.InsertTemplate();
		}

		/// <summary>
		/// Selection is captured first, because the Text assignments below replace the content it
		/// refers to. Any "..." in the pattern is replaced by the selected text. Text "AB" with "B"
		/// selected and pattern "[...]" becomes "A[B]", with the caret at 4.
		/// </summary>
		private void InsertTemplate()
		{
			var selectionStart = this.textBox.SelectionStart;
			var selectionLength = this.textBox.SelectionLength;

			if (this.textBox.Visible)
			{
				string txt = this.templateEdit.Text;

				if (txt.Contains("..."))
				{
					txt = txt.Replace("...", this.textBox.Text.Substring(selectionStart, selectionLength));
				}

				// In list mode the template always goes on a new last line, regardless of caret
				// position.
				if (this.ListEditing)
				{
					if (this.textBox.Text == "")
					{
						this.textBox.Text = txt;
					}
					else
					{
						if (!this.textBox.Text.EndsWith("\r\n"))
						{
							this.textBox.Text += "\r\n";
						}

						this.textBox.Text += txt;
					}
				}
				else
				{
					if (selectionLength > 0)
					{
						this.textBox.Text = this.textBox.Text.Remove(selectionStart, selectionLength);
					}

					this.textBox.Text = this.textBox.Text.Insert(selectionStart, txt);

					// Move caret to a new position:
					this.textBox.SelectionStart = selectionStart + txt.Length;

					// Grab focus again:
					this.textBox.Focus();
				}
			}
		}

		/// <summary>
		/// Acts only on leaf nodes whose text is a "{...}" field or a "&lt;...&gt;" tag; folders
		/// and other leaves are ignored.
		/// </summary>
		private void treeList_DoubleClick(object sender, EventArgs e)
		{
			if ((this.treeList.FocusedNode != null) && (!this.treeList.FocusedNode.HasChildren))
			{
				string txt = this.treeList.FocusedNode.GetValue("Text") as string;

				if ((txt.StartsWith("{") && txt.EndsWith("}")) || (txt.StartsWith("<") && txt.EndsWith(">")))
				{
					// Empty text gets the bare template and the dialog stays open. Text ending in
					// "=" gets the template appended and closes. Text with "=" elsewhere is left
					// alone. Otherwise " = " and the template are appended: "Qty" becomes "Qty =
					// {Count:5}" and the dialog closes.
					if (this.AssignEditMode)
					{
						string text = this.textBox.Text.Trim();

						if (string.IsNullOrEmpty(text))
						{
							this.InsertTemplate();
							return;
						}

						if (text.EndsWith("="))
						{
							this.textBox.SelectionStart = this.textBox.Text.Length;
							this.textBox.SelectionLength = 0;
							this.InsertTemplate();
							this.DialogResult = DialogResult.OK;
							this.Close();
							return;
						}

						if (text.Contains("="))
						{
							return;
						}

						this.textBox.Text += " = ";
						this.textBox.SelectionStart = this.textBox.Text.Length;
						this.textBox.SelectionLength = 0;
						this.InsertTemplate();
						this.DialogResult = DialogResult.OK;
						this.Close();
					}
					else
					{
						this.InsertTemplate();
						// With text editing off, the pattern box already holds the result, so the
						// dialog closes at once.
						if (!this.allowTextEdit)
						{
							this.DialogResult = DialogResult.OK;
							this.Close();
						}
					}
				}
			}
		}

		private void FillFieldsList()
		{
		}

		/// <summary>
		/// Offers DocumentItem's primitive and string properties as "{Name}", then the document
		/// type's columns when there is one.
		/// </summary>
		private void FillColumnsList()
		{
			this.repositoryItemComboBox1.Items.Clear();
			PropertyInfo[] infos = typeof(DocumentItem).GetProperties();
			foreach (PropertyInfo pi in infos)
			{
				if (pi.PropertyType.IsPrimitive || pi.PropertyType == typeof(string))
				{
					this.repositoryItemComboBox1.Items.Add("{" + pi.Name + "}");
				}
			}

			if (this.docType == null)
			{
				return;
			}

			if (this.docType is DocumentType)
			{
				foreach (FieldInfo fi in ((DocumentType)this.docType).Columns)
				{
					this.repositoryItemComboBox1.Items.Add("{" + fi.FieldName + "}");
				}
			}
		}

		/// <summary>
		/// Unlike the columns list, every Product property is offered, whatever its type.
		/// </summary>
		private void FillProductFieldsList()
		{
			this.repositoryItemComboBox1.Items.Clear();
			PropertyInfo[] infos = typeof(Product).GetProperties();
			foreach (PropertyInfo pi in infos)
			{
				this.repositoryItemComboBox1.Items.Add("{" + pi.Name + "}");
			}

			if (this.docType == null)
			{
				return;
			}

			if (this.docType is DocumentType)
			{
				foreach (FieldInfo fi in ((DocumentType)this.docType).Columns)
				{
					this.repositoryItemComboBox1.Items.Add("{" + fi.FieldName + "}");
				}
			}
		}

		/// <summary>
		/// Nodes without a Tag cannot be edited in place; with no focused node the editor is not
		/// cancelled. An unrecognised Tag opens the editor with whatever items the combo already
		/// holds.
		/// </summary>
		private void treeList_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (this.treeList.FocusedNode == null)
			{
				return;
			}

			if (this.treeList.FocusedNode.Tag == null)
			{
				e.Cancel = true;
				return;
			}

			string mode = this.treeList.FocusedNode.Tag as string;
			if (mode == "DocumentColumn")
			{
				this.FillColumnsList();
			}
			else if (mode == "DocumentField")
			{
				this.FillFieldsList();
			}
			else if (mode == "ProductField")
			{
				this.FillProductFieldsList();
			}
		}

		private void treeList_ShownEditor(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// The chosen value replaces the node text and the pattern is recomposed from it; a
		/// non-string value sets the text to null.
		/// </summary>
		private void repositoryItemComboBox1_CloseUp(object sender, CloseUpEventArgs e)
		{
			if (this.treeList.FocusedNode == null)
			{
				return;
			}

			string txt = e.Value as string;
			this.treeList.FocusedNode.SetValue("Text", txt);
			this.templateEdit.Text = this.GetNodeTemplate(this.treeList.FocusedNode);
		}
	}
}
