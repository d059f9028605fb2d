using System;

namespace Alnotor.Warehouse.Compact
{
    partial class ProductSelectForm
    {
        private bool _lockResizeUpdates;
        private CompactForms.Label infoLabel;
        private CompactForms.Label headerLabel;
        private CompactForms.Label searchLabel;
        private CompactForms.TextBox searchBox;
        private CompactForms.ListBox productListBox;
        private CompactForms.Label footerTextLabel;
        
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            productListBox = new CompactForms.ListBox();
            infoLabel = new CompactForms.Label();
            headerLabel = new CompactForms.Label();
            footerTextLabel = new CompactForms.Label();
            searchLabel = new CompactForms.Label();
            searchBox = new CompactForms.TextBox();
            searchTimer = new System.Windows.Forms.Timer();
            SuspendLayout();
			// 
            // productListBox
            // 
            productListBox.Anchor =
                ((System.Windows.Forms.AnchorStyles)
                    (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                         | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            productListBox.DrawBorder = true;
            productListBox.ForeColor = System.Drawing.Color.Black;
            productListBox.Location = new System.Drawing.Point(2, 36);
            productListBox.Name = "productListBox";
            productListBox.RecalcItems = false;
            productListBox.SelectedIndex = -1;
            productListBox.Size = new System.Drawing.Size(2, 25);
            productListBox.TabIndex = 0;
            productListBox.Text = "advListBox1";
            productListBox.TextColor = System.Drawing.Color.Black;
            productListBox.GotFocus += new System.EventHandler(productListBox_GotFocus);
            productListBox.KeyPress +=
                new System.Windows.Forms.KeyPressEventHandler(productListBox_KeyPress);
            productListBox.ItemClick += new EventHandler(okButton_Click);
            // 
            // footerTextLabel
            // 
            footerTextLabel.Anchor =
                ((System.Windows.Forms.AnchorStyles)
                    (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                         | System.Windows.Forms.AnchorStyles.Right)));
            footerTextLabel.Font = new System.Drawing.Font("Tahoma", 9F,
                System.Drawing.FontStyle.Regular);
            footerTextLabel.ForeColor = System.Drawing.Color.Black;
            footerTextLabel.Location = new System.Drawing.Point(2, 323);
            footerTextLabel.Name = "footerTextLabel";
            footerTextLabel.Size = new System.Drawing.Size(232, 1);
            footerTextLabel.TabIndex = 13;
            footerTextLabel.TabStop = false;
            footerTextLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // advLabel1
            // 
            infoLabel.Anchor =
                ((System.Windows.Forms.AnchorStyles)
                    (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                         | System.Windows.Forms.AnchorStyles.Right)));
            infoLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            infoLabel.Location = new System.Drawing.Point(2, 17);
            infoLabel.Name = "advLabel1";
            infoLabel.Size = new System.Drawing.Size(2, 16);
            infoLabel.TabIndex = 1003;
            infoLabel.TabStop = false;
            infoLabel.Text = Alnotor.LR.Get("Select the goods: ");
			infoLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // headerLabel
            // 
            headerLabel.Anchor =
                ((System.Windows.Forms.AnchorStyles)
                    (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                         | System.Windows.Forms.AnchorStyles.Right)));
            headerLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            headerLabel.ForeColor = System.Drawing.Color.DarkRed;
            headerLabel.Location = new System.Drawing.Point(2, 1);
            headerLabel.Name = "headerLabel";
            headerLabel.Size = new System.Drawing.Size(2, 14);
            headerLabel.TabIndex = 1002;
            headerLabel.TabStop = false;
			headerLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // searchLabel
            // 
            searchLabel.Location = new System.Drawing.Point(0, 0);
            searchLabel.Name = "searchLabel";
            searchLabel.Size = new System.Drawing.Size(200, 200);
            searchLabel.TabIndex = 1004;
            searchLabel.Text = Alnotor.LR.Get("search:");
            searchLabel.Visible = false;
            // 
            // searchBox
            // 
            searchBox.Location = new System.Drawing.Point(0, 0);
            searchBox.Name = "searchBox";
            searchBox.Size = new System.Drawing.Size(100, 20);
            searchBox.TabIndex = 1005;
            searchBox.Visible = false;
            searchBox.TextChanged += new System.EventHandler(searchBox_TextChanged);
            searchBox.KeyDown +=
                new System.Windows.Forms.KeyEventHandler(searchBox_KeyDown);
            // 
            // searchTimer
            // 
            searchTimer.Interval = 350;
            searchTimer.Tick += new System.EventHandler(searchTimer_Tick);
            // 
            // ProductSelectForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (255)))), ((int) (((byte) (255)))),
                ((int) (((byte) (255)))));
            Size = new System.Drawing.Size(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width,System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height);
            ControlBox = false;
            Controls.Add(productListBox);
            Controls.Add(infoLabel);
            Controls.Add(headerLabel);
            Controls.Add(searchLabel);
            Controls.Add(searchBox);
            Controls.Add(footerTextLabel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ProductSelectForm";
            Text = Alnotor.LR.Get("Product selection");
            WindowState = System.Windows.Forms.FormWindowState.Maximized;
            KeyDown += new System.Windows.Forms.KeyEventHandler(productListBox_KeyDown);
            ResumeLayout(false);
        }
        #endregion
    }
}
