/*
 * Dialog that asks for a new label's name and its width and height in tenths of a millimetre, and
 * turns them into a PaperSize. Clicking OK runs validation while the form closes, and the form
 * stays open until the input is valid. The LabelWidth and LabelHeight getters parse the text boxes
 * directly, so they should only be read after a successful OK.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Printing;
using MultiLang;

namespace Alnotor.GlyphDesigner
{
    public class NewLabelForm : Form
    {
        private Button cancelButton;
        private Button okButton;
        private Label label1;
        private TextBox nameTextBox;
        private Label label2;
        private TextBox widthTextBox;
        private Label label3;
        private TextBox heightTextBox;
        private Label label4;
        private Label label5;
        private System.ComponentModel.Container components;

        public NewLabelForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Text and layout come from the form's resources. AcceptButton and CancelButton bind Enter
        /// and Esc to the OK and Cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewLabelForm));
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.widthTextBox = new System.Windows.Forms.TextBox();
            this.heightTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // nameTextBox
            // 
            resources.ApplyResources(this.nameTextBox, "nameTextBox");
            this.nameTextBox.Name = "nameTextBox";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // widthTextBox
            // 
            resources.ApplyResources(this.widthTextBox, "widthTextBox");
            this.widthTextBox.Name = "widthTextBox";
            // 
            // heightTextBox
            // 
            resources.ApplyResources(this.heightTextBox, "heightTextBox");
            this.heightTextBox.Name = "heightTextBox";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // NewLabelForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.heightTextBox);
            this.Controls.Add(this.widthTextBox);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewLabelForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        private bool ValidateInput()
        {
            // Only an empty name is rejected; a name made of spaces passes.
            if (nameTextBox.Text == null || nameTextBox.Text == string.Empty)
            {
                MessageBox.Show(TR.Translate("BLLttA-34", "You need to specify the label name."));
                return false;
            }

            try
            {
                // Parsing uses the invariant culture. A non-number, an overflow and a value of
                // zero or less all fall into the same catch and show the same message.
                var width = Int32.Parse(widthTextBox.Text, System.Globalization.CultureInfo.InvariantCulture);
                if (width <= 0)
                    throw new Exception();
            }
            catch
            {
                MessageBox.Show(TR.Translate("BLLtsw-33", "The label width is set incorrectly."));
                return false;
            }

            try
            {
                var height = Int32.Parse(heightTextBox.Text, System.Globalization.CultureInfo.InvariantCulture);
                if (height <= 0)
                    throw new Exception();
            }
            catch
            {
                MessageBox.Show(TR.Translate("BLLtsA-32", "The label height is set incorrectly."));
                return false;
            }

            return true;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Validation runs only on OK. Setting Cancel keeps the dialog open with the user's
            // input intact.
            if (DialogResult == DialogResult.OK)
            {
                if (ValidateInput() == false)
                    e.Cancel = true;
            }
            base.OnClosing(e);
        }

        public PaperSize GetPaperSize()
        {
            // Margins serves only as a carrier for the unit conversion: Right and Bottom hold
            // width and height. E.g. 500 (50 mm) becomes 197.
            var m = PrinterUnitConvert.Convert(new Margins(0, LabelWidth, 0, LabelHeight),
                PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display);
            return new PaperSize(LabelName, m.Right, m.Bottom);
        }

        public string LabelName
        {
            get { return nameTextBox.Text; }
            set { nameTextBox.Text = value; }
        }

        public int LabelWidth
        {
            get { return int.Parse(widthTextBox.Text, System.Globalization.CultureInfo.InvariantCulture); }
            set { widthTextBox.Text = value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        public int LabelHeight
        {
            get { return Int32.Parse(heightTextBox.Text, System.Globalization.CultureInfo.InvariantCulture); }
            set { heightTextBox.Text = value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }
    }
}
