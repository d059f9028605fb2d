namespace Alnotor.Warehouse.Design
{
	partial class EvaluateControl
	{
		/// <summary> 
		/// Обязательная переменная конструктора.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Освободить все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Код, автоматически созданный конструктором компонентов

		/// <summary> 
		/// Требуемый метод для поддержки конструктора — не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			this._gcResult = new DevExpress.XtraGrid.GridControl();
			this.panel1 = new System.Windows.Forms.Panel();
			this._cbToFormattedString = new System.Windows.Forms.CheckBox();
			this.rbExpression = new System.Windows.Forms.RadioButton();
			this.rbTemplate = new System.Windows.Forms.RadioButton();
			this._btnEvaluate = new System.Windows.Forms.Button();
			this._cbEvaluate = new System.Windows.Forms.ComboBox();
			this.panel2 = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this._gcResult)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// _gcResult
			// 
			this._gcResult.Dock = System.Windows.Forms.DockStyle.Fill;
			this._gcResult.Location = new System.Drawing.Point(0, 0);
			// 
			// 
			// 
			this._gcResult.EmbeddedNavigator.Name = "";
			this._gcResult.Name = "_gcResult";
			this._gcResult.Size = new System.Drawing.Size(718, 212);
			this._gcResult.TabIndex = 0;
			this._gcResult.ViewRegistered += new DevExpress.XtraGrid.ViewOperationEventHandler(this._gcResult_ViewRegistered);
			this._gcResult.ViewRemoved += new DevExpress.XtraGrid.ViewOperationEventHandler(this._gcResult_ViewRemoved);
			this._gcResult.DataSourceChanged += new System.EventHandler(this._gcResult_DataSourceChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this._cbToFormattedString);
			this.panel1.Controls.Add(this.rbExpression);
			this.panel1.Controls.Add(this.rbTemplate);
			this.panel1.Controls.Add(this._btnEvaluate);
			this.panel1.Controls.Add(this._cbEvaluate);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(718, 60);
			this.panel1.TabIndex = 3;
			// 
			// _cbToFormattedString
			// 
			this._cbToFormattedString.Enabled = false;
			this._cbToFormattedString.Location = new System.Drawing.Point(195, 4);
			this._cbToFormattedString.Name = "_cbToFormattedString";
			this._cbToFormattedString.Size = new System.Drawing.Size(170, 21);
			this._cbToFormattedString.TabIndex = 10;
			this._cbToFormattedString.Text = MultiLang.TR.Translate("BLIKcA-1425", "To a formatted string");
			this._cbToFormattedString.UseVisualStyleBackColor = true;
			// 
			// rbExpression
			// 
			this.rbExpression.Checked = true;
			this.rbExpression.Location = new System.Drawing.Point(3, 3);
			this.rbExpression.Name = "rbExpression";
			this.rbExpression.Size = new System.Drawing.Size(90, 21);
			this.rbExpression.TabIndex = 8;
			this.rbExpression.TabStop = true;
			this.rbExpression.Text = MultiLang.TR.Translate("BLIKcA-1426", "Expression");
			this.rbExpression.UseVisualStyleBackColor = true;
			// 
			// rbTemplate
			// 
			this.rbTemplate.Location = new System.Drawing.Point(99, 3);
			this.rbTemplate.Name = "rbTemplate";
			this.rbTemplate.Size = new System.Drawing.Size(90, 21);
			this.rbTemplate.TabIndex = 9;
			this.rbTemplate.TabStop = true;
			this.rbTemplate.Text = MultiLang.TR.Translate("BLIKYA-1186", "Pattern");
			this.rbTemplate.UseVisualStyleBackColor = true;
			this.rbTemplate.CheckedChanged += new System.EventHandler(this.rbTemplate_CheckedChanged);
			// 
			// _btnEvaluate
			// 
			this._btnEvaluate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnEvaluate.Location = new System.Drawing.Point(640, 3);
			this._btnEvaluate.Name = "_btnEvaluate";
			this._btnEvaluate.Size = new System.Drawing.Size(75, 21);
			this._btnEvaluate.TabIndex = 7;
			this._btnEvaluate.Text = MultiLang.TR.Translate("BLIKcA-1427", "Calculate");
			this._btnEvaluate.UseVisualStyleBackColor = true;
			this._btnEvaluate.Click += new System.EventHandler(this._btnEvaluate_Click);
			// 
			// _cbEvaluate
			// 
			this._cbEvaluate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._cbEvaluate.FormattingEnabled = true;
			this._cbEvaluate.Location = new System.Drawing.Point(3, 30);
			this._cbEvaluate.Name = "_cbEvaluate";
			this._cbEvaluate.Size = new System.Drawing.Size(712, 21);
			this._cbEvaluate.TabIndex = 5;
			this._cbEvaluate.KeyDown += new System.Windows.Forms.KeyEventHandler(this._cbExpression_KeyDown);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this._gcResult);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 60);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(718, 212);
			this.panel2.TabIndex = 4;
			// 
			// EvaluateControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "EvaluateControl";
			this.Size = new System.Drawing.Size(718, 272);
			((System.ComponentModel.ISupportInitialize)(this._gcResult)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private DevExpress.XtraGrid.GridControl _gcResult;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button _btnEvaluate;
		private System.Windows.Forms.ComboBox _cbEvaluate;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.RadioButton rbExpression;
		private System.Windows.Forms.RadioButton rbTemplate;
		private System.Windows.Forms.CheckBox _cbToFormattedString;

	}
}
