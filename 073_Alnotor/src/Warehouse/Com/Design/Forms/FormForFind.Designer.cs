using Alnotor.Common;

namespace Alnotor.Warehouse.Com.Design.Forms
{
	partial class FormForFind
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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBox1 = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.rbUp = new System.Windows.Forms.RadioButton();
			this.rbDown = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.button2 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBox1
			// 
			this.textBox1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.textBox1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.textBox1.FormattingEnabled = true;
			this.textBox1.Location = new System.Drawing.Point(73, 6);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(260, 25);
			this.textBox1.TabIndex = 0;
			this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
			this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.SystemColors.Control;
			this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label1.Location = new System.Drawing.Point(12, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(55, 19);
			this.label1.TabIndex = 1;
			this.label1.TabStop = false;
			this.label1.Text = MultiLang.TR.Translate("BLIKcg-1450", "What:");
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// button1
			// 
			this.button1.Enabled = false;
			this.button1.Location = new System.Drawing.Point(353, 6);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(98, 23);
			this.button1.TabIndex = 2;
			this.button1.Text = MultiLang.TR.Translate("BLIKcg-1451", "Find next");
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// rbUp
			// 
			this.rbUp.AutoSize = true;
			this.rbUp.Location = new System.Drawing.Point(17, 19);
			this.rbUp.Name = "rbUp";
			this.rbUp.Size = new System.Drawing.Size(55, 17);
			this.rbUp.TabIndex = 4;
			this.rbUp.Text = MultiLang.TR.Translate("BLIKZg-1369", "Up");
			this.rbUp.UseVisualStyleBackColor = true;
			// 
			// rbDown
			// 
			this.rbDown.AutoSize = true;
			this.rbDown.Checked = true;
			this.rbDown.Location = new System.Drawing.Point(78, 19);
			this.rbDown.Name = "rbDown";
			this.rbDown.Size = new System.Drawing.Size(50, 17);
			this.rbDown.TabIndex = 5;
			this.rbDown.TabStop = true;
			this.rbDown.Text = MultiLang.TR.Translate("BLIKZg-1370", "Down");
			this.rbDown.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rbDown);
			this.groupBox1.Controls.Add(this.rbUp);
			this.groupBox1.Location = new System.Drawing.Point(186, 37);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(147, 45);
			this.groupBox1.TabIndex = 6;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = MultiLang.TR.Translate("BLIKcg-1452", "Direction");
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(353, 78);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(97, 23);
			this.button2.TabIndex = 7;
			this.button2.Text = MultiLang.TR.Translate("BLIKZA-1349", "Cancel");
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// button3
			// 
			this.button3.Location = new System.Drawing.Point(353, 37);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(97, 23);
			this.button3.TabIndex = 8;
			this.button3.Text = MultiLang.TR.Translate("BLIKcg-1453", "Find all");
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// FormForFind
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(462, 130);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FormForFind";
			this.ShowIcon = false;
			this.Text = MultiLang.TR.Translate("BLIKcg-1449", "Search");
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormForFind_FormClosed);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.ComboBox textBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.RadioButton rbUp;
		private System.Windows.Forms.RadioButton rbDown;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;
	}
}
