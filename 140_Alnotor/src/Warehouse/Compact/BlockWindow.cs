/*
 * Locks the session screen until the current user re-enters their password, either by typing it or
 * by scanning a barcode. UpdateOnShow shows the user's name, clears the input, pauses
 * ConnectionManager and hooks the device scanner, and OnClosing undoes those steps. Typed
 * characters build up in passwordText while passwordLabel shows one asterisk for each, and Return
 * or a scan passes the text to CheckPassword. A match closes the window, and a miss reports an
 * error and resets the input.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Alnotor.CompactForms;
using System.Data.Common;
using Alnotor.Warehouse;
namespace Alnotor.Warehouse.Compact
{
    public class BlockWindow : FormControl
    {
        private System.Windows.Forms.PictureBox advPictureBox1;
        private Alnotor.CompactForms.Label advLabel1;
        private Alnotor.CompactForms.Label passwordLabel;
        private Alnotor.CompactForms.Label advLabel2;
        string passwordText = "";

        public BlockWindow()
        {
            this.InitializeComponent();

            if (Alnotor.Warehouse.Environment.BarcodeLogin)
                this.advLabel2.Text = LR.Get("Enter the barcode");


            this.advPictureBox1.Image = LR.GetImage("logotype.png");
            try
            {
                // Matches the form background to the logo's top-left pixel. Any failure, such as a
                // missing or non-bitmap image, is swallowed and leaves the white background set in
                // InitializeComponent.
                this.BackColor = (this.advPictureBox1.Image as System.Drawing.Bitmap).GetPixel(0, 0);
            }
            catch
            { }
        }

        public override void UpdateOnShow()
        {
            base.UpdateOnShow();
            // Paired with Resume in OnClosing, so connection work stays paused while the screen is
            // locked.
            ConnectionManager.Pause();
            this.advLabel1.Text = string.Format(LR.Get("Blocking it") + " {0}", MainApp.CurrentUser.Name);
            this.passwordLabel.Text = "";
            this.passwordText = "";
            CommonDevice.Current.Scan += new EventHandler<Alnotor.Barcoding.ScanEventArgs>(Current_Scan);
            CommonDevice.Current.TurnOnScanner();
        }

        void Current_Scan(object sender, Alnotor.Barcoding.ScanEventArgs e)
        {
            this.passwordText = e.BarcodeString;
            this.CheckPassword();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            CommonDevice.Current.Scan -= new EventHandler<Alnotor.Barcoding.ScanEventArgs>(Current_Scan);
            CommonDevice.Current.TurnOffScanner();
            ConnectionManager.Resume();
            base.OnClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.advPictureBox1 = new System.Windows.Forms.PictureBox();
            this.advLabel1 = new Alnotor.CompactForms.Label();
            this.advLabel2 = new Alnotor.CompactForms.Label();
            this.passwordLabel = new Alnotor.CompactForms.Label();
            base.SuspendLayout();
            // 
            // advPictureBox1
            // 
            this.advPictureBox1.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.advPictureBox1.Location = new System.Drawing.Point(0x4, 10);
            this.advPictureBox1.Name = "advPictureBox1";
            this.advPictureBox1.Size = new System.Drawing.Size(0xe1, 0x60);
            this.advPictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            // 
            // advLabel1
            // 
            this.advLabel1.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.advLabel1.Font = new System.Drawing.Font("Tahoma", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.advLabel1.ForeColor = System.Drawing.Color.Maroon;
            this.advLabel1.Location = new System.Drawing.Point(0x4, 0x6f);
            this.advLabel1.Name = "advLabel1";
            this.advLabel1.Size = new System.Drawing.Size(0xe2, 30);
            this.advLabel1.TabIndex = 2;
            advLabel1.Text = Alnotor.LR.Get("Blocking it");
            this.advLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // advLabel2
            // 
            this.advLabel2.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.advLabel2.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.advLabel2.Location = new System.Drawing.Point(0x4, 0x90);
            this.advLabel2.Name = "advLabel2";
            this.advLabel2.Size = new System.Drawing.Size(0xe2, 20);
            this.advLabel2.TabIndex = 1;
            advLabel2.Text = Alnotor.LR.Get("Enter your password");
            this.advLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // passwordLabel
            // 
            this.passwordLabel.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.passwordLabel.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.passwordLabel.ForeColor = System.Drawing.Color.DarkRed;
            this.passwordLabel.Location = new System.Drawing.Point(0x4, 0xa7);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(0xe2, 20);
            this.passwordLabel.TabIndex = 0;
            this.passwordLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BlockWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            base.Controls.Add(this.passwordLabel);
            base.Controls.Add(this.advLabel2);
            base.Controls.Add(this.advLabel1);
            base.Controls.Add(this.advPictureBox1);
            base.Name = "BlockWindow";
            base.Size = new System.Drawing.Size(0xe8, 280);
            base.ResumeLayout(false);

        }

        public override void Form_KeyPress(System.Windows.Forms.KeyPressEventArgs e)
        {
            // Accepts only '!' through '~', so space, Return and control keys never enter the
            // password.
            if (e.KeyChar >= (char)0x21 && e.KeyChar <= '~')
            {
                // An empty buffer means the label may still hold the last error message, so it is
                // cleared before the first asterisk appears.
                if (this.passwordText == "" || this.passwordText == null)
                    this.passwordLabel.Text = "";
                this.passwordText += e.KeyChar.ToString();
                this.passwordLabel.Text += "*";
            }
        }

        public override void Form_KeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                this.CheckPassword();
            }
        }
        private void CheckPassword()
        {
            // On a mismatch the buffer is emptied and the scanner is turned back on, so the next
            // attempt starts fresh.
            if (MD5.IsRightHash(this.passwordText, MainApp.CurrentUser.Password))
            {
                this.Close();
                return;
            }

            string message = LR.Get("Wrong password.");
            if (Alnotor.Warehouse.Environment.BarcodeLogin)
                message = LR.Get("Wrong barcode.");

            this.passwordLabel.Text = "";
            if (Alnotor.Warehouse.Environment.UseBaloons == false)
            {
                AudioPlayer.PlayError();
                this.passwordLabel.Text = message;
            }
            else
            {
                Baloon.ShowError(message);
            }
            this.passwordText = "";
            CommonDevice.Current.TurnOnScanner();
            this.Focus();
        }
    }
}
