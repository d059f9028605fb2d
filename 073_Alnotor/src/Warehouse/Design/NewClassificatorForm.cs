/*
 * Modal dialog for creating or editing a Classificator through three text boxes for id, name and
 * barcode. AddClassificator and EditClassificator store the book and the parent type, preload the
 * boxes through FillForm and show the dialog; the add path preloads a new GUID as the id. The OK
 * button, or Enter in the last box, runs ProcessAdding. It checks that the id is non-empty and
 * unused and that the name is non-empty, then writes the boxes into the entry. Enter in the first
 * two boxes moves focus on to the next box.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Alnotor.Warehouse.Design;

namespace Alnotor.Warehouse.Design
{
    internal class NewClassificatorForm : System.Windows.Forms.Form
    {
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraEditors.TextEdit textEdit1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.TextEdit textEdit2;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.TextEdit textEdit3;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        ClassificatorsBook classBook = null;
        /// <summary>
        /// Its Id becomes the entry's TypeId in ProcessAdding, so it has to be set before OK is
        /// pressed.
        /// </summary>
        ClassificatorType parentType = null;
        /// <summary>
        /// Null means add mode. In edit mode it is the entry being edited, and ProcessAdding writes
        /// straight into it.
        /// </summary>
        public Classificator AddedClassificator = null;

        public NewClassificatorForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.Icon = Alnotor.LocalizationResources.GetIcon("iconAdmin.ico");

            textEdit1.SelectAll();
            textEdit1.Focus();
        }

        private void FillForm()
        {
            if(AddedClassificator == null)
            {
                // Add mode proposes a new GUID as the id; the user may replace it.
                textEdit1.Text = Guid.NewGuid().ToString();
            }
            else
            {
                textEdit1.Text = AddedClassificator.Id;
                textEdit2.Text = AddedClassificator.Name;
                textEdit3.Text = AddedClassificator.Barcode;
            }
        }
		
        /// <summary>
        /// On OK, the new entry has already been added to ClassificatorsBook.Classificators. On cancel, the
        /// book is left unchanged and null is returned.
        /// </summary>
        public static Classificator AddClassificator(ClassificatorsBook classBook, ClassificatorType parentType)
        {
            NewClassificatorForm frm = new NewClassificatorForm();
            frm.classBook = classBook;
            frm.parentType = parentType;
            frm.FillForm();

            DialogResult result = frm.ShowDialog();
            if(result==DialogResult.OK)
                return frm.AddedClassificator;
			
            return null;
        }
		
        /// <summary>
        /// On OK, returns the same object it was given, already updated. On cancel the object is
        /// untouched, because changes are written only after validation succeeds on OK.
        /// </summary>
        public static Classificator EditClassificator(Classificator classificator, ClassificatorsBook classBook, ClassificatorType parentType)
        {
            NewClassificatorForm frm = new NewClassificatorForm();
            frm.classBook = classBook;
            frm.parentType = parentType;
            frm.AddedClassificator = classificator;
            frm.FillForm();

            DialogResult result = frm.ShowDialog();
            if(result==DialogResult.OK)
                return frm.AddedClassificator;
			
            return null;
        }

        #region Windows Form Designer generated code
		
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
			this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.textEdit2 = new DevExpress.XtraEditors.TextEdit();
			this.label2 = new System.Windows.Forms.Label();
			this.textEdit3 = new DevExpress.XtraEditors.TextEdit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// simpleButton1
			// 
			this.simpleButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.simpleButton1.Location = new System.Drawing.Point(146, 128);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.TabIndex = 8;
			this.simpleButton1.Text = Alnotor.LocalizationResources.GetString("Design\\Forms\\NewClassificatorForm.cs:124");
			this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
			// 
			// simpleButton2
			// 
			this.simpleButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.simpleButton2.Location = new System.Drawing.Point(222, 128);
			this.simpleButton2.Name = "simpleButton2";
			this.simpleButton2.TabIndex = 9;
			this.simpleButton2.Text = Alnotor.LocalizationResources.GetString("Design\\Forms\\NewClassificatorForm.cs:133");
			this.simpleButton2.Click += new System.EventHandler(this.simpleButton2_Click);
			// 
			// textEdit1
			// 
			this.textEdit1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textEdit1.EditValue = "";
			this.textEdit1.Location = new System.Drawing.Point(4, 20);
			this.textEdit1.Name = "textEdit1";
			this.textEdit1.Size = new System.Drawing.Size(292, 20);
			this.textEdit1.TabIndex = 0;
			this.textEdit1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textEdit1_KeyDown);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(4, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(196, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = Alnotor.LocalizationResources.GetString("Design\\Forms\\NewClassificatorForm.cs:153");
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(4, 44);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(196, 16);
			this.label3.TabIndex = 15;
			this.label3.Text = Alnotor.LocalizationResources.GetString("Design\\Forms\\NewClassificatorForm.cs:161");
			// 
			// textEdit2
			// 
			this.textEdit2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textEdit2.EditValue = "";
			this.textEdit2.Location = new System.Drawing.Point(4, 60);
			this.textEdit2.Name = "textEdit2";
			this.textEdit2.Size = new System.Drawing.Size(292, 20);
			this.textEdit2.TabIndex = 14;
			this.textEdit2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textEdit2_KeyDown);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(3, 84);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(196, 16);
			this.label2.TabIndex = 17;
			this.label2.Text = Alnotor.LocalizationResources.GetString("Design\\Forms\\NewClassificatorForm.cs:180");
			// 
			// textEdit3
			// 
			this.textEdit3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textEdit3.EditValue = "";
			this.textEdit3.Location = new System.Drawing.Point(3, 100);
			this.textEdit3.Name = "textEdit3";
			this.textEdit3.Size = new System.Drawing.Size(292, 20);
			this.textEdit3.TabIndex = 16;
			this.textEdit3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textEdit3_KeyDown);
			// 
			// NewClassificatorForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(298, 155);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textEdit3);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.textEdit2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textEdit1);
			this.Controls.Add(this.simpleButton2);
			this.Controls.Add(this.simpleButton1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewClassificatorForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = Alnotor.LocalizationResources.GetString("Design\\Forms\\NewClassificatorForm.cs:211");
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).EndInit();
			this.ResumeLayout(false);

		}
        #endregion

        private void textEdit1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter moves on to the name box, with its text selected.
            if(e.KeyData == Keys.Enter)
            {
                textEdit2.SelectAll();
                textEdit2.Focus();
            }
        }

        private void ProcessAdding()
        {
            // The mode has to be captured before the entry is created below, since the add step at
            // the end depends on it.
            bool mode_add = AddedClassificator == null ? true : false;//else - mode_edit

            // A failed check keeps the dialog open and puts the cursor back in the offending box.
            if(!CheckId())
            {
                textEdit1.Focus();
                textEdit1.SelectAll();
                return;
            }

            if(!CheckName())
            {
                textEdit2.Focus();
                textEdit2.SelectAll();
                return;
            }

            if(mode_add) AddedClassificator = new Classificator();
            AddedClassificator.Id = textEdit1.Text;
            AddedClassificator.Name = textEdit2.Text;
            AddedClassificator.Barcode = textEdit3.Text;
            // Set in both modes, so editing also moves the entry under the current parent type.
            AddedClassificator.TypeId = parentType.Id;

            // Only new entries are appended; an edited entry is updated in place and not added
            // again.
            if(mode_add) ClassificatorsBook.Classificators.Add(AddedClassificator);

            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Rejects an empty id and an id already used by another entry. In edit mode the entry's
        /// own unchanged id passes, because the match found is the same object. Any exception
        /// during the lookup counts as failure, with no message shown.
        /// </summary>
        private bool CheckId()
        {
            try
            {
                if(textEdit1.Text == "")
                {
                    MessageBox.Show(Alnotor.LocalizationResources.GetString("Design\\Forms\\NewClassificatorForm.cs:266"));
                    return false;
                }
				
                Classificator tempClassificator = ClassificatorsBook.Classificators.FindById(textEdit1.Text);
                if(tempClassificator != null && tempClassificator != AddedClassificator)
                {
                    MessageBox.Show(Alnotor.LocalizationResources.GetString("Design\\Forms\\NewClassificatorForm.cs:272"));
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
        /// Only emptiness is checked, so a name made of spaces passes.
        /// </summary>
        private bool CheckName()
        {
            try
            {
                if(textEdit2.Text == "")
                {
                    MessageBox.Show(Alnotor.LocalizationResources.GetString("Design\\Forms\\NewClassificatorForm.cs:290"));
                    return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void simpleButton1_Click(object sender, System.EventArgs e)
        {
            ProcessAdding();
        }

        private void simpleButton2_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void textEdit2_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if(e.KeyData == Keys.Enter)
            {
                textEdit3.SelectAll();
                textEdit3.Focus();
            }
        }

        /// <summary>
        /// Enter in the barcode box acts like pressing OK.
        /// </summary>
        private void textEdit3_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if(e.KeyData == Keys.Enter)
                this.ProcessAdding();
        }
    }
}
