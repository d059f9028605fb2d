/*
 * Shows an administrator password prompt that must be passed before the application is allowed to
 * end. On show it either approves exit at once when no exit password is configured, or pauses the
 * connection manager, loads a logo and listens for key presses and barcode scans. Typed characters
 * build up the password while asterisks are shown; Enter or a scan runs the check, which on
 * success sets EndState and the session "EndApp" flag and closes. Closing unhooks the scan
 * handler, turns the scanner off and resumes the connection manager.
 */
namespace Alnotor.Warehouse.Compact
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Alnotor.CompactForms;

    /// <summary>
    /// Application exit form
    /// </summary>
    public class ExitAppForm : Alnotor.CompactForms.FormControl
    {
        private System.Windows.Forms.PictureBox advPictureBox1;
        private Alnotor.CompactForms.Label advLabel1;
        private Alnotor.CompactForms.Label passwordLabel;
        private Alnotor.CompactForms.Label advLabel2;

        /// <summary>
        /// Holds the typed or scanned password; it is reset after every check and on every show.
        /// </summary>
        private string passwordText = "";
        public ExitAppForm()
        {
            this.InitializeComponent();
        }
        
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Cleared on each show and set true only when exit is approved, either because no exit
        /// password is configured or because the entered one matched.
        /// </summary>
        public bool EndState { get; set; }

        private void InitializeComponent()
        {
            this.advPictureBox1 = new System.Windows.Forms.PictureBox();
            this.advLabel1 = new Alnotor.CompactForms.Label();
            this.advLabel2 = new Alnotor.CompactForms.Label();
            this.passwordLabel = new Alnotor.CompactForms.Label();
            this.SuspendLayout();
            this.advPictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right))); 
            this.advPictureBox1.Location = new System.Drawing.Point(4, 3);
            this.advPictureBox1.Name = "advPictureBox1";
            this.advPictureBox1.Size = new System.Drawing.Size(228, 96);
            this.advPictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.advLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right))); 
            this.advLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.advLabel1.BorderColor = System.Drawing.Color.Transparent;
            this.advLabel1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.advLabel1.ForeColor = System.Drawing.Color.Maroon;
            this.advLabel1.Location = new System.Drawing.Point(4, 102);
            this.advLabel1.Name = "advLabel1";
            this.advLabel1.Size = new System.Drawing.Size(228, 30);
            this.advLabel1.TabIndex = 2;
            this.advLabel1.Text = Alnotor.LR.Get("Logging out ");
            this.advLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.advLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right))); 
            this.advLabel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.advLabel2.BorderColor = System.Drawing.Color.Transparent;
            this.advLabel2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.advLabel2.Location = new System.Drawing.Point(4, 133);
            this.advLabel2.Name = "advLabel2";
            this.advLabel2.Size = new System.Drawing.Size(228, 20);
            this.advLabel2.TabIndex = 1;
            this.advLabel2.Text = Alnotor.LR.Get("Enter admin password");
            this.advLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.passwordLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right))); 
            this.passwordLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.passwordLabel.ForeColor = System.Drawing.Color.DarkRed;
            this.passwordLabel.Location = new System.Drawing.Point(4, 155);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(228, 20);
            this.passwordLabel.TabIndex = 0;
            this.passwordLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.Controls.Add(this.passwordLabel);
            this.Controls.Add(this.advLabel2);
            this.Controls.Add(this.advLabel1);
            this.Controls.Add(this.advPictureBox1);
            this.Name = "ExitAppForm";
            this.Size = new System.Drawing.Size(234, 300);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Escape closes without setting EndState, so it cancels the exit; other keys are left
        /// unhandled.
        /// </summary>
        public override void Form_KeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                CheckPassword();
                return;
            }

            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                Close();
                return;
            }
        }

        public override void Form_KeyPress(System.Windows.Forms.KeyPressEventArgs e)
        {
            // Accepts only printable ASCII from '!' (33) to '~' (126), so space and control keys
            // such as Backspace are ignored.
            if (e.KeyChar >= '!' && e.KeyChar <= '~')
            {
                // The first character after a reset clears the label, which may still show the
                // wrong-password message; typing "ab" then shows "**".
                if (this.passwordText == "" || this.passwordText == null)
                {
                    this.passwordLabel.Text = "";
                }
                this.passwordText += e.KeyChar.ToString();
                this.passwordLabel.Text += "*";

            }
        }

        private void CheckPassword()
        {
            if (MainApp.CheckAdminPassword(passwordText))
            {
                EndState = true;
                FormStack.Session["EndApp"] = true;
                Close();
            }
            else if (!Alnotor.Warehouse.Environment.UseBaloons)
            {
                // Without balloons the form stays open and the error replaces the asterisks, ready
                // for another attempt.
                AudioPlayer.PlayError();
                passwordLabel.Text = LR.Get("Wrong administrator password.");
            }
            else
            {
                Baloon.ShowError(LR.Get("Wrong administrator password."));
                // With balloons a failed attempt shows a popup, drops any EndApp flag and closes
                // the prompt below.
                FormStack.Session.Remove("EndApp");
            }

            passwordText = "";
            if (Alnotor.Warehouse.Environment.UseBaloons)
            {
                this.Close();
            }
        }

        public override void UpdateOnShow()
        {
            base.UpdateOnShow();

            EndState = false;

            // Exit is approved here before the connection manager is paused or the scan handler is
            // attached.
            if (String.IsNullOrEmpty(Alnotor.Warehouse.Environment.ExitPassword))
            {
                EndState = true;
                FormStack.Session["EndApp"] = true;
                Close();
                return;
            }

            ConnectionManager.Pause();

            passwordText = "";
            passwordLabel.Text = "";
            SetLogo();
            // Subscribed on every show; OnClosing removes it, so show and close must stay paired.
            CommonDevice.Current.Scan += Current_Scan;
            CommonDevice.Current.TurnOnScanner();
        }

        private void Current_Scan(object sender, Alnotor.Barcoding.ScanEventArgs e)
        {
            // A scan replaces anything typed so far rather than appending to it.
            passwordText = e.BarcodeString;
            CheckPassword();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            CommonDevice.Current.Scan -= Current_Scan;
            CommonDevice.Current.TurnOffScanner();

            ConnectionManager.Resume();

            base.OnClosing(e);
        }

        private static Image TryGetCustomLogo(string name, string logoFolder)
        {
            Image logo = null;
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(logoFolder) || !System.IO.Directory.Exists(logoFolder))
                return null;

            // Wide screens try "-large.png" first; for example a width of 320 tries
            // "logologin-large.png" then "logologin.png", while 240 tries only "logologin.png".
            string suffix = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width > 292 ? "-large.png" : ".png";
            string nameLarge = name + suffix;
            try
            {
                string filenameLarge = System.IO.Path.Combine(logoFolder, nameLarge);
                if (System.IO.File.Exists(filenameLarge))
                {
                    logo = new Bitmap(filenameLarge);
                }

                if (logo == null)
                {
                    if (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width > 292)
                    {
                        string fallback = name + ".png";
                        filenameLarge = System.IO.Path.Combine(logoFolder, fallback);
                        if (System.IO.File.Exists(filenameLarge))
                        {
                            logo = new Bitmap(filenameLarge);
                        }
                    }
                }
            }
            catch
            {
                // do nothing on errors
            }

            return logo;
        }

        public void SetLogo()
        {
            try
            {
                // The previous image is kept so it can be disposed only after the new one is in
                // place.
                var backup = advPictureBox1.Image;
                Image logo = TryGetCustomLogo("logologin", PathConfiguration.DocumentsPath);
                if (logo != null)
                {
                    advPictureBox1.Image = logo;
                }
                else
                {
                    advPictureBox1.Image = LR.GetImage("logotype.png");
                }

                try
                {
                    // The form background takes the logo's top-left pixel colour; a non-Bitmap
                    // image makes the cast yield null and the failure is swallowed.
                    BackColor = (advPictureBox1.Image as Bitmap).GetPixel(0, 0);
                }
                catch
                {
                    // failed to get the color. This is not a bitmap perhaps
                }

                if (backup != null)
                {
                    backup.Dispose();
                }
            }
            catch
            {
            }
        }
    }
}
