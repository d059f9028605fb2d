/*
 * Modal picker that lets the user choose a subclass of Condition and returns a new instance of it.
 * CreateCondition shows the dialog, and on load the list is filled, sorted, with the Condition
 * subclasses found in the assemblies loaded at that moment. Selecting an item enables OK. OK or a
 * double-click tries to create the selected type, and only a successful creation closes the dialog
 * with OK. CreateCondition then returns that instance; any other way of closing gives null.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Reflection;

namespace Alnotor.Warehouse.Design
{
    internal class CreateConditionForm : System.Windows.Forms.Form
    {
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraEditors.ListBoxControl listBoxControl1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Set by Create and read by CreateCondition after the dialog closes; it holds null until a
        /// creation succeeds.
        /// </summary>
        Condition AddedCondition = null;
		
        public CreateConditionForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Each control opts out of the application-wide look and feel and uses the 3D style
            // instead.
            simpleButton1.LookAndFeel.UseDefaultLookAndFeel = false;
            simpleButton1.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;

            simpleButton2.LookAndFeel.UseDefaultLookAndFeel = false;
            simpleButton2.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;

            listBoxControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            listBoxControl1.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad (e);
            // Filled on load rather than in the constructor, so it includes the assemblies loaded
            // up to the moment the dialog opens.
            FillList();
            listBoxControl1.Focus();
        }

        public static Condition CreateCondition()
        {
            CreateConditionForm frm = new CreateConditionForm();

            DialogResult result = frm.ShowDialog();
            // Cancel, closing the window, or any result other than OK yields null.
            if(result != DialogResult.OK)
                return null;
			
            return frm.AddedCondition;
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
			this.listBoxControl1 = new DevExpress.XtraEditors.ListBoxControl();
			((System.ComponentModel.ISupportInitialize)(this.listBoxControl1)).BeginInit();
			this.SuspendLayout();
			// 
			// simpleButton1
			// 
			this.simpleButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.simpleButton1.Enabled = false;
			this.simpleButton1.Location = new System.Drawing.Point(176, 308);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.TabIndex = 0;
			this.simpleButton1.Text = Alnotor.LocalizationResources.GetString("Design\\EnvironmentTree\\DocumentTypeManager\\CreateConditionForm.cs:118");
			this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
			// 
			// simpleButton2
			// 
			this.simpleButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.simpleButton2.Location = new System.Drawing.Point(252, 308);
			this.simpleButton2.Name = "simpleButton2";
			this.simpleButton2.TabIndex = 1;
			this.simpleButton2.Text = Alnotor.LocalizationResources.GetString("Design\\EnvironmentTree\\DocumentTypeManager\\CreateConditionForm.cs:127");
			this.simpleButton2.Click += new System.EventHandler(this.simpleButton2_Click);
			// 
			// listBoxControl1
			// 
			this.listBoxControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.listBoxControl1.ItemHeight = 16;
			this.listBoxControl1.Location = new System.Drawing.Point(4, 4);
			this.listBoxControl1.Name = "listBoxControl1";
			this.listBoxControl1.Size = new System.Drawing.Size(320, 300);
			this.listBoxControl1.TabIndex = 2;
			this.listBoxControl1.DoubleClick += new System.EventHandler(this.simpleButton1_Click);
			this.listBoxControl1.SelectedIndexChanged += new System.EventHandler(this.listBoxControl1_SelectedIndexChanged);
			// 
			// CreateConditionForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(328, 346);
			this.Controls.Add(this.listBoxControl1);
			this.Controls.Add(this.simpleButton2);
			this.Controls.Add(this.simpleButton1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CreateConditionForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = Alnotor.LocalizationResources.GetString("Design\\EnvironmentTree\\DocumentTypeManager\\CreateConditionForm.cs:157");
			((System.ComponentModel.ISupportInitialize)(this.listBoxControl1)).EndInit();
			this.ResumeLayout(false);

		}

		private void simpleButton2_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void simpleButton1_Click(object sender, System.EventArgs e)
		{
			// When Create fails, DialogResult stays unset and the dialog remains open for another
			// choice.
			if(Create())
				this.DialogResult = DialogResult.OK;
		}

        private void FillList()
        {
            Assembly[] asms = AppDomain.CurrentDomain.GetAssemblies();
			
            // Holds TypeItem wrappers, so Sort orders them by TypeItem's own comparison.
            ArrayList tps_sorted = new ArrayList();
            Type t = typeof(Alnotor.Warehouse.Condition);
			
            foreach(Assembly a in asms)
            {
                Type[] tps;
                try
                {
                    tps = a.GetTypes();
                }
                catch(ReflectionTypeLoadException e)
                {// on some versions of windows we are not able to open all dynamic assemblies. Whatever. let's ignore types from those assemblies.
                    // The partial array holds null in place of each type that failed to load,
                    // hence the null check below.
                    tps = e.Types;
                }

                for(int i=0;i<tps.Length;i++)
                {
                    if(tps[i] == null)
                        continue;

                    // Keeps every type assignable to Condition except Condition itself, including
                    // indirect and abstract subclasses; abstract ones are listed but fail in
                    // Create.
                    if(t.IsAssignableFrom(tps[i]) && t != tps[i])
                        tps_sorted.Add(new TypeItem(tps[i]));
                }
            }

            tps_sorted.Sort();
            foreach(TypeItem ti in tps_sorted)
                listBoxControl1.Items.Add(ti);
        }

        bool Create()
        {
            TypeItem ti = listBoxControl1.SelectedItem as TypeItem;
            if(ti == null) return false;

            try
            {
                // Uses the selected type's public parameterless constructor.
                AddedCondition = Activator.CreateInstance(ti.Type) as Condition;
            }
            catch(MemberAccessException)
            {// abstract types and types without a public parameterless constructor cannot be created
                AddedCondition = null;
                return false;
            }
            if(AddedCondition == null) return false;

            return true;
        }

        private void listBoxControl1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Once an item has been selected, the OK button stays enabled for as long as the
            // dialog is open.
            this.simpleButton1.Enabled = true;
        }
    }
}
