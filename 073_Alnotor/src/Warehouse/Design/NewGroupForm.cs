/*
 * A dialog that creates a user group or edits an existing one: its id, name, role, autonomous
 * mode, autorun document type, login and exit operations, and an ordered list of checked document
 * types. Assigning Environment runs FillForm, which loads defaults for a new group or the values
 * of AddedGroup, so the group must be set before the environment. Each edit sets the changed flag
 * and adds an asterisk to the caption. ProcessAdding writes the controls into the group, has the
 * owning UserGroupsForm validate it, and then adds or updates the group there. Closing the form
 * with unsaved edits asks whether to save.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Alnotor.Security;
using MultiLang;

namespace Alnotor.Warehouse.Design
{
	internal class NewGroupForm : System.Windows.Forms.Form, IEditForm
	{
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private DevExpress.XtraEditors.SimpleButton simpleButton2;
		private DevExpress.XtraEditors.TextEdit nameTextEdit;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.CheckEdit batchEdit;
		private DevExpress.XtraEditors.CheckedListBoxControl docTypesListBox;
		private System.Windows.Forms.Label label2;
		private DevExpress.XtraEditors.SimpleButton upButton;
		private DevExpress.XtraEditors.SimpleButton downButton;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox autorunBox;
		private System.Windows.Forms.Label onStartLabel;
		private System.Windows.Forms.Label onFinishLabel;
		private System.Windows.Forms.ComboBox onStartComboBox;
		private System.Windows.Forms.ComboBox onFinishComboBox;
		private System.Windows.Forms.ComboBox roleBox;
		private System.Windows.Forms.Label roleLabel;
		/// <summary>
		/// Maps each role value to its translated display text. RoleBox_Format reads it, and the
		/// static constructor fills it for the three roles that FillForm offers.
		/// </summary>
		private static ListDictionary roleToAlias = new ListDictionary();
            private System.Windows.Forms.Label label4;
            private DevExpress.XtraEditors.TextEdit idTextEdit;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Null means a new group is being created. Otherwise this is the group being edited, and
		/// ProcessAdding changes it in place.
		/// </summary>
		public Alnotor.Warehouse.UserGroup addedGroup;
		private Alnotor.Warehouse.Environment environment;
		public Alnotor.Warehouse.Authorization Authorization;
		/// <summary>
		/// Set only by the two-argument constructor. ProcessAdding calls it to validate, add or
		/// change the group, so the form must be built that way before anything saves.
		/// </summary>
		private UserGroupsForm userGroupsForm;
		private EnvironmentHost envHost;
		/// <summary>
		/// Decides whether ProcessAdding creates a new UserGroup, and, in the constructor, whether
		/// the id field can be edited.
		/// </summary>
		private bool isNew = true;
		/// <summary>
		/// Keeps the caption unchanged while FillForm raises change events. The handlers still set
		/// changed, so FillForm clears it afterwards.
		/// </summary>
		private bool supressNotifyChanged = false;

		static NewGroupForm()
		{
			roleToAlias[RoleUserGroup.MobileDeviceUser] = TR.Translate("BLIyzg-1884", "Mobile user");
			roleToAlias[RoleUserGroup.DataExchange] = TR.Translate("BLIyzQ-1883", "External connection");
			roleToAlias[RoleUserGroup.Administrator] = TR.Translate("BLIyyw-1882", "Administrator");
		}

		public NewGroupForm()
		{
			InitializeComponent();
			System.IO.Stream s = typeof(EditorMainForm).Assembly.GetManifestResourceStream("Alnotor.Warehouse.Com.Design.Icons.iconAdmin.ico");
			this.Icon = new System.Drawing.Icon(s);

			this.simpleButton1.LookAndFeel.UseDefaultLookAndFeel = false;
			this.simpleButton1.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;

			this.simpleButton2.LookAndFeel.UseDefaultLookAndFeel = false;
			this.simpleButton2.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;

			this.upButton.LookAndFeel.UseDefaultLookAndFeel = false;
			this.upButton.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;

			this.downButton.LookAndFeel.UseDefaultLookAndFeel = false;
			this.downButton.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;

            // Starts with focus on the id. The two-argument constructor moves focus to the name
            // when an existing group is edited, because the id is locked then.
            this.idTextEdit.SelectAll();
			this.idTextEdit.Focus();
		}

		public NewGroupForm(Alnotor.Warehouse.UserGroup group, UserGroupsForm form)
			: this()
		{
			this.addedGroup = group;
			this.userGroupsForm = form;
			// AddedGroup returns the field just assigned, so a null group means a new one.
			isNew = AddedGroup == null;
            this.idTextEdit.Enabled = isNew;
			if (!isNew)
			{
				nameTextEdit.SelectAll();
				nameTextEdit.Focus();
			}
			SetWindowText();
		}

		/// <summary>
		/// The setter shows or hides both Save and Cancel. The getter reports only the Save button.
		/// </summary>
		public bool ShowControlButtons
		{
			get
			{
				return this.simpleButton1.Visible;
			}
			set
			{
				this.simpleButton1.Visible = value;
				this.simpleButton2.Visible = value;
			}
		}

		public void RemoveDocType(string typeName)
		{
			DevExpress.XtraEditors.Controls.CheckedListBoxItem itemToRemove = null;
			// Only the first item with a matching name is taken. The loop breaks so the removal
			// happens outside the enumeration, and an unmatched name changes nothing.
			foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in this.docTypesListBox.Items)
			{
				if ((item.Value as DocTypeItem).DocType.Name == typeName)
				{
					itemToRemove = item;
					break;
				}
			}
			if (itemToRemove != null)
			{
                this.docTypesListBox.Items.Remove(itemToRemove);
                this.docTypesListBox.Update();
			}
		}

		/// <summary>
		/// Only repaints the list. Item text comes from DocTypeItem.ToString, which reads the
		/// current name of the type.
		/// </summary>
		public void RenameDocType()
		{
            this.docTypesListBox.Update();
		}

		public void AddDocTypeName(Alnotor.Warehouse.DocumentType type)
		{
			// A name that is already listed is skipped. A new type is added at the end, checked.
			foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in this.docTypesListBox.Items)
			{
				DocTypeItem titem = item.Value as DocTypeItem;
				if (titem.DocType.Name == type.Name)
				{
					return;
				}
			}
            this.docTypesListBox.Items.Add(new DocTypeItem(type), true);
            this.docTypesListBox.Update();
		}

		public void FillForm()
		{
			this.supressNotifyChanged = true;
			this.docTypesListBox.Items.Clear();
			this.onStartComboBox.Items.Clear();
			this.onFinishComboBox.Items.Clear();
			foreach (Alnotor.Warehouse.Operation operation in Environment.Operations)
			{
				onStartComboBox.Items.Add(operation.Name);
				onFinishComboBox.Items.Add(operation.Name);
			}
			this.roleBox.Items.Clear();
			roleBox.Items.Add(RoleUserGroup.MobileDeviceUser);
			roleBox.Items.Add(RoleUserGroup.DataExchange);
			roleBox.Items.Add(RoleUserGroup.Administrator);
			this.autorunBox.Items.Clear();
			// The empty first entry lets no autorun be chosen. Only virtual document types are
			// added after it.
			this.autorunBox.Items.Add("");
			if (AddedGroup == null)
			{
				// A new group defaults to the mobile user role, with every document type checked.
				roleBox.SelectedItem = RoleUserGroup.MobileDeviceUser;
				foreach (Alnotor.Warehouse.DocumentType docType in Environment.DocumentTypes)
				{
                    this.docTypesListBox.Items.Add(new DocTypeItem(docType), true);
					if (docType.Virtual)
					{
						autorunBox.Items.Add(docType.Name);
					}
				}
				this.onStartComboBox.Text = "При начале работы пользователя";
				this.onFinishComboBox.Text = "При завершении работы пользователя";
			}
			else
			{
				this.idTextEdit.Text = AddedGroup.Id;
				this.nameTextEdit.Text = AddedGroup.Name;
				this.batchEdit.Checked = AddedGroup.BatchMode;
				// The group's own types come first, checked and in their stored order. Stored
				// names that the environment no longer knows are dropped.
				foreach (string typeName in AddedGroup.DocumentTypeNames)
				{
					Alnotor.Warehouse.DocumentType type = Environment.DocumentTypes.FindByName(typeName);
					if (type != null)
					{
						DocTypeItem item = new DocTypeItem(type);
                        this.docTypesListBox.Items.Add(item, true);
						if (type.Virtual)
						{
							autorunBox.Items.Add(type.Name);
						}
					}
				}
				// Types the group lacks are added after that, unchecked. For example, a group
				// holding [C, A] in an environment with A, B, C lists C✓, A✓, B.
				foreach (Alnotor.Warehouse.DocumentType type in Environment.DocumentTypes)
				{
					if (!AddedGroup.DocumentTypeNames.Contains(type.Name))
					{
						DocTypeItem item = new DocTypeItem(type);
						this.docTypesListBox.Items.Add(item, false);
						if (type.Virtual)
						{
							autorunBox.Items.Add(type.Name);
						}
					}
				}
				autorunBox.Text = AddedGroup.AutorunDocumentTypeName;
				roleBox.SelectedItem = AddedGroup.Role;
				onStartComboBox.Text = AddedGroup.OnStartHandlerName;
				onFinishComboBox.Text = AddedGroup.OnFinishHandlerName;
			}
			// Filling the controls fired the change handlers, so the flag is reset to leave the
			// form clean.
			changed = false;
			this.supressNotifyChanged = false;
		}

		public EnvironmentHost EnvironmentHost
		{
			get
			{
				return envHost;
			}
			set
			{
				envHost = value;
			}
		}

		public Alnotor.Warehouse.Environment Environment
		{
			get
			{
				return environment;
			}
			set
			{
				environment = value;
				// Every assignment reloads all controls, discarding any edits made in the form.
				FillForm();
			}
		}

		public Alnotor.Warehouse.UserGroup AddedGroup
		{
			get
			{
				return addedGroup;
			}
			// Updates isNew and the caption. It does not reload the controls or change whether the
			// id field is enabled.
			set
			{
				isNew = value == null;
				addedGroup = value;
				SetWindowText();
			}
		}

		private void SetWindowText()
		{
			// For example, an existing group named Pickers with unsaved edits gets the caption
			// "User Group: Pickers *", in its translated form.
			string caption = TR.Translate("BLJXcA-2226", "User Group: New");
			if (addedGroup != null)
			{
				caption = string.Format(TR.Translate("BLJXcQ-2227", "User Group: {0}"), addedGroup.Name);
			}
			if (changed)
			{
				caption += " *";
			}
			this.Text = caption;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewGroupForm));
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.nameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.batchEdit = new DevExpress.XtraEditors.CheckEdit();
            this.docTypesListBox = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.label2 = new System.Windows.Forms.Label();
            this.upButton = new DevExpress.XtraEditors.SimpleButton();
            this.downButton = new DevExpress.XtraEditors.SimpleButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.autorunBox = new System.Windows.Forms.ComboBox();
            this.onStartLabel = new System.Windows.Forms.Label();
            this.onFinishLabel = new System.Windows.Forms.Label();
            this.roleLabel = new System.Windows.Forms.Label();
            this.roleBox = new System.Windows.Forms.ComboBox();
            this.onStartComboBox = new System.Windows.Forms.ComboBox();
            this.onFinishComboBox = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.idTextEdit = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.nameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.batchEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.docTypesListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.idTextEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // simpleButton1
            // 
            this.simpleButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton1.Location = new System.Drawing.Point(350, 582);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(90, 27);
            this.simpleButton1.TabIndex = 20;
            this.simpleButton1.Text = TR.Translate("BLIKaw-1399", "Save");
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // simpleButton2
            // 
            this.simpleButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton2.Location = new System.Drawing.Point(446, 582);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(90, 27);
            this.simpleButton2.TabIndex = 21;
            this.simpleButton2.Text = TR.Translate("BLIKZA-1349", "Cancel");
            this.simpleButton2.Click += new System.EventHandler(this.simpleButton2_Click);
            // 
            // nameTextEdit
            // 
            this.nameTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nameTextEdit.EditValue = "";
            this.nameTextEdit.Location = new System.Drawing.Point(12, 78);
            this.nameTextEdit.Name = "nameTextEdit";
            this.nameTextEdit.Size = new System.Drawing.Size(524, 22);
            this.nameTextEdit.TabIndex = 1;
            this.nameTextEdit.EditValueChanged += new System.EventHandler(this.textEdit1_EditValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 58);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 17);
            this.label1.TabIndex = 3;
            this.label1.Text = TR.Translate("BLIKdg-1506", "Group name:");
            // 
            // batchEdit
            // 
            this.batchEdit.Location = new System.Drawing.Point(10, 112);
            this.batchEdit.Name = "batchEdit";
            this.batchEdit.Properties.Caption = TR.Translate("BLIKdg-1507", "Autonomous operation:");
            this.batchEdit.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.batchEdit.Size = new System.Drawing.Size(290, 21);
            this.batchEdit.TabIndex = 2;
            this.batchEdit.EditValueChanged += new System.EventHandler(this.textEdit1_EditValueChanged);
            // 
            // docTypesListBox
            // 
            this.docTypesListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.docTypesListBox.ItemHeight = 18;
            this.docTypesListBox.Location = new System.Drawing.Point(12, 331);
            this.docTypesListBox.Name = "docTypesListBox";
            this.docTypesListBox.Size = new System.Drawing.Size(524, 243);
            this.docTypesListBox.TabIndex = 9;
            this.docTypesListBox.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.docTypesListBox_ItemCheck);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 272);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(128, 17);
            this.label2.TabIndex = 13;
            this.label2.Text = TR.Translate("BLIKdg-1508", "Types of documents:");
            // 
            // upButton
            // 
            this.upButton.Image = ((System.Drawing.Image)(resources.GetObject("upButton.Image")));
            this.upButton.Location = new System.Drawing.Point(43, 301);
            this.upButton.Name = "upButton";
            this.upButton.Size = new System.Drawing.Size(28, 24);
            this.upButton.TabIndex = 8;
            this.upButton.ToolTip = TR.Translate("BLIKZg-1369", "Up");
            this.upButton.Click += new System.EventHandler(this.upButton_Click);
            // 
            // downButton
            // 
            this.downButton.Image = ((System.Drawing.Image)(resources.GetObject("downButton.Image")));
            this.downButton.Location = new System.Drawing.Point(12, 301);
            this.downButton.Name = "downButton";
            this.downButton.Size = new System.Drawing.Size(29, 24);
            this.downButton.TabIndex = 7;
            this.downButton.ToolTip = TR.Translate("BLIKZg-1370", "Down");
            this.downButton.Click += new System.EventHandler(this.downButton_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Location = new System.Drawing.Point(12, 291);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(524, 4);
            this.groupBox1.TabIndex = 103;
            this.groupBox1.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 182);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(238, 17);
            this.label3.TabIndex = 105;
            this.label3.Text = TR.Translate("BLIKdg-1509", "Autorun of the document at startup:");
            // 
            // autorunBox
            // 
            this.autorunBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.autorunBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.autorunBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.autorunBox.FormattingEnabled = true;
            this.autorunBox.Location = new System.Drawing.Point(272, 179);
            this.autorunBox.Name = "autorunBox";
            this.autorunBox.Size = new System.Drawing.Size(264, 24);
            this.autorunBox.TabIndex = 4;
            this.autorunBox.SelectedValueChanged += new System.EventHandler(this.autorunBox_SelectedValueChanged);
            // 
            // onStartLabel
            // 
            this.onStartLabel.AutoSize = true;
            this.onStartLabel.Location = new System.Drawing.Point(9, 211);
            this.onStartLabel.Name = "onStartLabel";
            this.onStartLabel.Size = new System.Drawing.Size(244, 17);
            this.onStartLabel.TabIndex = 107;
            this.onStartLabel.Text = TR.Translate("BLIKdg-1510", "User login operation:");
            // 
            // onFinishLabel
            // 
            this.onFinishLabel.AutoSize = true;
            this.onFinishLabel.Location = new System.Drawing.Point(9, 239);
            this.onFinishLabel.Name = "onFinishLabel";
            this.onFinishLabel.Size = new System.Drawing.Size(254, 17);
            this.onFinishLabel.TabIndex = 109;
            this.onFinishLabel.Text = TR.Translate("BLIKdg-1511", "User Exit operation:");
            // 
            // roleLabel
            // 
            this.roleLabel.Location = new System.Drawing.Point(9, 142);
            this.roleLabel.Name = "roleLabel";
            this.roleLabel.Size = new System.Drawing.Size(48, 15);
            this.roleLabel.TabIndex = 1000;
            this.roleLabel.Text = TR.Translate("BLIKdg-1512", "Role:");
            // 
            // roleBox
            // 
            this.roleBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.roleBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.roleBox.FormattingEnabled = true;
            this.roleBox.Location = new System.Drawing.Point(63, 139);
            this.roleBox.Name = "roleBox";
            this.roleBox.Size = new System.Drawing.Size(473, 24);
            this.roleBox.TabIndex = 3;
            this.roleBox.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.RoleBox_Format);
            this.roleBox.SelectedValueChanged += new System.EventHandler(this.onStartComboBox_SelectedValueChanged);
            // 
            // onStartComboBox
            // 
            this.onStartComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.onStartComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.onStartComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.onStartComboBox.FormattingEnabled = true;
            this.onStartComboBox.Location = new System.Drawing.Point(272, 208);
            this.onStartComboBox.Name = "onStartComboBox";
            this.onStartComboBox.Size = new System.Drawing.Size(264, 24);
            this.onStartComboBox.TabIndex = 5;
            this.onStartComboBox.SelectedValueChanged += new System.EventHandler(this.onStartComboBox_SelectedValueChanged);
            // 
            // onFinishComboBox
            // 
            this.onFinishComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.onFinishComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.onFinishComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.onFinishComboBox.FormattingEnabled = true;
            this.onFinishComboBox.Location = new System.Drawing.Point(272, 236);
            this.onFinishComboBox.Name = "onFinishComboBox";
            this.onFinishComboBox.Size = new System.Drawing.Size(264, 24);
            this.onFinishComboBox.TabIndex = 6;
            this.onFinishComboBox.SelectedValueChanged += new System.EventHandler(this.onFinishComboBox_SelectedValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(118, 17);
            this.label4.TabIndex = 1002;
            this.label4.Text = TR.Translate("BLIKdg-1513", "ID:");
            // 
            // idTextEdit
            // 
            this.idTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.idTextEdit.EditValue = "";
            this.idTextEdit.Location = new System.Drawing.Point(12, 29);
            this.idTextEdit.Name = "idTextEdit";
            this.idTextEdit.Size = new System.Drawing.Size(524, 22);
            this.idTextEdit.TabIndex = 0;
            this.idTextEdit.EditValueChanged += new System.EventHandler(this.textEdit1_EditValueChanged);
            // 
            // NewGroupForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(548, 620);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.idTextEdit);
            this.Controls.Add(this.autorunBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.docTypesListBox);
            this.Controls.Add(this.batchEdit);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.nameTextEdit);
            this.Controls.Add(this.simpleButton2);
            this.Controls.Add(this.simpleButton1);
            this.Controls.Add(this.downButton);
            this.Controls.Add(this.upButton);
            this.Controls.Add(this.onStartLabel);
            this.Controls.Add(this.onStartComboBox);
            this.Controls.Add(this.onFinishLabel);
            this.Controls.Add(this.onFinishComboBox);
            this.Controls.Add(this.roleBox);
            this.Controls.Add(this.roleLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(566, 550);
            this.Name = "NewGroupForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.nameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.batchEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.docTypesListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.idTextEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private void RoleBox_Format(object sender, ListControlConvertEventArgs e)
		{
			// Replaces each role's displayed text with its alias, so the list shows text while
			// SelectedItem stays a RoleUserGroup value.
			e.Value = roleToAlias[e.Value];
		}

		private void onFinishComboBox_SelectedValueChanged(object sender, System.EventArgs e)
		{
			changed = true;
			NotifyChanged();
		}

		/// <summary>
		/// roleBox is also wired to this handler, so changing the role marks the form as changed
		/// too.
		/// </summary>
		private void onStartComboBox_SelectedValueChanged(object sender, System.EventArgs e)
		{
			changed = true;
			NotifyChanged();
		}

		private void autorunBox_SelectedValueChanged(object sender, System.EventArgs e)
		{
			changed = true;
			NotifyChanged();
		}

		public bool ProcessAdding()
		{
			return ProcessAdding(true);
		}

		private void NotifyChanged()
		{
			if (supressNotifyChanged)
			{
				return;
			}
			SetWindowText();
		}

		public bool ProcessAdding(bool showMessage)
		{
			Alnotor.Warehouse.UserGroup group = AddedGroup;
			if (isNew)
			{
				group = new Alnotor.Warehouse.UserGroup();
			}
			// Keeps a copy of the current list so a failed validation can put it back with
			// RestoreDocumentTypeNames.
			List<string> oldTypeNames = new List<string>();
			foreach (string typeName in group.DocumentTypeNames)
			{
				oldTypeNames.Add(typeName);
			}
			if (!isNew)
			{
				group.DocumentTypeNames.Clear();
			}

			// Checked items come in list order, so the order set with the up and down buttons is
			// the order saved.
			foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in this.docTypesListBox.CheckedItems)
			{
				DocTypeItem titem = item.Value as DocTypeItem;
				if (titem.DocType != null)
				{
					group.DocumentTypeNames.Add(titem.DocType.Name);
				}
			}

			// The group already holds the new document type list but still has its old id and
			// name. The new trimmed value is passed separately for checking.
			if (!userGroupsForm.Validate(group, "Id", this.idTextEdit.Text.Trim(), group.Name))
			{
				RestoreDocumentTypeNames(group, oldTypeNames);
				return false;
			}
			if (!userGroupsForm.Validate(group, "Name", this.nameTextEdit.Text.Trim(), group.Name))
			{
				RestoreDocumentTypeNames(group, oldTypeNames);
				return false;
			}
			if (!userGroupsForm.Validate(group, "DocumentTypes", null, null))
			{
				RestoreDocumentTypeNames(group, oldTypeNames);
				return false;
			}
			// Id, name and the other fields are written only after all three validations pass.
			group.Id = this.idTextEdit.Text.Trim();
			group.Name = this.nameTextEdit.Text.Trim();
			if (roleBox.SelectedItem == null)
			{
				// A missing role throws an exception instead of returning false.
				throw new Exception(TR.Translate("BLJXWQ-2223", "The role of users in this group is not selected!"));
			}
			group.Role = (Alnotor.Security.RoleUserGroup)roleBox.SelectedItem;
			group.BatchMode = batchEdit.Checked;
			group.AutorunDocumentTypeName = autorunBox.Text;
			group.OnStartHandlerName = onStartComboBox.Text;
			group.OnFinishHandlerName = onFinishComboBox.Text;

			if (isNew)
			{
				userGroupsForm.AddUserGroup(group);
			}
			else
			{
				userGroupsForm.ChangeUserGroup(group);
			}
			// Clearing changed and setting DialogResult to OK lets OnClosing close the form
			// without asking.
			changed = false;
			SetWindowText();
			DialogResult = DialogResult.OK;
			return true;
		}

		private static void RestoreDocumentTypeNames(Alnotor.Warehouse.UserGroup group, List<string> names)
		{
			group.DocumentTypeNames.Clear();
			foreach (string name in names)
			{
				group.DocumentTypeNames.Add(name);
			}
		}

		/// <summary>
		/// An empty name fails. A name found on a different group also fails, and any exception
		/// during the lookup gives false. Messages appear only when showMessage is true.
		/// </summary>
		private bool CheckName(bool showMessage)
		{
			try
			{
				if (nameTextEdit.Text == "")
				{
					if (showMessage)
					{
						MessageBox.Show(TR.Translate("BLJXWQ-2224", "The group name cannot be empty."));
					}
					return false;
				}
				Alnotor.Warehouse.UserGroup group = Authorization.Groups.FindByName(nameTextEdit.Text);
				if (group != null && group != AddedGroup)
				{
					if (showMessage)
					{
						MessageBox.Show(TR.Translate("BLJXWQ-2225", "A group with that name already exists."));
					}
					return false;
				}
				return true;
			}
			catch
			{
				return false;
			}
		}

		public event EventHandler Save;
		public event EventHandler Cancel;

		/// <summary>
		/// Prompts only when the form is closed some other way than Save or Cancel, with unsaved
		/// edits. Yes saves here before the form closes. Cancel keeps the form open. No closes
		/// without saving.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			if (DialogResult == DialogResult.None && Changed)
			{
				DialogResult result = MessageBox.Show(this,
					string.Format(TR.Translate("BLJXVA-2222", "Data changed! Save the '{0}' user group?"), nameTextEdit.Text),
					this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				if (result == DialogResult.Yes)
				{
					// Changed is checked again before saving. A failed ProcessAdding cancels the
					// close, and the Save event fires only after a successful save.
					if (changed)
					{
						if (!ProcessAdding())
						{
							e.Cancel = true;
							return;
						}
						OnSave();
					}
				}
				else if (result == DialogResult.Cancel)
				{
					e.Cancel = true;
					return;
				}
			}
		}

		private void OnSave()
		{
			if (Save != null)
			{
				Save(this, EventArgs.Empty);
			}
		}

		private void OnCancel()
		{
			if (Cancel != null)
			{
				Cancel(this, EventArgs.Empty);
			}
		}

		private void simpleButton1_Click(object sender, System.EventArgs e)
		{
			// The Save button raises the Save event only when ProcessAdding succeeds.
			if (ProcessAdding())
			{
				OnSave();
			}
		}

		private void simpleButton2_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult to Cancel makes OnClosing skip the unsaved-changes prompt.
			DialogResult = DialogResult.Cancel;
			OnCancel();
		}

		private bool changed = false;

		public bool Changed
		{
			get { return changed; }
		}

		private void textEdit1_EditValueChanged(object sender, System.EventArgs e)
		{
			changed = true;
			NotifyChanged();
		}

		private void docTypesListBox_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
		{
			changed = true;
			NotifyChanged();
		}

		private void upButton_Click(object sender, System.EventArgs e)
		{
			// The first item cannot move up. For example, with index 2 selected, the item is
			// removed and reinserted at index 1, and the selection follows it there.
			if (docTypesListBox.SelectedIndex > 0 && docTypesListBox.SelectedIndex < docTypesListBox.Items.Count)
			{
				DevExpress.XtraEditors.Controls.CheckedListBoxItem item = docTypesListBox.Items[docTypesListBox.SelectedIndex];
				int newIndex = docTypesListBox.SelectedIndex - 1;
				// BeginUpdate and EndUpdate group the remove and insert into one refresh.
				this.docTypesListBox.Items.BeginUpdate();
				this.docTypesListBox.Items.RemoveAt(docTypesListBox.SelectedIndex);
				this.docTypesListBox.Items.Insert(newIndex, item);
				this.docTypesListBox.Items.EndUpdate();
				changed = true;
				docTypesListBox.SelectedIndex = newIndex;
				NotifyChanged();
			}
		}

		private void downButton_Click(object sender, System.EventArgs e)
		{
			// Requires a selection (not -1) that is not the last item. The selected item is
			// reinserted one place lower.
			if (docTypesListBox.SelectedIndex > -1 && docTypesListBox.SelectedIndex < docTypesListBox.Items.Count - 1)
			{
				DevExpress.XtraEditors.Controls.CheckedListBoxItem item = docTypesListBox.Items[docTypesListBox.SelectedIndex];
				int newIndex = docTypesListBox.SelectedIndex + 1;
				this.docTypesListBox.Items.BeginUpdate();
				this.docTypesListBox.Items.RemoveAt(docTypesListBox.SelectedIndex);
				this.docTypesListBox.Items.Insert(newIndex, item);
				this.docTypesListBox.Items.EndUpdate();
				changed = true;
				docTypesListBox.SelectedIndex = newIndex;
				NotifyChanged();
			}
		}

		private DesignHost host = null;
		public DesignHost DesignHost
		{
			get
			{
				return host;
			}
			set
			{
				host = value;
			}
		}

		/// <summary>
		/// Saves only when there are unsaved edits. The result of ProcessAdding is not checked.
		/// </summary>
		public void ApplyChanges()
		{
			if (changed)
			{
				ProcessAdding();
			}
		}

		/// <summary>
		/// Wraps a DocumentType so the list can show its text while code reaches the type through
		/// item.Value.
		/// </summary>
		private class DocTypeItem
		{
			public Alnotor.Warehouse.DocumentType DocType;

			public DocTypeItem(Alnotor.Warehouse.DocumentType docType)
			{
				this.DocType = docType;
			}

            public override string ToString()
            {
                // Uses Alias when Name is null or empty, and keeps only the first line. For
                // example, "Receipt\r\nold" becomes "Receipt".
                string txt = this.DocType.Name;
                if (string.IsNullOrEmpty(txt))
                {
                    txt = this.DocType.Alias;
                }
                return txt.Split(new char[] { '\r', '\n' })[0];
            }
		}
	}
}
