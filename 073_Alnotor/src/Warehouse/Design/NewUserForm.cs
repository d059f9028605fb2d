/*
 * Builds and edits one user account (id, name, password, barcode, group, description and the set
 * of allowed warehouses) in a dialog or an embedded editor. AddUser and EditUser set the
 * environment and authorization, show the form modally and return AddedUser when the result is OK.
 * FillForm copies AddedUser into the controls, and ProcessAdding does the reverse: it checks the
 * input through usersForm, then creates or updates a User, encrypts it and hands it back to
 * usersForm. Edit handlers raise the shared changed flag, which adds an asterisk to the title and
 * triggers the save prompt on close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using Alnotor.CompactForms;
using Alnotor.Warehouse;


namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Carries isNew, changed and the "digest" Tag markers on the two secret editors as state
	/// shared by all handlers, so FillForm must run before ProcessAdding reads those Tags.
	/// </summary>
	internal class NewUserForm : System.Windows.Forms.Form, IEditForm
	{
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private DevExpress.XtraEditors.SimpleButton simpleButton2;
		private DevExpress.XtraEditors.TextEdit textEdit1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label passwordLabel;
		private System.Windows.Forms.Label barcodeLabel;
		/// <summary>
		/// Masked with '*'; its Tag holds "digest" while the text is still the stored encrypted
		/// value, and an empty string once the user has typed.
		/// </summary>
		private PswdTextEdit passwordEdit;
		private PswdTextEdit barcodeEdit;
		private DevExpress.XtraEditors.CheckedListBoxControl warehousesListBox;
		private System.Windows.Forms.Label label4;
        private DevExpress.XtraEditors.TextEdit textEdit3;
		private System.Windows.Forms.Label label5;
		private DevExpress.XtraEditors.TextEdit idTextEdit;
		/// <summary>
		/// True until CheckIsNew finds an AddedUser; it decides whether ProcessAdding builds a
		/// fresh User and whether the id editor is enabled.
		/// </summary>
		bool isNew = true;
		private System.Windows.Forms.CheckBox withoutPswdCheckBox;
		private System.Windows.Forms.Label groupLabel;
		private System.Windows.Forms.ComboBox groupBox;

		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Created on the first barcode text change and reused after that.
        /// </summary>
        private TimeChecker timeChecker;   

        /// <summary>
        /// Lookup source for the duplicate id, name, barcode and password checks; the Authorization
        /// setter fills it only when it is still null.
        /// </summary>
        UserCollection users;
        UsersForm usersForm;
        /// <summary>
        /// Built in the same order as the groupBox data source, so a combo SelectedIndex is also an
        /// index into this list.
        /// </summary>
        List<UserGroup> userGroups;
        /// <summary>
        /// Set while FillForm loads the controls so that the edit handlers do not rewrite the
        /// window title in the middle of loading.
        /// </summary>
        bool supressNotifyChanged = false;
        EnvironmentHost envHost;
        Alnotor.Warehouse.Environment environment; //Среда, в которую добавляется учетная запись
        Alnotor.Warehouse.Authorization authorization; //Коллекция учетных записей
        WarehouseCollection warehouses; //Коллекция складов
        UserGroup parentGroup; //Группа, в которую добавляется пользователь

		public NewUserForm()
		{
			InitializeComponent();

            // The icon comes from a resource in the assembly that holds EditorMainForm, not this
            // form's own assembly.
            Stream png = typeof(EditorMainForm).Assembly.GetManifestResourceStream("Alnotor.Warehouse.Com.Design.Icons.iconAdmin.ico");
            this.Icon = new Icon(png);

			this.textEdit1.SelectAll();
			this.textEdit1.Focus();

            // Enter moves focus along id, name, password, barcode, description; both secret
            // editors share one KeyPress handler that drops the digest marker.
            this.passwordEdit.KeyDown += new KeyEventHandler(this.passwordEdit_KeyDown);
            this.passwordEdit.KeyPress += new KeyPressEventHandler(this.textEdit2_KeyPress);

            this.barcodeEdit.KeyDown += new KeyEventHandler(this.barcodeEdit_KeyDown);
            this.barcodeEdit.KeyPress += new KeyPressEventHandler(this.textEdit2_KeyPress);

            this.barcodeEdit.TextChanged += BarcodeEdit_TextChanged;
            barcodeEdit.Validating += this.textEdit2_Validating;
            this.barcodeEdit.InvalidValue += textEdit2_InvalidValue;
        }

        /// <summary>
        /// An existing user's id editor is disabled, so the id can only be typed while creating an
        /// account.
        /// </summary>
        public void CheckIsNew()
        {
            isNew = AddedUser == null;
            this.idTextEdit.Enabled = isNew;
            if (!isNew)
            {
                this.textEdit1.SelectAll();
                this.textEdit1.Focus();
            }
        }

        /// <summary>
        /// The first change creates a TimeChecker that will call barcodeEdit.DoValidate, passing
        /// 600 as its second argument; every later change calls Add on that same instance.
        /// </summary>
        private void BarcodeEdit_TextChanged(object sender, EventArgs e)
        {
            if (timeChecker == null)
                timeChecker = new TimeChecker(() => barcodeEdit.DoValidate(), 600);
            else
                timeChecker.Add();
        }

        /// <summary>
        /// Chains to the parameterless constructor first so that the controls exist before the
        /// group combo is bound. This is the only constructor that sets usersForm and userGroups,
        /// and ProcessAdding and GetGroupId depend on both.
        /// </summary>
        public NewUserForm(User user, UserCollection users, UsersForm usersForm) : this()
		{
            this.addedUser = user;
            this.users = users;
            this.usersForm = usersForm;

            userGroups = Authorization.Groups.OfType<UserGroup>().ToList();

            // The anonymous Name/Id items let the combo show the group name and carry the group id
            // as its value.
            groupBox.DataSource = userGroups.Select(u => new { Name = u.Name
                                                              , Id = u.Id })
                                            .ToList();
            groupBox.DisplayMember = "Name";
            groupBox.ValueMember = "Id";

            // If the user's GroupId matches no group, FindIndex returns -1, which leaves the combo
            // with no selection; a new user starts on the first group.
            if ((user != null) && !string.IsNullOrEmpty(user.GroupId))
                groupBox.SelectedIndex = userGroups.FindIndex(g => g.Id == user.GroupId);
            else if (userGroups.Count > 0)
                groupBox.SelectedIndex = 0;

            // The handler is attached only after the initial selection, so that preselecting a
            // group does not mark the form as changed.
            groupBox.SelectedIndexChanged += new EventHandler(groupBox_SelectedIndexChanged);

            CheckIsNew();
            SetWindowText();
		}

		private void groupBox_SelectedIndexChanged(object sender, EventArgs e)
		{
            changed = true;
            NotifyChanged();
		}

        /// <summary>
        /// For example, a new user with unsaved edits gets the title "New user *", and an existing
        /// one gets "User: " plus the name.
        /// </summary>
        private void SetWindowText()
        {
            string title = "";
            if (AddedUser != null)
                title = string.Format(MultiLang.TR.Translate("BLJXOg-2218", "User: {0}"), addedUser.Name);
            else
                title = MultiLang.TR.Translate("BLJXMw-2217", "New user");

            if (changed)
                title += " *";

            Text = title;

        }

        /// <summary>
        /// Supplies the message the editor shows when its validation fails, reusing the same
        /// duplicate-barcode check.
        /// </summary>
        void textEdit2_InvalidValue(object sender, DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs e)
        {
            string _errorText = CheckBarcode();
            e.ErrorText = _errorText;
        }

        /// <summary>
        /// A non-empty message records a ConfigError against AddedUser on envHost, so
        /// EnvironmentHost must be set first, and cancelling keeps focus in the editor.
        /// </summary>
        void textEdit2_Validating(object sender, CancelEventArgs e)
        {
            string _errorText = CheckBarcode();
            if (!string.IsNullOrEmpty(_errorText))
            {
                envHost.LinkErrors.Add(new ConfigError(AddedUser, _errorText, true));
                e.Cancel = true;
            }
        }

        void PasswordEdit_InvalidValue(object sender, DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs e)
        {
            string _errorText = CheckPassword();
            e.ErrorText = _errorText;
        }

        void PasswordEdit_Validating(object sender, CancelEventArgs e)
        {
            string _errorText = CheckPassword();
            if (!string.IsNullOrEmpty(_errorText))
            {
                envHost.LinkErrors.Add(new ConfigError(AddedUser, _errorText, true));
                e.Cancel = true;
            }
        }
        
        #region --- IEditForm ---

        /// <summary>
        /// The title is only rebuilt when changes are not suppressed; the changed flag itself is
        /// set by the callers.
        /// </summary>
        private void NotifyChanged()
        {
            if (supressNotifyChanged)
                return;

            SetWindowText();
        }

        /// <summary>
        /// Устанавливает видимость кнопок ОК и Отмена 
        /// </summary>
        public bool ShowControlButtons
        {
            get { return this.simpleButton1.Visible; }
            set
            {
                // Both buttons always share one visibility, and the getter reports the Save
                // button's.
                this.simpleButton1.Visible = value;
                this.simpleButton2.Visible = value;
            }
        }

        
        /// <summary>
        /// The prompt only appears when the form is closed without a result, such as from the title
        /// bar. A save chosen here runs before the form closes. A failed save keeps the form
        /// open.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e) 
        { 
            // The Save path sets DialogResult to OK and the Cancel button sets it to Cancel, so
            // closing through either button skips the prompt.
            if (this.DialogResult != DialogResult.None)
                return; 

            if (this.Changed) 
            {
                // Yes saves, No closes and drops the edits, and Cancel keeps the form open; Yes is
                // the default button.
                var _dialogResult = MessageBox.Show(this, string.Format(MultiLang.TR.Translate("BLJXMA-2216", "Save the user '{0}' ?"), this.textEdit1.Text), this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                if (_dialogResult == DialogResult.Yes) 
                {
                    if (this.changed)
                    {
                        if (!ProcessAdding())
                        {
                            e.Cancel = true;
                            return;
                        }
                        // Save is raised only after ProcessAdding has stored the user.
                        OnSave();
                    }
                } 
                else if (_dialogResult == DialogResult.Cancel) 
                    e.Cancel = true; 
            } 
        } 

    #endregion --- IEditForm ---
        /// <summary>
        /// Shows the current name from AddedUser in the name editor; it does nothing when there is
        /// no user.
        /// </summary>
        public void UpdateName()
        {
            if (AddedUser != null)
                textEdit1.Text = AddedUser.Name;
        }

        public EnvironmentHost EnvironmentHost { get => envHost; set => envHost = value; }

        /// <summary>
        /// Метод заполняет форму данными из переменной AddedUser
        /// </summary>
        public void FillForm()
        {
            // Requires Environment to be set, because the warehouse list is rebuilt from
            // environment.Warehouses. Clearing it first keeps repeated calls from adding duplicate
            // items.
            supressNotifyChanged = true;
            warehousesListBox.Items.Clear();
            if (AddedUser == null)
            {
                foreach (Alnotor.Warehouse.Warehouse warehouse in environment.Warehouses)
                {
                    this.warehousesListBox.Items.Add(new WhItem(warehouse), false);
                }
                // An empty Tag means whatever ends up in the editor is plain text that
                // ProcessAdding must assign.
                this.passwordEdit.Tag = "";
                this.barcodeEdit.Tag = "";
            }
            else
            {
                this.idTextEdit.Text = AddedUser.Id;
                this.textEdit1.Text = AddedUser.Name;
                // Text is set before Tag because setting Text raises EditValueChanged, whose
                // handler clears Tag; putting "digest" afterwards keeps the marker.
                this.passwordEdit.Text = AddedUser.PasswordOnly;
                this.passwordEdit.Tag = "digest"; // value is already encrypted
                this.barcodeEdit.Text = AddedUser.BarcodeOnly;
                this.barcodeEdit.Tag = "digest"; // value is already encrypted
                this.textEdit3.Text = AddedUser.Description;

                foreach (Alnotor.Warehouse.Warehouse warehouse in environment.Warehouses)
                {
                    var newItem = new WhItem(warehouse);
                    bool isChecked = false;
                    // A warehouse is checked when its Id appears in the user's WarehouseIds.
                    if (AddedUser.WarehouseIds.Contains(warehouse.Id))
                        isChecked = true;
                    this.warehousesListBox.Items.Add(newItem, isChecked);
                }
            }
            // Loading the editors fired the change handlers, so the flag is reset to show an
            // unedited form.
            changed = false;
            supressNotifyChanged = false;
            // Re-evaluates isNew and the id editor's state for whatever AddedUser now holds.
            this.CheckIsNew();
        }
        
		#region --- Свойства ---

        /// <summary>
        /// Возвращает или задает среду, в которую добавляется учетная запись
        /// </summary>
        public Alnotor.Warehouse.Environment Environment
        {
            get { return this.environment; }
            set { this.environment = value; }
        }

        /// <summary>
        /// Возвращает или задает настройки безопасности, в которые добавляется учетная запись
        /// </summary>
        public Alnotor.Warehouse.Authorization Authorization
        {
            get { return this.authorization; }
            set 
            { 
                this.authorization = value; 
                // Fills the lookup collection from the authorization only when no collection was
                // passed to the constructor.
                if ((users == null) && (authorization != null))
                    users = Authorization.Users;
            }
        }

        /// <summary>
        /// Возвращает или задает коллекцию складов
        /// </summary>
        public Alnotor.Warehouse.WarehouseCollection Warehouses
        {
            get { return this.warehouses; }
            set { this.warehouses = value; }
        }

        /// <summary>
        /// Возвращает или задает родительскую группу, к которой должна выполняться привязка добавляемой учетной записи
        /// </summary>
        public Alnotor.Warehouse.UserGroup ParentGroup
        {
            get { return this.parentGroup; }
            set { this.parentGroup = value; }
        }

        /// <summary>
        /// Возвращает или задает учетную запись, которая была добавлена в групп
        /// </summary>
        public Alnotor.Warehouse.User AddedUser
        {
            get { return addedUser; }
            set
            {
                // Assigning through the property refreshes isNew, the id editor state and the
                // title together.
                addedUser = value;
                CheckIsNew();
                SetWindowText();
            }
        }
        


		#endregion


        /// <summary>
        /// Writing this field directly skips CheckIsNew, so the constructor that does so calls
        /// CheckIsNew itself afterwards.
        /// </summary>
        public User addedUser;

		#region --- Статические методы ---

        /// <summary>
        /// Добавить новую учетную запись в группу
        /// </summary>
        /// <param name="environment">Среда, в которую добавляется учетная запись</param>
        /// <param name="authorization">Настройки безопасности, в которую добавляется учетная запись</param>
        /// <param name="parentGroup">Родительская группа, к которой выполняется привязка учетной записи</param>
        /// <param name="warehouses">Коллекция складов</param>
        /// <returns>Добавленная учетная запись. Возвращает null, если пользователь отменил действие</returns>
        public static Alnotor.Warehouse.User AddUser(Alnotor.Warehouse.Environment environment, Alnotor.Warehouse.Authorization authorization, Alnotor.Warehouse.UserGroup parentGroup, Alnotor.Warehouse.WarehouseCollection warehouses)
		{
			// AddedUser stays null here, so CheckIsNew leaves isNew true; on OK the result is the
			// User that ProcessAdding created and assigned.
			NewUserForm form = new NewUserForm();
            form.Environment = environment;
			form.Authorization = authorization;
			form.parentGroup = parentGroup;
			form.Warehouses = warehouses;
			form.CheckIsNew();

			DialogResult result = form.ShowDialog();
			if (result == DialogResult.OK)
				return form.AddedUser;
			else
				return null;
		}

        /// <summary>
        /// Изменить существующую учетную запись в группе
        /// </summary>
        /// <param name="user">Редактируемая учетная запись</param>
        /// <param name="environment">Среда, в которую добавляется учетная запись</param>
        /// <param name="authorization">Настройки безопасности, в которую добавляется учетная запись</param>
        /// <param name="parentGroup">Родительская группа, к которой выполняется привязка учетной записи</param>
        /// <param name="warehouses">Коллекция складов</param>
        /// <returns>Измененная учетная запись. Возвращает null, если пользователь отменил действие</returns>
        public static Alnotor.Warehouse.User EditUser(Alnotor.Warehouse.User user, Alnotor.Warehouse.Environment environment, Alnotor.Warehouse.Authorization authorization, Alnotor.Warehouse.UserGroup parentGroup, Alnotor.Warehouse.WarehouseCollection warehouses)
		{
			// AddedUser is set first so that isNew becomes false; ProcessAdding then changes this
			// same instance, so on OK the returned object is the user that was passed in.
			NewUserForm form = new NewUserForm();
            form.AddedUser = user;
            form.Environment = environment;
			form.Authorization = authorization;
			form.parentGroup = parentGroup;
			form.Warehouses = warehouses;
			form.CheckIsNew();

			DialogResult result = form.ShowDialog();
			if (result == DialogResult.OK)
				return form.AddedUser;
			else
				return null;
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Releases the designer component container when the form is disposed explicitly.
			if (disposing)
			{
				if (components != null) 
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region === Windows Form Designer generated code ===
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label5 = new System.Windows.Forms.Label();
            this.idTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
			this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.label1 = new System.Windows.Forms.Label();
			this.warehousesListBox = new DevExpress.XtraEditors.CheckedListBoxControl();
			this.label2 = new System.Windows.Forms.Label();
			this.passwordLabel = new System.Windows.Forms.Label();
            this.barcodeLabel = new System.Windows.Forms.Label();
			this.passwordEdit = new NewUserForm.PswdTextEdit();
            this.barcodeEdit = new NewUserForm.PswdTextEdit();
			this.label4 = new System.Windows.Forms.Label();
            this.textEdit3 = new DevExpress.XtraEditors.TextEdit();
			this.withoutPswdCheckBox = new System.Windows.Forms.CheckBox();
			this.groupLabel = new System.Windows.Forms.Label();
			this.groupBox = new System.Windows.Forms.ComboBox();

            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.warehousesListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barcodeEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// simpleButton1
			// 
			this.simpleButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton1.Location = new System.Drawing.Point(307, 444);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.TabIndex = 101;
			this.simpleButton1.Text = MultiLang.TR.Translate("BLIKaw-1399", "Save");
			this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
			// 
			// simpleButton2
			// 
			this.simpleButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton2.Location = new System.Drawing.Point(387, 444);
			this.simpleButton2.Name = "simpleButton2";
			this.simpleButton2.TabIndex = 102;
			this.simpleButton2.Text = MultiLang.TR.Translate("BLIKZA-1349", "Cancel");
			this.simpleButton2.Click += new System.EventHandler(this.simpleButton2_Click);
            // 
            // idTextEdit
            // 
            this.idTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.idTextEdit.EditValue = "";
            this.idTextEdit.Location = new System.Drawing.Point(10, 20);
            this.idTextEdit.Name = "idTextEdit";
            this.idTextEdit.Size = new System.Drawing.Size(135, 20);
            this.idTextEdit.TabIndex = 0;
            this.idTextEdit.KeyDown += new KeyEventHandler(this.idTextEdit_KeyDown);
            this.idTextEdit.EditValueChanged += new EventHandler(this.idTextEdit_EditValueChanged);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(10, 4);
            this.label5.Name = "label1";
            this.label5.Size = new System.Drawing.Size(135, 16);
            this.label5.TabIndex = 300;
            this.label5.Text = MultiLang.TR.Translate("BLIKdg-1513", "ID:");
            //
            // textEdit1
			// 
			this.textEdit1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.textEdit1.EditValue = "";
			this.textEdit1.Location = new System.Drawing.Point(150, 20);
			this.textEdit1.Name = "textEdit1";
			this.textEdit1.Size = new System.Drawing.Size(312, 20);
			this.textEdit1.TabIndex = 1;
			this.textEdit1.KeyDown += new KeyEventHandler(this.textEdit1_KeyDown);
			this.textEdit1.EditValueChanged += new EventHandler(this.textEdit1_EditValueChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(150, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(196, 16);
			this.label1.TabIndex = 301;
			this.label1.Text = MultiLang.TR.Translate("BLIKdw-1542", "Name:");
			// 
			// passwordLabel
			// 
			this.passwordLabel.Location = new System.Drawing.Point(10, 44);
			this.passwordLabel.Name = "passwordLabel";
			this.passwordLabel.Size = new System.Drawing.Size(180, 16);
			this.passwordLabel.TabIndex = 305;
			this.passwordLabel.Text = MultiLang.TR.Translate("BLIKdw-1544", "Password:");
			// 
            // barcodeLabel
            // 
            this.barcodeLabel.Location = new System.Drawing.Point(200, 44);
            this.barcodeLabel.Name = "barcodeLabel";
            this.barcodeLabel.Size = new System.Drawing.Size(252, 16);
            this.barcodeLabel.TabIndex = 306;
            this.barcodeLabel.Text = MultiLang.TR.Translate("BLIKdw-1545", "Barcode:");
            // 
			// passwordEdit
			// 
			this.passwordEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.passwordEdit.EditValue = "";
			this.passwordEdit.Location = new System.Drawing.Point(10, 60);
			this.passwordEdit.Name = "passwordEdit";
			this.passwordEdit.Properties.PasswordChar = '*';
			this.passwordEdit.Size = new System.Drawing.Size(180, 20);
			this.passwordEdit.TabIndex = 2;
			this.passwordEdit.EditValueChanged += new EventHandler(this.textEdit2_EditValueChanged);
			// 
			// barcodeEdit
			// 
			this.barcodeEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.barcodeEdit.EditValue = "";
            this.barcodeEdit.Location = new System.Drawing.Point(200, 60);
			this.barcodeEdit.Name = "barcodeEdit";
			this.barcodeEdit.Properties.PasswordChar = '*';
			this.barcodeEdit.Size = new System.Drawing.Size(262, 20);
			this.barcodeEdit.TabIndex = 3;
            this.barcodeEdit.EditValueChanged += new EventHandler(this.textEdit2_EditValueChanged);
            //
            // groupLabel
            //
			this.groupLabel.Location = new System.Drawing.Point(10, 86);
			this.groupLabel.Name = "groupLabel";
			this.groupLabel.Size = new System.Drawing.Size(196, 16);
			this.groupLabel.TabIndex = 301;
			this.groupLabel.Text = MultiLang.TR.Translate("BLIKdg-1506", "Group name:");
			
			//
			// groupBox
			//
            this.groupBox.Location = new System.Drawing.Point(10, 102);
			this.groupBox.Name = "groupBox";
			this.groupBox.Size = new System.Drawing.Size(196, 16);
			this.groupBox.TabIndex = 105;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(10, 128);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(196, 16);
			this.label4.TabIndex = 104;
			this.label4.Text = MultiLang.TR.Translate("BLIKdw-1546", "Description:");
			// 
			// textEdit3
			// 
			this.textEdit3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.textEdit3.EditValue = "";
			this.textEdit3.Location = new System.Drawing.Point(10, 144);
			this.textEdit3.Name = "textEdit3";
			this.textEdit3.Size = new System.Drawing.Size(452, 20);
			this.textEdit3.TabIndex = 4;
            this.textEdit3.EditValueChanged += new EventHandler(this.textEdit1_EditValueChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(10, 168);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(196, 16);
			this.label2.TabIndex = 304;
			this.label2.Text = MultiLang.TR.Translate("BLIKdw-1543", "Warehouses:");
			// 
			// warehousesListBox
			// 
			this.warehousesListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.warehousesListBox.CheckOnClick = true;
            this.warehousesListBox.ItemHeight = 17;
			this.warehousesListBox.Location = new System.Drawing.Point(10, 184);
			this.warehousesListBox.Name = "warehousesListBox";
			this.warehousesListBox.Size = new System.Drawing.Size(452, 254);
			this.warehousesListBox.TabIndex = 5;
            this.warehousesListBox.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.warehousesListBox_ItemCheck);
			// 
			// withoutPswdCheckBox
			// 
			this.withoutPswdCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.withoutPswdCheckBox.Location = new System.Drawing.Point(10, 80);
			this.withoutPswdCheckBox.Text = MultiLang.TR.Translate("BLIKdw-1547", "Without a password");
			this.withoutPswdCheckBox.Size = new System.Drawing.Size(307, 20);
			this.withoutPswdCheckBox.TabIndex = 3;
            this.withoutPswdCheckBox.CheckedChanged += new EventHandler(this.withoutPswdCheckBox_CheckedChanged);
            this.withoutPswdCheckBox.Visible = false;
			// 
			// NewUserForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(472, 477);
			this.MinimumSize = new System.Drawing.Size(472, 477);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.idTextEdit);
            this.Controls.Add(this.label4);
			this.Controls.Add(this.textEdit3);
			this.Controls.Add(this.passwordLabel);
            this.Controls.Add(this.barcodeLabel);
			this.Controls.Add(this.passwordEdit);
            this.Controls.Add(this.barcodeEdit);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.warehousesListBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textEdit1);
			this.Controls.Add(this.simpleButton2);
			this.Controls.Add(this.simpleButton1);
			this.Controls.Add(this.withoutPswdCheckBox);
			this.Controls.Add(this.groupBox);
			this.Controls.Add(this.groupLabel);			
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewUserForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = MultiLang.TR.Translate("BLIKdw-1541", "Editing the user...");

            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.warehousesListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barcodeEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).EndInit();
			this.ResumeLayout(false);

		}

        #endregion === Windows Form Designer generated code ===

        private void withoutPswdCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Enter checks the name with messages, and a duplicate puts the stored name back; focus
        /// moves to the password editor whatever the result.
        /// </summary>
        private void textEdit1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                this.CheckName(true);

                this.passwordEdit.SelectAll();
                this.passwordEdit.Focus();
            }
        }

        /// <summary>
        /// The parameterless call passes true for showMessages.
        /// </summary>
        public bool ProcessAdding()
        {
            return this.ProcessAdding(true);
        }

        /// <summary>
        /// Returns the UserGroup at the combo's index, or null when nothing is selected (index -1)
        /// or the index is outside userGroups.
        /// </summary>
        private UserGroup GetGroupId()
        {
            int groupIndex = groupBox.SelectedIndex;
            if ((groupIndex > -1) && (groupIndex < userGroups.Count))
                return userGroups[groupIndex];
            else
                return null;
        }
        /// <summary>
        /// Checks run in this order: id, name, the password/barcode pair, password, barcode, at
        /// least one warehouse, then a group. Each failure returns false before any field of the
        /// user is touched, so an existing user stays unchanged.
        /// </summary>
        public bool ProcessAdding(bool showMessages)
        {
            User newUser = AddedUser;
            // A new user gets a fresh, empty User, and its current Id, Name and secrets are what
            // the validations below compare against.
            if (isNew)
                newUser = new User();

            
            // Собираем склады
            StringCollection ids = new StringCollection();
            // Only checked items holding a WhItem with a warehouse add an id; any other item is
            // skipped.
            foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in this.warehousesListBox.CheckedItems)
            {
                NewUserForm.WhItem whItem = item.Value as NewUserForm.WhItem;
                Alnotor.Warehouse.Warehouse warehouse = (whItem == null) ? null : whItem.Warehouse;

                if (warehouse != null)
                    ids.Add(warehouse.Id);
            }

            string newId = this.idTextEdit.Text.Trim();

            string newName = this.textEdit1.Text.Trim();

            if (!usersForm.Validate(newUser, "Id", newId, newUser.Id))
                return false;
            if (!usersForm.Validate(newUser, "Name", newName, newUser.Name))
                return false;

            if (!usersForm.ValidateBarcode(isNew, this.passwordEdit.Text, this.barcodeEdit.Text))
                return false;

            if (!usersForm.Validate(newUser, "Password", this.passwordEdit.Text, newUser.PasswordOnly))
                return false;

            if (!usersForm.Validate(newUser, "Barcode", this.barcodeEdit.Text, newUser.BarcodeOnly))
                return false;

            // For example, a user with every warehouse unchecked is rejected here with an error
            // shown through usersForm.
            if (ids.Count == 0)
            {
                usersForm.ShowError(MultiLang.TR.Translate("BLI2NQ-1956", "The user must have at least one warehouse!"));
                return false;
            }

            UserGroup newGroup = GetGroupId();
            if (newGroup == null)
            {
                MessageBox.Show(MultiLang.TR.Translate("BLJXKA-2215", "No group selected"));
                return false;
            }
            newUser.GroupId = newGroup.Id;

            // ChangeUserID runs before the new id is written, so it still sees the user with the
            // old id.
            if (newUser.Id != newId)
            {
                if (!isNew)
                    usersForm.ChangeUserID(newUser);

                newUser.Id = newId;
            }
            // A "digest" Tag means the editor still holds the stored encrypted value, so nothing
            // is assigned and the existing secret is kept; only typed text replaces it before
            // Encrypt runs.
            if (this.passwordEdit.Tag.ToString() != "digest")
                newUser.Password = this.passwordEdit.Text;
            if (this.barcodeEdit.Tag.ToString() != "digest")
                newUser.Barcode = this.barcodeEdit.Text;
            newUser.Description = this.textEdit3.Text;
            newUser.Name = newName;
            newUser.Encrypt();

            // The warehouse list is replaced as a whole, so unchecked warehouses are removed.
            newUser.WarehouseIds.Clear();
            foreach (string item in ids)
            {
                newUser.WarehouseIds.Add(item);
            }

            if (isNew)
            {
                usersForm.AddUser(newUser);
                // Assigning AddedUser makes isNew false, so a second save of the same form updates
                // this user instead of adding another.
                AddedUser = newUser;
            }
            else
                usersForm.ChangeUser(newUser);

            changed = false;
            SetWindowText();
            // Setting DialogResult closes a modal dialog with OK and lets OnClosing skip its
            // prompt.
            DialogResult = DialogResult.OK;
            return true;
        }
        
        /// <summary>
        /// An empty id fails silently. A duplicate owned by another user shows an optional message
        /// and restores AddedUser.Id in the editor. Any exception, including one raised by the
        /// lookup or by that restore, gives false.
        /// </summary>
        private bool CheckId(bool showMessages)
        {
            try
            {
                string newId = this.idTextEdit.Text.Trim();
                if (string.IsNullOrEmpty(newId))
                    return false;

                User existingUser = users.FindById(newId);
                if ((existingUser != null) && (existingUser != AddedUser))
                {
                    if (showMessages)
                        MessageBox.Show(string.Format(MultiLang.TR.Translate("BLJXFQ-2211", "The user with the code '{0}' already exists."), newId));
                    this.idTextEdit.Text = AddedUser.Id;

                    return false;
                }
                
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Works like CheckId for the name: empty fails silently, a duplicate restores
        /// AddedUser.Name, and any exception gives false.
        /// </summary>
        private bool CheckName(bool showMessages)
        {
            try
            {
                string newName = this.textEdit1.Text.Trim();
                if (string.IsNullOrEmpty(newName))
                    return false;

                User existingUser = users.FindByName(this.textEdit1.Text);
                if ((existingUser != null) && (existingUser != AddedUser))
                {
                    if (showMessages)
                        MessageBox.Show(string.Format(MultiLang.TR.Translate("BLJXFw-2212", "A user named '{0}' already exists."), newName));
                    this.textEdit1.Text = AddedUser.Name;

                    return false;
                }
                
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Проверяет на уникальность штрихкод 
        /// </summary>
        private string CheckBarcode()
        {
            // Find another user with same barcode
            try
            {
                // An empty barcode is allowed and gives an empty message, which both validation
                // handlers treat as success.
                if (string.IsNullOrEmpty(this.barcodeEdit.Text))
                    return "";

                User existingUser = users.FindByBarcodeOnly(this.barcodeEdit.Text);
                if ((existingUser != null) && (existingUser != AddedUser))
                {
                    return string.Format(MultiLang.TR.Translate("BLI2Mg-1954","The {0} user has the same barcode!"), existingUser.Name);
                }

                return "";
            }
            catch 
            {
                return MultiLang.TR.Translate("BLJXFw-2213","Unknown password error!");
            }
        }

        /// <summary>
        /// Проверяет на уникальность пароль 
        /// </summary>
        private string CheckPassword()
        {
            // Find another user with same password
            try
            {
                if (string.IsNullOrEmpty(this.passwordEdit.Text))
                    return "";

                // Several users can match one password, so the first match that is not AddedUser
                // produces the message.
                UserCollection existingUsers = users.FindByPassword(this.passwordEdit.Text);
                foreach (User existingUser in existingUsers)
                {
                    if ((existingUser != null) && (existingUser != AddedUser))
                    {
                        return string.Format(MultiLang.TR.Translate("BLJXFw-2214","The {0} user has the same password!"), existingUser.Name);
                    }
                }

                return "";
            }
            catch 
            {
                return MultiLang.TR.Translate("BLJXFw-2213","Unknown password error!");
            }
        }

        /// <summary>
        /// Save is raised after a successful save from the button or from the closing prompt, and
        /// Cancel when the Cancel button is pressed.
        /// </summary>
        public event System.EventHandler Save;
        public event System.EventHandler Cancel;

        void OnSave()
        {
            if (Save != null)
                Save(this, System.EventArgs.Empty);
        }

        void OnCancel()
        {
            if (Cancel != null)
                Cancel(this, System.EventArgs.Empty);
        }
		
		private void simpleButton1_Click(object sender, System.EventArgs e)
		{
            // Save is raised only when ProcessAdding succeeds; on failure the form stays as it is.
            if (ProcessAdding())
                OnSave();
		}

		private void simpleButton2_Click(object sender, System.EventArgs e)
		{
			// This result closes a modal dialog without a prompt and makes AddUser or EditUser
			// return null.
			this.DialogResult = DialogResult.Cancel;
            OnCancel();
		}

        private void textEdit2_EditValueChanged(object sender, EventArgs e)
        {
            (sender as Control).Tag = "";
            changed = true;
            NotifyChanged();
        }


        #region IEditForm Members

        /// <summary>
        /// Set by every edit handler and cleared by FillForm and by a successful ProcessAdding.
        /// </summary>
        bool changed;
        public bool Changed
        {
            get { return changed; }
        }

        #endregion

        #region --- Обработчики изменения Changed ---

        private void textEdit1_EditValueChanged(object sender, EventArgs e)
        {
            changed = true;
            NotifyChanged();
        }

        private void warehousesListBox_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            changed = true;
            NotifyChanged();
        }

        #endregion

        private void textEdit2_Enter(object sender, EventArgs e)
        {
        }


        #region IEditForm Members

        DesignHost host;
        public DesignHost DesignHost
        {
            get { return host; }
            set { host = value; }
        }

        /// <summary>
        /// Saves only pending edits, and always with messages shown; a failed validation leaves the
        /// flag set.
        /// </summary>
        public void ApplyChanges()
        {
            if (changed)
                ProcessAdding(true);
        }

        #endregion

        private void idTextEdit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                // A valid id moves focus to the name; otherwise the id stays selected for
                // retyping.
                if (CheckId(true))
                {
                    this.textEdit1.SelectAll();
                    this.textEdit1.Focus();
                }
                else
                { 
                    this.idTextEdit.SelectAll();
                }
            }
        }

        private void idTextEdit_EditValueChanged(object sender, EventArgs e)
        {
            changed = true;
            NotifyChanged();
        }


        private void passwordEdit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                this.barcodeEdit.Focus();
            }
        }

        private void barcodeEdit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                this.textEdit3.Focus();
            }
        }

        private void textEdit2_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only characters from space (0x20) to 0xFF drop the marker; control keys such as
            // Backspace (0x08) do not, though a change they make still clears it through
            // EditValueChanged.
            if ((e.KeyChar >= ' ') && (e.KeyChar <= '\xFF'))
                (sender as Control).Tag = "";
        }

        /// <summary>
        /// Selects the whole text on entry and on a plain click, so a stored secret is replaced
        /// rather than edited.
        /// </summary>
        internal class PswdTextEdit : DevExpress.XtraEditors.TextEdit
        {
            public PswdTextEdit()
                : base()
            {
            }

            protected override void OnEnter(EventArgs e)
            {
                this.SelectAll();
                base.OnEnter(e);
            }

            bool isMouseDragInTextEdit;
            bool isMouseDownInTextEdit;

            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);

                // Every press starts a new gesture with no drag recorded yet.
                isMouseDownInTextEdit = true;
                isMouseDragInTextEdit = false;
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);

                isMouseDownInTextEdit = false;

                // A press and release with no movement between them selects everything; a drag
                // keeps the selection the mouse made.
                if (!isMouseDragInTextEdit)
                {
                    this.SelectAll();
                }
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);

                // Movement counts as a drag only while the button is down inside the editor.
                if (isMouseDownInTextEdit)
                {
                    isMouseDragInTextEdit = true;
                }
            }
        }

        /// <summary>
        /// Holds a warehouse in the checked list, shows its Name through ToString and lets
        /// ProcessAdding read the warehouse back from the checked items.
        /// </summary>
        private class WhItem
        {
            public Alnotor.Warehouse.Warehouse Warehouse;
            public WhItem(Alnotor.Warehouse.Warehouse warehouse)
            {
                Warehouse = warehouse;
            }
            public override string ToString()
            {
                return Warehouse.Name;
            }
        }
    }
}
