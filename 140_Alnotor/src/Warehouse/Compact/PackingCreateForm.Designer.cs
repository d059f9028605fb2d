using System;
using System.Drawing;
using System.Windows.Forms;
using Alnotor.CompactForms;
using Alnotor.DataCollection;
using LR = Alnotor.LR;
using AP = Alnotor.Warehouse.Compact.AudioPlayer;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Форма для ввода информации о новой упаковке
    /// </summary>
    public partial class PackingCreateForm 
    {
        private void InitializeComponent()
        {
            this.okButton = new Alnotor.CompactForms.Button();
            this.nameBox = new Alnotor.CompactForms.TextBox();
            this.headerLabel = new Alnotor.CompactForms.Label();
            this.upLine = new CompactForms.Control();
            this.advLabel1 = new CompactForms.Label();
            this.advLabel2 = new CompactForms.Label();
            this.quantityBox = new CompactForms.TextBox();
            this.unitLabel = new CompactForms.Label();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Right))));
            this.okButton.DialogResult = DialogResult.None;
            this.okButton.ForeColor = Color.Black;
            this.okButton.Location = new System.Drawing.Point(563, 124);
            this.okButton.Name = "okButton";
            this.okButton.QuickKey = Keys.Return;
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 7;
            this.okButton.Text = LR.Get("OK");
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // nameBox
            // 
            this.nameBox.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right))));
            this.nameBox.Location = new System.Drawing.Point(1, 56);
            this.nameBox.Name = "nameBox";
            this.nameBox.Size = new System.Drawing.Size(637, 20);
            this.nameBox.TabIndex = 6;
            this.nameBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nameBox_KeyDown);
            // 
            // headerLabel
            // 
            this.headerLabel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right))));
            this.headerLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.headerLabel.ForeColor = Color.DarkRed;
            this.headerLabel.Location = new System.Drawing.Point(1, 2);
            this.headerLabel.Name = "headerLabel";
            this.headerLabel.Size = new System.Drawing.Size(637, 28);
            this.headerLabel.TabIndex = 4;
            this.headerLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // upLine
            // 
            this.upLine.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right))));
            this.upLine.BackColor = Color.MidnightBlue;
            this.upLine.Location = new System.Drawing.Point(1, 33);
            this.upLine.Name = "upLine";
            this.upLine.Size = new System.Drawing.Size(636, 1);
            this.upLine.TabIndex = 5;
            this.upLine.Text = "control2";
            // 
            // advLabel1
            // 
            this.advLabel1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right))));
            this.advLabel1.BackColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.advLabel1.BorderColor = Color.Transparent;
            this.advLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.advLabel1.ForeColor = Color.Indigo;
            this.advLabel1.Location = new System.Drawing.Point(1, 37);
            this.advLabel1.Name = "advLabel1";
            this.advLabel1.Size = new System.Drawing.Size(637, 16);
            this.advLabel1.TabIndex = 3;
            this.advLabel1.Text = LR.Get("Name of the new package:");
            this.advLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // advLabel2
            // 
            this.advLabel2.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right))));
            this.advLabel2.BackColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.advLabel2.BorderColor = Color.Transparent;
            this.advLabel2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.advLabel2.ForeColor = Color.Indigo;
            this.advLabel2.Location = new System.Drawing.Point(1, 81);
            this.advLabel2.Name = "advLabel2";
            this.advLabel2.Size = new System.Drawing.Size(637, 16);
            this.advLabel2.TabIndex = 1;
            this.advLabel2.Text = LR.Get("Quantity per pack:");
            this.advLabel2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // quantityBox
            // 
            this.quantityBox.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right))));
            this.quantityBox.Location = new System.Drawing.Point(2, 100);
            this.quantityBox.Name = "quantityBox";
            this.quantityBox.Size = new System.Drawing.Size(524, 20);
            this.quantityBox.TabIndex = 2;
            this.quantityBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.quantityBox_KeyDown);
            // 
            // unitLabel
            // 
            this.unitLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Right))));
            this.unitLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.unitLabel.ForeColor = Color.Black;
            this.unitLabel.Location = new System.Drawing.Point(532, 102);
            this.unitLabel.Name = "unitLabel";
            this.unitLabel.Size = new System.Drawing.Size(106, 16);
            this.unitLabel.TabIndex = 0;
            this.unitLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // PackingCreateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.Size = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size;
            this.ControlBox = false;
            this.Controls.Add(this.unitLabel);
            this.Controls.Add(this.advLabel2);
            this.Controls.Add(this.quantityBox);
            this.Controls.Add(this.advLabel1);
            this.Controls.Add(this.headerLabel);
            this.Controls.Add(this.upLine);
            this.Controls.Add(this.nameBox);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PackingCreateForm";
            this.Text = "ZalvaVik";
            this.TopMost = true;
            this.WindowState = FormWindowState.Maximized;
            
            this.ResumeLayout(false);

        }


        Alnotor.CompactForms.Button okButton;
        Alnotor.CompactForms.Label headerLabel;
        
        
        CompactForms.Control upLine;
        CompactForms.Label advLabel1;
        CompactForms.TextBox nameBox;
        CompactForms.Label advLabel2;
        CompactForms.TextBox quantityBox;
        CompactForms.Label unitLabel;
    }
}
