using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
    partial class DiagnosticsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DataGridView dataGridView1;
        private DataGridViewTextBoxColumn ColumnName;
        private DataGridViewTextBoxColumn ColumnClassName;
        private DataGridViewTextBoxColumn ColumnCallCount;
        private DataGridViewTextBoxColumn ColumnTotalTime;
        private DataGridViewTextBoxColumn ColumnSelfTime;
        private DataGridViewTextBoxColumn ColumnMinTime;
        private DataGridViewTextBoxColumn ColumnMaxTime;
        private DataGridViewTextBoxColumn ColumnAvgTime;
        private DataGridViewTextBoxColumn ColumnPercent;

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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnClassName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCallCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTotalTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSelfTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnMinTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnMaxTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnAvgTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnPercent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnName,
            this.ColumnClassName,
            this.ColumnCallCount,
            this.ColumnTotalTime,
            this.ColumnSelfTime,
            this.ColumnMinTime,
            this.ColumnMaxTime,
            this.ColumnAvgTime,
            this.ColumnPercent});
            this.dataGridView1.Location = new System.Drawing.Point(2, 1);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.Size = new System.Drawing.Size(1106, 518);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView1_CellContentClick);
            this.dataGridView1.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentDoubleClick);
            this.dataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyDown);
            // 
            // ColumnName
            // 
            this.ColumnName.DataPropertyName = "Name";
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnName.DefaultCellStyle = dataGridViewCellStyle2;
            this.ColumnName.HeaderText = MultiLang.TR.Translate(@"BLIKZg-1361", "Action");
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.ReadOnly = true;
            this.ColumnName.Width = 300;
            // 
            // ColumnClassName
            // 
            this.ColumnClassName.DataPropertyName = "ClassName";
            this.ColumnClassName.HeaderText = MultiLang.TR.Translate(@"BLIKbQ-1411", "Type of action");
            this.ColumnClassName.Name = "ColumnClassName";
            this.ColumnClassName.ReadOnly = true;
            this.ColumnClassName.Width = 150;
            // 
            // ColumnCallCount
            // 
            this.ColumnCallCount.DataPropertyName = "CallCount";
            this.ColumnCallCount.HeaderText = MultiLang.TR.Translate(@"BLIKbQ-1412",
                "Number of calls");
            this.ColumnCallCount.Name = "ColumnCallCount";
            this.ColumnCallCount.ReadOnly = true;
            // 
            // ColumnTotalTime
            // 
            this.ColumnTotalTime.DataPropertyName = "TotalTime";
            this.ColumnTotalTime.HeaderText = MultiLang.TR.Translate(@"BLIKbQ-1413",
                "Total time (ms)");
            this.ColumnTotalTime.Name = "ColumnTotalTime";
            // 
            // ColumnSelfTime
            // 
            this.ColumnSelfTime.DataPropertyName = "SelfTime";
            this.ColumnSelfTime.HeaderText = MultiLang.TR.Translate(@"BLIKbQ-1414",
                "Total proper time (ms)");
            this.ColumnSelfTime.Name = "ColumnSelfTime";
            this.ColumnSelfTime.ReadOnly = true;
            // 
            // ColumnMinTime
            // 
            this.ColumnMinTime.DataPropertyName = "MinTime";
            this.ColumnMinTime.HeaderText = MultiLang.TR.Translate(@"BLIKbQ-1415", "Minimum (ms)");
            this.ColumnMinTime.Name = "ColumnMinTime";
            this.ColumnMinTime.ReadOnly = true;
            // 
            // ColumnMaxTime
            // 
            this.ColumnMaxTime.DataPropertyName = "MaxTime";
            this.ColumnMaxTime.HeaderText = MultiLang.TR.Translate(@"BLIKbQ-1416", "Maximum (ms)");
            this.ColumnMaxTime.Name = "ColumnMaxTime";
            this.ColumnMaxTime.ReadOnly = true;
            // 
            // ColumnAvgTime
            // 
            this.ColumnAvgTime.DataPropertyName = "AvgTime";
            this.ColumnAvgTime.HeaderText = MultiLang.TR.Translate(@"BLIKbQ-1417",
                "Average (ms)");
            this.ColumnAvgTime.Name = "ColumnAvgTime";
            this.ColumnAvgTime.ReadOnly = true;
            // 
            // ColumnPercent
            // 
            this.ColumnPercent.DataPropertyName = "Percent";
            this.ColumnPercent.HeaderText = "%";
            this.ColumnPercent.Name = "ColumnPercent";
            this.ColumnPercent.ReadOnly = true;
            // 
            // DiagnosticsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1104, 520);
            this.Controls.Add(this.dataGridView1);
            this.Name = "DiagnosticsForm";
            this.Text = "DiagnosticsForm";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
