namespace MelleVia.Printing.Management
{
    partial class HEXStringEncodingSchemeEditControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlBarcode = new System.Windows.Forms.Panel();
            this.cbxBarcodeNumber = new System.Windows.Forms.ComboBox();
            this.lblBarcodeNumber = new System.Windows.Forms.Label();
            this.pnlPadType = new System.Windows.Forms.Panel();
            this.lblPaddingType = new System.Windows.Forms.Label();
            this.cbxPaddingWordType = new System.Windows.Forms.ComboBox();
            this.pnlPadCharCount = new System.Windows.Forms.Panel();
            this.edtPaddingWordCount = new System.Windows.Forms.NumericUpDown();
            this.lblPadingWordCount = new System.Windows.Forms.Label();
            this.pnlBarcode.SuspendLayout();
            this.pnlPadType.SuspendLayout();
            this.pnlPadCharCount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtPaddingWordCount)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlBarcode
            // 
            this.pnlBarcode.Controls.Add(this.cbxBarcodeNumber);
            this.pnlBarcode.Controls.Add(this.lblBarcodeNumber);
            this.pnlBarcode.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlBarcode.Location = new System.Drawing.Point(0, 0);
            this.pnlBarcode.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBarcode.Name = "pnlBarcode";
            this.pnlBarcode.Size = new System.Drawing.Size(284, 25);
            this.pnlBarcode.TabIndex = 10;
            // 
            // cbxBarcodeNumber
            // 
            this.cbxBarcodeNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxBarcodeNumber.FormattingEnabled = true;
            this.cbxBarcodeNumber.Location = new System.Drawing.Point(160, 2);
            this.cbxBarcodeNumber.Name = "cbxBarcodeNumber";
            this.cbxBarcodeNumber.Size = new System.Drawing.Size(121, 21);
            this.cbxBarcodeNumber.TabIndex = 8;
            // 
            // lblBarcodeNumber
            // 
            this.lblBarcodeNumber.AutoSize = true;
            this.lblBarcodeNumber.Location = new System.Drawing.Point(0, 6);
            this.lblBarcodeNumber.Name = "lblBarcodeNumber";
            this.lblBarcodeNumber.Size = new System.Drawing.Size(149, 13);
            this.lblBarcodeNumber.TabIndex = 7;
            this.lblBarcodeNumber.Text = "Штрихкод для кодирования:";
            // 
            // pnlSerialBarcode
            // 
            this.pnlPadType.Controls.Add(this.lblPaddingType);
            this.pnlPadType.Controls.Add(this.cbxPaddingWordType);
            this.pnlPadType.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlPadType.Location = new System.Drawing.Point(0, 25);
            this.pnlPadType.Name = "pnlSerialBarcode";
            this.pnlPadType.Size = new System.Drawing.Size(284, 25);
            this.pnlPadType.TabIndex = 11;
            // 
            // lblPaddingType
            // 
            this.lblPaddingType.AutoSize = true;
            this.lblPaddingType.Location = new System.Drawing.Point(0, 6);
            this.lblPaddingType.Name = "lblPaddingType";
            this.lblPaddingType.Size = new System.Drawing.Size(113, 13);
            this.lblPaddingType.TabIndex = 9;
            this.lblPaddingType.Text = "Дополнение нулями:";
            // 
            // cbxPaddingWordType
            // 
            this.cbxPaddingWordType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxPaddingWordType.FormattingEnabled = true;
            this.cbxPaddingWordType.Location = new System.Drawing.Point(160, 2);
            this.cbxPaddingWordType.Name = "cbxPaddingWordType";
            this.cbxPaddingWordType.Size = new System.Drawing.Size(121, 21);
            this.cbxPaddingWordType.TabIndex = 8;
            // 
            // pnlPadCharCount
            // 
            this.pnlPadCharCount.Controls.Add(this.edtPaddingWordCount);
            this.pnlPadCharCount.Controls.Add(this.lblPadingWordCount);
            this.pnlPadCharCount.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlPadCharCount.Location = new System.Drawing.Point(0, 50);
            this.pnlPadCharCount.Name = "pnlCompanyCode";
            this.pnlPadCharCount.Size = new System.Drawing.Size(284, 25);
            this.pnlPadCharCount.TabIndex = 12;
            // 
            // edtPaddingWordCount
            // 
            this.edtPaddingWordCount.Location = new System.Drawing.Point(160, 2);
            this.edtPaddingWordCount.Maximum = new decimal(new int[] {
            63,
            0,
            0,
            0});
            this.edtPaddingWordCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.edtPaddingWordCount.Name = "edtPaddingWordCount";
            this.edtPaddingWordCount.Size = new System.Drawing.Size(39, 20);
            this.edtPaddingWordCount.TabIndex = 11;
            this.edtPaddingWordCount.Value = new decimal(new int[] {
            63,
            0,
            0,
            0});
            // 
            // lblPadingWordCount
            // 
            this.lblPadingWordCount.AutoSize = true;
            this.lblPadingWordCount.Location = new System.Drawing.Point(0, 6);
            this.lblPadingWordCount.Name = "lblPadingWordCount";
            this.lblPadingWordCount.Size = new System.Drawing.Size(157, 13);
            this.lblPadingWordCount.TabIndex = 10;
            this.lblPadingWordCount.Text = "Число закодированных слов:";
            // 
            // HEXStringEncodingSchemeEditControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlPadCharCount);
            this.Controls.Add(this.pnlPadType);
            this.Controls.Add(this.pnlBarcode);
            this.Name = "HEXStringEncodingSchemeEditControl";
            this.Size = new System.Drawing.Size(284, 79);
            this.pnlBarcode.ResumeLayout(false);
            this.pnlBarcode.PerformLayout();
            this.pnlPadType.ResumeLayout(false);
            this.pnlPadType.PerformLayout();
            this.pnlPadCharCount.ResumeLayout(false);
            this.pnlPadCharCount.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtPaddingWordCount)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlBarcode;
        private System.Windows.Forms.ComboBox cbxBarcodeNumber;
        private System.Windows.Forms.Label lblBarcodeNumber;
        private System.Windows.Forms.Panel pnlPadType;
        private System.Windows.Forms.Label lblPaddingType;
        private System.Windows.Forms.ComboBox cbxPaddingWordType;
        private System.Windows.Forms.Panel pnlPadCharCount;
        private System.Windows.Forms.NumericUpDown edtPaddingWordCount;
        private System.Windows.Forms.Label lblPadingWordCount;
    }
}
