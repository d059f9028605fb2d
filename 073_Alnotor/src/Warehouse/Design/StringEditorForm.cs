/*
 * Runs a dialog for editing template strings, either as free text with a highlighting text box or
 * by picking one template path from a tree of variables. The main constructor builds the controls,
 * colors the text box, and loads the tree through StringTemplatesLoader, which may return a
 * replacement TreeList that ChangeTreeList swaps in. Focusing a tree node composes its dotted path
 * into templateEdit, and double-click or the edit button inserts that path into the text. When a
 * LabelManager is attached, OnLoad starts tracking edits, and OK, the save methods or the close
 * prompt write EditText back through SetTemplateCode.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Alnotor.Warehouse;
using System.Xml;
using System.Reflection;
using System.Collections;
using DorriZa.SyntaxHighlightingTextBox;
using System.Linq;
using System.Diagnostics;
using Debugger = Alnotor.Warehouse.Design.Debugger;
using Alnotor.Intellisense;
using System.IO;
using System.Text.RegularExpressions;

namespace Alnotor.Warehouse.Design
{
	internal class StringEditorForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private TemplateTextBox textBox;
		private System.Windows.Forms.Label label2;
		private DevExpress.XtraEditors.SimpleButton expandPanelButton;
		private DevExpress.XtraEditors.SimpleButton openNotepadPlus;
		private DevExpress.XtraEditors.SimpleButton cancelButton;
		private DevExpress.XtraEditors.SimpleButton okButton;
		private DevExpress.XtraTreeList.TreeList treeList;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListPicColumn;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn;
		private DevExpress.XtraEditors.ButtonEdit templateEdit;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tipListColumn;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
		private System.Windows.Forms.Panel mainPanel;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel editPanel;
		private System.Windows.Forms.Panel templatePanel;
		private System.Windows.Forms.ImageList imageList1;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Chooses free-text editing (true) or template picking only (false). It is set once in the
		/// main constructor and read by CheckAllowTextEdit, EditText, BuildTemplatesTree and the
		/// double-click handler.
		/// </summary>
		private bool allowTextEdit = true;
		/// <summary>
		/// Backing field for SingleLineMode, so the setter can also switch the text box to
		/// whole-expression mode.
		/// </summary>
		private bool singleLineMode = false;

		#region SetHighlightDescriptors
		/// <summary>
		/// Registers the coloring rules on any TemplateTextBox; it is static so other editors can
		/// reuse it. Angle-bracket tags with their quotes, '=' and '(' ')' are blue, names after
		/// '&lt;' dark red, brace expressions with their ':' and ';' brown, and names after '{'
		/// dark olive green. The same token can be added more than once with different trailing
		/// string arguments.
		/// </summary>
		internal static void SetDefaultHighlightDescriptors(TemplateTextBox textBox)
		{
			textBox.HighlightDescriptors.Add(
				new ContextHighlightDescriptor("<",
				System.Drawing.Color.Blue,
				null,
				DescriptorType.Word,
				DescriptorRecognition.WholeWord));
			textBox.HighlightDescriptors.Add(
				new ContextHighlightDescriptor("<",
				System.Drawing.Color.Blue,
				null,
				DescriptorType.Word,
				DescriptorRecognition.WholeWord,
				false,
				":"));
			textBox.HighlightDescriptors.Add(
				new ContextHighlightDescriptor(">",
				System.Drawing.Color.Blue,
				null,
				DescriptorType.Word,
				DescriptorRecognition.WholeWord,

				false,
				"<"));
			textBox.HighlightDescriptors.Add(
				new ContextHighlightDescriptor("\"",
				System.Drawing.Color.Blue,
				null,
				DescriptorType.Word,
				DescriptorRecognition.WholeWord,
				false,
				"<"));
			textBox.HighlightDescriptors.Add(
				new ContextHighlightDescriptor("=",
				System.Drawing.Color.Blue,
				null,
				DescriptorType.Word,
				DescriptorRecognition.WholeWord,
				false,
				"<"));
			textBox.HighlightDescriptors.Add(
				new ContextHighlightDescriptor("name",
				System.Drawing.Color.DarkRed,
				null,
				DescriptorType.Word,
				DescriptorRecognition.ByLexemName,
				false,
				"<"));
			textBox.HighlightDescriptors.Add(
				new ContextHighlightDescriptor("{",
				System.Drawing.Color.Brown,
				null,
				DescriptorType.Word,
				DescriptorRecognition.WholeWord));
			textBox.HighlightDescriptors.Add(
				new ContextHighlightDescriptor("{",
				System.Drawing.Color.Brown,
				null,
				DescriptorType.Word,
				DescriptorRecognition.WholeWord,
				false,
				":", ";"));
			textBox.HighlightDescriptors.Add(
				new ContextHighlightDescriptor("}",
				System.Drawing.Color.Brown,
				null,
				DescriptorType.Word,
				DescriptorRecognition.WholeWord,
				false,
				"{", ":"));
			textBox.HighlightDescriptors.Add(
				new ContextHighlightDescriptor("}",
				System.Drawing.Color.Brown,
				null,
				DescriptorType.Word,
				DescriptorRecognition.WholeWord,
				false,
				"{", ";"));
			textBox.HighlightDescriptors.Add(
				new ContextHighlightDescriptor(":",
				System.Drawing.Color.Brown,
				null,
				DescriptorType.Word,
				DescriptorRecognition.WholeWord,
				false,
				"{"));
			textBox.HighlightDescriptors.Add(
				new ContextHighlightDescriptor(";",
				System.Drawing.Color.Brown,
				null,
				DescriptorType.Word,
				DescriptorRecognition.WholeWord,
				false,
				":"));
			textBox.HighlightDescriptors.Add(
				new ContextHighlightDescriptor("name",
				System.Drawing.Color.DarkOliveGreen,
				null,
				DescriptorType.Word,
				DescriptorRecognition.ByLexemName,
				false,
				"{"));

			textBox.HighlightDescriptors.Add(
				new ContextHighlightDescriptor("(",
				System.Drawing.Color.Blue,
				null,
				DescriptorType.Word,
				DescriptorRecognition.WholeWord,
				false,
				":"));
			textBox.HighlightDescriptors.Add(
				new ContextHighlightDescriptor(")",
				System.Drawing.Color.Blue,
				null,
				DescriptorType.Word,
				DescriptorRecognition.WholeWord,
				false,
				"("));
		}
		#endregion

		/// <summary>
		/// Finishes the layout for the chosen mode. Without text editing, the text box, its label
		/// and the splitter are hidden, the insert button is removed from templateEdit, and the
		/// tree fills the panel. With text editing, Enter handling is hooked and the variables
		/// panel starts hidden.
		/// </summary>
		private void CheckAllowTextEdit()
		{
			if (!allowTextEdit)
			{
				label1.Visible = false;
				textBox.Visible = false;
				splitter1.Visible = false;
				editPanel.Top = label1.Top;
				templateEdit.Properties.Buttons.Clear();
				templateEdit.Dock = DockStyle.Top;
				expandPanelButton.Visible = false;
				treeList.Top = textBox.Top;
				treeList.Dock = DockStyle.Fill;
			}
			else
			{
				textBox.KeyDown += new KeyEventHandler(textBox_KeyDown);
				ExpandExpressionPanel(true);
			}
		}

		/// <summary>
		/// Maps a template's contentType attribute value to its XmlNode. CreateTemplateNode fills
		/// it and later reads it back to expand usingType references.
		/// </summary>
		Hashtable contentTemplates = new Hashtable();


		/// <summary>
		/// Fields are assigned before BuildTemplatesTree because that call reads host, docType and
		/// TemplatePath. CheckAllowTextEdit runs last so its docking applies to whichever tree list
		/// the loader left in place.
		/// </summary>
		public StringEditorForm(bool allowTextEdit, IActivity docType, string templatePath, EnvironmentHost host)
		{
			InitializeComponent();
			this.AssignEditMode = false;
			this.treeList.LookAndFeel.UseDefaultLookAndFeel = false;
			this.treeList.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			this.templateEdit.LookAndFeel.UseDefaultLookAndFeel = false;
			this.templateEdit.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			this.cancelButton.LookAndFeel.UseDefaultLookAndFeel = false;
			this.cancelButton.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			this.okButton.LookAndFeel.UseDefaultLookAndFeel = false;
			this.okButton.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			this.openNotepadPlus.LookAndFeel.UseDefaultLookAndFeel = false;
			this.openNotepadPlus.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			this.expandPanelButton.LookAndFeel.UseDefaultLookAndFeel = false;
			this.expandPanelButton.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			this.textBox.WordWrap = true;
			this.textBox.FilterAutoComplete = false;

			SetDefaultHighlightDescriptors(this.textBox);

			// The form icon is read from an embedded resource of the assembly that contains
			// EditorMainForm.
			System.IO.Stream img = typeof(Design.EditorMainForm).Assembly.GetManifestResourceStream("Alnotor.Warehouse.Com.Design.Icons.iconAdmin.ico");
			this.Icon = new System.Drawing.Icon(img);

			this.allowTextEdit = allowTextEdit;
			this.docType = docType;
			this.host = host;
			this.TemplatePath = templatePath;
			FillFieldsList();
			this.repositoryItemComboBox1.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(repositoryItemComboBox1_CloseUp);
			this.BuildTemplatesTree();
			// Closing the form detaches the tree list through CleanTreeList.
			this.FormClosed += new FormClosedEventHandler(StringEditorForm_FormClosed);
			CheckAllowTextEdit();
		}
		void StringEditorForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			CleanTreeList();
		}

		/// <summary>
		/// Returns the form the main window already has open for this label manager and brings it
		/// to front, in which case labelText is not applied. Otherwise it opens a new non-modal MDI
		/// child of the main form with text editing on.
		/// </summary>
		public static StringEditorForm OpenForLabel(string labelText, EnvironmentHost host, LabelManager labelManager)
		{

			EditorMainForm mainForm = host.MainForm;
			var existedForm = mainForm.GetLabelForm(labelManager);
			if (existedForm != null)
			{
				existedForm.BringToFront();
				return existedForm;
			}

			StringEditorForm form1 = new StringEditorForm(true, null, host, labelManager, labelText);
			form1.AssignEditMode = false;
			form1.RemoveFigures = false;
			form1.SingleLineMode = false;
			form1.MdiParent = mainForm;
			form1.Show();
			form1.BringToFront();
			return form1;
		}

		/// <summary>
		/// Plain Enter accepts the dialog with OK in assign or single-line mode, while Ctrl+Enter
		/// and Enter in other modes reach the text box normally. If an earlier handler already
		/// marked the key handled, the form stays open.
		/// </summary>
		void textBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return && !e.Control)
			{
				if (AssignEditMode || SingleLineMode)
				{

					if (e.Handled)
					{
						return;
					}

					e.Handled = true;

					this.DialogResult = DialogResult.OK;
					this.Close();
				}
			}
		}

		public bool AssignEditMode { get; set; }

		/// <summary>
		/// Turning this on forces the text box to treat all content as an expression. Turning it
		/// off does not undo that, and OnLoad then skips the ObjectManager-based setting.
		/// </summary>
		public bool SingleLineMode
		{
			get {
				return singleLineMode;
			}
			set
			{
				singleLineMode = value;
				if (singleLineMode) {
					textBox.AllContentIsExpression = true;
				}
			}
		}

		/// <summary>
		/// Chains to the main constructor with an empty template path.
		/// </summary>
		public StringEditorForm(bool allowTextEdit, IActivity docType, EnvironmentHost host) : this(allowTextEdit, docType, "", host) { }

		public LabelManager LabelManager { get; set; }

		/// <summary>
		/// Moves a button left by xShift and to y=12 inside its new bottom panel, for example
		/// okButton from X 572 to X 560.
		/// </summary>
		private void SetNewButtonLocation(
		 DevExpress.XtraEditors.SimpleButton button,
		 int xShift = 12)
		{
			button.Location = new System.Drawing.Point(button.Location.X - xShift, 12);
		}

		/// <summary>
		/// Label-editing constructor. It wires OK and Cancel to save logic and moves the four
		/// buttons onto a bottom-docked panel. Because WinForms reparents a control when it is
		/// added to another Controls collection, the buttons leave the form itself.
		/// </summary>
		public StringEditorForm(bool allowTextEdit, IActivity docType, EnvironmentHost host,
			LabelManager labelManager, string labelText) 
			: this(allowTextEdit, docType, host)
		{
			LabelManager = labelManager;


			okButton.Click += OkButton_Click;
			cancelButton.Click += CancelButton_Click;
			this.mainPanel.Visible = true;


			this.expandPanelButton.Visible = true;
			this.openNotepadPlus.Visible = true;
			this.okButton.Visible = true;
			this.cancelButton.Visible = true;

			this.label1.Visible = false;

			mainPanel.Dock = DockStyle.Fill;


			var panel = new System.Windows.Forms.Panel();

			panel.SuspendLayout();
			SuspendLayout();

			// The initial text is set here, before OnLoad attaches TextChanged, so loading the
			// label does not mark it as changed.
			EditText = labelText;



			panel.Controls.Add(this.expandPanelButton);
			panel.Controls.Add(this.openNotepadPlus);
			panel.Controls.Add(this.okButton);
			panel.Controls.Add(this.cancelButton);
			SetNewButtonLocation(this.expandPanelButton, xShift: 0);
			SetNewButtonLocation(this.openNotepadPlus);
			SetNewButtonLocation(this.okButton);
			SetNewButtonLocation(this.cancelButton);




			panel.Dock = DockStyle.Bottom;
			panel.Location = new System.Drawing.Point(0, 463);
			panel.Name = "panel1";
			panel.Size = new System.Drawing.Size(971, 45);
			panel.TabIndex = 0;
			panel.Visible = true;

			this.Controls.Add(panel);
			// The title shows the label's display text, and TextBox_TextChanged appends '*' once
			// it is edited.
			Text = labelManager.GetDisplayText();



			panel.ResumeLayout(false);
			ResumeLayout(false);
		}

		/// <summary>
		/// When a label has unsaved edits, asks whether to save: Yes writes EditText, No discards
		/// it, and Cancel (the default button) keeps the form open. OK and SaveEditLabel clear
		/// textChanged first, so they close without this prompt.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			if (LabelManager != null && textChanged)
			{
				var res = MessageBox.Show(this, string.Format(MultiLang.TR.Translate("BLJUiA-2183","Save '{0}' ?"), this.LabelManager.GetDisplayText()), MultiLang.TR.Translate("BLIWTQ-1779","ZalvaVik - Control Panel"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3);
				if (res == DialogResult.Yes)
				{
					LabelManager.SetTemplateCode(EditText);
				}
				else if (res == DialogResult.Cancel)
				{
					e.Cancel = true;
				}
			}
		}


		/// <summary>
		/// Saves first, so the cleared flag stops OnClosing from prompting during the Close that
		/// follows.
		/// </summary>
		public void SaveEditLabel()
		{
			this.SaveEditLabelWitoutClose();

			this.Close();
		}

		/// <summary>
		/// Writes only when there are unsaved edits, then clears the flag and removes the '*' from
		/// the title.
		/// </summary>
		public void SaveEditLabelWitoutClose()
		{
			if (LabelManager != null && textChanged)
			{
				LabelManager.SetTemplateCode(EditText);
				textChanged = false;
				Text = LabelManager.GetDisplayText();
			}

		}

		/// <summary>
		/// Hooked only when a LabelManager exists. Only the first edit changes the title, and later
		/// edits find the flag already set.
		/// </summary>
		private void TextBox_TextChanged(object sender, EventArgs e)
		{
			if (!textChanged)
			{
				Text = LabelManager.GetDisplayText() + "*";
				textChanged = true;
			}
		}

		private void CancelButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Saves even if nothing changed, and clears the flag so OnClosing will not prompt.
		/// </summary>
		private void OkButton_Click(object sender, EventArgs e)
		{
			LabelManager.SetTemplateCode(EditText);
			textChanged = false;

			Close();
		}
		#region Not-design params
		/// <summary>
		/// These overloads pass a null host into the main constructor.
		/// </summary>
		public StringEditorForm(bool allowTextEdit) : this(allowTextEdit, null, (EnvironmentHost)null) { }
		public StringEditorForm(DocumentType docType) : this(true, docType, (EnvironmentHost)null) { }
		public StringEditorForm() : this(true, null, (EnvironmentHost)null) { }
		#endregion


		/// <summary>
		/// Unsaved-edit flag for label mode. TextBox_TextChanged sets it, and SetTemplateCode saves
		/// clear it.
		/// </summary>
		bool textChanged;


		/// <summary>
		/// label1 is hidden in label mode and when text editing is off, so this text shows only in
		/// other layouts.
		/// </summary>
		public string HeaderLabelText
		{
			get
			{
				return label1.Text;
			}
			set
			{
				label1.Text = value;
			}
		}

		/// <summary>
		/// When true, InsertTemplate appends each template on its own line instead of inserting at
		/// the caret.
		/// </summary>
		public bool ListEditing { get; set; }

		/// <summary>
		/// When true, GetNodeTemplate strips the outer braces from the composed path.
		/// </summary>
		public bool RemoveFigures { get; set; }

		public string TemplatePath { get; set; }

		IActivity docType;
		EnvironmentHost host;
		/// <summary>
		/// In text mode, any '\n' not preceded by '\r' becomes "\r\n", so "a\nb\r\nc" reads as
		/// "a\r\nb\r\nc". In picking mode the result is the selected template path in templateEdit.
		/// The setter moves the caret to the end of the new text.
		/// </summary>
		public string EditText
		{
			get
			{
				if (AllowTextEdit)
				{
					return Regex.Replace(textBox.Text, @"(?<!\r)\n", "\r\n");
				}
				return templateEdit.Text;
			}
			set
			{
				if (AllowTextEdit)
				{
					textBox.Text = value;
					textBox.SelectionStart = textBox.Text.Length;
				}
				else
				{
					templateEdit.Text = value;
				}
			}
		}


		public bool AllowTextEdit
		{
			get { return allowTextEdit; }
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#region Designer
		/// <summary>
		/// mainPanel stacks the text box at the top, then the splitter, then editPanel, which holds
		/// the template row (label and templateEdit) above the tree. The tree columns bind to
		/// "Text" and "Comment", the image list supplies the indexes 0 to 4 used by
		/// CreateTemplateNode, and the final Size of 1000x700 replaces the earlier ClientSize.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StringEditorForm));
			this.label1 = new System.Windows.Forms.Label();
			this.textBox = new Alnotor.Warehouse.Design.TemplateTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.templateEdit = new DevExpress.XtraEditors.ButtonEdit();
			this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
			this.okButton = new DevExpress.XtraEditors.SimpleButton();
			this.openNotepadPlus = new DevExpress.XtraEditors.SimpleButton();
			this.expandPanelButton = new DevExpress.XtraEditors.SimpleButton();
			this.treeList = new DevExpress.XtraTreeList.TreeList();
			this.treeListColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.tipListColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.mainPanel = new System.Windows.Forms.Panel();
			this.editPanel = new System.Windows.Forms.Panel();
			this.templatePanel = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			((System.ComponentModel.ISupportInitialize)(this.templateEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
			this.mainPanel.SuspendLayout();
			this.editPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.label1.Location = new System.Drawing.Point(1, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(741, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = MultiLang.TR.Translate("BLJC5Q-2081","Text:");
			this.label1.Visible = false;
			// 
			// textBox
			// 
			this.textBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.textBox.Location = new System.Drawing.Point(0, 0);
			this.textBox.Multiline = true;
			this.textBox.Name = "textBox";
			this.textBox.Size = new System.Drawing.Size(738, 188);
			this.textBox.TabIndex = 3;
			this.textBox.AutoSize = true;
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.label2.Location = new System.Drawing.Point(0, 7);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 16);
			this.label2.TabIndex = 4;
			this.label2.Text = MultiLang.TR.Translate("BLIKZA-1346","Pattern:");
			// 
			// templateEdit
			// 
			this.templateEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.templateEdit.EditValue = "";
			this.templateEdit.Location = new System.Drawing.Point(60, 3);
			this.templateEdit.Name = "templateEdit";
			DevExpress.XtraEditors.Controls.EditorButton helpButton = new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph);
			this.templateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            helpButton});
			this.templateEdit.Size = new System.Drawing.Size(678, 20);
			this.templateEdit.TabIndex = 5;
			this.templateEdit.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEdit_ButtonPressed);
			this.templateEdit.Margin = new Padding(0, 0, 100, 0);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(656, 628);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(80, 24);
			this.cancelButton.TabIndex = 6;
			this.cancelButton.Text = MultiLang.TR.Translate("BLIKZA-1349","Cancel");
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(572, 628);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(80, 24);
			this.okButton.TabIndex = 7;
			this.okButton.Text = "OK";
			// 
			// openNotepadPlus
			// 
			this.openNotepadPlus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.openNotepadPlus.Location = new System.Drawing.Point(400, 628);
			this.openNotepadPlus.Name = "openNotepadPlus";
			this.openNotepadPlus.Size = new System.Drawing.Size(160, 24);
			this.openNotepadPlus.TabIndex = 10;
			this.openNotepadPlus.Text = MultiLang.TR.Translate("BLJDAw-2082","Edit in Notepad++");
			this.openNotepadPlus.Click += new System.EventHandler(this.openNotepadPlus_Click);
			// 
			// expandPanelButton
			// 
			this.expandPanelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.expandPanelButton.Location = new System.Drawing.Point(10, 628);
			this.expandPanelButton.Name = "expandPanelButton";
			this.expandPanelButton.Size = new System.Drawing.Size(180, 24);
			this.expandPanelButton.TabIndex = 11;
			this.expandPanelButton.Click += new System.EventHandler(this.expandPanelButton_Click);
			// 
			// treeList
			// 
			this.treeList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right);
			this.treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn,
            this.tipListColumn});
			this.treeList.Location = new System.Drawing.Point(0, 26);
			this.treeList.Name = "treeList";
			this.treeList.OptionsView.ShowColumns = false;
			this.treeList.OptionsView.ShowIndicator = false;
			this.treeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemComboBox1});
			this.treeList.Size = new System.Drawing.Size(738, 378);
			this.treeList.StateImageList = this.imageList1;
			this.treeList.TabIndex = 8;
			this.treeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList_FocusedNodeChanged);
			this.treeList.DoubleClick += new System.EventHandler(this.treeList_DoubleClick);
			this.treeList.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.treeList_ShowingEditor);
			this.treeList.Dock = DockStyle.Fill;
			this.treeList.AutoSize = true;
			// 
			// treeListColumn
			// 
			this.treeListColumn.FieldName = "Text";
			this.treeListColumn.Name = "treeListColumn";
			this.treeListColumn.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
			this.treeListColumn.VisibleIndex = 0;
			// 
			// repositoryItemComboBox1
			// 
			this.repositoryItemComboBox1.AutoHeight = false;
			this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
			// 
			// tipListColumn
			// 
			this.tipListColumn.FieldName = "Comment";
			this.tipListColumn.Name = "tipListColumn";
			this.tipListColumn.OptionsColumn.AllowEdit = false;
			this.tipListColumn.VisibleIndex = 1;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "folder.png");
			this.imageList1.Images.SetKeyName(1, "stprop2.png");
			this.imageList1.Images.SetKeyName(2, "userprop2.png");
			this.imageList1.Images.SetKeyName(3, "func.png");
			this.imageList1.Images.SetKeyName(4, "template.png");
			// 
			// mainPanel
			// 
			this.mainPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top
						| System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.mainPanel.Controls.Add(this.editPanel);
			this.mainPanel.Controls.Add(this.splitter1);
			this.mainPanel.Controls.Add(this.textBox);
			this.mainPanel.Location = new System.Drawing.Point(4, 28);
			this.mainPanel.Name = "mainPanel";
			this.mainPanel.Size = new System.Drawing.Size(738, 594);
			this.mainPanel.TabIndex = 9;
			// 
			// templatePanel
			// 
			this.templatePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.templatePanel.Controls.Add(this.templateEdit);
			this.templatePanel.Controls.Add(this.label2);
			this.templatePanel.Resize += TemplatePanel_Resize;
			this.templatePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.templatePanel.Location = new System.Drawing.Point(0, 0);
			this.templatePanel.Name = "templatePanel";
			this.templatePanel.Size = new System.Drawing.Size(738, 20);
			this.templatePanel.TabIndex = 5;
			this.templatePanel.AutoSize = true;
			this.templatePanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			// 
			// editPanel
			// 
			this.editPanel.Controls.Add(this.treeList);
			this.editPanel.Controls.Add(this.templatePanel);
			this.editPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.editPanel.Location = new System.Drawing.Point(0, 190);
			this.editPanel.Name = "editPanel";
			this.editPanel.Size = new System.Drawing.Size(738, 404);
			this.editPanel.TabIndex = 6;
			this.editPanel.AutoSize = true;
			this.editPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			// 
			// splitter1
			// 
			this.splitter1.BackColor = System.Drawing.SystemColors.ScrollBar;
			this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 188);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(738, 2);
			this.splitter1.TabIndex = 4;
			this.splitter1.TabStop = false;
			this.splitter1.AutoSize = true;
			// 
			// StringEditorForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(744, 662);
			this.Controls.Add(this.mainPanel);
			this.Controls.Add(this.expandPanelButton);
			this.Controls.Add(this.openNotepadPlus);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.label1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StringEditorForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = MultiLang.TR.Translate("BLJDMQ-2083","Line Editor");
			((System.ComponentModel.ISupportInitialize)(this.templateEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
			this.mainPanel.ResumeLayout(false);
			this.mainPanel.PerformLayout();
			this.editPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.Size = new Size(1000, 700);

		}

		/// <summary>
		/// Stretches templateEdit to the panel's right edge, for example 738 - 60 = 678, which
		/// matches its designer width.
		/// </summary>
		private void TemplatePanel_Resize(object sender, EventArgs e)
		{
			templateEdit.Width = templatePanel.Width - templateEdit.Location.X;
		}

		/// <summary>
		/// Gives the loader's tree list the same look, shared combo repository item, image list and
		/// event handlers as the designer tree. It puts the new tree at the old tree's child index,
		/// because docking order follows that index, and only then replaces the field.
		/// </summary>
		private void ChangeTreeList(DevExpress.XtraTreeList.TreeList newtreeList)
		{
			newtreeList.LookAndFeel.UseDefaultLookAndFeel = false;
			newtreeList.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			newtreeList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right);
			newtreeList.Location = new System.Drawing.Point(0, 26);
			newtreeList.Name = "treeList";
			newtreeList.OptionsView.ShowColumns = false;
			newtreeList.OptionsView.ShowIndicator = false;
			newtreeList.RepositoryItems.Clear();
			newtreeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryItemComboBox1});
			newtreeList.Size = new System.Drawing.Size(738, 378);
			newtreeList.StateImageList = this.imageList1;
			newtreeList.TabIndex = 8;
			newtreeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList_FocusedNodeChanged);
			newtreeList.DoubleClick += new System.EventHandler(this.treeList_DoubleClick);
			newtreeList.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.treeList_ShowingEditor);

			var old_index = editPanel.Controls.GetChildIndex(this.treeList);

			editPanel.Controls.Remove(this.treeList);
			editPanel.Controls.Add(newtreeList);
			editPanel.Controls.SetChildIndex(newtreeList, old_index);

			this.treeList = newtreeList;
			this.treeList.Dock = DockStyle.Fill;
		}

		/// <summary>
		/// Unhooks this form's handlers from the tree, which works with new delegate instances
		/// because delegates compare by target and method. It then clears the repository items and
		/// removes the tree from editPanel.
		/// </summary>
		public void CleanTreeList()
		{
			this.treeList.FocusedNodeChanged -= new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList_FocusedNodeChanged);
			this.treeList.DoubleClick -= new System.EventHandler(this.treeList_DoubleClick);
			this.treeList.ShowingEditor -= new System.ComponentModel.CancelEventHandler(this.treeList_ShowingEditor);
			this.treeListColumn = null;
			this.tipListColumn = null;
			this.treeList.RepositoryItems.Clear();
			this.editPanel.Controls.Remove(this.treeList);
		}
		/// <summary>
		/// true hides the variables panel and lets the text box fill mainPanel. false shows the
		/// panel and docks the text box at the top; a text box taller than half of mainPanel is cut
		/// to a third, for example 198 for a panel height of 594.
		/// </summary>
		private void ExpandExpressionPanel(bool expand)
		{
			editPanel.Visible = !expand;
			if (!expand)
			{
				splitter1.Dock = DockStyle.Top;
				textBox.Dock = DockStyle.Top;
				if (textBox.Height > mainPanel.Height / 2)
				{
					textBox.Height = mainPanel.Height / 3;
				}
				expandPanelButton.Text = MultiLang.TR.Translate("BLJUkQ-2184","Hide variables");
				if (treeList.Width < mainPanel.Width)
				{
					treeList.Width = mainPanel.Width;
					treeList.Dock = DockStyle.Fill;
				}
			}
			else
			{
				splitter1.Dock = DockStyle.Bottom;
				expandPanelButton.Text = MultiLang.TR.Translate("BLJUlQ-2185","Show variables");
				textBox.Dock = DockStyle.Fill;
			}


		}
		/// <summary>
		/// Passing the panel's current visibility makes each click toggle it.
		/// </summary>
		private void expandPanelButton_Click(object sender, EventArgs e)
		{
			ExpandExpressionPanel(editPanel.Visible);
		}

		/// <summary>
		/// In text mode this seeds templateEdit from the focused node and lets the current
		/// ObjectManager decide expression mode unless single-line mode already forced it. It then
		/// colors the loaded text. TextChanged is attached only here, after constructors have set
		/// the initial text.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (AllowTextEdit)
			{
				if (treeList.FocusedNode != null)
				{
					templateEdit.Text = GetNodeTemplate(treeList.FocusedNode);
				}

				var objectManager = host.GetCurrentManager() as ObjectManager;
				if (objectManager != null && !SingleLineMode)
				{
					textBox.AllContentIsExpression = objectManager.AllContentIsExpression();
				}
				textBox.Colorize();
				if (LabelManager != null)
				{
					textBox.TextChanged += new EventHandler(TextBox_TextChanged);
				}

			}
		}
		#endregion

		private void BuildTemplatesTree()
		{
			Action currentAction = null;
			bool isCurrenAction = false;
			currentAction = host.SelectedObject as Action;
			if (Debugger.Instance.Connected)
			{
				isCurrenAction = currentAction == Debugger.Instance.CurrentAction;
			}
			EnvironmentHost main = host.MainForm.EnvironmentHost;
			// The loader receives the current tree list and may build a new one, which is swapped
			// in below.
			var stringTemplatesLoader = StringTemplatesLoader.CreateStringTemplatesLoaderAndBuild(host,
				 docType,
				 treeList,
				 Text,
				 TemplatePath);

			if (stringTemplatesLoader.TreeList != treeList)
			{
				this.ChangeTreeList(stringTemplatesLoader.TreeList);
			}
			// Without a document type, the text box is loaded for the "CalcFieldOrOther" type.
			string curType = docType == null ? "CalcFieldOrOther" : docType.Name;
			if (allowTextEdit)
			{
				// Only in text mode are the loader's content templates and XML handed to the text
				// box, together with the assign flag and the selected action.
				textBox.LoadTypes(curType,
					stringTemplatesLoader.contentTemplates,
					stringTemplatesLoader.xmlDoc,
					false,
					new ForLoadDocumentData(AssignEditMode,
											currentAction,
											stringTemplatesLoader));
			}
		}
		/// <summary>
		/// For each table, inserts two Template elements at the front of templateNode. One has
		/// contentType prefix+Name and a "{Count}" child. The other has prefix+Name+"_Row" and one
		/// child per field named "{Field}", whose comment and usingType are the field type. Each is
		/// inserted before the current first child, so the row template precedes its table and
		/// later tables precede earlier ones. With no children, ChildNodes[0] is null and
		/// InsertBefore appends.
		/// </summary>
		internal static void CreateTableTemplates(DocumentTableInfoCollection tables, string prefix, XmlNode templateNode)
		{
			foreach (DocumentTableInfo table in tables)
			{
				//Table
				XmlNode newTemplateNode = templateNode.OwnerDocument.CreateNode(XmlNodeType.Element, "Template", null);
				XmlAttribute newIdAttribute = templateNode.OwnerDocument.CreateAttribute("contentType");
				newIdAttribute.Value = prefix + table.Name;
				newTemplateNode.Attributes.Append(newIdAttribute);
				templateNode.InsertBefore(newTemplateNode, templateNode.ChildNodes[0]);
				//Count
				XmlNode newTemplateCountNode = newTemplateNode.OwnerDocument.CreateNode(XmlNodeType.Element, "Template", null);
				XmlAttribute newNameAttribute = newTemplateNode.OwnerDocument.CreateAttribute("name");
				newNameAttribute.Value = "{" + "Count" + "}";
				XmlAttribute newCommentAttribute = newTemplateNode.OwnerDocument.CreateAttribute("comment");
				newCommentAttribute.Value = MultiLang.TR.Translate("BLIY-A-1851","Number of rows");
				newTemplateCountNode.Attributes.Append(newNameAttribute);
				newTemplateCountNode.Attributes.Append(newCommentAttribute);
				newTemplateNode.AppendChild(newTemplateCountNode);
				//Row
				newTemplateNode = templateNode.OwnerDocument.CreateNode(XmlNodeType.Element, "Template", null);
				newIdAttribute = templateNode.OwnerDocument.CreateAttribute("contentType");
				newIdAttribute.Value = prefix + table.Name + "_Row";
				newTemplateNode.Attributes.Append(newIdAttribute);
				templateNode.InsertBefore(newTemplateNode, templateNode.ChildNodes[0]);

				foreach (FieldInfo field in table.Fields)
				{
					XmlNode newFieldTemplateNode = newTemplateNode.OwnerDocument.CreateNode(XmlNodeType.Element, "Template", null);
					newNameAttribute = newTemplateNode.OwnerDocument.CreateAttribute("name");
					newNameAttribute.Value = "{" + field.FieldName + "}";
					newCommentAttribute = newTemplateNode.OwnerDocument.CreateAttribute("comment");
					newCommentAttribute.Value = field.FieldType;
					XmlAttribute usingTypeAttribute = newTemplateNode.OwnerDocument.CreateAttribute("usingType");
					usingTypeAttribute.Value = field.FieldType;

					newFieldTemplateNode.Attributes.Append(newNameAttribute);
					newFieldTemplateNode.Attributes.Append(newCommentAttribute);
					newFieldTemplateNode.Attributes.Append(usingTypeAttribute);
					newTemplateNode.AppendChild(newFieldTemplateNode);
				}


			}

		}



		/// <summary>
		/// Nodes carrying a contentType are only registered for usingType lookups and get no tree
		/// entry. Any other node must have a name attribute, and each non-empty '|'-separated
		/// variant of it becomes a tree node whose XML children are added under it recursively.
		/// </summary>
		internal void CreateTemplateNode(XmlNode templateNode, TreeListNode parentNode)
		{
			if ((templateNode.Attributes["contentType"] != null) && (templateNode.Attributes["contentType"].Value != "") && (templateNode.Attributes["contentType"].Value != null))
			{
				contentTemplates[templateNode.Attributes["contentType"].Value] = templateNode;
				return;
			}
			string templateNodeName = templateNode.Attributes["name"].Value;
			string[] templates = templateNodeName.Split('|');
			var customFieldsProvider = new CustomFieldsProvider(docType, host);

			foreach (string template in templates)
			{
				string curTemplate = template.Trim();
				if (curTemplate == "") continue;
				TreeListNode newNode = treeList.AppendNode(new object[] { curTemplate }, parentNode);
				newNode.SetValue("Text", curTemplate);
				// Image choice: a name like "{F(x)}" ending in ")}" gets 3, a user-created "{...}"
				// gets 2, another "{...}" gets 1, a visual template gets 4, and anything else gets
				// folder image 0.
				if (curTemplate.StartsWith("{") && curTemplate.EndsWith("}"))
				{
					if (curTemplate.EndsWith(")}"))
					{
						newNode.StateImageIndex = 3;
						newNode.ImageIndex = 3;
					}
					else
					{
						if ((templateNode.Attributes["userCreated"] != null) && (templateNode.Attributes["userCreated"].Value == "true"))
						{
							newNode.StateImageIndex = 2;
							newNode.ImageIndex = 2;
						}
						else
						{
							newNode.StateImageIndex = 1;
							newNode.ImageIndex = 1;
						}
					}
				}
				else
					if ((templateNode.Attributes["visualTemplate"] != null) &&
								(string.Compare(templateNode.Attributes["visualTemplate"].Value, "true", true) == 0))
				{
					newNode.StateImageIndex = 4;
					newNode.ImageIndex = 4;
				}
				else
				{
					newNode.StateImageIndex = 0;
					newNode.ImageIndex = 0;
				}
				//DocumentColumn, DocumentField, ProductField
				if (templateNode.Attributes["field"] != null)
				{
					string field = templateNode.Attributes["field"].Value;
					// The field tag decides in treeList_ShowingEditor which combo list is offered.
					// Untagged nodes cannot be edited.
					newNode.Tag = field;
				}

				var curProvider = templateNode.Attributes["contentProvider"];
				if (curProvider != null)
				{
					var providerName = curProvider.Value;
					customFieldsProvider.InvokeProvider(providerName, templateNode);
				}

				var curComment = templateNode.Attributes["comment"];
				if (curComment != null)
				{
					newNode.SetValue("Comment", curComment.Value);
				}
				// A usingType copies the children of the registered content template under this
				// node. The lookup happens now, so that template must have been registered before
				// this node is built.
				if ((templateNode.Attributes["usingType"] != null) && (templateNode.Attributes["usingType"].Value != "") && (templateNode.Attributes["usingType"].Value != null))
				{
					string usingType = templateNode.Attributes["usingType"].Value;
					newNode.SetValue("usingType", usingType);
					XmlNode usingNode = contentTemplates[templateNode.Attributes["usingType"].Value] as XmlNode;
					if (usingNode != null)
					{
						foreach (XmlNode childNode in usingNode.ChildNodes)
						{
							CreateTemplateNode(childNode, newNode);
						}
						curProvider = usingNode.Attributes["contentProvider"];
						if (curProvider != null) 
						{
							var providerName = curProvider.Value;
							customFieldsProvider.InvokeProvider(providerName, templateNode);
						}
					}
				}
				foreach (XmlNode childNode in templateNode.ChildNodes)
				{
					CreateTemplateNode(childNode, newNode);
				}
			}
		}




		/// <summary>
		/// Walks from the node to the root and joins brace names with dots, ignoring plain folders.
		/// For example, "{Name}" under "{Customer}" gives "{Customer.Name}". An angle-bracket tag
		/// counts only if nothing has been collected yet. RemoveFigures then turns the result into
		/// "Customer.Name".
		/// </summary>
		private string GetNodeTemplate(TreeListNode node)
		{
			TreeListNode curNode = node;
			string res = "";
			do
			{
				string curName = curNode.GetValue("Text") as string;
				if (curName.StartsWith("{") && curName.EndsWith("}"))
				{
					if (res != string.Empty)
					{
						string from = curName.Trim('{', '}');
						string to = res.Trim('{', '}');
						res = "{" + from + "." + to + "}";
					}
					else
						res = curName;
				}
				else
					if (curName.StartsWith("<") && curName.EndsWith(">") && (res == string.Empty))
				{
					res = curName;
				}
				curNode = ObjectManager.GetParentNode(curNode);
			}
			while (curNode != null);
			if (RemoveFigures)
			{
				if (!string.IsNullOrEmpty(res))
				{
					if (res.StartsWith("{") && res.EndsWith("}"))
					{
						res = res.Substring(1, res.Length - 2);
					}
				}
			}

			return res;
		}

		private void treeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
		{
			templateEdit.Text = GetNodeTemplate(e.Node);
		}

		private void buttonEdit_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			InsertTemplate();
		}
		/// <summary>
		/// Does nothing unless the text box is visible. A "..." in the template is replaced by the
		/// selected text, so the template wraps the selection. Otherwise the selection is replaced
		/// and the caret placed after the insert: text "ab" with the caret at 1 and template "{X}"
		/// gives "a{X}b" with the caret at 4.
		/// </summary>
		private void InsertTemplate()
		{
			int curPos = textBox.SelectionStart;
			int selLength = textBox.SelectionLength;

			if (textBox.Visible)
			{
				string editText = templateEdit.Text;
				if (editText.Contains("..."))
				{
					editText = editText.Replace("...", textBox.Text.Substring(curPos, selLength));
				}
				if (ListEditing)
				{
					if (textBox.Text == "")
					{
						textBox.Text = editText;
					}
					else
					{
						// Each appended list entry starts on a new line unless the text already
						// ends with one.
						if (!textBox.Text.EndsWith("\r\n"))
						{
							textBox.Text += "\r\n";
						}
						textBox.Text += editText;
					}
				}
				else
				{
					if (selLength > 0)
					{
						textBox.Text = textBox.Text.Remove(curPos, selLength);
					}
					textBox.Text = textBox.Text.Insert(curPos, editText);
					textBox.SelectionStart = curPos + editText.Length;
					textBox.Focus();
				}
			}
		}

		/// <summary>
		/// Reacts only to leaf nodes whose text is "{...}" or "&lt;...&gt;". In assign mode, empty
		/// text just receives the template. Text ending in '=' gets the template appended and the
		/// form closes with OK. Text with an '=' elsewhere is left alone. Otherwise "Total" becomes
		/// "Total = {Sum}" and the form closes with OK.
		/// </summary>
		private void treeList_DoubleClick(object sender, EventArgs e)
		{
			if ((treeList.FocusedNode != null) && (!treeList.FocusedNode.HasChildren))
			{
				string curName = treeList.FocusedNode.GetValue("Text") as string;
				if ((curName.StartsWith("{") && curName.EndsWith("}") || curName.StartsWith("<") && curName.EndsWith(">")))
				{
					if (this.AssignEditMode)
					{
						var curText = textBox.Text.Trim();

						if (string.IsNullOrEmpty(curText))
						{
							InsertTemplate();
							return;
						}
						else if (curText.EndsWith("="))
						{
							textBox.SelectionStart = textBox.Text.Length;
							textBox.SelectionLength = 0;
							InsertTemplate();
							this.DialogResult = DialogResult.OK;
							Close();
							return;
						}
						else if (curText.Contains("="))
						{
							return;
						}
						else
						{
							textBox.Text += " = ";
							textBox.SelectionStart = textBox.Text.Length;
							textBox.SelectionLength = 0;
							InsertTemplate();
							this.DialogResult = DialogResult.OK;
							Close();
							return;
						}
					}
					else
					{
						InsertTemplate();
					}
					// In picking mode nothing is inserted, so closing with OK lets the caller read
					// the path from EditText.
					if (!allowTextEdit)
					{
						this.DialogResult = DialogResult.OK;
						Close();
					}
				}
			}
		}

		private void FillFieldsList()
		{
		}

		/// <summary>
		/// Rebuilds the combo items from the primitive and string properties of DocumentItem, then
		/// adds the columns of a DocumentType, each wrapped in braces.
		/// </summary>
		private void FillColumnsList()
		{
			repositoryItemComboBox1.Items.Clear();

			PropertyInfo[] props = typeof(DocumentItem).GetProperties();
			foreach (PropertyInfo prop in props)
			{
				if (prop.PropertyType.IsPrimitive || prop.PropertyType == typeof(string))
				{
					repositoryItemComboBox1.Items.Add("{" + prop.Name + "}");
				}
			}

			if (docType == null) return;

			if (docType is DocumentType)
			{
				foreach (FieldInfo field in (docType as DocumentType).Columns)
				{
					repositoryItemComboBox1.Items.Add("{" + field.FieldName + "}");
				}
			}
		}

		/// <summary>
		/// Like FillColumnsList but lists every property of Product, whatever its type, before the
		/// document columns.
		/// </summary>
		private void FillProductFieldsList()
		{

			repositoryItemComboBox1.Items.Clear();
			PropertyInfo[] fields = typeof(Product).GetProperties();
			foreach (PropertyInfo field in fields)
			{
				repositoryItemComboBox1.Items.Add("{" + field.Name + "}");
			}

			if (docType == null) return;

			if (docType is DocumentType)
			{
				foreach (FieldInfo field in (docType as DocumentType).Columns)
				{
					repositoryItemComboBox1.Items.Add("{" + field.FieldName + "}");
				}
			}

		}


		/// <summary>
		/// Cancels in-place editing for untagged nodes and picks the combo items from the tag. An
		/// unrecognized tag keeps whatever items the combo already holds.
		/// </summary>
		private void treeList_ShowingEditor(object sender, CancelEventArgs e)
		{
			if (treeList.FocusedNode == null)
			{
				return;
			}
			if (treeList.FocusedNode.Tag == null)
			{
				e.Cancel = true;
				return;
			}
			string tag = treeList.FocusedNode.Tag as string;
			if (tag == "DocumentColumn")
			{
				FillColumnsList();
				return;
			}
			if (tag == "DocumentField")
			{
				FillFieldsList();
				return;
			}
			if (tag == "ProductField")
			{
				FillProductFieldsList();
				return;
			}
		}

		/// <summary>
		/// The chosen combo value replaces the node's text, or null if it is not a string, and the
		/// composed path is rebuilt from the tree.
		/// </summary>
		private void repositoryItemComboBox1_CloseUp(object sender, DevExpress.XtraEditors.Controls.CloseUpEventArgs e)
		{
			if (treeList.FocusedNode == null)
				return;
			string val = e.Value as string;
			treeList.FocusedNode.SetValue("Text", val);
			templateEdit.Text = GetNodeTemplate(treeList.FocusedNode);
		}

		/// <summary>
		/// Passes the current app's main data folder when a connector and app exist, or null
		/// otherwise. The button stays disabled until SetHtmlValue reports back, and if the editor
		/// cannot be opened a message is shown instead.
		/// </summary>
		private void openNotepadPlus_Click(object sender, EventArgs e)
		{
			string dataFolder = null;
			if (host.Connector != null)
			{
				Infrastructure.AppInstance instance = host.Connector.GetCurrentApp();
				if (instance != null)
				{
					dataFolder = instance.Folders.MainDataFolder;
				}
			}
			if (!CallerExternalHtmlEditor.OpenNotePadPlus(this.textBox.Text, dataFolder, SetHtmlValue))
			{
				MessageBox.Show(MultiLang.TR.Translate("BLJZkQ-2253","Notepad++ is not installed"));
				return;
			}
			openNotepadPlus.Enabled = false;
		}

		/// <summary>
		/// Ignored once the form is disposed or has no handle. Otherwise the update runs on the
		/// form's thread through Invoke, and a null result re-enables the button but keeps the
		/// current text.
		/// </summary>
		private void SetHtmlValue(string str)
		{
			if (this.IsDisposed || !this.IsHandleCreated) return;
			this.Invoke(new System.Action(() =>
			{
				this.openNotepadPlus.Enabled = true;
				if (str != null) this.textBox.Text = str;
			}));
		}
	}
}
